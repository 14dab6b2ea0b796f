/*
 * Component storing a panel's PanelType and a Defence value that starts at zero.
 */
using UnityEngine;

public class PanelComp : BaseComp
{
    public PanelType m_PanelType;
    public int Defence = 0;
}
