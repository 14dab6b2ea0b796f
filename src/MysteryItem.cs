/*
 * Opens a mystery box. Open draws a MysteryItemType from ItemManager's shared MysteryData, maps it
 * to an ItemType, has the board generate that piece, and then raises the board's matching flag.
 * m_Count tracks how many mystery items are enabled, going up in OnEnable and down in OnDisable.
 */
using System;
using UnityEngine;

/// <summary>
/// A closed box: a burst next to it opens it into a piece drawn from ItemManager's MysteryData.
/// </summary>
public class MysteryItem : Item
{
    public static int m_Count = 0;

    public void Open()
    {
        // Normal stays when the drawn type has no case in the switch.
        ItemType type = ItemType.Normal;
        switch (ItemManager.Instance.m_MysteryData.GetRandomType())
        {
            case MysteryItemType.Line:
            // Ice variants open into the same piece as their plain type.
            case MysteryItemType.Line_Ice:
                // Picks Line_X or Line_Y with even odds.
                type = UnityEngine.Random.Range(0, 2) == 0 ? ItemType.Line_X : ItemType.Line_Y;
                break;
            case MysteryItemType.Bomb:
            case MysteryItemType.Bomb_Ice:
                type = ItemType.Bomb;
                break;
            case MysteryItemType.XLine:
            case MysteryItemType.XLine_Ice:
                type = ItemType.Line_C;
                break;
            case MysteryItemType.Rainbow:
            case MysteryItemType.Rainbow_Ice:
                type = ItemType.Rainbow;
                break;
            case MysteryItemType.JellyBear:
                type = ItemType.JellyBear;
                break;
            case MysteryItemType.Spiral:
                type = ItemType.Spiral;
                break;
            case MysteryItemType.TimeBomb:
                type = ItemType.TimeBomb;
                break;
            case MysteryItemType.Chameleon:
                type = ItemType.Chameleon;
                break;
        }
        Board board = m_Board;
        // Rainbow, Spiral and JellyBear get ColorType.None; every other result takes a colour from
        // GetColorRandom.
        board.GenItem(type, type == ItemType.Rainbow || type == ItemType.Spiral || type == ItemType.JellyBear ? ColorType.None : GetColorRandom(), 0);
        board.m_MatchingCheck = true;
    }

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        // Complete runs right after the base burst, with no effect of its own.
        Complete();
    }

    private void OnEnable() => ++MysteryItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --MysteryItem.m_Count;
    }
}
