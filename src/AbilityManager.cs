using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What special pieces do when they burst: LineX a row, LineY a column, Cross the two diagonals,
/// bombs a square, rainbows a colour, butterflies a piece elsewhere. The combinations act around
/// m_CombineBoard, the cell where the swapped pair burst.
/// </summary>
public class AbilityManager : MonoBehaviour
{
    public static AbilityManager Instance;

    [System.NonSerialized]

    public Board m_CombineBoard;

    private void Awake()
    {
        Instance = this;
    }

    private Board GetBoard(int x, int y)
    {
        if (x < 0 || y < 0 || x >= Stage.Width || y >= Stage.Height)
            return null;
        return MatchManager.Instance.m_ListBoard[x + y * Stage.Width];
    }

    private void BrustAt(int x, int y)
    {
        Board board = GetBoard(x, y);
        if (board != null)
            board.Brust(true);
    }

    public void Ability_LineX(Board bd, ColorType color)
    {
        for (int x = 0; x < Stage.Width; x++)
            BrustAt(x, bd.Y);
    }

    public void Ability_LineY(Board bd, ColorType color)
    {
        for (int y = 0; y < Stage.Height; y++)
            BrustAt(bd.X, y);
    }

    /// <summary>
    /// Both diagonals through bd (LineType.CrossLT and CrossRT).
    /// </summary>
    public void Ability_Cross(Board bd, ColorType color)
    {
        for (int d = -Stage.Width; d <= Stage.Width; d++)
        {
            BrustAt(bd.X + d, bd.Y + d);
            BrustAt(bd.X + d, bd.Y - d);
        }
    }

    /// <summary>
    /// The square of the given radius around bd.
    /// </summary>
    public void Ability_Bomb(Board bd, int radius)
    {
        for (int y = bd.Y - radius; y <= bd.Y + radius; y++)
            for (int x = bd.X - radius; x <= bd.X + radius; x++)
                BrustAt(x, y);
    }

    /// <summary>
    /// Bomb with a line piece: three rows and three columns through bd.
    /// </summary>
    public void Ability_BombLine(Board bd)
    {
        for (int d = -1; d <= 1; d++)
        {
            for (int i = 0; i < Stage.Width; i++)
            {
                BrustAt(i, bd.Y + d);
                BrustAt(bd.X + d, i);
            }
        }
    }

    /// <summary>
    /// Every piece of color.
    /// </summary>
    public void Ability_Rainbow(Board bd, ColorType color)
    {
        foreach (Board board in MatchManager.Instance.m_ListBoard)
        {
            if (board.m_Item != null && board.m_Item.m_Color == color)
                board.Brust(true);
        }
    }

    public void Ability_All()
    {
        foreach (Board board in MatchManager.Instance.m_ListBoard)
            board.Brust(true);
    }

    public void Ability_LineLine()
    {
        Ability_LineX(m_CombineBoard, ColorType.None);
        Ability_LineY(m_CombineBoard, ColorType.None);
    }

    public void Ability_CrossLine()
    {
        Ability_LineLine();
        Ability_Cross(m_CombineBoard, ColorType.None);
    }

    public void Ability_LineXButterfly()
    {
        Ability_Butterfly(m_CombineBoard, 1, ItemType.Line_X);
    }

    public void Ability_LineYButterfly()
    {
        Ability_Butterfly(m_CombineBoard, 1, ItemType.Line_Y);
    }

    public void Ability_CrossButterfly()
    {
        Ability_Butterfly(m_CombineBoard, 1, ItemType.Line_C);
    }

    /// <summary>
    /// count butterflies fly from bd each to a random piece elsewhere and burst it, carrying the
    /// effect of the piece they were combined with.
    /// </summary>
    public void Ability_Butterfly(Board bd, int count, ItemType carry)
    {
        for (int i = 0; i < count; i++)
        {
            List<Board> targets = MatchManager.Instance.m_ListBoard.FindAll(b => b != bd && b.m_Item != null && !b.m_Item.m_IsBrust && !(b.m_Item is JellyMon));
            if (targets.Count == 0)
                return;
            Board target = targets[UnityEngine.Random.Range(0, targets.Count)];
            switch (carry)
            {
                case ItemType.Line_X:
                    Ability_LineX(target, ColorType.None);
                    break;
                case ItemType.Line_Y:
                    Ability_LineY(target, ColorType.None);
                    break;
                case ItemType.Line_C:
                    Ability_Cross(target, ColorType.None);
                    break;
                case ItemType.Bomb:
                    Ability_Bomb(target, 1);
                    break;
                default:
                    target.Brust(true);
                    break;
            }
        }
    }

    /// <summary>
    /// A full JellyMon lands on bd: the square of radius value around it bursts, complete puts the
    /// JellyMon there, and the board refills.
    /// </summary>
    public void Ability_JellyMon(Board bd, int value, Action complete)
    {
        Ability_Bomb(bd, value);
        complete();
        MatchManager.Instance.SetStep(StepType.Matching);
    }
}
