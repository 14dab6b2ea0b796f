/// <summary>
/// Matching: waits for bursts to end, lets pieces fall and new ones come in, bursts every line
/// found, and repeats until the board is still; then the turn goes on (MatchManager.MatchingEnd).
/// Auto play goes on at once; the regular MatchingStep leaves m_Delay between the waves.
/// </summary>
public class MatchingStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        if (MatchMgr.IsBusy())
        {
            m_Time = 0f;
            return;
        }
        if (m_Time < m_Delay)
            return;
        if (MatchMgr.DropItems())
        {
            m_Time = 0f;
            if (m_Delay > 0f)
                return;
        }
        System.Collections.Generic.List<Board> matched = MatchMgr.FindAllMatches();
        if (matched.Count > 0)
        {
            MatchMgr.ComboPlus(true);
            MatchMgr.MatchBrust(matched);
            m_Time = 0f;
            return;
        }
        MatchMgr.ComboText();
        MatchMgr.MatchingEnd();
    }
}
