using UnityEngine;

/// <summary>
/// One entry of ItemManager.List_Item: the prefab pooled for a piece type.
/// </summary>
[System.Serializable]
public class ItemObj
{
    public ItemType m_ItemType;
    public GameObject m_ItemObj;
}
