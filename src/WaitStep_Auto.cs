/// <summary>
/// Waiting for a move in auto play: asks for a hint at once, which makes the auto player swap.
/// </summary>
public class WaitStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        if (MatchMgr.m_MatchState == MatchState.Playing)
            MatchMgr.HintOffer();
    }
}
