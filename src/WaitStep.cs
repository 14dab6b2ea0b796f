/// <summary>
/// Waiting for a touch (StepType.Move while a swap may start); after a few idle seconds a swap
/// that matches is hinted.
/// </summary>
public class WaitStep : BaseStep
{
    public const float HintTime = 5f;

    public override void Step_Play()
    {
        base.Step_Play();
        MatchMgr.m_StepType = StepType.Move;
    }

    public override void Step_Process()
    {
        base.Step_Process();
        if (MatchMgr.m_StepType != StepType.Move || MatchMgr.isCollectionTime)
            m_Time = 0f;
        else if (m_Time >= HintTime && !MatchMgr.m_HintOffer)
            MatchMgr.HintOffer();
    }
}
