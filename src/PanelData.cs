/// <summary>
/// One panel layer of a stage cell. addData holds extra JSON (a conveyor's ConveyerBeltInfo).
/// </summary>
public class PanelData
{
    public PanelType paneltype = PanelType.Default_Full;
    public int defence = 0;
    public int value = 0;
    public string addData = string.Empty;
}
