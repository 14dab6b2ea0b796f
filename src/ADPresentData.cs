using UnityEngine;

/// <summary>
/// 식빵 사용 보상 정보
/// </summary>
public class ADPresentData
{
    /// <summary>
    /// Shared across all rows, so it holds one total for the whole table.
    /// </summary>
    public static int total_prob;

    public int index;
    /// <summary>
    /// 구매하는 아이템 타입
    /// </summary>
    public ItemType item_type;
    public string decs;
    /// <summary>
    /// 보상을 받기 위한 확률
    /// </summary>
    public int prob;
    /// <summary>
    /// 보상을 나타내기 위한 인덱스
    /// 0 = 실패, 1 = 성공
    /// </summary>
    public int prob_index;
}
