using System;

/// <summary>
/// Bursts the 3x3 square around it; with another bomb a 5x5 square, with a line piece three rows
/// and three columns, with a butterfly a butterfly that carries the bomb.
/// </summary>
public class BombItem : Item
{
    public override MissionKind GetMissionKind => MissionKind.Bomb;

    public override MissionType GetMissionType => MissionType.OrderS;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        m_AbilityMgr.Ability_Bomb(m_Board, 1);
        Complete();
    }

    public override void CombineBrust(ItemType combinetype, Action Complete)
    {
        base.CombineBrust(combinetype, Complete);
        switch (combinetype)
        {
            case ItemType.Bomb:
                m_AbilityMgr.Ability_Bomb(m_Board, 2);
                break;
            case ItemType.Butterfly:
                m_AbilityMgr.Ability_Butterfly(m_Board, 1, ItemType.Bomb);
                break;
            default:
                m_AbilityMgr.Ability_BombLine(m_Board);
                break;
        }
        Complete();
    }

    public override bool CheckCombine(ItemType combinetype)
    {
        switch (combinetype)
        {
            case ItemType.Bomb:
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Line_C:
            case ItemType.Butterfly:
                return true;
        }
        return false;
    }
}
