/// <summary>
/// Plain record of ten public fields, nine integers and one string.
/// </summary>
public class Collection
{
    public int index;
    public int type;
    public int reward;
    public int level;
    public int stage;
    public int making;
    public int challenge;
    public int normal;
    public string icon;
    public int textindx;
}
