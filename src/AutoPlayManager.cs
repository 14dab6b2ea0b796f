using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The auto player of the editor scene: plays a stage (by number or the one being edited) through
/// MatchManager_Auto LoopCount times, then the next stages until PlayStage stages are done. It
/// finds the swaps that make a match and hands one to MatchManager_Auto when it asks for a hint,
/// and shows on the status button whether a play runs or how it ended.
/// </summary>
public class AutoPlayManager : MonoBehaviour
{
    public static AutoPlayManager Instance;
    public static int LoopCount = 1;
    public static int PlayStage = 1;

    public UIEditorPlayingStatusButton m_StatusButton;

    private List<AutoMatchData> m_MatchDatas = new List<AutoMatchData>();
    private MatchState m_ShownState = MatchState.PrepareGame;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays stage stageIndex (numbers count from 1).
    /// </summary>
    public void AutoPlay(int stageIndex)
    {
        ShowLoopCount();
        GamePlayConfig.GameMode = GameMode.Stage;
        MatchManager.Instance.StartGame(stageIndex, 0);
    }

    /// <summary>
    /// Plays a copy of the given stage (the one being edited), by key.
    /// </summary>
    public void AutoPlay(Stage stage)
    {
        ShowLoopCount();
        MatchManager.Instance.m_StageIndex = 0;
        MatchManager.Instance.StartGame(DataManager.UnContractionStage(DataManager.Serialize(stage)));
    }

    /// <summary>
    /// A new auto play starts its own tally, as after Stop, and the cover shows no plays yet of the
    /// LoopCount set by the editor.
    /// </summary>
    private void ShowLoopCount()
    {
        MatchManager_Auto auto = MatchManager.Instance as MatchManager_Auto;
        if (auto == null)
            return;
        auto.CurrentResultData = null;
        auto.AutoPlayResultDatas.Clear();
        auto.AutoCover.Display(LoopCount, 0, 0, 0);
    }

    public void FindMachDatas()
    {
        m_MatchDatas.Clear();
        foreach (Board[] swap in MatchManager.Instance.FindMatchSwaps(false))
            m_MatchDatas.Add(new AutoMatchData { SwapA = swap[0].m_Item, SwapB = swap[1].m_Item });
    }

    public AutoMatchData GetAutoMatchData()
    {
        if (m_MatchDatas.Count == 0)
            return null;
        return m_MatchDatas[Random.Range(0, m_MatchDatas.Count)];
    }

    public void MachDataClear()
    {
        m_MatchDatas.Clear();
    }

    private void Update()
    {
        MatchManager matchMgr = MatchManager.Instance;
        if (m_StatusButton == null || matchMgr == null || matchMgr.m_MatchState == m_ShownState)
            return;
        m_ShownState = matchMgr.m_MatchState;
        switch (m_ShownState)
        {
            case MatchState.Playing:
                m_StatusButton.OnPlaying();
                break;
            case MatchState.GameClear:
                m_StatusButton.ClearCheck(true);
                break;
            case MatchState.GameFail:
                m_StatusButton.ClearCheck(false);
                break;
        }
    }
}
