/// <summary>
/// Once per move a jelly bear comes on at each JellyBearStart cell while the Bear mission still
/// needs more bears than are on the board. The per-move steps end here and matching runs again.
/// </summary>
public class BearSpawnStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.Matching);
    }

    protected override bool Work()
    {
        BaseStep.isItemStep = false;
        int needed = MissionManager.Instance.BearsNeeded() - JellyBearItem.m_Count;
        bool spawned = false;
        foreach (Board board in MatchMgr.m_ListBoard)
        {
            if (needed <= 0)
                break;
            if (board.m_IsBearStart && board.m_Item is NormalItem && board.IsNowItemSwitch)
            {
                board.GenItem(ItemType.JellyBear, ColorType.None, 0);
                needed--;
                spawned = true;
            }
        }
        return spawned;
    }
}
