using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a PanelInfo for every PanelType. Blocks, creators and multi-cell pieces take the whole
/// cell, so they allow neither an item nor a floor mission panel; every other panel allows both.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager Instance;

    public Dictionary<PanelType, PanelInfo> Dic_PanelInfo = new Dictionary<PanelType, PanelInfo>();

    static readonly PanelType[] m_NoItemPanels =
    {
        PanelType.Default_Empty, PanelType.Creator_Empty,
        PanelType.Fixed_Block, PanelType.Bread_Block, PanelType.IceCream_Creator, PanelType.IceCream_Block,
        PanelType.Cracker, PanelType.S_Tree, PanelType.MagicColor,
        PanelType.JewelTree_A, PanelType.JewelTree_B, PanelType.JewelTree_C, PanelType.JewelTree_D,
        PanelType.Cake_A, PanelType.Cake_B, PanelType.Cake_C, PanelType.Cake_D,
        PanelType.Creator_Key_TimeBomb, PanelType.Creator_Key_Food, PanelType.Creator_Key,
        PanelType.Creator_Sprial_TimeBomb, PanelType.Creator_Food_TimeBomb, PanelType.Creator_Food_Sprial,
        PanelType.Creator_TimeBomb, PanelType.Creator_Sprial, PanelType.Creator_Food,
    };

    void Awake()
    {
        Instance = this;

        Dic_PanelInfo.Clear();
        foreach (PanelType type in Enum.GetValues(typeof(PanelType)))
        {
            bool free = Array.IndexOf(m_NoItemPanels, type) < 0;
            PanelInfo info = new PanelInfo();
            info.ItemExist = free;
            info.TogetherMission = free;
            Dic_PanelInfo[type] = info;
        }
    }
}
