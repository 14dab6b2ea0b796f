/// <summary>
/// Free item row; the kind and type codes are listed below.
/// </summary>
public class FreeReward
{
    public int index;
    /// <summary>
    /// Free item cooldown_seconds remaining time (minute)
    /// </summary>
    public int cooltime;
    /// <summary>
    /// Free 아이템 횟수 증가 타입
    /// 0: 최대100 증가, 1: 시간으로만 충전
    /// </summary>
    public int type;
    /// <summary>
    /// Free 아이템 종류
    /// 0 : undefined, 1 : 샤워기, 2: 구두역, 3 : 회전판, 4: 챠차차차,
    /// 5 : 랜덤핀, 6 : 비응집판, 7 : 푸드트럭
    /// </summary>
    public int kind;
    /// <summary>
    /// 보상받을 수량
    /// </summary>
    public int reward;
}
