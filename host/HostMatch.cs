/*
 * Drives the match board from text commands and prints it. Swap and Touch send the mouse messages
 * a finger would, and PlayOut then runs frames until the board waits for input again or an end
 * popup is up. Cell maps grid coordinates to boards in row order and is shared by the commands and
 * ShowBoard, which prints a short code per cell. BoardReady waits for the board to be built and
 * guards play and autoplay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The match board's part of the host: `swap X1 Y1 X2 Y2` (touch the piece at X1,Y1 and drag onto
/// the neighbour X2,Y2), `touch X Y` (tap a cell), both running frames until the turn has played
/// out; the board part of `show`; `hint` (a swap that makes a match); `play N` (start stage N on the match board, as the map's stage
/// button does) and, in the editor scene, `autoplay N LOOPS STAGES` (auto play stage N LOOPS times,
/// for STAGES stages).
/// </summary>
public static partial class Host
{
    /// <summary>
    /// Returns null outside the grid or before the board list is filled, so callers need only one
    /// null test.
    /// </summary>
    static Board Cell(int x, int y)
    {
        MatchManager mm = MatchManager.Instance;
        if (mm == null || x < 0 || y < 0 || x >= Stage.Width || y >= Stage.Height || mm.m_ListBoard.Count == 0)
            return null;
        return mm.m_ListBoard[x + y * Stage.Width];
    }

    static partial void Swap(int x1, int y1, int x2, int y2)
    {
        Board a = Cell(x1, y1);
        Board b = Cell(x2, y2);
        // Both cells need an item; otherwise the swap does nothing and no frame runs.
        if (a == null || b == null || a.m_Item == null || b.m_Item == null)
            return;
        GameObject from = a.m_Item.gameObject;
        // Down on the first piece, Enter on the second, then Up on the first: the order of a real
        // drag.
        EngineHost.SendMessage(from, "OnMouseDown");
        EngineHost.SendMessage(b.m_Item.gameObject, "OnMouseEnter");
        EngineHost.SendMessage(from, "OnMouseUp");
        PlayOut();
    }

    static partial void Touch(int x, int y)
    {
        Board board = Cell(x, y);
        if (board == null || board.m_Item == null)
            return;
        EngineHost.SendMessage(board.m_Item.gameObject, "OnMouseDown");
        EngineHost.SendMessage(board.m_Item.gameObject, "OnMouseUp");
        PlayOut();
    }

    /// <summary>
    /// Runs frames until the match waits for a touch again, or the clear or fail has shown its
    /// popup (at most 30 seconds).
    /// </summary>
    static void PlayOut()
    {
        MatchManager mm = MatchManager.Instance;
        // 1800 frames is the 30 second limit at 60 frames per second.
        for (int frame = 0; frame < 1800; frame++)
        {
            EngineHost.Step(1);
            // The first two frames are skipped, because the state can still read Playing and Move
            // before the turn has begun.
            if (frame < 2)
                continue;
            // The board waits for a touch when the state is Playing, the step is Move, no swap is
            // in motion and JellyMon.JellyMon_Fly is off.
            if (mm.m_MatchState == MatchState.Playing && mm.m_StepType == StepType.Move && !Item.SwitchingTouch && !JellyMon.JellyMon_Fly)
                break;
            Popup_Manager pm = Popup_Manager.INSTANCE;
            // Also stops once the top popup is visible and either the match has failed or popup 18
            // is on the stack.
            if (pm != null && pm.popup_stack.Count > 0 && pm.popup_list[pm.popup_stack.Peek()].activeSelf
                && (mm.m_MatchState == MatchState.GameFail || pm.popup_stack.Contains(18)))
                break;
        }
    }

    /// <summary>
    /// Builds a cell's text: blanks for no floor, a block code, or an item code followed by its
    /// colour and a mark.
    /// </summary>
    static string CellText(Board board)
    {
        if (!board.m_IsFloor)
            return "   ";
        if (board.m_Block != null)
            return board.IsFixedBlock ? "## " : "#" + board.m_BlockDefence + " ";
        // Only the first matching mark shows, checked in the order cage, conveyor, jam, bear goal,
        // magic colour.
        string mark = board.IsCaged ? "^" : board.m_Conveyer != null ? ">" : board.m_IsJamBoard ? "~" : board.m_IsFoodArrive ? "!" : board.m_IsMagicColor ? "*" : " ";
        Item item = board.m_Item;
        if (item == null)
            return ". " + mark;
        // Colours strictly between None and Rnd print their first letter; None, Rnd and anything
        // beyond print -.
        string color = item.m_Color > ColorType.None && item.m_Color < ColorType.Rnd ? item.m_Color.ToString().Substring(0, 1) : "-";
        if (item is TimeBombItem)
            color = item.m_Value.ToString();
        return (ItemCode(item.m_ItemType) + color + mark).Substring(0, 3);
    }

    static string ItemCode(ItemType type)
    {
        // The enum's numeric value indexes this string, one character per item type, so the legend
        // printed by ShowBoard has to agree with it.
        const string codes = "?NXYCBWFbcSDJTMHOGK123456";
        return codes[(int)type].ToString();
    }

    static partial void ShowBoard(StringBuilder sb)
    {
        MatchManager mm = MatchManager.Instance;
        // Nothing is printed unless a stage is loaded and its field is active.
        if (mm == null || mm.m_CSD == null || mm.GameField == null || !mm.GameField.activeInHierarchy)
            return;
        // Fail type and touch state are added only when they differ from None and Switching.
        sb.AppendLine("match: stage " + mm.m_StageIndex + "  state " + mm.m_MatchState + "  step " + mm.m_StepType
            + "  moves " + mm.m_CSD.limit_Move + "  score " + mm.GameScore + "  mission " + MissionManager.Instance.MissionText()
            + (MissionManager.Instance.m_FailType != FailType.None ? "  fail " + MissionManager.Instance.m_FailType : "")
            + (mm.m_TouchState != TouchState.Switching ? "  touch " + mm.m_TouchState : ""));
        sb.AppendLine("     0  1  2  3  4  5  6  7  8");
        for (int y = 0; y < Stage.Height; y++)
        {
            sb.Append("  " + y + " ");
            for (int x = 0; x < Stage.Width; x++)
                sb.Append(CellText(Cell(x, y)));
            sb.AppendLine();
        }
        sb.AppendLine("  (piece+colour: N normal X/Y line C cross B bomb W rainbow F butterfly b/c bonus S spiral D donut J bear T time bomb(+count) M mystery H chameleon O jellymon K key; ^ cage > conveyor ~ jam ! bear goal * magic colour #n block, ## fixed)");
        if (EffectManager.Instance != null && EffectManager.Instance.m_LastEffect.Length > 0)
            sb.AppendLine("last effect: " + EffectManager.Instance.m_LastEffect + "  last sound: " + Singleton<SoundManager>.Instance.m_LastEffect);
        MatchManager_Auto auto = mm as MatchManager_Auto;
        if (auto != null && auto.CurrentResultData != null)
        {
            // Duplicates are dropped, and the running result is appended if the list doesn't hold
            // it yet, so it prints once and is marked current.
            List<AutoPlayResultData> results = auto.AutoPlayResultDatas.Distinct().ToList();
            if (!results.Contains(auto.CurrentResultData))
                results.Add(auto.CurrentResultData);
            // A result with stage 0 shows the board's stage index instead.
            foreach (AutoPlayResultData r in results)
                sb.AppendLine("auto: stage " + (r.Stage != 0 ? r.Stage : mm.m_StageIndex) + "  success " + r.Success + "  failure " + r.Failure
                    + "  max score " + r.MaxScore + "  average score " + r.AverageScore + (r == auto.CurrentResultData ? "  (current)" : ""));
        }
    }

    /// <summary>
    /// Runs frames until the scene has started and built its match board (at most 10 seconds).
    /// </summary>
    static bool BoardReady(StringBuilder sb)
    {
        // Stops early when quit is requested; 600 frames is the 10 second limit.
        for (int frame = 0; frame < 600 && !EngineHost.QuitRequested && MatchManager.Instance.m_ListBoard.Count == 0; frame++)
            EngineHost.Step(1);
        if (MatchManager.Instance.m_ListBoard.Count == 0)
            sb.AppendLine("the board is not ready");
        // The count is read again, so a board that appears on the last frame still counts as
        // ready.
        return MatchManager.Instance.m_ListBoard.Count > 0;
    }

    static partial void RegisterMatchCommands()
    {
        Commands["play"] = (a, sb) =>
        {
            if (!BoardReady(sb))
                return;
            // The state is switched before GameStart starts stage N, and PlayOut then runs until
            // the board waits for a touch.
            GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
            GameManager.Instance.GameStart(I(a[1]), 0);
            PlayOut();
        };
        Commands["hint"] = (a, sb) =>
        {
            List<Board> hint = MatchManager.Instance.GetHintBoard();
            // Printed in swap's own argument order, so the line can be sent back as a command.
            sb.AppendLine(hint.Count < 2 ? "no swap makes a match" : "swap " + hint[0].X + " " + hint[0].Y + " " + hint[1].X + " " + hint[1].Y);
        };
        Commands["autoplay"] = (a, sb) =>
        {
            if (AutoPlayManager.Instance == null)
            {
                sb.AppendLine("no auto play in this scene");
                return;
            }
            if (!BoardReady(sb))
                return;
            // LOOPS and STAGES default to 1 when left out.
            AutoPlayManager.LoopCount = a.Length > 2 ? I(a[2]) : 1;
            AutoPlayManager.PlayStage = a.Length > 3 ? I(a[3]) : 1;
            AutoPlayManager.Instance.AutoPlay(I(a[1]));
            // Only one frame runs here; the auto play goes on over later frames.
            EngineHost.Step(1);
        };
    }
}
