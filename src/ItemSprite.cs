/*
 * Serializable containers that pair a panel type and index, or an item type, with a list of
 * sprites.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PanelSprite
{
    public int Index;
    public PanelType PanelType = PanelType.Default_Empty;
    public List<Sprite> Sprites = new List<Sprite>();
}

[System.Serializable]
public class ItemSprite
{
    public ItemType Itemtype = ItemType.None;
    public List<Sprite> Sprites = new List<Sprite>();
}
