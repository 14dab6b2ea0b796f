/// <summary>
/// Plain record of three public integer fields with no logic.
/// </summary>
public class GoldBoxStage
{
    public int index;
    public int stage;
    public int gold;
}
