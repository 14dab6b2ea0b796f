/// <summary>
/// 골드로 구매시 가격 테이블
/// </summary>
public class BuyPrice
{
    public int index;
    public string type;
    public int typeindex;
    public int buyprice;
}
