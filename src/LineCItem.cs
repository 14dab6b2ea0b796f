/*
 * A cross item: a plain burst runs the cross ability from its board in its color. Combined with
 * any line item it runs the cross-line ability, and with a butterfly the cross-butterfly ability.
 * Its mission report adds a second entry for line partners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineCItem : Item
{
    public override MissionKind GetMissionKind => MissionKind.Cross;

    public override MissionType GetMissionType => MissionType.OrderS;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        StartCoroutine(this.CoroutineBrust(Complete));
    }

    public IEnumerator CoroutineBrust(Action Complete)
    {
        this.m_AbilityMgr.Ability_Cross(this.m_Board, this.m_Color);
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
        // Line combinations yield a zero-second WaitForSeconds, which puts Complete in a later
        // frame. The butterfly combination, and any other type, completes in the same frame.
        switch (combinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Line_C:
                this.m_AbilityMgr.Ability_CrossLine();
                yield return new WaitForSeconds(0.0f);
                break;
            case ItemType.Butterfly:
                this.m_AbilityMgr.Ability_CrossButterfly();
                break;
        }
        Complete();
        yield return null;
    }

    public override bool CheckCombine(ItemType combinetype)
    {
        // The base result is ignored; only Line_X, Line_Y, Line_C and Butterfly combine with this
        // item.
        base.CheckCombine(combinetype);
        bool canCombine = true;
        switch (combinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
            case ItemType.Line_C:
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
        // m_Conbinetype as held by the base Item selects the extra entry: a Line_X or Line_Y
        // partner adds Cross_Line, a Line_C partner adds Cross_Cross, and other partners add
        // nothing.
        switch (this.m_Conbinetype)
        {
            case ItemType.Line_X:
            case ItemType.Line_Y:
                MissionManager.Instance.MissionApply(this.gameObject, this.GetMissionType, MissionKind.Cross_Line);
                break;
            case ItemType.Line_C:
                MissionManager.Instance.MissionApply(this.gameObject, this.GetMissionType, MissionKind.Cross_Cross);
                break;
        }
    }
}
