/// <summary>
/// What a panel type allows on its cell: an item, and a floor mission panel (Jam, Wafer) beside it.
/// </summary>
[System.Serializable]
public class PanelInfo
{
    public bool ItemExist = true;
    public bool TogetherMission = true;
}
