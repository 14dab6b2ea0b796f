/// <summary>
/// Row giving the stage that unlocks an item and its price.
/// </summary>
public class ItemLimit
{
    public int index;
    public int type;
    /// <summary>
    /// LimitItem.cs
    /// </summary>
    public int itemIndex;
    /// <summary>
    /// summary level
    /// </summary>
    public int openStage;
    /// <summary>
    /// Use essence
    /// </summary>
    public int price;
}
