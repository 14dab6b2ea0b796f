using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The match board as the game scene builds it, played with the host's swap and touch commands.
/// Boards are painted first with a four-colour pattern (YELLOW..PURPLE) that holds no line, so
/// RED and ORANGE lines are only where a test makes them.
/// </summary>
public class MatchTests
{
    static MatchManager MM { get { return MatchManager.Instance; } }

    /// <summary>A first play goes straight into stage 1; other stages start from there.</summary>
    internal static void StartStage(int stage)
    {
        TestScene.Load("Threematch");
        EngineHost.StepSeconds(3f);
        Assert.Equal(1, MM.m_StageIndex);
        if (stage != 1)
            Host.Do("play " + stage);
        if (TutorialManager.Instance.IsPlay)
            TutorialManager.Instance.OnClick_Skip();
        Assert.Equal(StepType.Move, MM.m_StepType);
    }

    public static Board B(int x, int y) { return MM.m_ListBoard[x + y * Stage.Width]; }

    internal static void Paint()
    {
        foreach (Board b in MM.m_ListBoard)
            if (b.m_Item is NormalItem && b.m_Item.m_ItemType == ItemType.Normal)
                b.m_Item.SetColor((ColorType)(2 + (b.X + 2 * b.Y) % 4));
    }

    internal static void Set(ColorType color, params int[] xy)
    {
        for (int i = 0; i < xy.Length; i += 2)
            B(xy[i], xy[i + 1]).m_Item.SetColor(color);
    }

    static int Top() { return Popup_Manager.INSTANCE.popup_stack.Count > 0 ? Popup_Manager.INSTANCE.popup_stack.Peek() : -1; }

    /// <summary>A swap making a row of three: the row bursts, the pieces above fall one cell, new
    /// pieces come in at the top, a move is spent and the burst scores.</summary>
    [Fact]
    public void SwapMakingALine_BurstsItThePiecesAboveFallAndNewOnesComeIn()
    {
        StartStage(1);
        Paint();
        Set(ColorType.ORANGE, 0, 4, 1, 4, 2, 5);
        ColorType[,] before = new ColorType[3, 4];
        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 4; y++)
                before[x, y] = B(x, y).m_Item.m_Color;

