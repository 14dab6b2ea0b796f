/// <summary>
/// Plain record of eight public fields, seven integers, one string.
/// </summary>
public class FreeBox
{
    public int index;
    public int type;
    public string kind;
    public int reward;
    public int rate1;
    public int accumulateRate1;
    public int rate2;
    public int accumulateRate2;
}
