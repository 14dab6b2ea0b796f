/// <summary>
/// The stage is lost (MissionManager.m_FailType says why): the match goes to GameFail once.
/// </summary>
public class FailStep : BaseStep
{
    private bool m_Failed;

    public override void Step_Init()
    {
        base.Step_Init();
        m_Failed = false;
    }

    public override void Step_Process()
    {
        base.Step_Process();
        if (m_Failed)
            return;
        m_Failed = true;
        MatchMgr.SetMatchState(MatchState.GameFail);
    }
}
