using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When no ice cream block was broken during the move, an ice cream creator spreads one block
/// onto a normal piece beside it. Stages without a creator pass on.
/// </summary>
public class IceCreamStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.ConveyerBelt);
    }

    protected override bool Work()
    {
        bool broken = MatchMgr.m_IceCreamBroken;
        MatchMgr.m_IceCreamBroken = false;
        if (broken)
            return false;
        List<Board> targets = new List<Board>();
        foreach (Board board in MatchMgr.m_ListBoard)
        {
            if (!board.m_IsIceCreamCreator && board.m_Block != PanelType.IceCream_Block)
                continue;
            for (SQR_DIR dir = SQR_DIR.TOP; dir <= SQR_DIR.RIGHT; dir++)
            {
                Board next = board[dir];
                if (next != null && next.m_Item is NormalItem && next.IsNowItemSwitch && !targets.Contains(next))
                    targets.Add(next);
            }
        }
        if (targets.Count == 0)
            return false;
        targets[Random.Range(0, targets.Count)].SetBlock(PanelType.IceCream_Block, 1);
        return true;
    }
}
