/// <summary>
/// End of a turn: a met mission starts bonus time, no moves left fails the stage, a board without
/// a matching swap is shuffled, else the game waits for the next move.
/// </summary>
public class MissionStep : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        MissionManager mission = MissionManager.Instance;
        if (MatchMgr.m_MatchState != MatchState.Playing)
        {
            MatchMgr.SetStep(StepType.Clear);
        }
        else if (mission.IsMissionClear())
        {
            MatchMgr.SetStep(StepType.Clear);
            MatchMgr.SetMatchState(MatchState.BonusTime);
        }
        else if (MatchMgr.m_CSD.limit_Move <= 0)
        {
            mission.m_FailType = FailType.Limit_Move;
            MatchMgr.SetStep(StepType.Fail);
        }
        else if (MatchMgr.ShufflingCheck())
        {
            MatchMgr.SetStep(StepType.Shuffling);
        }
        else
        {
            MatchMgr.SetStep(StepType.Wait);
        }
    }
}
