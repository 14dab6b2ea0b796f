/// <summary>
/// Plain record of three integer fields and a string price.
/// </summary>
public class Packageitem
{
    public int index;
    public int itemcnt;
    public int glodcnt;
    public string price;
}
