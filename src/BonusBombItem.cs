using System;

/// <summary>
/// Bonus-time piece made from a remaining move: bursts the 3x3 square around it.
/// </summary>
public class BonusBombItem : Item
{
    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        m_AbilityMgr.Ability_Bomb(m_Board, 1);
        Complete();
    }
}
