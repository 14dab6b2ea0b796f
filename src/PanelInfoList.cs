using System.Collections.Generic;

/// <summary>
/// The panel layers of one stage cell, bottom first.
/// </summary>
public class PanelInfoList
{
    public List<PanelData> listinfo = new List<PanelData>();
}
