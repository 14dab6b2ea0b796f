/*
 * A vertical line item: a plain burst runs the vertical line ability from its board in its color.
 * Combined with Line_X or Line_Y it runs the shared line-line ability, and with a butterfly the
 * vertical butterfly ability. Its mission report adds Line_Line for a line partner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineYItem : Item
{
    public override MissionKind GetMissionKind => MissionKind.Line;

    public override MissionType GetMissionType => MissionType.OrderS;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        StartCoroutine(this.CoroutineBrust(Complete));
    }

    public IEnumerator CoroutineBrust(Action Complete)
    {
        this.m_AbilityMgr.Ability_LineY(this.m_Board, this.m_Color);
        Complete();
        yield return null;
    }

    public override void CombineBrust(ItemType combinetype, Action Complete)
    {
        base.CombineBrust(combinetype, Complete);
        StartCoroutine(this.CoroutineCombineBrust(combinetype, Complete));
    }

    public IEnumerator CoroutineCombineBrust(ItemType combinetype, Action Complete)
    {
        // The zero-second WaitForSeconds after the line-line ability delays Complete to a later
        // frame; the butterfly path and unlisted types complete straight away.
        switch (combinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
                this.m_AbilityMgr.Ability_LineLine();
                yield return new WaitForSeconds(0.0f);
                break;
            case ItemType.Butterfly:
                this.m_AbilityMgr.Ability_LineYButterfly();
                break;
        }
        Complete();
        yield return null;
    }

    public override bool CheckCombine(ItemType combinetype)
    {
        // The base check's result is discarded, and Line_C falls to the default case, so it cannot
        // combine from this side.
        base.CheckCombine(combinetype);
        bool canCombine = true;
        switch (combinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Butterfly:
                break;
            default:
                canCombine = false;
                break;
        }
        return canCombine;
    }

    public override void MissionApply()
    {
        MissionManager.Instance.MissionApply(this.gameObject, this.GetMissionType, this.GetMissionKind);
        // A Line_X or Line_Y partner adds Line_Line; any other partner adds no second entry.
        switch (this.m_Conbinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
                MissionManager.Instance.MissionApply(this.gameObject, this.GetMissionType, MissionKind.Line_Line);
                break;
        }
    }
}
