using System;

/// <summary>
/// Bonus-time piece made from a remaining move: bursts its row and column.
/// </summary>
public class BonusCrossItem : Item
{
    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        m_AbilityMgr.Ability_LineX(m_Board, m_Color);
        m_AbilityMgr.Ability_LineY(m_Board, m_Color);
        Complete();
    }
}
