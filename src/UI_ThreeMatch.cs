using System.Collections;
using UnityEngine;

/// <summary>
/// The match screen: moves, score, mission and stage labels, the info line (shuffle, bonus time),
/// the JellyMon selection mark and the collection stamps.
/// </summary>
public class UI_ThreeMatch : UI_Base
{
    public static UI_ThreeMatch Instance;

    public UILabel MoveLabel;
    public UILabel ScoreLabel;
    public UILabel MissionLabel;
    public UILabel StageLabel;
    public UILabel InfoLabel;
    public GameObject m_JellyMonSelect;
    public UIThreeMatchCollection m_Collection;

    private void Awake()
    {
        Instance = this;
        m_GameState = GAMESTATE.ThreeMatch;
    }

    public override void StartUI()
    {
        InfoLabel.text = string.Empty;
    }

    public override void EndUI()
    {
    }

    public void UI_Init()
    {
        MatchManager matchMgr = MatchManager.Instance;
        StageLabel.text = TableDataManager.GetLocalizeText(600) + " " + matchMgr.m_StageIndex;
        InfoLabel.text = string.Empty;
        MoveUpdate(matchMgr.m_CSD.limit_Move);
        ScoreUpdate(0);
        m_JellyMonSelect.SetActive(false);
    }

    public void ScoreUpdate(int score)
    {
        ScoreLabel.text = score.ToString();
    }

    public void MoveUpdate(int move)
    {
        MoveLabel.text = move.ToString();
    }

    public void MissionUpdate(string text)
    {
        MissionLabel.text = text;
    }

    public void ShufflingText()
    {
        InfoLabel.text = TableDataManager.GetLocalizeText(601);
    }

    public void JellyMon_Select(bool select)
    {
        m_JellyMonSelect.SetActive(select);
    }

    /// <summary>
    /// A remaining move flies to board and becomes a bonus piece there.
    /// </summary>
    public IEnumerator Co_BonusTimeEffect(Board board, bool truckbonus)
    {
        InfoLabel.text = TableDataManager.GetLocalizeText(602);
        yield return new WaitForSeconds(0.05f);
    }
}
