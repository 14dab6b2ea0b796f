/// <summary>
/// Three touch modes: Switching 0, CashItemUse 1 and JellyMonDrop 2.
/// </summary>
public enum TouchState
{
    Switching,
    CashItemUse,
    JellyMonDrop,
}
