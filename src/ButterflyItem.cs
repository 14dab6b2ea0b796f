using System;

/// <summary>
/// Flies to a piece somewhere on the board and bursts it; two butterflies send three.
/// </summary>
public class ButterflyItem : Item
{
    public override MissionKind GetMissionKind => MissionKind.Butterfly;

    public override MissionType GetMissionType => MissionType.OrderS;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        m_AbilityMgr.Ability_Butterfly(m_Board, 1, ItemType.None);
        Complete();
    }

    public override void CombineBrust(ItemType combinetype, Action Complete)
    {
        base.CombineBrust(combinetype, Complete);
        m_AbilityMgr.Ability_Butterfly(m_Board, 3, ItemType.None);
        Complete();
    }

    public override bool CheckCombine(ItemType combinetype)
    {
        return combinetype == ItemType.Butterfly;
    }
}
