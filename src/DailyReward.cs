/// <summary>
/// Daily reward row with its type and two reward values.
/// </summary>
public class DailyReward
{
    public int index;
    public int type;    // 1일차 , 30일차
    public int reward1;     // 보상
    public int reward2;     // 보상
}
