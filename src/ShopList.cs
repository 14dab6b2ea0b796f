/// <summary>
/// Plain record of four integer fields and a string price.
/// </summary>
public class ShopList {
    public int index;
    public int saletype;
    public string price;
    public int gold;
    public int salegold;
}
