/// <summary>
/// Per-theme mission reward of gold and item indices.
/// </summary>
public class MissionGold
{
    public int index;
    public int theme;
    public int rewardgold;
    /// <summary>
    /// An array of item indices for missions that are to be granted
    ///  to the player as a reward for completing a map during stage completion.
    /// 맵 완료후 보상으로 지급할 미션들의 아이템 인덱스 배열
    /// </summary>
    public int[] item;
}
