/// <summary>
/// Plain record of four public integer fields with no logic.
/// </summary>
public class GateWay
{
    public int index;
    public int stage;
    public int needstar;
    public int theme;
}
