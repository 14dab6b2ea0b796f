using System;

/// <summary>
/// Bursts every piece of one colour: the colour of the piece it is swapped with, or one of the
/// appearing colours when it bursts alone. Two rainbows burst the whole board.
/// </summary>
public class RainbowItem : Item
{
    public override MissionKind GetMissionKind => MissionKind.Rainbow;

    public override MissionType GetMissionType => MissionType.OrderS;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        m_AbilityMgr.Ability_Rainbow(m_Board, GetColorRandom());
        Complete();
    }

    public override void CombineBrust(ItemType combinetype, Action Complete)
    {
        base.CombineBrust(combinetype, Complete);
        if (combinetype == ItemType.Rainbow)
        {
            m_AbilityMgr.Ability_All();
        }
        else
        {
            Item partner = Item.Swap_A == this ? Item.Swap_B : Item.Swap_A;
            m_AbilityMgr.Ability_Rainbow(m_Board, partner != null ? partner.m_Color : GetColorRandom());
        }
        Complete();
    }

    public override bool CheckCombine(ItemType combinetype)
    {
        switch (combinetype)
        {
            case ItemType.Normal:
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Line_C:
            case ItemType.Bomb:
            case ItemType.Rainbow:
            case ItemType.Butterfly:
                return true;
        }
        return false;
    }
}
