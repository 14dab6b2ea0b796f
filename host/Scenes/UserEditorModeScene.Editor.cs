/*
 * Fills the stage editor in two passes: the palette, then the board. Each palette comp is appended
 * to em.m_ListComp in a fixed order: panels by PanelType and defence, items by ItemType and
 * colour, four drops, then the focus. Default_Full's comp starts selected. The board gets
 * Stage.CellCount EBoard cells in row order, so entry i of m_ListEBoard is column i % Width, row i
 * / Width. Every layer image starts hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage editor: EditorManager with its 81 cells (each with its layer images, two texts and a
/// DropEBoard), the info text and the palette. Palette entries are named Panel_TYPE_DEFENCE,
/// Item_TYPE_COLOUR, Drop_DIR and Etc_Focus, so `click Canvas/Editor/Palette/Item_Normal_RED`
/// picks one.
/// </summary>
public static partial class UserEditorModeScene
{
    static readonly ItemType[] ColourItems = { ItemType.Normal, ItemType.Line_X, ItemType.Line_Y, ItemType.Line_C, ItemType.Bomb, ItemType.Butterfly, ItemType.TimeBomb };
    static readonly ColorType[] Colours = { ColorType.RED, ColorType.YELLOW, ColorType.GREEN, ColorType.BLUE, ColorType.PURPLE, ColorType.ORANGE, ColorType.Rnd };
    static readonly PanelType[] LevelPanels = { PanelType.Stele, PanelType.Cracker, PanelType.Bread_Block, PanelType.Ice_Cage, PanelType.Wafer_floor, PanelType.Jam };

    static partial void BuildEditor()
    {
        GameObject editorObj = Host.Obj("Editor", Host.Find("Canvas"));
        EditorManager em = editorObj.AddComponent<EditorManager>();
        em.m_InfoText = Host.Obj("Info", editorObj).AddComponent<Text>();

        // Palette; the full floor is the comp a fresh editor paints with.
        GameObject palette = Host.Obj("Palette", editorObj);
        foreach (PanelType type in Enum.GetValues(typeof(PanelType)))
        {
            bool floor = type == PanelType.Default_Full || type == PanelType.Default_Empty || type == PanelType.Creator_Empty;
            // Sets the defence range of each panel. The three floor types get one entry at 0, and
            // panels outside LevelPanels get one at 1. Stele runs from 1 to 5 and the other
            // LevelPanels from 1 to 3, so Cracker yields Panel_Cracker_1, _2 and _3.
            int top = floor ? 0 : Array.IndexOf(LevelPanels, type) < 0 ? 1 : type == PanelType.Stele ? 5 : 3;
            for (int d = floor ? 0 : 1; d <= top; d++)
            {
                PanelComp pc = Comp<PanelComp>(palette, "Panel_" + type + "_" + d, CompType.Panel, "ed_" + type + "_" + d);
                pc.m_PanelType = type;
                pc.Defence = d;
                em.m_ListComp.Add(pc);
                // Default_Full has only defence 0, so this selects exactly one comp.
                if (type == PanelType.Default_Full) em.SelectComp = pc;
            }
        }
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            if (type == ItemType.None) continue;
            // Items in ColourItems get one comp per entry of Colours, Rnd included; the rest get
            // one comp with ColorType.None. The object name carries the colour's name, but the
            // sprite name carries its number.
            ColorType[] colors = Array.IndexOf(ColourItems, type) >= 0 ? Colours : new[] { ColorType.None };
            foreach (ColorType color in colors)
            {
                ItemComp ic = Comp<ItemComp>(palette, "Item_" + type + "_" + color, CompType.Item, "ed_item_" + type + "_" + (int)color);
                ic.m_ItemType = type;
                ic.m_ColorType = color;
                em.m_ListComp.Add(ic);
            }
        }
        foreach (DROP_DIR dir in new[] { DROP_DIR.U, DROP_DIR.D, DROP_DIR.L, DROP_DIR.R })
        {
            DropComp dc = Comp<DropComp>(palette, "Drop_" + dir, CompType.Drop, "ed_drop_" + dir);
            dc.m_DropDir = dir;
            em.m_ListComp.Add(dc);
        }
        EtcComp ec = Comp<EtcComp>(palette, "Etc_Focus", CompType.Etc, "ed_focus");
        ec.m_EtcType = EtcType.Focus;
        em.m_ListComp.Add(ec);

        GameObject board = Host.Obj("Board", editorObj);
        for (int i = 0; i < Stage.CellCount; i++)
        {
            GameObject cell = Host.Obj("Cell_" + (i % Stage.Width) + "_" + (i / Stage.Width), board);
            // Cells sit 80 units apart, with rows going down: i = Width + 2 gives Cell_2_1 at
            // (160, -80).
            cell.transform.localPosition = new Vector3(80f * (i % Stage.Width), -80f * (i / Stage.Width), 0f);
            EBoard eb = cell.AddComponent<EBoard>();
            eb.PanelD_Img = Img("PanelD", cell);
            eb.PanelB_Img = Img("PanelB", cell);
            eb.PanelF_Img = Img("PanelF", cell);
            eb.PanelUn_Img = Img("PanelUn", cell);
            eb.PanelUn_Img_Sub = Img("PanelUn_Sub", cell);
            eb.Item_Img = Img("Item", cell);
            eb.PanelUp_Img = Img("PanelUp", cell);
            eb.PanelT_Img = Img("PanelT", cell);
            eb.Etc_Img = Img("Etc", cell);
            eb.PanelB_Text = Host.Obj("PanelB_Text", cell).AddComponent<Text>();
            eb.PanelT_Text = Host.Obj("PanelT_Text", cell).AddComponent<Text>();
            eb.PanelD_Spr1 = new Sprite("ed_floor_1");
            eb.PanelD_Spr2 = new Sprite("ed_floor_2");
            eb.ConveyerBelt1 = new Sprite("ed_belt_straight");
            eb.ConveyerBelt2 = new Sprite("ed_belt_corner");
            eb.ConveyerBelt3 = new Sprite("ed_belt_end");

            GameObject drop = Host.Obj("Drop", cell);
            eb.Drop_EBoard = drop.AddComponent<DropEBoard>();
            // The drop images go in as U, D, L, R, so their index follows that order, the same
            // order as the palette's drop comps.
            foreach (DROP_DIR dir in new[] { DROP_DIR.U, DROP_DIR.D, DROP_DIR.L, DROP_DIR.R })
            {
                eb.Drop_EBoard.m_DropImages.Add(Img("Drop_" + dir, drop));
            }
            em.m_ListEBoard.Add(eb);
        }
    }

    /// <summary>
    /// The comp and its Image share one object. As a BaseComp, its OnClick makes it EditorManager's
    /// SelectComp.
    /// </summary>
    static T Comp<T>(GameObject palette, string name, CompType kind, string sprite) where T : BaseComp
    {
        GameObject obj = Host.Obj(name, palette);
        T comp = obj.AddComponent<T>();
        comp.m_CompType = kind;
        comp.m_Image = obj.AddComponent<Image>();
        comp.m_Image.sprite = new Sprite(sprite);
        return comp;
    }

    /// <summary>
    /// The image is disabled from the start, so a cell shows no layer until something enables it.
    /// </summary>
    static Image Img(string name, GameObject parent)
    {
        Image img = Host.Obj(name, parent).AddComponent<Image>();
        img.enabled = false;
        return img;
    }
}
