/// <summary>
/// 매인화면에 표시되는 앱 평가 탭 정보
/// </summary>
public class Rating
{
    public int index;
    /// <summary>
    /// 유저평점
    /// </summary>
    public int rating;
}
