/// <summary>
/// Item and colour of one cell, as the stage preview shows it.
/// </summary>
public class ItemData
{
    public ItemType items = ItemType.None;
    public ColorType colors = ColorType.None;
}
