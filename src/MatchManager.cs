/*
 * StartGame resets the steps and counters, then lays out the cells, panels and pieces, and centres
 * the field. Update only forwards each frame to the current step, and the steps move play on
 * through SetStep. A swap is combined, reverted or committed. A committed swap calls MoveApply,
 * which sets BaseStep.isItemStep so that the next MatchingEnd runs the per-move item steps before
 * the mission. The static swap fields on Item, together with m_BrustCnt, m_SpecialCnt and
 * CreateCnt, are shared with the pieces and steps, and IsBusy reports them. In bonus time the
 * remaining moves turn into bonus pieces, every special piece bursts, and then the stage is
 * cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Runs a match: builds the 9x9 board of a stage, takes swaps, and drives the steps (one BaseStep
/// per StepType, its Step_Process called every frame) through matching, the per-move item steps,
/// the mission check, bonus time, clear and fail. MatchManager_Auto plays the same board by itself.
/// </summary>
public class MatchManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last MatchManager to wake owns it, and Item reads it on every touch.
    /// </summary>
    public static MatchManager Instance;
    /// <summary>Called after every accepted move.</summary>
    public static Action SwitchingApply;

    /// <summary>
    /// Parent of all 81 cells. StartGame activates it, and BoardPosionSetting moves it to centre
    /// the floor.
    /// </summary>
    public GameObject GameField;
    public StageClearCharacter m_ClearCharacter;
    /// <summary>Pooled combo text shown for a combo over 3.</summary>
    public GameObject m_ComboTextPrefab;

    /// <summary>
    /// The stage being played. Its limit_Move is raised by ContinueGame and CollectionAddMove, and
    /// bonus time reads it as the moves left.
    /// </summary>
    [HideInInspector]
    public Stage m_CSD;
    /// <summary>
    /// Stays 0 when a game starts by key. It is compared with 20 for the collection stamps and
    /// passed to StageClear and StageFail.
    /// </summary>
    [HideInInspector]
    public int m_StageIndex;
    /// <summary>
    /// Written by SetMatchState, which also starts the work of the new state.
    /// </summary>
    [HideInInspector]
    public MatchState m_MatchState = MatchState.PrepareGame;
    /// <summary>
    /// SetStep keeps it equal to the current step's type. Coroutine_Switching also writes Wait and
    /// Move directly without changing m_CurrentStep, and IsTouchable needs Move.
    /// </summary>
    [HideInInspector]
    public StepType m_StepType = StepType.Wait;
    [HideInInspector]
    public TouchState m_TouchState = TouchState.Switching;
    /// <summary>
    /// The 81 cells in row order, each at index x + y * Width. They are built once and reused by
    /// every game.
    /// </summary>
    [HideInInspector]
    public List<Board> m_ListBoard = new List<Board>();
    /// <summary>
    /// The colours that new pieces draw from. They are numbered from 1 with no gaps, which
    /// AddAppearColor relies on.
    /// </summary>
    [HideInInspector]
    public List<ColorType> m_AppearColor = new List<ColorType>();
    /// <summary>
    /// Filled once in Start. SetStep fetches the step for a type from here.
    /// </summary>
    [HideInInspector]
    public Dictionary<StepType, BaseStep> m_DicStep;
    [System.NonSerialized]
    public GameManager m_GameMgr;
    [System.NonSerialized]
    public ItemManager m_ItemMgr;
    [System.NonSerialized]
    public UI_ThreeMatch m_UIMgr;

    /// <summary>
    /// ScoreTextShow and CollectionAddScore add to it, and GetStarCount compares it with the
    /// stage's star scores.
    /// </summary>
    [HideInInspector]
    public int GameScore;
    /// <summary>
    /// Counts during Playing only, and ComboText resets it to 1.
    /// </summary>
    [HideInInspector]
    public int ComboCnt;
    /// <summary>
    /// Counts during BonusTime only. Passing 10 and then 20 each adds one colour, once.
    /// </summary>
    [HideInInspector]
    public int ComboCntForBonusTime;
    [HideInInspector]
    public bool BonusTime10ComboAddBlock;
    [HideInInspector]
    public bool BonusTime20ComboAddBlock;
    [HideInInspector]
    public bool IsShowComboText;
    /// <summary>
    /// Percent chance, from 0 to 100, that ItemCreate copies the colour of the piece below. It
    /// comes from the stage and drops to 0 after 10 bonus-time combos.
    /// </summary>
    [HideInInspector]
    public int m_CrazyColorProb;
    /// <summary>Bonus pieces still being made.</summary>
    [HideInInspector]
    public int CreateCnt;
    /// <summary>Bursts under way and special pieces still to be made; matching waits for them.</summary>
    [HideInInspector]
    public int m_BrustCnt;
    /// <summary>
    /// Raised while Co_SpecialItem waits to place a special piece, so IsBusy stays true until it
    /// appears.
    /// </summary>
    [HideInInspector]
    public int m_SpecialCnt;
    /// <summary>
    /// Cleared to false here at each start; IceCreamStep_Auto reads it and clears it each time it
    /// runs.
    /// </summary>
    [HideInInspector]
    public bool m_IceCreamBroken;
    /// <summary>
    /// Stops a second hint from starting while one still pulses.
    /// </summary>
    [HideInInspector]
    public bool m_HintOffer;
    [HideInInspector]
    public bool m_IsFocus;
    /// <summary>
    /// Blocks touches through IsTouchable while a collection stamp plays. CollectionStart and
    /// BonusTime set it, and CollectionBonusTime clears it.
    /// </summary>
    [HideInInspector]
    public bool isCollectionTime;
    /// <summary>Moves left when the mission was met.</summary>
    [HideInInspector]
    public int m_RemainMove;
    /// <summary>
    /// Pieces scaled by the hint; HintInit kills their tweens and restores their scale.
    /// </summary>
    [HideInInspector]
    public List<Item> List_HintItem = new List<Item>();
    [HideInInspector]
    public List<Item> List_FocusItem = new List<Item>();

    /// <summary>
    /// Null until the first SetStep, and Update does nothing while it is null.
    /// </summary>
    protected BaseStep m_CurrentStep;

    protected virtual void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The step table must exist before StartGame, because StepInit walks it. m_ItemMgr is only
    /// fetched here, so StartGame before Start would find it unset.
    /// </summary>
    protected virtual void Start()
    {
        m_DicStep = new Dictionary<StepType, BaseStep>();

        m_DicStep[StepType.Wait] = new WaitStep();
        m_DicStep[StepType.Shuffling] = new ShufflingStep();
        m_DicStep[StepType.Matching] = new MatchingStep();
        m_DicStep[StepType.TimeBomb] = new TimeBombStep();
        m_DicStep[StepType.IceCream] = new IceCreamStep_Auto();
        m_DicStep[StepType.ConveyerBelt] = new ConveyerBeltStep_Auto();
        m_DicStep[StepType.Chameleon] = new ChameleonStep();
        m_DicStep[StepType.MagicColor] = new MagicColorStep_Auto();
        m_DicStep[StepType.BearJump] = new BearJumpStep();
        m_DicStep[StepType.BearSpawn] = new BearSpawnStep();
        m_DicStep[StepType.Mission] = new MissionStep();
        m_DicStep[StepType.Clear] = new ClearStep();
        m_DicStep[StepType.Fail] = new FailStep();

        m_GameMgr = GameManager.Instance;
        m_ItemMgr = ItemManager.Instance;
        m_UIMgr = UI_ThreeMatch.Instance;

        // The cells are built here once, and every later StartGame reuses them.
        BoardCreate();
    }

    /// <summary>
    /// Steps hand over to each other by calling SetStep, which replaces the step this line runs.
    /// </summary>
    protected void Update()
    {
        if (m_CurrentStep != null)
            m_CurrentStep.Step_Process();
    }

    #region Game start

    /// <summary>
    /// An empty Stage stands in when the loader returns null, so the board still builds.
    /// </summary>
    public void StartGame(int stageIndex, int mode)
    {
        m_StageIndex = stageIndex;
        StartGame(DataManager.LoadStage(stageIndex, mode) ?? new Stage());
    }

    /// <summary>
    /// m_StageIndex stays 0, so the features from stage 20 on stay off.
    /// </summary>
    public void StartGame(string stageKey)
    {
        m_StageIndex = 0;
        StartGame(DataManager.LoadStage(stageKey) ?? new Stage());
    }

    /// <summary>
    /// The order matters. Pools and steps are reset first. Colours and the crazy probability must
    /// exist before ItemSetting and ItemCreate draw colours. Cells are set before their panels and
    /// creators, and pieces come last because they skip cells that cannot hold one.
    /// </summary>
    public virtual void StartGame(Stage stage)
    {
        m_GameMgr = GameManager.Instance;
        m_UIMgr = UI_ThreeMatch.Instance;
        GameField.SetActive(true);
        // Pooled objects from the last game go back before new pieces are taken.
        ObjectPool.Instance.Restore_All();

        m_CSD = stage;
        // A stage without its own gravity gets CreateGravity(DROP_DIR.U) before the cells read it.
        if (m_CSD.isUseGravity == false)
            m_CSD.CreateGravity(DROP_DIR.U);

        StepInit();
        VariableInit();
        m_ItemMgr.Init();
        m_UIMgr.UI_Init();

        MissionManager.Instance.MissionSetting(m_CSD);

        StageSetting(m_CSD);
        CrazyLevelSetting();

        BoardSetting(m_CSD);
        PanelSetting(m_CSD);
        ItemSetting(m_CSD);
        BoardPosionSetting();

        // PrepareGame has no case in SetMatchState, so it only records the state. Playing then
        // enters the Matching step.
        SetMatchState(MatchState.PrepareGame);
        FocusShow();
        CollectionStart();
        SetMatchState(MatchState.Playing);
    }

    /// <summary>
    /// From stage 20 on the collection stamps show and the move level's moves are added; touches
    /// wait for them.
    /// </summary>
    private void CollectionStart()
    {
        // Below stage 20 nothing happens here and touches are not held.
        if (m_StageIndex < 20)
            return;
        m_UIMgr.m_Collection.SetAnimation(0);
        // Touches wait only when the move stamp has a level, collection rows exist and the
        // player's total stage count reaches 20.
        isCollectionTime = m_GameMgr.m_GameData.AddMoveLevel > 0 && CollectionPop.m_Collections.Count > 0
            && StageItemManager.Instance.TotalnowStage + 1 >= 20;
    }

    public void StepInit()
    {
        m_CurrentStep = null;
        m_StepType = StepType.Wait;
        // Cleared so that the first MatchingEnd of a game goes to Mission instead of the item
        // steps.
        BaseStep.isItemStep = false;
        foreach (BaseStep step in m_DicStep.Values)
            step.Step_Init();
    }

    /// <summary>
    /// The static swap and JellyMon fields outlive a game, so they are reset with the counters.
    /// </summary>
    public void VariableInit()
    {
        GameScore = 0;
        ComboCnt = 0;
        ComboCntForBonusTime = 0;
        BonusTime10ComboAddBlock = false;
        BonusTime20ComboAddBlock = false;
        IsShowComboText = false;
        CreateCnt = 0;
        m_BrustCnt = 0;
        m_SpecialCnt = 0;
        m_IceCreamBroken = false;
        m_HintOffer = false;
        m_IsFocus = false;
        isCollectionTime = false;
        m_RemainMove = 0;
        m_TouchState = TouchState.Switching;
        List_HintItem.Clear();
        List_FocusItem.Clear();
        Item.SwitchingTouch = false;
        Item.Swap_A = null;
        Item.Swap_B = null;
        JellyMon.m_BurstJellyMon = null;
        JellyMon.JellyMon_Fly = false;
    }

    public void StageSetting(Stage stage)
    {
        m_AppearColor.Clear();
        // Colours 1 to colorCount, kept below Rnd. For example, colorCount 4 gives colours 1, 2, 3
        // and 4.
        for (int i = 1; i <= stage.colorCount && i < (int)ColorType.Rnd; i++)
            m_AppearColor.Add((ColorType)i);
    }

    public void CrazyLevelSetting()
    {
        m_CrazyColorProb = m_CSD.crazyProb;
    }

    /// <summary>
    /// Makes the 81 cells under GameField.
    /// </summary>
    public void BoardCreate()
    {
        // The cells are created only once and never rebuilt.
        if (m_ListBoard.Count > 0)
            return;
        for (int y = 0; y < Stage.Height; y++)
        {
            for (int x = 0; x < Stage.Width; x++)
            {
                // For example, x 3 and y 2 on the 9 wide board give the name Board_21, which
                // matches its list index.
                GameObject obj = new GameObject("Board_" + (x + y * Stage.Width));
                obj.transform.SetParent(GameField.transform);
                Board board = obj.AddComponent<Board>();
                board.Init(x, y);
                // y grows downward. Cell (0,0) sits at (-4,4), cell (8,8) at (4,-4), and the
                // centre cell at the origin.
                board.transform.localPosition = new Vector3(x - 4f, 4f - y, 0f);
                m_ListBoard.Add(board);
            }
        }
        // Neighbours are linked only after every cell exists, so SetAround can find each one.
        foreach (Board board in m_ListBoard)
            board.SetAround(m_ListBoard);
    }

    public void BoardSetting(Stage stage)
    {
        // The static cage list outlives a game, so the old cages are destroyed and the list
        // cleared before the cells set up again.
        foreach (BottleCagePanel cage in Board.m_ListBottlePanel)
        {
            if (cage != null)
                Destroy(cage.gameObject);
        }
        Board.m_ListBottlePanel.Clear();
        foreach (Board board in m_ListBoard)
            board.Setting(stage);
    }

    public void PanelSetting(Stage stage)
    {
        foreach (Board board in m_ListBoard)
            board.PanelSetting(stage);
        // A second pass, so each cell's creator setting runs after every cell's panels are set.
        foreach (Board board in m_ListBoard)
            board.CreatorSetting();
    }

    /// <summary>
    /// Puts the stage's pieces on the cells that can hold one; a random colour is drawn so that
    /// the board starts without a line.
    /// </summary>
    public void ItemSetting(Stage stage)
    {
        foreach (Board board in m_ListBoard)
        {
            ItemType type = stage.items[board.Index];
            // Cells that cannot hold a piece, or whose stage entry is None, stay empty.
            if (!board.CanHoldItem || type == ItemType.None)
                continue;
            ColorType color = stage.colors[board.Index];
            // Types without colour get None. Rnd or None on a coloured type is replaced by a start
            // colour that avoids a line.
            if (!HasColor(type))
                color = ColorType.None;
            else if (color == ColorType.Rnd || color == ColorType.None)
                color = GetStartColor(board);
            board.GenItem(type, color, 0);
        }
    }

    /// <summary>
    /// The types that carry a colour. ItemSetting, ItemCreate and Item.IsMatchable rely on this
    /// list.
    /// </summary>
    public static bool HasColor(ItemType type)
    {
        switch (type)
        {
            case ItemType.Normal:
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Line_C:
            case ItemType.Bomb:
            case ItemType.Butterfly:
            case ItemType.TimeBomb:
            case ItemType.Chameleon:
            case ItemType.JellyMon:
            case ItemType.Key:
                return true;
        }
        return false;
    }

    private ColorType GetStartColor(Board board)
    {
        // Cells are filled in index order, so the left and top neighbours already hold their
        // pieces. A colour is dropped if it would make three in a row with the two cells to the
        // left, three in a column with the two above, or a 2x2 square with left, top and top-left.
        // For example, two reds to the left remove red.
        List<ColorType> colors = m_AppearColor.FindAll(c =>
            !(SameColor(board[SQR_DIR.LEFT], c) && SameColor(board[SQR_DIR.LEFT]?[SQR_DIR.LEFT], c)) &&
            !(SameColor(board[SQR_DIR.TOP], c) && SameColor(board[SQR_DIR.TOP]?[SQR_DIR.TOP], c)) &&
            !(SameColor(board[SQR_DIR.LEFT], c) && SameColor(board[SQR_DIR.TOP], c) && SameColor(board[SQR_DIR.TOPLEFT], c)));
        // When every colour is excluded, any appearing colour is used, so a line at the start is
        // then possible.
        if (colors.Count == 0)
            colors = m_AppearColor;
        return colors[UnityEngine.Random.Range(0, colors.Count)];
    }

    private static bool SameColor(Board board, ColorType color)
    {
        return board != null && board.m_Item != null && board.m_Item.m_Color == color;
    }

    /// <summary>
    /// Centres the field on the cells that have a floor.
    /// </summary>
    public void BoardPosionSetting()
    {
        // The box starts inverted, so the first floor cell sets all four bounds.
        int minX = Stage.Width, maxX = -1, minY = Stage.Height, maxY = -1;
        foreach (Board board in m_ListBoard)
        {
            if (!board.m_IsFloor)
                continue;
            minX = Math.Min(minX, board.X);
            maxX = Math.Max(maxX, board.X);
            minY = Math.Min(minY, board.Y);
            maxY = Math.Max(maxY, board.Y);
        }
        // With no floor cell the field keeps its position.
        if (maxX < 0)
            return;
        // For example, floors over x 1 to 7 and y 0 to 6 give (0, -1). That moves the middle row
        // 3, at local y 1, down onto the origin.
        GameField.transform.localPosition = new Vector3(4f - (minX + maxX) * 0.5f, (minY + maxY) * 0.5f - 4f, 0f);
    }

    #endregion

    #region States and steps

    /// <summary>
    /// States without a case, such as PrepareGame, are only recorded.
    /// </summary>
    public virtual void SetMatchState(MatchState state)
    {
        m_MatchState = state;
        switch (m_MatchState)
        {
            case MatchState.Playing:
                SetStep(StepType.Matching);
                break;
            case MatchState.Shuffling:
                Shuffling();
                break;
            case MatchState.BonusTime:
                Anlytics_BonusTime();
                BonusTime();
                break;
            case MatchState.GameClear:
                StartCoroutine(Co_GameClear());
                break;
            case MatchState.GameFail:
                StartCoroutine(Co_GameFail());
                break;
        }
    }

    /// <summary>
    /// Step_Init and Step_Play run on every entry, including a re-entry into the same step.
    /// </summary>
    public void SetStep(StepType type)
    {
        m_StepType = type;
        m_CurrentStep = m_DicStep[type];
        m_CurrentStep.Step_Init();
        m_CurrentStep.Step_Play();
    }

    public void SetTouchState(TouchState state)
    {
        m_TouchState = state;
    }

    /// <summary>
    /// A touch may start a swap: the match is playing and waits for a move.
    /// </summary>
    public bool IsTouchable()
    {
        // All must hold. It is the Playing state, the step is Move, the touch mode is Switching,
        // no swap is playing, no collection stamp runs and no JellyMon flies.
        return m_MatchState == MatchState.Playing && m_StepType == StepType.Move && m_TouchState == TouchState.Switching
            && !Item.SwitchingTouch && !isCollectionTime && !JellyMon.JellyMon_Fly;
    }

    /// <summary>
    /// Bursts, special pieces or bonus pieces are still under way.
    /// </summary>
    public bool IsBusy()
    {
        // Item steps and matching can wait on this. Bursts, special pieces and bonus pieces each
        // keep their own counter.
        return m_BrustCnt > 0 || m_SpecialCnt > 0 || CreateCnt > 0 || JellyMon.JellyMon_Fly;
    }

    /// <summary>
    /// The board is still after matching: the per-move steps run once after a move, then the
    /// mission is checked.
    /// </summary>
    public void MatchingEnd()
    {
        // isItemStep is set by MoveApply, so the item steps run only after a spent move.
        SetStep(BaseStep.isItemStep ? StepType.TimeBomb : StepType.Mission);
    }

    #endregion

    #region Swap

    public void Switching(Item A, Item B)
    {
        StartCoroutine(Coroutine_Switching(A, B));
    }

    protected virtual IEnumerator Coroutine_Switching(Item A, Item B)
    {
        // If either cell cannot switch now, nothing happens and touch stays as it was.
        if (A.m_Board.IsNowItemSwitch == false || B.m_Board.IsNowItemSwitch == false)
            yield break;

        // SwitchingTouch and the Wait step make IsTouchable false until the swap ends.
        Item.SwitchingTouch = true;
        Item.Swap_A = A;
        Item.Swap_B = B;
        m_StepType = StepType.Wait;
        Vector3 aPos = A.m_Board.transform.position;
        Vector3 bPos = B.m_Board.transform.position;

        // The base Item.CheckCombine returns false, so only kinds that override it can combine.
        bool abSwitch = A.CheckCombine(B.m_ItemType);
        bool baSwitch = B.CheckCombine(A.m_ItemType);

        A.transform.DOMove(bPos, 0.2f);
        // In a combination only A slides onto B, and B stays in place to burst.
        if (!abSwitch && !baSwitch)
            B.transform.DOMove(aPos, 0.2f);
        // The wait outlasts the 0.2 second tween, and A is then snapped to its exact target.
        yield return new WaitForSeconds(0.25f);
        A.transform.position = bPos;

        if (abSwitch || baSwitch)
        {
            // The cell of the piece whose CheckCombine accepted the other type bursts as the
            // combination, and A's own effect and surrounding burst are turned off.
            if (abSwitch)
                A.m_Board.CombineBrust(B.m_ItemType);
            else
                B.m_Board.CombineBrust(A.m_ItemType);
            A.m_BrustEffect = false;
            A.m_BrustArround = false;
            // A combination always spends a move and adds a combo, then goes straight to Matching.
            MoveApply();
            ComboPlus();
            Item.SwitchingTouch = false;
            SetStep(StepType.Matching);
            yield break;
        }

        // The cells swap pieces tentatively so that FindMatchesAround sees the new layout. Each
        // item's m_Board still points at its old cell.
        B.transform.position = aPos;
        A.m_Board.m_Item = B;
        B.m_Board.m_Item = A;
        bool match = A.m_Board.FindMatchesAround(2).Count > 0 || B.m_Board.FindMatchesAround(2).Count > 0;

        // No line means no move is spent. The cells take their pieces back, both slide home, and
        // the step returns to Move so touches work again.
        if (!match)
        {
            A.m_Board.m_Item = A;
            B.m_Board.m_Item = B;
            A.transform.DOMove(aPos, 0.2f);
            B.transform.DOMove(bPos, 0.2f);
            yield return new WaitForSeconds(0.25f);
            A.transform.position = aPos;
            B.transform.position = bPos;
            Item.SwitchingTouch = false;
            m_StepType = StepType.Move;
            yield break;
        }

        // Committing the swap also swaps each item's m_Board. The MatchingCheck flags make
        // FindAllMatches put a special piece on a swapped cell.
        Board temp = A.m_Board;
        A.m_Board = B.m_Board;
        B.m_Board = temp;
        A.m_Board.m_MatchingCheck = true;
        B.m_Board.m_MatchingCheck = true;

        MoveApply();
        Item.SwitchingTouch = false;
        SetStep(StepType.Matching);
    }

    /// <summary>
    /// An accepted move: one move spent and the per-move counters advance.
    /// </summary>
    private void MoveApply()
    {
        // The move limit is spent first, then each interval counter advances, then SwitchingApply
        // listeners run.
        MissionManager.Instance.MoveLimitApply();
        MissionManager.Instance.MissionInterval();
        ItemManager.Instance.Donut_IntervalApply();
        ItemManager.Instance.Spiral_IntervalApply();
        ItemManager.Instance.TimeBomb_IntervalApply();
        ItemManager.Instance.Mystery_IntervalApply();
        ItemManager.Instance.Chameleon_IntervalApply();
        ItemManager.Instance.Key_IntervalApply();
        if (SwitchingApply != null)
            SwitchingApply();
        // The next MatchingEnd runs the item steps because of this flag.
        BaseStep.isItemStep = true;
    }

    /// <summary>
    /// True when swapping the pieces of a and b makes a match or a combination.
    /// </summary>
    public bool IsMatchSwap(Board a, Board b)
    {
        // Both cells must be present and able to switch, so a null neighbour or a locked cell
        // counts as no match.
        if (a == null || b == null || !a.IsNowItemSwitch || !b.IsNowItemSwitch)
            return false;
        Item A = a.m_Item;
        Item B = b.m_Item;
        if (A.CheckCombine(B.m_ItemType) || B.CheckCombine(A.m_ItemType))
            return true;
        // The pieces are swapped on the cells and then put back, so the board is unchanged
        // afterwards. The items' m_Board is never touched.
        a.m_Item = B;
        b.m_Item = A;
        bool match = a.FindMatchesAround(2).Count > 0 || b.FindMatchesAround(2).Count > 0;
        a.m_Item = A;
        b.m_Item = B;
        return match;
    }

    /// <summary>
    /// Every swap of neighbours that makes a match, as board pairs.
    /// </summary>
    public List<Board[]> FindMatchSwaps(bool firstOnly)
    {
        // Each cell is tried only with its right and bottom neighbours, so each pair of neighbours
        // is tested once. Neighbours off the board are null and fail IsMatchSwap.
        List<Board[]> list = new List<Board[]>();
        foreach (Board board in m_ListBoard)
        {
            foreach (Board other in new Board[] { board[SQR_DIR.RIGHT], board[SQR_DIR.BOTTOM] })
            {
                if (IsMatchSwap(board, other))
                {
                    list.Add(new Board[] { board, other });
                    if (firstOnly)
                        return list;
                }
            }
        }
        return list;
    }

    #endregion

    #region Matching

    /// <summary>
    /// Moves pieces down their drop sides and makes new ones in creator cells until nothing more
    /// moves; true when something moved.
    /// </summary>
    public bool DropItems()
    {
        bool moved = false;
        bool changed = true;
        // Passes repeat until one pass moves and creates nothing.
        while (changed)
        {
            changed = false;
            // Walking from the last index handles the bottom rows first, so a cell emptied by a
            // move is seen lower in the same pass.
            for (int i = m_ListBoard.Count - 1; i >= 0; i--)
            {
                Board board = m_ListBoard[i];
                if (!board.CanHoldItem || board.m_Item != null)
                    continue;
                Board src = board.GetDropSource();
                if (src != null && src.m_Item != null)
                {
                    // A caged source or a piece still bursting stays where it is, and this cell
                    // waits for a later pass.
                    if (src.IsCaged || src.m_Item.m_IsBrust)
                        continue;
                    board.MoveItemFrom(src);
                    changed = true;
                }
                else if (board.m_IsCreator)
                {
                    ItemCreate(board);
                    changed = true;
                }
            }
            // moved records whether any pass changed something.
            moved |= changed;
        }
        return moved;
    }

    /// <summary>
    /// A new piece for a creator cell: a spawned piece when the stage's spawn settings allow one
    /// here, else a normal piece.
    /// </summary>
    public void ItemCreate(Board board)
    {
        ItemType type = ItemType.Normal;
        // The first spawn rule that allows a piece wins, in the order Key, TimeBomb, Spiral,
        // Donut, Mystery, Chameleon. Otherwise the piece is Normal.
        if (m_ItemMgr.IsCreateKey(board))
            type = ItemType.Key;
        else if (m_ItemMgr.IsCreateTimeBomb(board))
            type = ItemType.TimeBomb;
        else if (m_ItemMgr.IsCreateSpiral(board))
            type = ItemType.Spiral;
        else if (m_ItemMgr.IsCreateDonut(board))
            type = ItemType.Donut;
        else if (m_ItemMgr.IsCreateMystery(board))
            type = ItemType.Mystery;
        else if (m_ItemMgr.IsCreateChameleon(board))
            type = ItemType.Chameleon;

        ColorType color = ColorType.None;
        if (HasColor(type))
        {
            Board below = board.GetDropTarget();
            // Random.Range(0, 100) gives 0 to 99. With m_CrazyColorProb 30, thirty of those values
            // copy the colour of the matchable piece below.
            if (below != null && below.m_Item != null && below.m_Item.IsMatchable && UnityEngine.Random.Range(0, 100) < m_CrazyColorProb)
                color = below.m_Item.m_Color;
            else
                color = m_AppearColor[UnityEngine.Random.Range(0, m_AppearColor.Count)];
        }
        board.GenItem(type, color, 0);
    }

    /// <summary>
    /// Finds every line of three or more and every 2x2 square, flags their cells for MatchBrust
    /// and starts the special piece each group makes. Returns the flagged cells.
    /// </summary>
    public List<Board> FindAllMatches()
    {
        List<Board> matched = new List<Board>();
        foreach (Board board in m_ListBoard)
        {
            // A cell counts when its own piece is part of a line or square.
            if (board.FindMatchesAround(2).Count > 0)
                matched.Add(board);
        }
        // A breadth-first fill joins touching matched cells of the same colour into one group.
        // done keeps each cell in only one group.
        List<Board> done = new List<Board>();
        foreach (Board board in matched)
        {
            if (done.Contains(board))
                continue;
            List<Board> group = new List<Board>();
            Queue<Board> open = new Queue<Board>();
            open.Enqueue(board);
            done.Add(board);
            while (open.Count > 0)
            {
                Board cur = open.Dequeue();
                group.Add(cur);
                for (SQR_DIR dir = SQR_DIR.TOP; dir <= SQR_DIR.RIGHT; dir++)
                {
                    Board next = cur[dir];
                    if (next != null && matched.Contains(next) && !done.Contains(next) && next.m_Item.m_Color == cur.m_Item.m_Color)
                    {
                        done.Add(next);
                        open.Enqueue(next);
                    }
                }
            }
            ItemType special = GetSpecialType(group);
            if (special != ItemType.None)
            {
                // A swapped or newly made special cell takes the special piece. Otherwise the
                // middle cell in fill order does, for example index 2 of a five cell group.
                Board target = group.Find(b => b.m_MatchingCheck) ?? group[group.Count / 2];
                // A rainbow takes no colour, and any other special takes the colour of the
                // target's piece.
                StartCoroutine(Co_SpecialItem(target, special, special == ItemType.Rainbow ? ColorType.None : target.m_Item.m_Color));
            }
        }
        // Flags are cleared after use, so they steer only this pass.
        foreach (Board board in m_ListBoard)
            board.m_MatchingCheck = false;
        // MatchBrust later bursts only the cells flagged here.
        foreach (Board board in matched)
            board.m_isMatchBrust = true;
        return matched;
    }

    /// <summary>
    /// The special piece a match group makes: five in a line a rainbow, a row crossing a column a
    /// bomb (a cross piece from six cells on), four in a row Line_X, four in a column Line_Y, a
    /// 2x2 square a butterfly.
    /// </summary>
    public static ItemType GetSpecialType(List<Board> group)
    {
        int row = 0, column = 0;
        bool square = false;
        foreach (Board board in group)
        {
            // row and column hold the longest straight run inside the group, counted from each of
            // its cells.
            row = Math.Max(row, CountRun(group, board, SQR_DIR.RIGHT));
            column = Math.Max(column, CountRun(group, board, SQR_DIR.BOTTOM));
            Board right = board[SQR_DIR.RIGHT];
            Board down = board[SQR_DIR.BOTTOM];
            // group.Contains(right) runs first. The group holds no null, so right exists before
            // right[BOTTOM] is read.
            if (group.Contains(right) && group.Contains(down) && group.Contains(right[SQR_DIR.BOTTOM]))
                square = true;
        }
        // The checks run in priority order. For example, an L of three plus three sharing a corner
        // has 5 cells and makes a Bomb, while a row of four crossing a column of three has 6 cells
        // and makes Line_C.
        if (row >= 5 || column >= 5)
            return ItemType.Rainbow;
        if (row >= 3 && column >= 3)
            return group.Count >= 6 ? ItemType.Line_C : ItemType.Bomb;
        // Exactly four. Five or more already returned Rainbow above.
        if (row == 4)
            return ItemType.Line_X;
        if (column == 4)
            return ItemType.Line_Y;
        if (square)
            return ItemType.Butterfly;
        return ItemType.None;
    }

    private static int CountRun(List<Board> group, Board board, SQR_DIR dir)
    {
        int count = 0;
        // Counts cells from board onward while they stay in the group. For example, starting at
        // the left end of a four cell row gives 4.
        for (Board bd = board; bd != null && group.Contains(bd); bd = bd[dir])
            count++;
        return count;
    }

    private IEnumerator Co_SpecialItem(Board board, ItemType type, ColorType color)
    {
        // The count stays raised during the delay, so IsBusy holds matching until the piece
        // exists.
        m_SpecialCnt++;
        yield return StartCoroutine(Co_CreateSpecailItem(board, type, color));
        m_SpecialCnt--;
    }

    protected virtual IEnumerator Co_CreateSpecailItem(Board board, ItemType type, ColorType color)
    {
        // After 0.1 seconds the piece appears, and its flag marks it for the next FindAllMatches.
        yield return new WaitForSeconds(0.1f);
        board.GenItem(type, color, 0, false, true, false);
        board.m_MatchingCheck = true;
    }

    public virtual void MatchBrust(List<Board> boards)
    {
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].m_isMatchBrust)
            {
                // Clearing the flag first means a cell listed twice still bursts once.
                boards[i].m_isMatchBrust = false;
                boards[i].Brust(true);
            }
        }
    }

    public virtual void ComboPlus(bool sound = false)
    {
        if (m_MatchState == MatchState.Playing)
        {
            ComboCnt++;
            m_GameMgr.AchievementChk(AchievementType.Combo, ComboCnt);
            if (sound)
                Singleton<SoundManager>.Instance.PlayEffect("combo" + Math.Min(ComboCnt, 8));
        }
        else if (m_MatchState == MatchState.BonusTime)
        {
            ComboCntForBonusTime++;
            // The first branch fires on the 11th bonus combo. The second is reached only once the
            // first is done, and fires on the 21st.
            if (ComboCntForBonusTime > 10 && BonusTime10ComboAddBlock == false)
            {
                BonusTime10ComboAddBlock = true;
                // After ten bonus combos new pieces stop copying the colour below.
                m_CrazyColorProb = 0;
                AddAppearColor();
            }
            else if (ComboCntForBonusTime > 20 && BonusTime20ComboAddBlock == false)
            {
                BonusTime20ComboAddBlock = true;
                AddAppearColor();
            }
        }
    }

    /// <summary>
    /// The turn's combo is over: a combo over 3 shows the combo text.
    /// </summary>
    public virtual void ComboText()
    {
        IsShowComboText = false;
        if (m_MatchState == MatchState.Playing)
        {
            if (ComboCnt > 3)
            {
                IsShowComboText = true;
                Text_Ani text = ObjectPool.Instance.GetObject<Text_Ani>(m_ComboTextPrefab, m_UIMgr.transform);
                // Combo 4 shows text 0 and combo 5 text 1, capped at the last text sprite.
                text.SetTextAni(Math.Min(ComboCnt - 4, text.text_spr.Count - 1));
                Singleton<SoundManager>.Instance.PlayEffect("good");
            }
            // Both counts reset to 1, not 0.
            ComboCnt = 1;
        }
        else if (m_MatchState == MatchState.BonusTime)
        {
            ComboCntForBonusTime = 1;
        }
    }

    public virtual void ScoreTextShow(int Score, Board board, ColorType color)
    {
        // Only the total changes here, and the UI label is refreshed from it.
        GameScore += Score;
        m_UIMgr.ScoreUpdate(GameScore);
    }

    /// <summary>
    /// One more colour starts to appear (up to six).
    /// </summary>
    public void AddAppearColor()
    {
        // Adds colour number Count + 1. For example, four colours add colour 5.
        if (m_AppearColor.Count < (int)ColorType.Rnd - 1)
            m_AppearColor.Add((ColorType)(m_AppearColor.Count + 1));
    }

    public int GetStarCount()
    {
        // One star is always given, and starScore[0] is never compared. For example, thresholds
        // {0, 1000, 2000} and a score of 1500 give 2 stars.
        int star = 1;
        for (int i = 1; i < m_CSD.starScore.Length; i++)
        {
            if (GameScore >= m_CSD.starScore[i])
                star++;
        }
        return star;
    }

    #endregion

    #region Shuffle, hint, focus

    /// <summary>
    /// True when no swap makes a match, so the board must be shuffled.
    /// </summary>
    public bool ShufflingCheck()
    {
        return FindMatchSwaps(true).Count == 0;
    }

    public void Shuffling()
    {
        StartCoroutine(Co_Shuffling());
    }

    protected virtual IEnumerator Co_Shuffling()
    {
        int tryCount = 0;
        m_UIMgr.ShufflingText();
        yield return new WaitForSeconds(0.5f);

        bool IsShuffing = true;
        while (IsShuffing)
        {
            for (int i = 0; i < m_ListBoard.Count; i++)
            {
                // Only NormalItem pieces are recoloured. Each one is recoloured until its own cell
                // makes no line.
                if (m_ListBoard[i].IsItemExist && m_ListBoard[i].m_Item is NormalItem)
                {
                    while (true)
                    {
                        m_ListBoard[i].m_Item.SetColorRandomOther();
                        if (m_ListBoard[i].FindMatchesAround().Count == 0)
                            break;
                    }
                }
            }
            IsShuffing = ShufflingCheck();
            // The check comes before the increment, so the 1001st pass leaves tryCount at 1000 and
            // the stage then fails with ShufflingOver.
            if (tryCount > 999)
                break;
            ++tryCount;
        }

        yield return new WaitForSeconds(0.5f);

        if (tryCount > 999)
        {
            MissionManager.Instance.m_FailType = FailType.ShufflingOver;
            SetStep(StepType.Fail);
        }
        else
        {
            m_UIMgr.InfoLabel.text = string.Empty;
            // Playing enters Matching again.
            SetMatchState(MatchState.Playing);
        }
    }

    /// <summary>
    /// The two cells of the first swap that makes a match.
    /// </summary>
    public List<Board> GetHintBoard()
    {
        // A one-pair search is enough, and with no pair the hint gets an empty list.
        List<Board[]> swaps = FindMatchSwaps(true);
        return swaps.Count > 0 ? new List<Board>(swaps[0]) : new List<Board>();
    }

    /// <summary>
    /// Pulses the pieces of a swap that makes a match until the next move.
    /// </summary>
    public virtual void HintOffer()
    {
        if (m_HintOffer)
            return;
        List<Board> list = GetHintBoard();
        if (list.Count <= 0)
            return;
        foreach (Board board in list)
        {
            // The pulse loops forever until HintInit kills it.
            board.m_Item.transform.DOScale(1.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).Play();
            List_HintItem.Add(board.m_Item);
        }
        m_HintOffer = true;
        StartCoroutine(Co_StopHint());
    }

    protected virtual IEnumerator Co_StopHint()
    {
        // Any step other than Move, which a swap sets, ends the hint.
        while (m_StepType == StepType.Move)
            yield return null;
        HintInit();
    }

    public void HintInit()
    {
        foreach (Item item in List_HintItem)
        {
            DOTween.Kill(item.transform);
            item.transform.localScale = Vector3.one;
        }
        List_HintItem.Clear();
        m_HintOffer = false;
    }

    /// <summary>
    /// The stage's focus cells pulse at the start.
    /// </summary>
    public virtual void FocusShow()
    {
        // Focus entries are indexes into m_ListBoard, and empty cells are skipped.
        if (m_CSD.focus.Count <= 0)
            return;
        m_IsFocus = true;
        foreach (int index in m_CSD.focus)
        {
            if (m_ListBoard[index].m_Item != null)
                List_FocusItem.Add(m_ListBoard[index].m_Item);
        }
        foreach (Item item in List_FocusItem)
            item.transform.DOScale(1.3f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        StartCoroutine(Co_StopFocus());
    }

    /// <summary>
    /// The focus pulse ends with the first move (or after three seconds when nothing waits for one).
    /// </summary>
    public IEnumerator Co_StopFocus()
    {
        float time = 0f;
        // The first wait lasts until Move or three seconds. The second lasts as long as the step
        // stays Move.
        while (m_StepType != StepType.Move && time < 3f)
        {
            time += Time.deltaTime;
            yield return null;
        }
        while (m_StepType == StepType.Move)
            yield return null;
        foreach (Item item in List_FocusItem)
        {
            DOTween.Kill(item.transform);
            item.transform.localScale = Vector3.one;
        }
        List_FocusItem.Clear();
        m_IsFocus = false;
    }

    #endregion

    #region Bonus time, clear, fail

    public void Anlytics_BonusTime()
    {
        FirebaseManager.Instance.LogEvent_RemainMove(m_StageIndex, m_CSD.limit_Move);
    }

    /// <summary>
    /// The mission is met: from stage 20 on the score stamp adds its score first, then the
    /// remaining moves become bonus pieces.
    /// </summary>
    public void BonusTime()
    {
        // The moves left are recorded before they turn into bonus pieces, and Co_GameClear passes
        // them to StageClear.
        m_RemainMove = m_CSD.limit_Move;
        // The score stamp needs stage 20 or later, a score level above 0 and more than two
        // collection rows.
        if (m_StageIndex >= 20 && m_GameMgr.m_GameData.AddScoreLevel > 0
            && CollectionPop.m_Collections.Count > 2)
        {
            isCollectionTime = true;
            // Bonus pieces start only when CollectionBonusTime is called.
            m_UIMgr.m_Collection.StartScoreAction();
        }
        else
        {
            StartCoroutine(Co_BonusTime());
        }
    }

    public void CollectionBonusTime()
    {
        isCollectionTime = false;
        StartCoroutine(Co_BonusTime());
    }

    /// <summary>
    /// Adds the move stamp's moves; returns them.
    /// </summary>
    public int CollectionAddMove()
    {
        int level = m_GameMgr.m_GameData.AddMoveLevel;
        // The reward comes from the Move collection's row at the current level.
        int move = CollectionPop.m_Collections[(int)UIThreeMatchCollection.Collection.Move][level].reward;
        m_CSD.limit_Move += move;
        m_UIMgr.MoveUpdate(m_CSD.limit_Move);
        return move;
    }

    /// <summary>
    /// Adds the score stamp's score; returns it.
    /// </summary>
    public int CollectionAddScore()
    {
        int level = m_GameMgr.m_GameData.AddScoreLevel;
        int score = CollectionPop.m_Collections[(int)UIThreeMatchCollection.Collection.Score][level].reward;
        GameScore += score;
        m_UIMgr.ScoreUpdate(GameScore);
        return score;
    }

    protected virtual IEnumerator Co_BonusTime()
    {
        yield return new WaitForSeconds(0.5f);
        // The loop counts a copy, so limit_Move itself does not change here.
        int remain_MoveCnt = m_CSD.limit_Move;
        while (remain_MoveCnt > 0)
        {
            Board bd = GetNormalItemBoard();
            // With no normal piece left, special pieces burst to refill the board before trying
            // again.
            if (bd != null)
            {
                remain_MoveCnt--;
                // The count passed on is the one left after this piece.
                MissionManager.Instance.ApplyOfBonusTime(remain_MoveCnt);
                StartCoroutine(CreateBonusItem(bd));
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return StartCoroutine(Co_AllBrustSpecialPiece());
            }
        }
        // Every special piece left, including the bonus pieces, bursts before the clear.
        yield return StartCoroutine(Co_AllBrustSpecialPiece());
        SetMatchState(MatchState.GameClear);
    }

    public virtual IEnumerator CreateBonusItem(Board board, bool truckbonus = false)
    {
        // The count covers both the effect and the creation, so Co_AllBrustSpecialPiece waits for
        // them.
        CreateCnt++;
        yield return StartCoroutine(m_UIMgr.Co_BonusTimeEffect(board, truckbonus));
        // Random.Range(0, 10) gives 0 to 9, so three values of ten make a BonusBomb and the other
        // seven a BonusCross.
        if (UnityEngine.Random.Range(0, 10) < 3)
            board.GenItem(ItemType.BonusBomb, ColorType.None, 0, false, true, false);
        else
            board.GenItem(ItemType.BonusCross, ColorType.None, 0, false, true, false);
        CreateCnt--;
    }

    protected virtual IEnumerator Co_AllBrustSpecialPiece()
    {
        while (CreateCnt > 0)
            yield return null;
        // Each special piece bursts and Matching restarts. Once none remain, the loop waits for
        // the Clear step and then checks again in case the chain left new ones.
        while (true)
        {
            Board sp = GetSpecialItem();
            if (sp == null)
                break;
            while (sp != null)
            {
                sp.Brust(true, 0f, true);
                SetStep(StepType.Matching);
                yield return new WaitForSeconds(0.2f);
                sp = GetSpecialItem();
            }
            while (m_StepType != StepType.Clear)
                yield return null;
        }
    }

    /// <summary>
    /// A random cell holding a normal piece that can turn into a bonus piece, or null.
    /// </summary>
    public Board GetNormalItemBoard()
    {
        // Only plain normal pieces on cells that can switch qualify, and one is chosen at random.
        List<Board> list = m_ListBoard.FindAll(b => b.m_Item is NormalItem && b.m_Item.m_ItemType == ItemType.Normal && b.IsNowItemSwitch);
        return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : null;
    }

    /// <summary>
    /// The first cell holding a special piece that has not burst yet, or null.
    /// </summary>
    public Board GetSpecialItem()
    {
        // The first such cell in index order.
        return m_ListBoard.Find(b => b.m_Item != null && b.m_Item.IsSpecial && !b.m_Item.m_IsBrust);
    }

    private IEnumerator Co_GameClear()
    {
        m_GameMgr.StageClear(m_StageIndex, GetStarCount(), GameScore, m_RemainMove);
        m_ClearCharacter.gameObject.SetActive(true);
        m_ClearCharacter.StageClearCharacter_Down();
        m_ClearCharacter.StageClearTxt_Ani();
        // Clear popup 16 goes up first, and popup 18 follows after two seconds.
        Popup_Manager.INSTANCE.popup_index = 16;
        Popup_Manager.INSTANCE.Popup_Push();
        yield return new WaitForSeconds(2f);
        m_ClearCharacter.StageClear_Pop();
        Popup_Manager.INSTANCE.popup_index = 18;
        Popup_Manager.INSTANCE.Popup_Push();
    }

    /// <summary>
    /// Out of moves: popup 4 offers more moves for gold; any other failure ends with popup 14.
    /// </summary>
    private IEnumerator Co_GameFail()
    {
        yield return new WaitForSeconds(0.5f);
        // Running out of moves does not call StageFail, which leaves ContinueGame possible. Every
        // other failure records the fail first.
        if (MissionManager.Instance.m_FailType == FailType.Limit_Move)
        {
            Popup_Manager.INSTANCE.popup_index = 4;
        }
        else
        {
            m_GameMgr.StageFail(m_StageIndex);
            Popup_Manager.INSTANCE.popup_index = 14;
        }
        Popup_Manager.INSTANCE.Popup_Push();
    }

    /// <summary>
    /// More moves bought after running out: play goes on.
    /// </summary>
    public void ContinueGame(int addMove)
    {
        m_CSD.limit_Move += addMove;
        m_UIMgr.MoveUpdate(m_CSD.limit_Move);
        // The failure is forgotten, and Playing restarts Matching.
        MissionManager.Instance.m_FailType = FailType.None;
        SetMatchState(MatchState.Playing);
    }

    /// <summary>
    /// The advert bonus: the given pieces replace normal pieces; itemEffect gets their positions
    /// and they appear after delay.
    /// </summary>
    public void AD_BonusItem(Action<List<Vector3>> itemEffect, float delay, ItemType[] itemTypes, ColorType[] colorTypes)
    {
        StartCoroutine(Co_AD_BonusItem(itemEffect, delay, itemTypes, colorTypes));
    }

    private IEnumerator Co_AD_BonusItem(Action<List<Vector3>> itemEffect, float delay, ItemType[] itemTypes, ColorType[] colorTypes)
    {
        List<Board> boards = new List<Board>();
        List<Vector3> positions = new List<Vector3>();
        // Each requested type gets one entry. A cell picked twice, or no cell at all, gives null,
        // so boards stays aligned with itemTypes and positions holds only the real cells.
        for (int i = 0; i < itemTypes.Length; i++)
        {
            Board bd = GetNormalItemBoard();
            if (boards.Contains(bd))
                bd = null;
            boards.Add(bd);
            if (bd != null)
                positions.Add(bd.transform.position);
        }
        // The effect gets the positions before the delay, and the pieces appear only after it.
        itemEffect(positions);
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i] != null)
                boards[i].GenItem(itemTypes[i], itemTypes[i] == ItemType.Rainbow ? ColorType.None : colorTypes[i], 0, false, true, false);
        }
    }

    #endregion
}