        Host.Do("swap 2 5 2 4");

        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 4; y++)
                Assert.Equal(before[x, y], B(x, y + 1).m_Item.m_Color);
        Assert.All(MM.m_ListBoard, b => Assert.NotNull(b.m_Item));
        Assert.Equal(19, MM.m_CSD.limit_Move);
        Assert.True(MM.GameScore >= 180);
        Assert.Equal("19", UI_ThreeMatch.Instance.MoveLabel.text);
        Assert.Equal(StepType.Move, MM.m_StepType);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>A swap that makes no match is undone and spends nothing; a swap of cells that are
    /// not neighbours does not happen at all.</summary>
    [Fact]
    public void SwapWithoutMatch_IsUndoneAndSpendsNoMove()
    {
        StartStage(1);
        Paint();
        Item a = B(0, 0).m_Item, b = B(1, 0).m_Item;

        Host.Do("swap 0 0 1 0");
        Assert.Same(a, B(0, 0).m_Item);
        Assert.Same(b, B(1, 0).m_Item);
        Assert.Same(B(0, 0), a.m_Board);
        Assert.Equal(B(0, 0).transform.position, a.transform.position);

        Set(ColorType.ORANGE, 0, 4, 1, 4, 3, 4);
        Host.Do("swap 3 4 2 5");
        Assert.Equal(20, MM.m_CSD.limit_Move);
        Assert.Equal(0, MM.GameScore);
        Assert.Equal(ColorType.ORANGE, B(3, 4).m_Item.m_Color);
    }

    /// <summary>Meeting the mission gives bonus time (the remaining moves become bonus pieces that
    /// burst), then the clear: popup 16, then the result popup 18, and the stars are saved.</summary>
    [Fact]
    public void MissionMet_BonusTimeThenClearWithResultPopupAndSavedStars()
    {
        StartStage(1);
        MissionManager.Instance.m_MissionNow[0] = 7;
        Paint();
        Set(ColorType.RED, 0, 4, 1, 4, 2, 5);

        Host.Do("swap 2 5 2 4");

        Assert.Equal(MatchState.GameClear, MM.m_MatchState);
        Assert.Equal(0, MM.m_CSD.limit_Move);
        Assert.Equal(19, MM.m_RemainMove);
        Assert.Equal(18, Top());
        Assert.DoesNotContain(16, Popup_Manager.INSTANCE.popup_stack);
        Assert.Null(MM.GetSpecialItem());
        int stars = MM.GetStarCount();
        Assert.InRange(stars, 1, 3);
        Assert.Equal(stars, GameManager.Instance.m_GameData.GetBestStarCount(1));
        Assert.Contains("1:" + stars + ":" + MM.GameScore, PlayerPrefs.GetString("StageSaveData"));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>The last move spent without meeting the mission fails the stage with popup 4
    /// (more moves for gold); buying them plays on.</summary>
    [Fact]
    public void MovesRunOut_FailWithContinuePopup_BuyingMovesPlaysOn()
    {
        StartStage(1);
        MM.m_CSD.limit_Move = 1;
        Paint();
        Set(ColorType.ORANGE, 0, 4, 1, 4, 2, 5);

        Host.Do("swap 2 5 2 4");

        Assert.Equal(MatchState.GameFail, MM.m_MatchState);
        Assert.Equal(FailType.Limit_Move, MissionManager.Instance.m_FailType);
        Assert.Equal(4, Top());

        // Too little gold opens the shop over it; enough buys the moves and plays on.
        GameData data = GameManager.Instance.m_GameData;
        int price = TableDataManager.Instance.m_buyprice.First(r => r.type == "continue").buyprice;
        data.MyGold = price - 1;
        Host.Do("click Popups/Popup4/BuyButton");
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(new[] { 2, 4 }, Popup_Manager.INSTANCE.popup_stack.ToArray());
        Assert.Equal(price - 1, data.MyGold);
        Host.Do("key escape");
        data.MyGold = price;
        Host.Do("click Popups/Popup4/BuyButton");
        Assert.Empty(Popup_Manager.INSTANCE.popup_stack);
        Assert.Equal(0, data.MyGold);
        EngineHost.StepSeconds(1f);
        Assert.Equal(MatchState.Playing, MM.m_MatchState);
        Assert.Equal(StepType.Move, MM.m_StepType);
        Assert.Equal(Popup_Manager.INSTANCE.popup_list[4].GetComponent<GameContinuePop>().addmove, MM.m_CSD.limit_Move);
    }

    /// <summary>Matches of more than three, or of other shapes, leave one special piece (made where the
    /// swapped piece landed): a row of four Line_X, a column of four Line_Y, five in a line a
    /// rainbow, a row crossing a column a bomb, a 2x2 square a butterfly.</summary>
    [Fact]
    public void MatchShapes_MakeTheirSpecialPieces()
    {
        StartStage(1);
        var shapes = new (ItemType type, int[] cells)[]
        {
            (ItemType.Line_X, new[] { 0, 4, 1, 4, 3, 4, 2, 5 }),
            (ItemType.Line_Y, new[] { 2, 1, 2, 2, 2, 4, 1, 3 }),
            (ItemType.Rainbow, new[] { 0, 4, 1, 4, 3, 4, 4, 4, 2, 5 }),
            (ItemType.Bomb, new[] { 0, 4, 1, 4, 2, 2, 2, 3, 2, 5 }),
            (ItemType.Butterfly, new[] { 1, 4, 1, 5, 2, 5, 3, 4 }),
        };
        foreach (var shape in shapes)
        {
            foreach (Board b in MM.m_ListBoard)
                if (b.m_Item.IsSpecial)
                    b.GenItem(ItemType.Normal, ColorType.RED, 0);
            Paint();
            int[] c = shape.cells;
            Set(ColorType.ORANGE, c);
            int n = c.Length;
            Host.Do("swap " + c[n - 2] + " " + c[n - 1] + " 2 " + (shape.type == ItemType.Line_Y ? 3 : 4));
            Item made = Assert.Single(MM.m_ListBoard, b => b.m_Item.IsSpecial).m_Item;
            Assert.Equal(shape.type, made.m_ItemType);
            Assert.Equal(shape.type == ItemType.Rainbow ? ColorType.None : ColorType.ORANGE, made.m_Color);
        }
    }

    /// <summary>No new pieces come in, so a burst cell ends as an empty cell at the top of its column.</summary>
    static void NoRefill()
    {
        foreach (Board b in MM.m_ListBoard)
            b.m_IsCreator = false;
    }

    /// <summary>How many cells of each column are empty, as "c0 c1 ... c8".</summary>
    static string Holes()
    {
        return string.Join(" ", Enumerable.Range(0, Stage.Width).Select(x => Enumerable.Range(0, Stage.Height).Count(y => B(x, y).m_Item == null)));
    }

    /// <summary>A line piece bursts its row; swapping a Line_X onto a Line_Y bursts the row and
    /// the column of the Line_X, spends a move and counts for a special-piece mission (stage 17).</summary>
    [Fact]
    public void LinePieces_BurstTheirLineAndCombineIntoRowAndColumn()
    {
        StartStage(17);
        NoRefill();
        Paint();
        B(4, 4).GenItem(ItemType.Line_X, ColorType.ORANGE, 0);
        Set(ColorType.ORANGE, 2, 4, 3, 5);
        Host.Do("swap 3 5 3 4");
        Assert.Equal("1 1 1 1 1 1 1 1 1", Holes());
        Assert.Equal("Make special pieces: Line 1/2 Bomb 0/1", MissionManager.Instance.MissionText());

        Paint();
        B(4, 6).GenItem(ItemType.Line_X, ColorType.RED, 0);
        B(5, 6).GenItem(ItemType.Line_Y, ColorType.BLUE, 0);
        Host.Do("swap 4 6 5 6");
        Assert.Equal("2 2 2 2 9 2 2 2 2", Holes());
        Assert.Equal(23, MM.m_CSD.limit_Move);
        Assert.Equal("Make special pieces: Line 2/2 Bomb 0/1", MissionManager.Instance.MissionText());
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>A rainbow swapped with a piece bursts every piece of that piece's colour; a bomb
    /// bursts the square around it.</summary>
    [Fact]
    public void BombAndRainbow_BurstTheirColourAndSquare()
    {
        StartStage(17);
        NoRefill();
        Paint();
        B(4, 4).GenItem(ItemType.Rainbow, ColorType.None, 0);
        Set(ColorType.RED, 5, 4, 0, 0, 8, 8);
        Host.Do("swap 4 4 5 4");
        Assert.Equal("1 0 0 0 1 1 0 0 1", Holes());
        Assert.Equal(24, MM.m_CSD.limit_Move);

        Paint();
        B(4, 6).GenItem(ItemType.Bomb, ColorType.ORANGE, 0);
        Set(ColorType.ORANGE, 2, 6, 3, 7);
        Host.Do("swap 3 7 3 6");
        Assert.Equal("1 0 1 3 4 4 0 0 1", Holes());
        Assert.Equal("Make special pieces: Line 0/2 Bomb 1/1", MissionManager.Instance.MissionText());
    }

    /// <summary>Stage 18: each move a bear jumps one cell down and another comes in at a start
    /// cell; a bear on a FoodArrive cell is taken off and counts for the Bear mission.</summary>
    [Fact]
    public void JellyBears_ComeInJumpDownAndCountAtTheGoal()
    {
        StartStage(18);
        Paint();
        Set(ColorType.ORANGE, 0, 4, 1, 4, 2, 5);
        Host.Do("swap 2 5 2 4");
        Assert.IsType<JellyBearItem>(B(4, 1).m_Item);
        Assert.IsType<JellyBearItem>(B(3, 0).m_Item);
        Assert.Equal(2, JellyBearItem.m_Count);

        B(4, 1).GenItem(ItemType.Normal, ColorType.RED, 0);
        B(5, 7).GenItem(ItemType.JellyBear, ColorType.None, 0);
        Assert.True(B(5, 8).m_IsFoodArrive);
        Paint();
        Set(ColorType.ORANGE, 0, 4, 1, 4, 2, 5);
        Host.Do("swap 2 5 2 4");
        Assert.Equal("Free the jelly bears: 1/2", MissionManager.Instance.MissionText());
        Assert.False(B(5, 8).m_Item is JellyBearItem);
    }

    /// <summary>Stage 19: a piece in a bottle cage cannot be swapped; bursting a key opens every
    /// cage.</summary>
    [Fact]
    public void KeyBurst_OpensTheBottleCages()
    {
        StartStage(19);
        Paint();
        Assert.Equal(3, Board.m_ListBottlePanel.Count);
        Item caged = B(2, 6).m_Item;
        Host.Do("swap 2 6 2 5");
        Assert.Same(caged, B(2, 6).m_Item);
        Assert.Equal(25, MM.m_CSD.limit_Move);

        Assert.IsType<KeyItem>(B(4, 2).m_Item);
        Set(ColorType.RED, 4, 2, 5, 2, 6, 3);
        Host.Do("swap 6 3 6 2");
        Assert.Empty(Board.m_ListBottlePanel);
        Assert.False(B(2, 6).IsCaged);
        Assert.True(B(2, 6).IsNowItemSwitch);
    }

    /// <summary>Stage 21: a JellyMon eats pieces of its colour burst beside it; full (11 eats) a
    /// touch selects it and a touch on another cell drops it there, bursting around it and
    /// spreading the jam it sat on.</summary>
    [Fact]
    public void JellyMon_EatsFillsAndIsDroppedWithItsJam()
    {
        StartStage(21);
        Paint();
        JellyMon mon = (JellyMon)B(4, 4).m_Item;
        Assert.Equal(ColorType.RED, mon.m_Color);
        mon.m_EatCnt = 10;
        Set(ColorType.RED, 1, 4, 2, 4, 3, 5);
        Host.Do("swap 3 5 3 4");
        Assert.True(mon.m_IsFull);

        Host.Do("touch 4 4");
        Assert.Equal(TouchState.JellyMonDrop, MM.m_TouchState);
        Assert.True(UI_ThreeMatch.Instance.m_JellyMonSelect.activeSelf);
        Assert.False(B(0, 8).m_IsJamBoard);
        Host.Do("touch 0 8");
        Assert.IsType<JellyMon>(B(0, 8).m_Item);
        Assert.False(B(4, 4).m_Item is JellyMon);
        Assert.True(B(0, 8).m_IsJamBoard);
        Assert.Equal(TouchState.Switching, MM.m_TouchState);
        Assert.Equal(StepType.Move, MM.m_StepType);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>Stage 22: a time bomb counts down once per move and fails the stage at zero
    /// (popup 14).</summary>
    [Fact]
    public void TimeBomb_CountsDownPerMoveAndFailsAtZero()
    {
        StartStage(22);
        TimeBombItem bomb = (TimeBombItem)B(3, 1).m_Item;
        Assert.Equal(12, bomb.m_Value);
        Paint();
        Set(ColorType.ORANGE, 0, 7, 1, 7, 2, 8);
        Host.Do("swap 2 8 2 7");
        Assert.Equal(11, bomb.m_Value);
        Assert.Equal("11", bomb.m_CountText.text);

        bomb.m_Value = 1;
        Paint();
        Set(ColorType.ORANGE, 0, 7, 1, 7, 2, 8);
        Host.Do("swap 2 8 2 7");
        Assert.Equal(FailType.TimeBombOver, MissionManager.Instance.m_FailType);
        Assert.Equal(MatchState.GameFail, MM.m_MatchState);
        Assert.Equal(14, Top());
    }

    /// <summary>Stage 22: a burst beside a spiral clears it and opens a mystery box; a chameleon
    /// changes colour each move; refills on the spawn lines bring spawned pieces in.</summary>
    [Fact]
    public void SpawnedPieces_SpiralMysteryChameleonAndSpawnLines()
    {
        StartStage(22);
        Paint();
        Item spiral = B(1, 1).m_Item, mystery = B(5, 1).m_Item;
        spiral.m_Value = mystery.m_Value = 77;
        ChameleonItem chameleon = (ChameleonItem)B(7, 1).m_Item;
        ColorType color = chameleon.m_Color;
        Set(ColorType.ORANGE, 0, 2, 1, 2, 2, 3);
        Set(ColorType.RED, 4, 2, 6, 2, 5, 3);
        Host.Do("swap 2 3 2 2");
        Assert.DoesNotContain(MM.m_ListBoard, b => b.m_Item is SpiralItem && b.m_Item.m_Value == 77);
        Host.Do("swap 5 3 5 2");
        Assert.DoesNotContain(MM.m_ListBoard, b => b.m_Item is MysteryItem && b.m_Item.m_Value == 77);
        Assert.NotEqual(color, chameleon.m_Color);
        Assert.True(SpiralItem.m_Count + DonutItem.m_Count + MysteryItem.m_Count + ChameleonItem.m_Count > 1);
    }

    /// <summary>Stage 23: each move every piece on the conveyor moves one cell along it, the last
    /// one round to the first cell.</summary>
    [Fact]
    public void Conveyor_MovesItsPiecesOneCellPerMove()
    {
        StartStage(23);
        Paint();
        Item[] row = Enumerable.Range(0, 9).Select(x => B(x, 4).m_Item).ToArray();
        Set(ColorType.ORANGE, 0, 1, 1, 1, 2, 2);
        Host.Do("swap 2 2 2 1");
        for (int x = 0; x < 9; x++)
            Assert.Same(row[(x + 8) % 9], B(x, 4).m_Item);
        Assert.Same(B(0, 4), row[8].m_Board);
    }

    /// <summary>A stage's focus cells pulse until the first move; after idle seconds a matching
    /// swap is hinted; a board without a matching swap is shuffled into one.</summary>
    [Fact]
    public void FocusHintAndShuffle()
    {
        StartStage(2);
        Assert.Equal(3, MM.List_FocusItem.Count);
        Assert.True(MM.m_IsFocus);
        EngineHost.StepSeconds(5.5f);
        Assert.Equal(2, MM.List_HintItem.Count);
        Assert.True(MM.IsMatchSwap(MM.List_HintItem[0].m_Board, MM.List_HintItem[1].m_Board));

        Paint();
        Set(ColorType.ORANGE, 0, 4, 1, 4, 2, 5);
        Host.Do("swap 2 5 2 4");
        Assert.False(MM.m_IsFocus);
        Assert.Empty(MM.List_HintItem);

        foreach (Board b in MM.m_ListBoard)
            b.m_Item.SetColor((ColorType)(1 + (b.X + b.Y) % 5));
        Assert.True(MM.ShufflingCheck());
        MM.SetStep(StepType.Mission);
        EngineHost.StepSeconds(0.2f);
        Assert.Equal("Shuffle", UI_ThreeMatch.Instance.InfoLabel.text);
        EngineHost.StepSeconds(2f);
        Assert.Equal(StepType.Move, MM.m_StepType);
        Assert.Empty(UI_ThreeMatch.Instance.InfoLabel.text);
        Assert.False(MM.ShufflingCheck());
        Assert.All(MM.m_ListBoard, b => Assert.Empty(b.FindMatchesAround()));
    }

    /// <summary>From stage 20 on, with collection levels above zero, the stamps show one after
    /// another and the move stamp adds its moves; when bonus time begins the score stamp adds its
    /// score before the remaining moves turn into bonus pieces; the result adds the gold level's
    /// gold on the stage's first clear only.</summary>
    [Fact]
    public void CollectionStamps_AddMovesAtStartAndScoreAtBonusTime()
    {
        StartStage(1);
        GameManager.Instance.m_GameData.AddMoveLevel = 1;
        GameManager.Instance.m_GameData.AddScoreLevel = 1;
        GameManager.Instance.m_GameData.AddGoldLevel = 1;
        Host.Do("popup 50");
        Popup_Manager.INSTANCE.Popup_Pop();
        StageItemManager.Instance.TotalnowStage = 19;
        Host.Do("play 20");
        UIThreeMatchCollection stamps = UI_ThreeMatch.Instance.m_Collection;
        Assert.True(MM.isCollectionTime);
        Assert.Equal(20, MM.m_CSD.limit_Move);

        EngineHost.StepSeconds(3f);
        Assert.False(MM.isCollectionTime);
        Assert.Equal(21, MM.m_CSD.limit_Move);
        Assert.Equal("21", UI_ThreeMatch.Instance.MoveLabel.text);
        Assert.True(stamps.Collections[0].gameObject.activeSelf);
        Assert.Equal("collection_move", stamps.Collections[0].spriteName);
        Assert.True(stamps.Collections[2].gameObject.activeSelf);
        Assert.True(stamps.Collections[1].gameObject.activeSelf);

        MissionManager.Instance.m_MissionNow[0] = 12;
        Paint();
        Set(ColorType.BLUE, 0, 4, 1, 4, 2, 5);
        EngineHost.SendMessage(B(2, 5).m_Item.gameObject, "OnMouseDown");
        EngineHost.SendMessage(B(2, 4).m_Item.gameObject, "OnMouseEnter");
        for (int i = 0; i < 600 && MM.m_MatchState != MatchState.BonusTime; i++)
            EngineHost.Step(1);
        Assert.True(MM.isCollectionTime);
        int score = MM.GameScore;
        for (int i = 0; i < 600 && MM.isCollectionTime; i++)
            EngineHost.Step(1);
        Assert.Equal(score + 1000, MM.GameScore);
        Assert.Equal(20, MM.m_CSD.limit_Move);
        Host.Do("wait 10");
        Assert.Equal(MatchState.GameClear, MM.m_MatchState);
        Assert.Equal(0, MM.m_CSD.limit_Move);
        GameResultPop result = Popup_Manager.INSTANCE.popup_list[18].GetComponent<GameResultPop>();
        Assert.Equal(3 * result.stargold + 100, result.rewardgold);
        // A replay's clear pays no gold level.
        Popup_Manager.INSTANCE.Popup_Pop();
        GameManager.Instance.StageClear(20, 3, 0, 0);
        Host.Do("popup 18");
        Host.Do("wait 3");
        Assert.Equal(3 * result.stargold, result.rewardgold);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>A turn whose combo went over 3 shows the combo text, which goes back to the pool
    /// after 2 seconds; a shorter combo shows none.</summary>
    [Fact]
    public void ComboOverThree_ShowsTheComboTextForTwoSeconds()
    {
        StartStage(1);
        MM.ComboCnt = 3;
        MM.ComboText();
        Assert.False(MM.IsShowComboText);
        Assert.Empty(UI_ThreeMatch.Instance.GetComponentsInChildren<Text_Ani>());

        MM.ComboCnt = 5;
        MM.ComboText();
        Assert.True(MM.IsShowComboText);
        Text_Ani text = Assert.Single(UI_ThreeMatch.Instance.GetComponentsInChildren<Text_Ani>());
        Assert.Same(text.text_spr[1], text.sel_spr);
        EngineHost.StepSeconds(2.1f);
        Assert.False(text.gameObject.activeSelf);
        Assert.Equal(1, MM.ComboCnt);
    }
}

