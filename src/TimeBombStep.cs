/// <summary>
/// Once per move every time bomb counts down; one reaching zero fails the stage (TimeBombOver).
/// </summary>
public class TimeBombStep : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        bool over = false;
        foreach (Board board in MatchMgr.m_ListBoard)
        {
            TimeBombItem bomb = board.m_Item as TimeBombItem;
            if (bomb != null && !bomb.m_IsBrust && bomb.CountDown())
                over = true;
        }
        if (over)
        {
            MissionManager.Instance.m_FailType = FailType.TimeBombOver;
            MatchMgr.SetStep(StepType.Fail);
        }
        else
        {
            MatchMgr.SetStep(StepType.IceCream);
        }
    }
}
