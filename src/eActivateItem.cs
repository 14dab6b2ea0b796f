/// <summary>
/// None is -1, so Hammer, Bomb and Thunder take 0 to 2, the same numbers CashItem uses.
/// </summary>
public enum eActivateItem
{
    None = -1,
    Hammer,
    Bomb,
    Thunder,
}
