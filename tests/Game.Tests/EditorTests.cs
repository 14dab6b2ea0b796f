/*
 * Drives the stage editor in the UserEditorMode scene through the same text commands the host
 * accepts, then checks the result in three places: the stage data the editor builds (CSD), the
 * per-cell board objects, and the editor's info line. Each test loads the scene again first, so no
 * painting carries over from one test to the next. "pick" chooses what to place. The pointer
 * commands paint it, and a right pointer removes it. "wheel" turns conveyor ends or steps a warp's
 * number. The "edit" commands set the move limit and save, clear or load stages.
 */
using System.Linq;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// The editor of the scene loaded most recently; it is read on each call, so it follows a
    /// reload.
    /// </summary>
    static EditorManager Editor { get { return EditorManager.Instance; } }
    static Stage CSD { get { return EditorManager.Instance.CSD; } }
    /// <summary>
    /// Looks up a cell by its board index. I(x, y) gives that index row by row: the tests use a
    /// width of 9, so I(4, 0) is 4 and I(8, 8) is 80.
    /// </summary>
    static EBoard Cell(int x, int y) { return EditorManager.Instance.GetEBoard(x + y * Stage.Width); }
    static int I(int x, int y) { return x + y * Stage.Width; }

    /// <summary>
    /// The coordinates come in x, y pairs, and at least one pair is needed. The first pair is where
    /// the pointer goes down, each later pair is entered in turn, and the pointer comes up on the
    /// last. For example, Paint("Panel_Jam_1", 2, 2, 3, 2, 4, 2) sends down 2 2, enter 3 2, enter 4
    /// 2, up 4 2. With a single pair the pointer goes down and up on the same cell.
    /// </summary>
    static void Paint(string comp, params int[] xy)
    {
        Host.Do("pick " + comp);
        Host.Do("pointer down " + xy[0] + " " + xy[1]);
        for (int i = 2; i < xy.Length; i += 2) Host.Do("pointer enter " + xy[i] + " " + xy[i + 1]);
        Host.Do("pointer up " + xy[xy.Length - 2] + " " + xy[xy.Length - 1]);
    }

    /// <summary>
    /// Picks the component and then clicks the right button on one cell, which removes that
    /// component from the cell rather than placing it.
    /// </summary>
    static void RightClick(string comp, int x, int y)
    {
        Host.Do("pick " + comp);
        Host.Do("pointer down " + x + " " + y + " right");
        Host.Do("pointer up " + x + " " + y + " right");
    }

    /// <summary>
    /// Returns the cell's first panel of that type, or null when the cell's panel list has none of
    /// that type.
    /// </summary>
    static PanelData Panel(Stage stage, int index, PanelType type)
    {
        return stage.panels[index].listinfo.FirstOrDefault(p => p.paneltype == type);
    }

    [Fact]
    public void PaintingCells_WritesTheStage_AndASavedStageLoadsBackTheSame()
    {
        TestScene.Load("UserEditorMode");
        Paint("Item_Line_X_BLUE", 0, 0);
        Paint("Panel_Jam_1", 2, 2, 3, 2, 4, 2);
        Paint("Panel_Default_Empty_0", 8, 8);
        Paint("Etc_Focus", 4, 0);
        Paint("Drop_D", 5, 5);
        Host.Do("edit moves 17");

        Assert.Equal(ItemType.Line_X, CSD.items[0]);
        Assert.Equal(ColorType.BLUE, CSD.colors[0]);
        Assert.All(new[] { I(2, 2), I(3, 2), I(4, 2) }, i => Assert.NotNull(Panel(CSD, i, PanelType.Jam)));
        Assert.Equal(PanelType.Default_Empty, CSD.panels[80].listinfo.Single().paneltype);
        Assert.Equal(ItemType.None, CSD.items[80]);
        Assert.Equal(new[] { 4 }, CSD.focus);
        Assert.Equal(new[] { DROP_DIR.U, DROP_DIR.D }, CSD.DropDirs[I(5, 5)]);
        // Emptying (8, 8) takes that cell out of both the cell count and the item count, which
        // leaves 80 of the 81. Jam 3 counts the three cells the drag covered.
        Assert.Equal("Cells 80 Items 80 Drops 82 Focus 1 Moves 17 Jam 3", Editor.m_InfoText.text);

        Host.Do("edit save 1");
        // Takes a snapshot of the printed state while stage 1 is saved, so it can be compared
        // after a clear and a reload.
        string shown = Host.Do("show");
        Assert.Contains("editor cell 2,2: F=Jam/1", shown);
        Host.Do("edit new");
        Assert.Null(Cell(2, 2).PanelF_Comp);
        Host.Do("edit load 1");
        // Stage 99 was never saved. The checks below expect this load to leave stage 1 and its
        // layout in place.
        Host.Do("edit load 99");

        Assert.Equal(1, Editor.m_StageIndex);
        // Only the editor's own lines are compared, because other printed lines may differ between
        // the two calls.
        Assert.Equal(shown.Split('\n').Where(l => l.StartsWith("editor")), Host.Do("show").Split('\n').Where(l => l.StartsWith("editor")));
        Assert.Equal(ItemType.Line_X, Cell(0, 0).Item_Comp.m_ItemType);
        Assert.True(Cell(4, 0).Etc_Img.enabled);

        // A first play of the game goes into stage 1, which is now the saved one.
        ShellTest.Start(null, UnityEngine.EngineHost.DataFolder);
        Host.Do("wait 3");
        Assert.Equal(MatchState.Playing, MatchManager.Instance.m_MatchState);
        Assert.Equal(17, MatchManager.Instance.m_CSD.limit_Move);
        Assert.NotNull(Panel(MatchManager.Instance.m_CSD, I(3, 2), PanelType.Jam));
        // Checks the match's printed board for cell 0, which should show the item painted there in
        // the editor.
        Assert.Contains("  0 XB ", Host.Do("show"));
    }

    [Fact]
    public void DraggedConveyor_BecomesOneChain_WheelTurnsItsEnds_AndAClosedLoopIsAllMid()
    {
        TestScene.Load("UserEditorMode");
        // The drag runs right along row 5 and then turns down to (3, 6). So the third cell leaves
        // toward the bottom, and the last cell is entered from the top.
        Paint("Panel_ConveyerBelt_1", 1, 5, 2, 5, 3, 5, 3, 6);
        ConveyerBeltInfo[] chain = { Cell(1, 5).m_ConveyerBeltInfo, Cell(2, 5).m_ConveyerBeltInfo, Cell(3, 5).m_ConveyerBeltInfo, Cell(3, 6).m_ConveyerBeltInfo };
        Assert.Equal(new[] { ConveyerBeltType.Start, ConveyerBeltType.Mid, ConveyerBeltType.Mid, ConveyerBeltType.End }, chain.Select(c => c.Type));
        Assert.Equal(new[] { ConveyerBeltDir.Left, ConveyerBeltDir.Left, ConveyerBeltDir.Left, ConveyerBeltDir.Top }, chain.Select(c => c.Dir_In));
        Assert.Equal(new[] { ConveyerBeltDir.Right, ConveyerBeltDir.Right, ConveyerBeltDir.Bottom, ConveyerBeltDir.Right }, chain.Select(c => c.Dir_Out));
        // Every cell of one dragged chain records the index of its first cell: I(1, 5) = 1 + 5 × 9
        // = 46.
        Assert.All(chain, c => Assert.Equal(I(1, 5), c.WaropIndex));
        Assert.True(Cell(1, 5).PanelUn_Img_Sub.enabled);
        Assert.False(Cell(2, 5).PanelUn_Img_Sub.enabled);

        // The wheel turns a Start's entry and an End's exit; a Mid ignores it. Each turn is saved.
        Host.Do("wheel 1 5 down");
        Host.Do("wheel 3 6 up");
        Host.Do("wheel 2 5 down");
        Assert.Equal(ConveyerBeltDir.Top, Cell(1, 5).m_ConveyerBeltInfo.Dir_In);
        Assert.Equal(ConveyerBeltDir.Top, Cell(3, 6).m_ConveyerBeltInfo.Dir_Out);
        Assert.Equal(ConveyerBeltDir.Left, Cell(2, 5).m_ConveyerBeltInfo.Dir_In);
        // Reads back the JSON stored in the stage's panel data. This proves the wheel turn reached
        // the saved stage and not just the cell on screen.
        var saved = JsonFx.Json.JsonReader.Deserialize<ConveyerBeltInfo>(Panel(CSD, I(1, 5), PanelType.ConveyerBelt).addData);
        Assert.Equal(ConveyerBeltDir.Top, saved.Dir_In);

        // With the control key the wheel steps a warp's number instead, never below 0.
        Paint("Panel_Warp_In_1", 1, 5);
        // The steps are up, up, down, down, down, up, so the number goes 0 → 1 → 2 → 1 → 0 → 0
        // (held at the floor) → 1.
        Host.Do("wheel 1 5 up ctrl");
        Host.Do("wheel 1 5 up ctrl");
        Host.Do("wheel 1 5 down ctrl");
        Host.Do("wheel 1 5 down ctrl");
        Host.Do("wheel 1 5 down ctrl");
        Host.Do("wheel 1 5 up ctrl");
        Assert.Equal(1, Panel(CSD, I(1, 5), PanelType.Warp_In).value);
        // Placing the warp on the belt's first cell leaves that belt's turned entry as it was.
        Assert.Equal(ConveyerBeltDir.Top, Cell(1, 5).m_ConveyerBeltInfo.Dir_In);

        // A square whose Start enters from its End and whose End leaves into its Start is a loop.
        Paint("Panel_ConveyerBelt_1", 0, 7, 1, 7, 1, 8, 0, 8);
        // Turning only the Start's entry is not enough: the chain stays open until its End also
        // leaves into the Start.
        Host.Do("wheel 0 7 up");
        Assert.Equal(ConveyerBeltType.Start, Cell(0, 7).m_ConveyerBeltInfo.Type);
        Host.Do("wheel 0 8 up");
        Assert.All(new[] { Cell(0, 7), Cell(1, 7), Cell(1, 8), Cell(0, 8) }, c => Assert.Equal(ConveyerBeltType.Mid, c.m_ConveyerBeltInfo.Type));
        Assert.False(Cell(0, 8).PanelUn_Img_Sub.enabled);

        // One cell dragged alone keeps the belt's default ends.
        Paint("Panel_ConveyerBelt_1", 6, 0);
        Assert.Equal(ConveyerBeltType.Start, Cell(6, 0).m_ConveyerBeltInfo.Type);
    }

    [Fact]
    public void StagePreview_OfASavedStage_ShowsTheSameLayout()
    {
        TestScene.Load("UserEditorMode");
        Paint("Item_Bomb_GREEN", 4, 4);
        Paint("Panel_ConveyerBelt_1", 0, 3, 1, 3);
        // Empties all of column 0. The previews show such a cell as "." at the start of each row,
        // and the belt's first cell at (0, 3) is overwritten.
        for (int y = 0; y < 9; y++) Paint("Panel_Default_Empty_0", 0, y);
        Host.Do("edit save 902");

        string preview = Host.Do("preview 902");
        // The preview of the saved stage and the preview of the stage being edited must print the
        // same text.
        Assert.Equal(preview, Host.Do("preview edit"));
        string[] rows = preview.Split('\n');
        Assert.Contains("preview root (-36,0)", rows);
        string row4 = rows.First(r => r.StartsWith("preview row 4:"));
        Assert.StartsWith("preview row 4: . Normal_1 Normal_1 Normal_1 Bomb_3 ", row4);
        Assert.StartsWith("preview row 3: . Normal_1[ConveyerBelt_1] ", rows.First(r => r.StartsWith("preview row 3:")));
    }

    [Fact]
    public void SteleAndTwoByTwoPieces_TakeTheirFootprintOrWhatFits()
    {
        TestScene.Load("UserEditorMode");
        Paint("Panel_Stele_3", 7, 7);
        // All four cells of the 2×2 stele point back to the anchor index I(7, 7) = 70.
        Assert.All(new[] { Cell(7, 7), Cell(8, 7), Cell(7, 8), Cell(8, 8) }, c => Assert.Equal(I(7, 7), c.PanelB_Value));
        Assert.Equal(3, Panel(CSD, I(8, 8), PanelType.Stele).defence);

        // Overlapping another stele or leaving the board places nothing.
        Paint("Panel_Stele_1", 6, 7);
        Paint("Panel_Stele_1", 8, 0);
        Assert.Null(Cell(6, 7).PanelB_Comp);
        Assert.Null(Cell(8, 0).PanelB_Comp);

        // A cake on the bottom row places only the parts on the board; its cells lose their items.
        Paint("Panel_Cake_A_1", 3, 8);
        Assert.Equal(PanelType.Cake_A, Cell(3, 8).PanelUn_Comp.m_PanelType);
        Assert.Equal(PanelType.Cake_B, Cell(4, 8).PanelUn_Comp.m_PanelType);
        Assert.Equal(ItemType.None, CSD.items[I(4, 8)]);
        // The first ten words of the info line are the five fixed label and count pairs, Cells
        // through Moves. The next four words are the cake counts.
        Assert.Equal("Cake_A 1 Cake_B 1", string.Join(" ", Editor.m_InfoText.text.Split(' ').Skip(10).Take(4)));

        // On the last column only the cell below is placed.
        Paint("Panel_Cake_A_1", 8, 2);
        Assert.Equal(PanelType.Cake_C, Cell(8, 3).PanelUn_Comp.m_PanelType);
        // The cell to the right of (8, 2) has index 26 + 1 = 27, which is I(0, 3). This check
        // makes sure the cake's right part does not wrap onto the next row.
        Assert.Null(Cell(0, 3).PanelUn_Comp);
    }

    [Fact]
    public void PanelsThatTakeTheCell_RefuseItemsAndFloorMissions_UntilRemoved()
    {
        TestScene.Load("UserEditorMode");
        Paint("Panel_Fixed_Block_1", 2, 2);
        Paint("Item_Normal_RED", 2, 2);
        Paint("Panel_Jam_1", 2, 2);
        Assert.Null(Cell(2, 2).Item_Comp);
        Assert.Null(Cell(2, 2).PanelF_Comp);

        RightClick("Panel_Fixed_Block_1", 2, 2);
        Assert.Null(Cell(2, 2).PanelUn_Comp);
        // After the block is removed, the cell's colour goes back to Rnd.
        Assert.Equal(ColorType.Rnd, CSD.colors[I(2, 2)]);

        // Removing a full floor empties the cell, drop arrows too; the empty tool fills it again.
        RightClick("Panel_Default_Full_0", 3, 3);
        Assert.Equal(PanelType.Default_Empty, CSD.panels[I(3, 3)].listinfo.Single().paneltype);
        Assert.Empty(CSD.DropDirs[I(3, 3)]);
        RightClick("Panel_Default_Empty_0", 3, 3);
        Assert.Equal(PanelType.Default_Full, CSD.panels[I(3, 3)].listinfo.Single().paneltype);
    }

    [Fact]
    public void RightClicks_RemoveWhatThePickedCompPlaced()
    {
        TestScene.Load("UserEditorMode");
        Paint("Item_Line_Y_RED", 1, 1, 2, 1);
        RightClick("Item_Line_Y_RED", 1, 1);
        // Holding the control key, the same right click clears the item altogether, where a plain
        // right click left a Normal piece.
        Host.Do("key leftcontrol");
        Host.Do("pointer down 2 1 right");
        Host.Do("pointer up 2 1 right");
        Assert.Equal(ItemType.Normal, CSD.items[I(1, 1)]);
        Assert.Equal(ItemType.None, CSD.items[I(2, 1)]);

        Paint("Drop_L", 4, 4);
        RightClick("Drop_L", 4, 4);
        Assert.Empty(CSD.DropDirs[I(4, 4)]);

        Paint("Etc_Focus", 5, 5, 6, 5);
        Assert.Contains("Focus 2 ", Editor.m_InfoText.text);
        RightClick("Etc_Focus", 5, 5);
        // Only the focus that was right-clicked is removed; the other painted focus cell stays in
        // the list.
        Assert.Equal(new[] { I(6, 5) }, CSD.focus);
        Assert.Contains("Focus 1 ", Editor.m_InfoText.text);
    }
}
