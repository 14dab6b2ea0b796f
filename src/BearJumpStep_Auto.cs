using System.Collections.Generic;

/// <summary>
/// Once per move every jelly bear jumps one cell on (the way pieces fall), changing places with
/// the piece there; a bear on a FoodArrive cell is taken off and counts for the Bear mission.
/// </summary>
public class BearJumpStep_Auto : BaseStep
{
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.BearSpawn);
    }

    protected override bool Work()
    {
        List<Board> bears = MatchMgr.m_ListBoard.FindAll(b => b.m_Item is JellyBearItem && !b.m_Item.m_IsBrust);
        foreach (Board board in bears)
        {
            Board bearBoard = board;
            Board next = board.GetDropTarget();
            if (!board.m_IsFoodArrive && next != null && next.IsNowItemSwitch && !(next.m_Item is JellyBearItem))
            {
                Item bear = board.m_Item;
                Item other = next.m_Item;
                next.m_Item = bear;
                board.m_Item = other;
                bear.m_Board = next;
                other.m_Board = board;
                bear.transform.position = next.transform.position;
                other.transform.position = board.transform.position;
                bearBoard = next;
            }
            if (bearBoard.m_IsFoodArrive)
                bearBoard.Brust(true, 0f, true);
        }
        return bears.Count > 0;
    }
}
