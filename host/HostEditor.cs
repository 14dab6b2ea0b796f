/*
 * Drives and reports the stage editor for the text host. Pointer commands become Enter, Exit, Down
 * and Up calls on the editor's cells. s_Hover remembers the cell under the pointer and s_Press the
 * cell a press began on, so Up reaches the pressed cell even after a drag. The registered commands
 * pick a component, scroll, load, save or play a stage, fill the preview and drive the tutorial
 * editor, mostly running one frame so the game reacts. ShowEditor and EdShowPreview turn the cell
 * grid, cell layers, tutorial pieces and preview tiles into text lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The editor scene's part of the host: the pointer on the 9x9 editor cells as the engine's event
/// system delivers it, the editor's commands (pick, wheel, edit, preview, tutorial) and its
/// part of `show` (the cells and the stage's counts, the preview, the tutorial pieces).
/// </summary>
public static partial class Host
{
    /// <summary>
    /// s_Hover is the cell the pointer is over and s_Press the cell the current press began on.
    /// s_Hover becomes null on exit and s_Press is cleared on up.
    /// </summary>
    static EBoard s_Hover, s_Press;
    /// <summary>
    /// Tutorial orders JSON from the last `tutorial save`, kept for `tutorial load` in the same
    /// run; it is null until a save.
    /// </summary>
    static string s_TutorialJson;

    /// <summary>
    /// Maps grid coordinates to an editor cell. It returns null outside the Stage.Width by
    /// Stage.Height grid or when no editor is in the scene.
    /// </summary>
    static EBoard EdCell(int x, int y)
    {
        if (EditorManager.Instance == null || x < 0 || x >= Stage.Width || y < 0 || y >= Stage.Height) return null;
        // Cells are stored row by row, so with a width of 9 the cell at 3,2 is index 3 + 2*9 = 21.
        return EditorManager.Instance.GetEBoard(x + y * Stage.Width);
    }

    /// <summary>
    /// Builds the event data a pointer handler receives: the button, and the object the current
    /// press began on, which is null when nothing is pressed.
    /// </summary>
    static PointerEventData EdPointerData(GameObject press, bool right)
    {
        var data = new PointerEventData(EventSystem.current);
        data.button = right ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
        data.pointerPress = press;
        return data;
    }

    /// <summary>Moves the pointer onto a cell: the cell it leaves gets Exit, the new one Enter.</summary>
    static void EdMoveTo(EBoard cell, bool right)
    {
        // Staying on the same cell sends nothing, so repeated enters don't repeat Enter.
        if (cell == s_Hover) return;
        // Both events carry the pressed cell's object, so a handler can tell a drag from a plain
        // hover.
        if (s_Hover != null) s_Hover.EventPointerExit(EdPointerData(s_Press != null ? s_Press.gameObject : null, right));
        s_Hover = cell;
        if (cell != null) cell.EventPointerEnter(EdPointerData(s_Press != null ? s_Press.gameObject : null, right));
    }

    /// <summary>
    /// Replays one pointer event on the editor grid and then runs one frame.
    /// </summary>
    static partial void Pointer(string kind, int x, int y, bool right)
    {
        EBoard cell = EdCell(x, y);
        // Off-grid positions are dropped except for exit, which needs no cell, so cell is never
        // null in the down and up cases.
        if (cell == null && kind != "exit") return;
        if (s_Hover == null) s_Hover = null;
        if (s_Press == null) s_Press = null;
        switch (kind)
        {
            case "enter":
                EdMoveTo(cell, right);
                break;
            case "down":
                EdMoveTo(cell, right);
                // Remembered so the matching Up goes to this cell even if the pointer has moved
                // on.
                s_Press = cell;
                cell.EventPointerDown(EdPointerData(cell.gameObject, right));
                break;
            case "up":
                EdMoveTo(cell, right);
                // The engine sends Up to the object the press began on.
                EBoard press = s_Press ?? cell;
                // Cleared before Up is sent so later moves report no press. An Up with no recorded
                // press goes to the cell under the pointer.
                s_Press = null;
                press.EventPointerUp(EdPointerData(press.gameObject, right));
                break;
            case "exit":
                EdMoveTo(null, right);
                break;
        }
        // One frame lets the cell's handlers and the editor react before the next command.
        EngineHost.Step(1);
    }

    static partial void RegisterEditorCommands()
    {
        // pick NAME clicks the first editor component whose object name matches exactly, by
        // sending it OnClick.
        Commands["pick"] = (a, sb) =>
        {
            BaseComp comp = EditorManager.Instance == null ? null : EditorManager.Instance.m_ListComp.Find(c => c.name == a[1]);
            if (comp == null) { sb.AppendLine("no comp " + a[1]); return; }
            EngineHost.SendMessage(comp.gameObject, "OnClick");
            EngineHost.Step(1);
        };
        Commands["wheel"] = (a, sb) =>
        {
            // wheel X Y up|down [ctrl] scrolls over a cell; an off-grid cell does nothing.
            EBoard cell = EdCell(I(a[1]), I(a[2]));
            if (cell == null) return;
            EdMoveTo(cell, false);
            // Any word other than up scrolls down.
            EngineHost.ScrollWheel = a[3].ToLowerInvariant() == "up" ? 1f : -1f;
            if (a.Length > 4 && a[4].ToLowerInvariant() == "ctrl") EngineHost.PressKey(KeyCode.LeftControl);
            EngineHost.Step(1);
            // The wheel value is reset after the frame, so only that one frame sees the scroll.
            EngineHost.ScrollWheel = 0f;
        };
        Commands["edit"] = EdStageCommand;
        Commands["preview"] = EdPreviewCommand;
        Commands["tutorial"] = EdTutorialCommand;
    }

    /// <summary>
    /// edit new|load N|save N|play|moves N acts on the editor's current stage.
    /// </summary>
    static void EdStageCommand(string[] a, StringBuilder sb)
    {
        EditorManager em = EditorManager.Instance;
        if (em == null) { sb.AppendLine("no editor in this scene"); return; }
        switch (a[1].ToLowerInvariant())
        {
            case "new": em.LoadStage(new Stage()); break;
            case "load": em.LoadStage(I(a[2])); break;
            case "save": em.SaveStage(I(a[2])); sb.AppendLine("saved stage " + I(a[2])); break;
            // play waits for the match board first and returns without a frame if the board never
            // appears.
            case "play": if (!BoardReady(sb)) return; em.PlayStage(); break;
            // Changes the move limit on the stage being edited and refreshes the info text at
            // once.
            case "moves": em.CSD.limit_Move = I(a[2]); em.TextInfoUpdate(); break;
            // Unknown words print the usage and skip the frame step.
            default: sb.AppendLine("edit new|load N|save N|play|moves N"); return;
        }
        EngineHost.Step(1);
    }

    /// <summary>
    /// preview edit|key K|N fills the preview from the stage being edited, from a stage key, or
    /// from stage index N, then prints it.
    /// </summary>
    static void EdPreviewCommand(string[] a, StringBuilder sb)
    {
        StagePreview preview = UnityEngine.Object.FindObjectOfType(typeof(StagePreview)) as StagePreview;
        if (preview == null || EditorManager.Instance == null) { sb.AppendLine("no preview in this scene"); return; }
        // edit serializes the editor's stage, so the preview shows changes that have not been
        // saved.
        if (a.Length > 1 && a[1].ToLowerInvariant() == "edit")
            preview.Init(DataManager.Serialize(EditorManager.Instance.CSD));
        else if (a.Length > 2 && a[1].ToLowerInvariant() == "key")
            preview.InitStageKey(a[2]);
        else
        {
            // Any other first word is read as a stage index.
            preview.StageIndex = I(a[1]);
            preview.Init();
        }
        EdShowPreview(preview, sb);
    }

    /// <summary>
    /// tutorial open N|play|reset|save|load drives the tutorial editor.
    /// </summary>
    static void EdTutorialCommand(string[] a, StringBuilder sb)
    {
        TutorialManagerEditor tme = TutorialManagerEditor.Instance;
        if (tme == null) { sb.AppendLine("no tutorial editor in this scene"); return; }
        switch (a[1].ToLowerInvariant())
        {
            case "open":
                // A failed open still prints its message and runs the frame.
                if (!tme.Load(I(a[2]))) sb.AppendLine("no tutorial " + a[2]);
                break;
            case "play": tme.Play(); break;
            case "reset": tme.ResetAll(); break;
            case "save":
                // The saved JSON is both printed and kept, so a later load in the same run
                // restores these orders.
                s_TutorialJson = tme.SaveOrders();
                sb.AppendLine(s_TutorialJson);
                break;
            case "load":
                // load before any save has nothing to restore and returns without a frame.
                if (s_TutorialJson == null) { sb.AppendLine("nothing saved"); return; }
                tme.LoadOrders(s_TutorialJson);
                break;
            default: sb.AppendLine("tutorial open N|play|reset|save|load"); return;
        }
        EngineHost.Step(1);
    }

    /// <summary>The piece templates a TutorialManagerEditor copies, by TutorialItemType: Item, Animation, Panel, Parent.</summary>
    public static void BuildTutorialPrefabs(TutorialManagerEditor tme, GameObject parent)
    {
        // Templates sit under an inactive parent, so they stay hidden until copied.
        GameObject prefabs = Obj("Prefabs", parent);
        prefabs.SetActive(false);
        // Enum.GetValues returns values in ascending order, so m_ItemPrefabs gets one piece per
        // type in that order.
        foreach (TutorialItemType type in Enum.GetValues(typeof(TutorialItemType)))
        {
            GameObject piece = Obj("Piece" + type, prefabs);
            TutorialItem item = piece.AddComponent<TutorialItem>();
            if (type != TutorialItemType.Parent)
            {
                // Pieces other than Parent get a sprite named after the type, e.g. tuto_item_1 for
                // Item.
                string name = "tuto_" + type.ToString().ToLowerInvariant();
                piece.AddComponent<SpriteRenderer>().sprite = new Sprite(name + "_1");
                // Item pieces also get six colour sprites with suffixes 1 to 6; the first has the
                // same name as the piece's starting sprite.
                if (type == TutorialItemType.Item)
                    for (int c = 1; c <= 6; c++) item.m_ColorSprites.Add(new Sprite(name + "_" + c));
            }
            if (type == TutorialItemType.Animation)
            {
                UI2DSpriteAnimation anim = piece.AddComponent<UI2DSpriteAnimation>();
                // Four frames named tuto_animation_f0 to tuto_animation_f3. The renderer starts on
                // frame 0, and the animation plays once and stays off until something enables it.
                anim.frames = Enumerable.Range(0, 4).Select(i => new Sprite("tuto_animation_f" + i)).ToArray();
                piece.GetComponent<SpriteRenderer>().sprite = anim.frames[0];
                anim.loop = false;
                anim.enabled = false;
            }
            tme.m_ItemPrefabs.Add(piece);
        }
    }

    /// <summary>
    /// Rounds to two decimals and prints up to two digits with a dot. The r == 0 test turns -0 into
    /// 0, so -0.004 prints 0, not -0. Math.Round rounds halves to even, so 0.125 prints 0.12.
    /// </summary>
    static string EdF(float v) { double r = Math.Round(v, 2); return (r == 0 ? 0 : r).ToString("0.##", CultureInfo.InvariantCulture); }
    static string EdV3(Vector3 v) { return EdF(v.x) + "," + EdF(v.y) + "," + EdF(v.z); }
    /// <summary>
    /// Only x and y are printed, as for 2D positions and scales.
    /// </summary>
    static string EdV(Vector3 v) { return "(" + EdF(v.x) + "," + EdF(v.y) + ")"; }

    static partial void ShowEditor(StringBuilder sb)
    {
        EditorManager em = EditorManager.Instance;
        // The grid is printed only once every cell exists; a partly built editor prints nothing
        // here.
        if (em != null && em.m_ListEBoard.Count == Stage.CellCount)
        {
            sb.AppendLine("editor: select " + (em.SelectComp != null ? em.SelectComp.name : "none") + (em.isControl ? ", ctrl" : ""));
            sb.AppendLine("editor info: " + (em.m_InfoText != null ? em.m_InfoText.text : ""));
            // Details are gathered while the rows are built and printed after the whole grid, so
            // the grid lines stay together.
            var details = new List<string>();
            for (int y = 0; y < Stage.Height; y++)
            {
                var row = new StringBuilder("editor row " + y + ":");
                for (int x = 0; x < Stage.Width; x++)
                {
                    EBoard eb = em.m_ListEBoard[x + y * Stage.Width];
                    row.Append(' ').Append(EdCellCode(eb));
                    string d = EdCellDetail(eb);
                    // Cells with nothing beyond their code print no detail line.
                    if (d.Length > 0) details.Add("editor cell " + x + "," + y + ":" + d);
                }
                sb.AppendLine(row.ToString());
            }
            foreach (string d in details) sb.AppendLine(d);
        }

        TutorialManager tm = TutorialManager.Instance;
        if (tm != null)
            sb.AppendLine("tutorial manager: " + (tm.IsPlay ? "showing" : "off") + (tm.isTutorial ? ", tutorial stage" : ""));

        TutorialManagerEditor tme = TutorialManagerEditor.Instance;
        // The tutorial block is skipped while the editor has no pieces.
        if (tme != null && tme.m_ListItem.Count > 0)
        {
            // Each order prints as its class name without Tutorial, then @ID and #Order.
            sb.AppendLine("tutorial: " + (tme.IsPlaying ? "playing" : "stopped") + ", orders " +
                string.Join(" ", tme.m_ListOrder.Select(o => o.GetType().Name.Replace("Tutorial", "") + "@" + o.ID + "#" + o.Order)));
            foreach (TutorialItem item in tme.m_ListItem)
            {
                if (item == null) continue;
                Transform t = item.transform;
                SpriteRenderer sr = item.GetComponent<SpriteRenderer>();
                // A piece counts as shown when it is active in the hierarchy and its renderer, if
                // it has one, is enabled.
                bool visible = item.gameObject.activeInHierarchy && (sr == null || sr.enabled);
                sb.AppendLine("tutorial piece " + item.ID + ": pos " + EdV(t.position) + " scale " + EdV(t.localScale) +
                    " rot " + EdF(t.eulerAngles.z) + " alpha " + (sr != null ? EdF(sr.color.a) : "-") + " color " + item.Color +
                    " sprite " + (sr != null && sr.sprite != null ? sr.sprite.name : "-") + (visible ? " shown" : " hidden"));
            }
        }
    }

    /// <summary>
    /// Builds a two-character code: .. for a missing or empty default panel, ce for a creator, ##
    /// for no item but an under or upper panel, and __ for plain empty floor. Otherwise the code is
    /// the item type followed by its colour.
    /// </summary>
    static string EdCellCode(EBoard eb)
    {
        if (eb.PanelD_Comp == null || eb.PanelD_Comp.m_PanelType == PanelType.Default_Empty) return "..";
        if (eb.PanelD_Comp.m_PanelType == PanelType.Creator_Empty) return "ce";
        if (eb.Item_Comp == null) return eb.PanelUn_Comp != null || eb.PanelUp_Comp != null ? "##" : "__";
        // Normal items print o and other types the first letter of their name, so two types with
        // the same first letter look alike.
        string type = eb.Item_Comp.m_ItemType == ItemType.Normal ? "o" : eb.Item_Comp.m_ItemType.ToString().Substring(0, 1);
        ColorType c = eb.Item_Comp.m_ColorType;
        // None prints -, Rnd prints * and any other colour its first letter, so a Normal item with
        // no colour gives o-.
        return type + (c == ColorType.None ? "-" : c == ColorType.Rnd ? "*" : c.ToString().Substring(0, 1));
    }

    /// <summary>
    /// Lists the layers the code can't show. Each part starts with a space, and an empty string
    /// means there is nothing to add.
    /// </summary>
    static string EdCellDetail(EBoard eb)
    {
        var sb = new StringBuilder();
        if (eb.PanelB_Comp != null) sb.Append(" B=" + eb.PanelB_Comp.m_PanelType + "/" + eb.PanelB_Comp.Defence + " v" + eb.PanelB_Value);
        if (eb.PanelF_Comp != null) sb.Append(" F=" + eb.PanelF_Comp.m_PanelType + "/" + eb.PanelF_Comp.Defence);
        if (eb.PanelUn_Comp != null)
        {
            sb.Append(" Un=" + eb.PanelUn_Comp.m_PanelType + "/" + eb.PanelUn_Comp.Defence);
            if (eb.PanelUn_Comp.m_PanelType == PanelType.ConveyerBelt)
            {
                ConveyerBeltInfo ci = eb.m_ConveyerBeltInfo;
                // Conveyor cells also print their type, in and out directions, chain index, sprite
                // name, rotation and whether the end mark is on.
                sb.Append("[" + ci.Type + " " + ci.Dir_In + ">" + ci.Dir_Out + " chain " + ci.WaropIndex + " " + eb.PanelUn_Img.sprite.name +
                    " rot " + EdV3(eb.PanelUn_Img.transform.localEulerAngles) +
                    (eb.PanelUn_Img_Sub.enabled ? " end mark" : "") + "]");
            }
        }
        if (eb.PanelUp_Comp != null) sb.Append(" Up=" + eb.PanelUp_Comp.m_PanelType + "/" + eb.PanelUp_Comp.Defence);
        if (eb.PanelT_Comp != null) sb.Append(" T=" + eb.PanelT_Comp.m_PanelType + " v" + eb.PanelT_Value);
        if (eb.Etc_Img.enabled) sb.Append(" focus");
        List<DROP_DIR> drops = eb.Drop_EBoard.DropComps;
        // A single U drop is not printed. An empty list prints drop=none, and several directions
        // print comma-separated.
        if (!(drops.Count == 1 && drops[0] == DROP_DIR.U)) sb.Append(" drop=" + (drops.Count == 0 ? "none" : string.Join(",", drops)));
        return sb.ToString();
    }

    /// <summary>
    /// Prints the preview root's position and then one line per grid row of the tiles under it.
    /// </summary>
    static void EdShowPreview(StagePreview preview, StringBuilder sb)
    {
        sb.AppendLine("preview root " + EdV(preview.Root.transform.localPosition));
        // Tiles are read in hierarchy order and indexed row by row, so there must be at least
        // Width times Height of them, in cell order.
        var tiles = preview.Root.GetComponentsInChildren<StagePreviewItem>();
        for (int y = 0; y < Stage.Height; y++)
        {
            var row = new StringBuilder("preview row " + y + ":");
            for (int x = 0; x < Stage.Width; x++)
            {
                StagePreviewItem tile = tiles[x + y * Stage.Width];
                // Panel layers that have a sprite print with the panel_ prefix removed, joined
                // with + and shown in brackets after the cell.
                string panels = string.Join("+", tile.Panels.Where(p => !string.IsNullOrEmpty(p.spriteName)).Select(p => p.spriteName.Replace("panel_", "")));
                // A tile without a default panel prints a dot. Otherwise it prints the item sprite
                // name without item_, or _ when there is no item sprite.
                string cell = string.IsNullOrEmpty(tile.DefaultPanel.spriteName) ? "." : tile.Item.spriteName.Replace("item_", "");
                if (cell.Length == 0) cell = "_";
                row.Append(' ').Append(cell).Append(panels.Length > 0 ? "[" + panels + "]" : "");
            }
            sb.AppendLine(row.ToString());
        }
    }
}
