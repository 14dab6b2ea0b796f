/// <summary>
/// None is -1, so the three real items, Hammer to Lightning, take 0 to 2.
/// </summary>
public enum CashItem
{
    None = -1,

    Hammer,
    Bomb,
    Lightning,
}
