/// <summary>
/// Pieces standing on magic colour panels take another colour once per move.
/// </summary>
public class MagicColorStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.BearJump);
    }

    protected override bool Work()
    {
        bool changed = false;
        foreach (Board board in MatchMgr.m_ListBoard)
        {
            if (board.m_IsMagicColor && board.m_Item != null && board.m_Item.IsMatchable && !board.m_Item.m_IsBrust)
            {
                board.m_Item.SetColorRandomOther();
                changed = true;
            }
        }
        return changed;
    }
}
