/// <summary>
/// Every chameleon piece takes another colour once per move.
/// </summary>
public class ChameleonStep_Auto : BaseStep
{
    /// <summary>
    /// After this step, processing goes on to the MagicColor step.
    /// </summary>
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.MagicColor);
    }

    /// <summary>
    /// Returns true when at least one piece changed colour. Pieces already bursting are skipped and
    /// keep the colour they burst with.
    /// </summary>
    protected override bool Work()
    {
        bool changed = false;
        foreach (Board board in MatchMgr.m_ListBoard)
        {
            if (board.m_Item is ChameleonItem && !board.m_Item.m_IsBrust)
            {
                board.m_Item.SetColorRandomOther();
                changed = true;
            }
        }
        return changed;
    }
}
