using UnityEngine;

/// <summary>
/// Six panel sort values, from Default at 0 through Top at 5.
/// </summary>
public enum PanelSort
{
    Default,
    Bottom,
    Floor,
    Under,
    Upper,
    Top,
}
