/*
 * Work builds each chain from a Start cell by following Dir_Out until an End cell, a cell without
 * a belt or the board edge. The Contains check stops a chain that loops back on itself. A chain of
 * fewer than two cells, or one with a caged cell or a bursting piece, stays as it is.
 */
using System.Collections.Generic;

/// <summary>
/// Moves every piece one cell along each conveyor chain (from a cell out of its Dir_Out side);
/// the piece on the chain's last cell goes round to its first cell (WaropIndex).
/// </summary>
public class ConveyerBeltStep_Auto : BaseStep
{
    /// <summary>
    /// After this step, processing goes on to the Chameleon step.
    /// </summary>
    public override void Step_Process()
    {
        base.Step_Process();
        ItemStepProcess(StepType.Chameleon);
    }

    protected override bool Work()
    {
        bool moved = false;
        foreach (Board start in MatchMgr.m_ListBoard)
        {
            if (start.m_Conveyer == null || start.m_Conveyer.Type != ConveyerBeltType.Start)
                continue;
            List<Board> chain = new List<Board>();
            for (Board bd = start; bd != null && bd.m_Conveyer != null && !chain.Contains(bd); bd = bd[OutSide(bd.m_Conveyer.Dir_Out)])
            {
                chain.Add(bd);
                if (bd.m_Conveyer.Type == ConveyerBeltType.End)
                    break;
            }
            if (chain.Count < 2 || chain.Exists(b => b.IsCaged || (b.m_Item != null && b.m_Item.m_IsBrust)))
                continue;
            // The last piece is saved before the shift overwrites it; e.g. a chain A, B, C holding
            // 1, 2, 3 ends up holding 3, 1, 2.
            Item last = chain[chain.Count - 1].m_Item;
            // The shift runs from the back so each piece is read before its cell is overwritten.
            for (int i = chain.Count - 1; i > 0; i--)
                Place(chain[i], chain[i - 1].m_Item);
            Place(chain[0], last);
            moved = true;
        }
        return moved;
    }

    private static void Place(Board board, Item item)
    {
        // An empty cell passes null along, so gaps move with the belt too.
        board.m_Item = item;
        if (item == null)
            return;
        item.m_Board = board;
        item.transform.position = board.transform.position;
    }

    public static SQR_DIR OutSide(ConveyerBeltDir dir)
    {
        switch (dir)
        {
            case ConveyerBeltDir.Left: return SQR_DIR.LEFT;
            case ConveyerBeltDir.Top: return SQR_DIR.TOP;
            case ConveyerBeltDir.Right: return SQR_DIR.RIGHT;
        }
        // Bottom covers Bottom and any other value.
        return SQR_DIR.BOTTOM;
    }
}
