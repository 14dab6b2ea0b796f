/*
 * Sets up StagePreview with a hidden tile as ItemPrefab, whose Panels list holds six sprites
 * indexed by layer, plus two sprite tables. Every sprite name, items first and then panels, also
 * becomes an entry of the atlas spriteList. The tables go into private fields by reflection, and
 * PreviewLayer picks which Panels index each panel type draws on.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The stage preview: StagePreview with its atlas, the tile it copies 81 times (an item sprite,
/// six panel layers and a floor) and its item and panel sprite lists. Panel layers: 0 stele,
/// 1 floor mission, 2 under the item, 3 cage or creator, 4 top mark, 5 spare.
/// </summary>
public static partial class UserEditorModeScene
{
    static partial void BuildPreview()
    {
        GameObject obj = Host.Obj("StagePreview", Host.Find("UI Root"));
        StagePreview preview = obj.AddComponent<StagePreview>();
        preview.Root = Host.Obj("Root", obj);

        GameObject tile = Host.Obj("Tile", obj);
        StagePreviewItem item = tile.AddComponent<StagePreviewItem>();
        item.DefaultPanel = Host.Obj("DefaultPanel", tile).AddComponent<UISprite>();
        item.Panels = new List<UISprite>();
        for (int i = 0; i < 6; i++)
        {
            item.Panels.Add(Host.Obj("Panel" + i, tile).AddComponent<UISprite>());
        }
        item.Item = Host.Obj("Item", tile).AddComponent<UISprite>();
        tile.SetActive(false);
        preview.ItemPrefab = tile;

        List<string> names = new List<string>();
        List<ItemSprite> items = new List<ItemSprite>();
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            if (type == ItemType.None) continue;
            ItemSprite sprites = new ItemSprite { Itemtype = type };
            // Six sprites per item type, item_TYPE_1 to item_TYPE_6, with None skipped.
            for (int c = 1; c <= 6; c++)
            {
                sprites.Sprites.Add(new Sprite("item_" + type + "_" + c));
            }
            items.Add(sprites);
        }
        List<PanelSprite> panels = new List<PanelSprite>();
        foreach (PanelType type in Enum.GetValues(typeof(PanelType)))
        {
            // Index is the Panels layer that PreviewLayer gives, for example 3 for Ice_Cage.
            PanelSprite sprites = new PanelSprite { PanelType = type, Index = PreviewLayer(type) };
            for (int d = 1; d <= 5; d++)
            {
                // The conditional picks only the prefix: Default_Full gives tile_1 to tile_5, and
                // Jam gives panel_Jam_1 to panel_Jam_5.
                sprites.Sprites.Add(new Sprite((type == PanelType.Default_Full ? "tile_" : "panel_" + type + "_") + d));
            }
            panels.Add(sprites);
        }
        foreach (ItemSprite s in items) foreach (Sprite sp in s.Sprites) names.Add(sp.name);
        foreach (PanelSprite s in panels) foreach (Sprite sp in s.Sprites) names.Add(sp.name);

        preview.Atlas = Host.Obj("Atlas", obj).AddComponent<UIAtlas>();
        preview.Atlas.spriteList = names.ConvertAll(n => new UISpriteData { name = n });
        // These strings must match StagePreview's private field names; if they don't, GetField
        // returns null and SetValue throws.
        typeof(StagePreview).GetField("m_ItemSprits", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(preview, items);
        typeof(StagePreview).GetField("m_PanelSprits", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(preview, panels);
    }

    static int PreviewLayer(PanelType type)
    {
        switch (type)
        {
            case PanelType.Stele: return 0;
            case PanelType.Jam: case PanelType.Wafer_floor: case PanelType.Stele_Hide: return 1;
            case PanelType.Bottle_Cage: case PanelType.Ice_Cage: case PanelType.Lolly_Cage: return 3;
            case PanelType.Warp_In: case PanelType.Warp_Out: case PanelType.JellyBearStart: case PanelType.FoodArrive: return 4;
        }
        // Types not listed above go to layer 3 if their name starts with Creator_, else to layer
        // 2, which covers Default_Full, Cracker and Bread_Block.
        return type.ToString().StartsWith("Creator_") ? 3 : 2;
    }
}
