using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the palette comp the editor paints with for a panel, item or drop direction. The list is
/// the editor's palette, handed over by EditorManager.
/// </summary>
public static class CompManager
{
    public static List<BaseComp> m_ListComp = new List<BaseComp>();

    /// <summary>
    /// The comp of that type and defence, or the first of that type when the palette holds no such
    /// defence.
    /// </summary>
    public static PanelComp GetPanelComp(PanelType type, int defence = 0)
    {
        PanelComp first = null;
        for (int i = 0; i < m_ListComp.Count; i++)
        {
            PanelComp pcomp = m_ListComp[i] as PanelComp;
            if (pcomp == null || pcomp.m_PanelType != type) continue;
            if (pcomp.Defence == defence) return pcomp;
            if (first == null) first = pcomp;
        }
        return first;
    }

    public static ItemComp GetItemComp(ItemType type, ColorType color)
    {
        ItemComp first = null;
        for (int i = 0; i < m_ListComp.Count; i++)
        {
            ItemComp icomp = m_ListComp[i] as ItemComp;
            if (icomp == null || icomp.m_ItemType != type) continue;
            if (icomp.m_ColorType == color) return icomp;
            if (first == null) first = icomp;
        }
        return first;
    }

    public static DropComp GetDropComp(DROP_DIR dir)
    {
        for (int i = 0; i < m_ListComp.Count; i++)
        {
            DropComp dcomp = m_ListComp[i] as DropComp;
            if (dcomp != null && dcomp.m_DropDir == dir) return dcomp;
        }
        return null;
    }

    public static EtcComp GetEtcComp(EtcType type)
    {
        for (int i = 0; i < m_ListComp.Count; i++)
        {
            EtcComp ecomp = m_ListComp[i] as EtcComp;
            if (ecomp != null && ecomp.m_EtcType == type) return ecomp;
        }
        return null;
    }
}
