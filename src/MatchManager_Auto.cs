/*
 * Plays the match-three board unattended, again and again, and keeps statistics on the results.
 * Start builds the step table, mostly with auto-play steps, and creates the board.
 * StartGame(Stage) lays out a stage and enters Playing. From then on HintOffer asks
 * AutoPlayManager for a swap and performs it through Coroutine_Switching. When a run ends,
 * SetMatchState folds the outcome into CurrentResultData. Using AutoPlayManager.LoopCount,
 * PlayStage and the shared fields CurrentResultData, AutoPlayResultDatas, IsAutoStop and
 * limitMove, it then replays the stage, moves on to the next stage, or shows the totals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MatchManager_Auto : MatchManager
{
    public UI_AutoCover AutoCover;

    //오토매치 반복플레이 결과 저장.
    [HideInInspector]
    public AutoPlayResultData CurrentResultData;
    /// <summary>
    /// Gets one entry for each finished result set, from both the clear and the fail finishing
    /// branches. Its Count is compared with AutoPlayManager.PlayStage to decide whether to stop or
    /// to start the next stage.
    /// </summary>
    public List<AutoPlayResultData> AutoPlayResultDatas = new List<AutoPlayResultData>();

    /// <summary>
    /// This static flag is cleared by every StartGame(Stage). While it is true, the next GameClear
    /// or GameFail takes the finishing branch whatever the loop count is.
    /// </summary>
    public static bool IsAutoStop = false;
    /// <summary>
    /// Holds the move limit captured from the stage when a new result set begins. ReStartGame
    /// writes it back into m_CSD, so each repeat of the stage starts with that limit again.
    /// </summary>
    [HideInInspector]
    public int limitMove;
    // --------------------------------------------
    // Naming Rule
    // 대문자 : public
    // m_대문자: inspector public
    // m_소문자: public 
    // mName : protected
    // _Name : private
    // --------------------------------------------



    #region Frame_Function

    protected override void Start()
    {
        // Rebuilds the step table from scratch. Wait, Matching, IceCream, ConveyerBelt, Chameleon,
        // MagicColor, BearJump and BearSpawn get auto-play variants; Shuffling, TimeBomb, Mission,
        // Clear and Fail use the shared steps.
        m_DicStep = new Dictionary<StepType, BaseStep>();

        m_DicStep[StepType.Wait] = new WaitStep_Auto();
        m_DicStep[StepType.Shuffling] = new ShufflingStep();
        m_DicStep[StepType.Matching] = new MatchingStep_Auto();
        m_DicStep[StepType.TimeBomb] = new TimeBombStep();
        m_DicStep[StepType.IceCream] = new IceCreamStep_Auto();
        m_DicStep[StepType.ConveyerBelt] = new ConveyerBeltStep_Auto();
        m_DicStep[StepType.Chameleon] = new ChameleonStep_Auto();
        m_DicStep[StepType.MagicColor] = new MagicColorStep_Auto();
        m_DicStep[StepType.BearJump] = new BearJumpStep_Auto();
		m_DicStep[StepType.BearSpawn] = new BearSpawnStep_Auto();
		m_DicStep[StepType.Mission] = new MissionStep();
        m_DicStep[StepType.Clear] = new ClearStep();
        m_DicStep[StepType.Fail] = new FailStep();

        m_GameMgr = GameManager.Instance;
        m_ItemMgr = ItemManager.Instance;
        m_UIMgr = UI_ThreeMatch.Instance;

        // The cover opens with the configured loop count and zeros for successes, failures and
        // average play time.
        AutoCover.Display(AutoPlayManager.LoopCount,0,0,0);

        BoardCreate();
    }

    #endregion

    #region State_SetMatchState
    //상태에따른 상태를 변경해주는 함수.
    public override void SetMatchState(MatchState state)
    {
        // The state is stored before the switch, so the result check below sees the new state.
        // That check runs on every call, but its inner switches only act on GameClear and
        // GameFail.
        m_MatchState = state;

        switch (m_MatchState)
        {
            case MatchState.PrepareGame:
                //preparegame
                break;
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
            default:
                break;
        }

        if (AutoPlayManager.Instance != null)
        {
            // TotalCount holds the runs recorded before this one plus one. Example: LoopCount 3
            // with 2 earlier runs gives 3 < 4, so this third run finishes the set. With 1 earlier
            // run it gives 3 < 3, so the restart branch is taken.
            if (AutoPlayManager.LoopCount < CurrentResultData.TotalCount + 1 || IsAutoStop)
            {
                switch (m_MatchState)
                {
                    case MatchState.GameClear:
                        Popup_Manager.INSTANCE.Popup_Pop();
                        // Finishing branch: the last run is counted here too.
                        CurrentResultData.Success++;
                        // TotalCount is recomputed from the tallies rather than incremented. For
                        // example, 2 successes and 1 failure give 4.
                        CurrentResultData.TotalCount = CurrentResultData.Success + CurrentResultData.Failure + 1;
                        if (CurrentResultData.MaxScore < GameScore)
                            CurrentResultData.MaxScore = GameScore;
                        // A MinScore of 0 counts as "not set yet", so the first cleared score
                        // always replaces it.
                        if (CurrentResultData.MinScore == 0 || CurrentResultData.MinScore > GameScore)
                            CurrentResultData.MinScore = GameScore;
                        CurrentResultData.TotalScore += GameScore;
                        CurrentResultData.Stage = m_StageIndex;
                        CurrentResultData.PlayTimeTotal += StopWatch.Stop();
                        // The set is stored by reference. Only StartGame(Stage) replaces
                        // CurrentResultData with a new object.
                        AutoPlayResultDatas.Add(CurrentResultData);


                        // When there are as many stored result sets as AutoPlayManager.PlayStage
                        // asks for, play stops and the totals are shown. Otherwise the next stage
                        // is started.
                        if (AutoPlayManager.PlayStage <= AutoPlayResultDatas.Count)
                        {
                            foreach (AutoPlayResultData result in AutoPlayResultDatas)
                            {
                                // Both operands are ints, so the division truncates before the
                                // result is stored as a float. For example, a TotalScore of 250
                                // over 3 successes gives 83.
                                if (result.Success != 0)
                                    result.AverageScore = result.TotalScore / result.Success;
                            }

                            // TotalCount - 1 is the play count including this run. Example: 4 plays
                            // totalling 80 seconds shows 20.
                            AutoCover.Display(AutoPlayManager.LoopCount, CurrentResultData.Success, CurrentResultData.Failure, (CurrentResultData.PlayTimeTotal / (CurrentResultData.TotalCount - 1)));
                        }
                        else
                        {
                            // A nonzero stage index moves on by one index. Index 0 starts from
                            // GamePlayConfig's stage key instead.
                            if (m_StageIndex != 0)
                            {
                                m_StageIndex++;
                                StartCoroutine(DelayStartGame(m_StageIndex));
                            }
                            else
                            {
                                StartCoroutine(DelayStartGame(GamePlayConfig.CrruntStageKey));
                            }
                        }

                        
                        break;

                    case MatchState.GameFail:
                        Popup_Manager.INSTANCE.Popup_Pop();
                        // Failures record no score, so MaxScore, MinScore and TotalScore cover
                        // cleared runs only, and AverageScore divides by Success.
                        CurrentResultData.Failure++;
                        CurrentResultData.TotalCount = CurrentResultData.Success + CurrentResultData.Failure + 1;
                        CurrentResultData.Stage = m_StageIndex;
                        CurrentResultData.PlayTimeTotal += StopWatch.Stop();
                        AutoPlayResultDatas.Add(CurrentResultData);

                        if (AutoPlayManager.PlayStage <= AutoPlayResultDatas.Count)
                        {
                            foreach (AutoPlayResultData result in AutoPlayResultDatas)
                            {
                                if (result.Success != 0)
                                    result.AverageScore = result.TotalScore / result.Success;
                            }

                            AutoCover.Display(AutoPlayManager.LoopCount, CurrentResultData.Success, CurrentResultData.Failure, (CurrentResultData.PlayTimeTotal / (CurrentResultData.TotalCount - 1)));
                        }
                        else
                        {
                            if (m_StageIndex != 0)
                            {
                                m_StageIndex++;
                                StartCoroutine(DelayStartGame(m_StageIndex));
                            }
                            else
                            {
                                StartCoroutine(DelayStartGame(GamePlayConfig.CrruntStageKey));
                            }
                        }
                        break;
                }
            }
            else
            {
                // The loop count has not been reached yet. The outcome is folded into the same
                // result set and the same stage is replayed, without adding anything to
                // AutoPlayResultDatas.
                switch (m_MatchState)
                {
                    case MatchState.GameClear:
                        CurrentResultData.Success++;
                        if (CurrentResultData.MaxScore < GameScore)
                            CurrentResultData.MaxScore = GameScore;
                        if (CurrentResultData.MinScore == 0 || CurrentResultData.MinScore > GameScore)
                            CurrentResultData.MinScore = GameScore;
                        CurrentResultData.TotalScore += GameScore;
                        CurrentResultData.TotalCount = CurrentResultData.Success + CurrentResultData.Failure + 1;
                        CurrentResultData.PlayTimeTotal += StopWatch.Stop();
                        AutoCover.Display(AutoPlayManager.LoopCount, CurrentResultData.Success, CurrentResultData.Failure, (CurrentResultData.PlayTimeTotal / (CurrentResultData.TotalCount - 1)));
                        // After the tally, LoopCount is not below TotalCount. When ReStartGame
                        // reaches StartGame(Stage), it therefore keeps CurrentResultData and keeps
                        // accumulating into it.
                        StartCoroutine(ReStartGame());
                        break;

                    case MatchState.GameFail:
                        CurrentResultData.Failure++;
                        CurrentResultData.TotalCount = CurrentResultData.Success + CurrentResultData.Failure + 1;
                        CurrentResultData.PlayTimeTotal += StopWatch.Stop();
                        AutoCover.Display(AutoPlayManager.LoopCount, CurrentResultData.Success, CurrentResultData.Failure, (CurrentResultData.PlayTimeTotal / (CurrentResultData.TotalCount - 1)));
                        StartCoroutine(ReStartGame());
                        break;
                }
            }
        }
    }

    #endregion

    #region Game_Start
    /// <summary>
    /// 스테이지 시작
    /// </summary>
    protected IEnumerator DelayStartGame(string stageKey)
    {
        // Starts the stage by key after 0.1 seconds, outside the SetMatchState call that scheduled
        // it.
        yield return new WaitForSeconds(0.1f);
        StartGame(stageKey);
    }

    /// <summary>
    /// 스테이지 시작
    /// </summary>
    protected IEnumerator DelayStartGame(int stageIndex)
    {
        yield return new WaitForSeconds(0.1f);
        // Forces Stage mode before the stage is loaded by index.
        GamePlayConfig.GameMode = GameMode.Stage;
        StartGame(stageIndex, 0);
    }

    protected IEnumerator ReStartGame()
    {
        yield return new WaitForSeconds(0.1f);
        // Puts back the move limit saved when the result set began, whatever m_CSD holds after the
        // run, then replays the same stage object.
        m_CSD.limit_Move = limitMove;
        StartGame(m_CSD);
    }

    public override void StartGame(Stage stage)
    {
        // Because the stop flag is cleared here, a stop request only affects the run that is in
        // progress when it is set.
        IsAutoStop = false;

        // Timing starts before the board is set up, so PlayTimeTotal includes setup time for each
        // run.
        StopWatch.Start();
        // && binds tighter than ||. A new set starts when none exists, or when LoopCount is below
        // TotalCount and fewer sets are stored than PlayStage. Example: LoopCount 3 after a
        // finished set with TotalCount 4 and PlayStage 2 with 1 stored set gives 3 < 4 and 2 > 1,
        // so a new set starts.
        if (CurrentResultData == null || AutoPlayManager.LoopCount < CurrentResultData.TotalCount && AutoPlayManager.PlayStage > AutoPlayResultDatas.Count)
        {
            limitMove = stage.limit_Move;
            CurrentResultData = new AutoPlayResultData();
        }

        // Returns every pooled object before the new board is laid out.
        ObjectPool.Instance.Restore_All();

        m_CSD = stage;

        // A stage without gravity data gets gravity created with DROP_DIR.U before the board is
        // built from m_CSD.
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

        // PrepareGame does nothing in this class's switch. The Playing call that follows sets the
        // Matching step.
        SetMatchState(MatchState.PrepareGame);
        FirebaseManager.Instance.LogScreen("Auto Play Screen");
        IGAWorks_Manager.instance.IGAWorks_Adbrix_FirstTime("level_" + m_StageIndex);
        SetMatchState(MatchState.Playing);
    }
    #endregion


    #region Matching_Logic_Functions

    public override void MatchBrust(List<Board> boards)
    {
        for (int i = 0; i < boards.Count; i++)
        {
            if (boards[i].m_isMatchBrust)
            {
                boards[i].m_isMatchBrust = false;

                if (boards[i].m_Item is LineXItem ||
                    boards[i].m_Item is LineYItem ||
                    boards[i].m_Item is LineCItem)
                {
                    boards[i].Brust(false);
                }
                else
                {
                    boards[i].Brust(false);
                }
            }
        }
    }
    #endregion


    #region Coroutine

    /// <summary>
    /// 아이템 스위칭
    /// 부스터시 스텝 처리.
    /// </summary>
    protected override IEnumerator Coroutine_Switching(Item A, Item B)
    {
        // If either board refuses a switch, the coroutine ends without moving anything.
        if (A.m_Board.IsNowItemSwitch == false || B.m_Board.IsNowItemSwitch == false)
        {
            yield break;
        }

        float ElapseTime = Time.time;
        float maxTime = 7;
        float passTime = 0;
        float switchingSpeed = 1f;

        Vector3 aPos2 = A.m_Board.transform.position;
        Vector3 bPos2 = B.m_Board.transform.position;

        // Each item is asked whether it combines with the other's type. When both say yes,
        // abSwitch decides which board runs CombineBrust.
        bool abSwitch = A.CheckCombine(B.m_ItemType);    //verySpecial item switch
        bool baSwitch = B.CheckCombine(A.m_ItemType);    //verySpecial item switch

        if (abSwitch || baSwitch)
        {
            if (abSwitch)
            {
                // B is nudged in depth, one way or the other depending on which item combines,
                // while A moves onto B's position. A JellyMon is put back on its own position.
                B.transform.position = bPos2 + new Vector3(0f, 0f, 0.1f);
            }
            else
            {
                B.transform.position = bPos2 + new Vector3(0f, 0f, -0.1f);
            }

            A.transform.position = bPos2;

            if (A is JellyMon)
            {
                A.transform.position = aPos2;
            }

            if (abSwitch)
            {
                A.m_Board.CombineBrust(B.m_ItemType);
            }
            else
            {
                B.m_Board.CombineBrust(A.m_ItemType);
            }

            A.m_BrustEffect = false;
            A.m_BrustArround = false;

            // These are the same per-move calls made after a normal matching swap. Only the
            // combine path also calls ComboPlus.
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

            BaseStep.isItemStep = true;

            ComboPlus();

            AutoPlayManager.Instance.MachDataClear();
            MatchManager.Instance.SetStep(StepType.Matching);

            yield break;
        }

        if (switchingSpeed == 1)
        {
            // The items are swapped in the board slots first, so each FindMatchesAround(2) checks
            // a slot holding its new item. The items' own m_Board links still point to their old
            // boards at this point.
            A.m_Board.m_Item = B;
            B.m_Board.m_Item = A;

            int aMatchCount = A.m_Board.FindMatchesAround(2).Count;
            int bMatchCount = B.m_Board.FindMatchesAround(2).Count;

            A.transform.position = bPos2;
            B.transform.position = aPos2;

            // If neither slot matches, slots and positions are restored. Such a swap leaves the
            // board unchanged and sets no new step.
            if (aMatchCount <= 0 && bMatchCount <= 0)
            {
                A.m_Board.m_Item = A;
                B.m_Board.m_Item = B;

                A.transform.position = aPos2;
                B.transform.position = bPos2;

                maxTime = 7;
                ElapseTime = Time.time;
                passTime = 0;
            }
            else
            {
                // Only a matching swap exchanges each item's m_Board link, which brings those
                // links in line with the slot swap above.
                Board temp = A.m_Board;
                A.m_Board = B.m_Board;
                B.m_Board = temp;

                // Both boards are flagged so the Matching step checks them.
                A.m_Board.m_MatchingCheck = true;
                B.m_Board.m_MatchingCheck = true;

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
                BaseStep.isItemStep = true;

                AutoPlayManager.Instance.MachDataClear();
                MatchManager.Instance.SetStep(StepType.Matching);

            }
        }
    }

    protected override IEnumerator Co_BonusTime()
    {
        if (IsShowComboText)
        {
            yield return new WaitForSeconds(0f);
        }
        // Leftover moves become bonus items. For example, a limit of 3 gives three items, and
        // ApplyOfBonusTime receives 2, 1 and then 0.
        int remain_MoveCnt = m_CSD.limit_Move;

        if (remain_MoveCnt > 0)
        {
            yield return new WaitForSeconds(0f);
            while (remain_MoveCnt > 0)
            {
                // Each board with a normal item uses up one move. CreateBonusItem is started
                // without waiting, so several items can be in flight at once.
                Board bd = GetNormalItemBoard();
                if (bd != null)
                {
                    remain_MoveCnt--;
                    MissionManager.Instance.ApplyOfBonusTime(remain_MoveCnt);
                    StartCoroutine(CreateBonusItem(bd));
                    yield return new WaitForSeconds(0f);
                }
                else
                {
                    // With no normal item left, specials are burst first and the loop tries again
                    // without using a move.
                    yield return StartCoroutine(Co_AllBrustSpecialPiece());
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }

        // All remaining specials are burst before the clear is reported, which lets SetMatchState
        // record the run.
        yield return StartCoroutine(Co_AllBrustSpecialPiece());

        SetMatchState(MatchState.GameClear);
    }

    public override IEnumerator CreateBonusItem(Board board, bool truckbonus = false)
    {
        // CreateCnt counts bonus items still being created. Co_AllBrustSpecialPiece waits for it
        // to return to zero.
        CreateCnt++;
        yield return StartCoroutine(m_UIMgr.Co_BonusTimeEffect(board, truckbonus));
        yield return new WaitForSeconds(0f);

        // Random.Range with ints excludes the upper bound, so 0 to 9 are drawn: 0 to 2 (30%) give
        // BonusBomb and 3 to 9 (70%) give BonusCross.
        int random = Random.Range(0, 10);

        if (random < 3)
        {
            board.GenItem(ItemType.BonusBomb, ColorType.None, 0, false, true, false);
        }
        else
        {
            board.GenItem(ItemType.BonusCross, ColorType.None, 0, false, true, false);
        }
        CreateCnt--;
    }
    protected override IEnumerator Co_AllBrustSpecialPiece()
    {
        // Waits until no bonus item is still being created, so none is missed by the scan below.
        while (CreateCnt > 0)
        {
            yield return new WaitForEndOfFrame();
        }
        while (true)
        {
            Board sp = GetSpecialItem();

            if (sp == null)
            {
                break;
            }

            // Bursts the specials one at a time, setting the Matching step after each.
            while (sp != null)
            {
                sp.Brust(false, 0f, true);

                SetStep(StepType.Matching);
                yield return new WaitForSeconds(0f);

                sp = GetSpecialItem();
            }
            // Waits for the step to reach Clear before scanning again, so specials present after
            // that step are burst too. The loop ends only when a scan finds none.
            while (m_StepType != StepType.Clear)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// 셔플링 처리 하는 코루틴
    /// </summary>
    protected override IEnumerator Co_Shuffling()
    {
        int tryCount = 0;

        m_UIMgr.ShufflingText();

        // Normal items are shrunk to scale 0 at once while their colours change, then restored to
        // scale 1 afterwards.
        for (int i = 0; i < m_ListBoard.Count; i++)
        {
            if (m_ListBoard[i].IsItemExist && m_ListBoard[i].m_Item is NormalItem)
            {
                m_ListBoard[i].m_Item.transform.DOScale(0, 0).Play();
            }
        }

        yield return new WaitForSeconds(0f);

        bool IsShuffing = true;

        while (IsShuffing)
        {
            for (int i = 0; i < m_ListBoard.Count; i++)
            {
                if (m_ListBoard[i].IsItemExist && m_ListBoard[i].m_Item is NormalItem)
                {
                    // Recolours this item until no match forms around it.
                    while (true)
                    {
                        m_ListBoard[i].m_Item.SetColorRandomOther();

                        List<Board> fmaList = m_ListBoard[i].FindMatchesAround();

                        if (fmaList.Count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            // A true result from ShufflingCheck means another full pass is made.
            IsShuffing = ShufflingCheck();

            // tryCount goes above 999 only when the loop has run its 1001st pass. That same test
            // below decides the ShufflingOver failure.
            if (tryCount > 999)
            {
                break;
            }
            ++tryCount;
        }

        for (int i = 0; i < m_ListBoard.Count; i++)
        {
            if (m_ListBoard[i].IsItemExist && m_ListBoard[i].m_Item is NormalItem)
            {
                m_ListBoard[i].m_Item.transform.DOScale(1, 0).Play();
            }
        }

        yield return new WaitForSeconds(0f);

        if (tryCount > 999)
        {
            MissionManager.Instance.m_FailType = FailType.ShufflingOver;
            SetStep(StepType.Fail);
        }
        else
        {
            SetMatchState(MatchState.Playing);
        }
    }
    #endregion

    #region FocusAndHintAndScore

    public override void FocusShow()
    {
        // Stages with an empty focus list show no focus.
        if (m_CSD.focus.Count <= 0) // 초기화 안한 레벨
        {
            return;
        }

        m_IsFocus = true;

        for (int i = 0; i < m_CSD.focus.Count; i++)
        {
            // Focus indices that point at empty boards are skipped.
            if (m_ListBoard[m_CSD.focus[i]].m_Item == null)
            {
                continue;
            }

            List_FocusItem.Add(m_ListBoard[m_CSD.focus[i]].m_Item);
        }

        foreach (Item item in List_FocusItem)
        {
            item.transform.DOScale(1.3f, 0).SetLoops(-1, LoopType.Yoyo);
        }

        StartCoroutine(Co_StopFocus());
    }

    /// <summary>
    /// Returns the colour of the item one step away in dir, or None when that board or its item is
    /// missing.
    /// </summary>
    ColorType GetItemColor(Item item, SQR_DIR dir)
    {
        if (item.m_Board[dir] != null && item.m_Board[dir].m_Item != null)
        {
            return item.m_Board[dir].m_Item.m_Color;
        }

        return ColorType.None;
    }

    /// <summary>
    /// Same as GetItemColor, but looks two steps away in the same direction.
    /// </summary>
    ColorType GetItemColor2(Item item, SQR_DIR dir)
    {
        if (item.m_Board[dir] != null && item.m_Board[dir][dir] != null && item.m_Board[dir][dir].m_Item != null)
        {
            return item.m_Board[dir][dir].m_Item.m_Color;
        }

        return ColorType.None;
    }

    /// <summary>
    /// 힌트 실행.
    /// </summary>
    public override void HintOffer()
    {
        // While a visual hint is showing, further calls do nothing.
        if (m_HintOffer)
            return;

        if (AutoPlayManager.Instance != null)
        {

            // In auto play, candidate moves are computed fresh and one is taken. Storing it in
            // Item.Swap_A and Item.Swap_B before calling Switching is how the unattended game
            // makes its move.
            AutoPlayManager.Instance.FindMachDatas();

            AutoMatchData autoMatchData = AutoPlayManager.Instance.GetAutoMatchData();

            if (autoMatchData != null)
            {
                Item.Swap_A = autoMatchData.SwapA;
                Item.Swap_B = autoMatchData.SwapB;

                Switching(autoMatchData.SwapA, autoMatchData.SwapB);
            }
            else
            {
                // With no candidate, this falls back to the same scaling hint used outside auto
                // play.
                List<Board> list = GetHintBoard();

                if (list.Count <= 0)
                {
                    return;
                }

                foreach (Board board in list)
                {
                    Item item = board.m_Item;

                    item.transform.DOScale(1.3f, 0)
                        .SetLoops(-1, LoopType.Yoyo)
                        .Play();

                    List_HintItem.Add(item);
                }

                // Only the visual hint sets m_HintOffer. After an auto-play swap, the next call
                // can therefore pick another move.
                m_HintOffer = true;
                StartCoroutine(Co_StopHint());
            }
        }
        else
        {
            List<Board> list = GetHintBoard();

            if (list.Count <= 0)
            {
                return;
            }

            foreach (Board board in list)
            {
                Item item = board.m_Item;

                item.transform.DOScale(1.3f, 0)
                    .SetLoops(-1, LoopType.Yoyo)
                    .Play();

                List_HintItem.Add(item);
            }

            m_HintOffer = true;
            StartCoroutine(Co_StopHint());
        }
    }

    protected override IEnumerator Co_StopHint()
    {
        while (true)
        {
            // The hint stays until the step leaves Wait, then HintInit clears it.
            if (m_StepType != StepType.Wait)
            {
                break;
            }
            yield return null;
        }

        HintInit();
    }

    public override void ScoreTextShow(int Score, Board board, ColorType color)
    {
        // No floating text is shown; the score is only added up here. This GameScore is what
        // SetMatchState records for a cleared run.
        GameScore += Score;
        m_UIMgr.ScoreUpdate(GameScore);
    }

    public override void ComboPlus(bool sound = false)
    {
        if (m_MatchState == MatchState.Playing)
        {
            ComboCnt++;
        }
        else if (m_MatchState == MatchState.BonusTime)
        {
            ComboCntForBonusTime++;
            // Because of the else-if, the second branch is only reached once the first flag is
            // set. The first fires at combo 11, setting m_CrazyColorProb to 0 and adding a colour.
            // The second fires at combo 21 and adds another colour.
            if (ComboCntForBonusTime > 10 && BonusTime10ComboAddBlock == false)
            {
                BonusTime10ComboAddBlock = true;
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

    public override void ComboText()
    {
        // The combo text is flagged only when a Playing combo exceeded 3. The counters restart
        // from 1, not 0.
        IsShowComboText = false;
        if (m_MatchState == MatchState.Playing)
        {
            if (ComboCnt > 3)
            {
                IsShowComboText = true;
            }
            ComboCnt = 1;
        }
        else if (m_MatchState == MatchState.BonusTime)
        {
            ComboCntForBonusTime = 1;
        }
    }

    #endregion

    #region CreateSpecialItem

    protected override IEnumerator Co_CreateSpecailItem(Board board, ItemType type, ColorType color)
    {
        yield return new WaitForSeconds(0f);
        board.GenItem(type, color, 0, false, false, false);
        // The new item is flagged so the Matching step checks it.
        board.m_MatchingCheck = true;
    }

    #endregion 

}
