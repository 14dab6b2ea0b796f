/*
 * Plain record of seven public integer fields; it defines no methods.
 */
using UnityEngine;

/// <summary>
/// Ranking 보상
/// </summary>
public class RankingrReward
{
    public int index;
    public int type;
    public int rank;
    public int mapRewardGold;
    public int gold;
    public int star;
    public int point;
}
