/*
 * A jelly bear board item. When burst, it shows a non-piece burst effect, plays a sound, calls the
 * completion callback at once and reports a Bear mission, while a static counter tracks how many
 * are enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JellyBearItem : Item
{
    public static int m_Count = 0;

    public override MissionKind GetMissionKind => MissionKind.Bear;

    public override MissionType GetMissionType => MissionType.Bear;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        StartCoroutine(this.CoroutineBrust(Complete));
    }

    public IEnumerator CoroutineBrust(Action Complete)
    {
        EffectManager.Instance.BrustEffet_NotPiece(this.m_Board.transform.position, this.m_Color);
        Singleton<SoundManager>.Instance.PlayEffect("bear_destroy");
        Complete();
        yield return null;
    }

    /// <summary>
    /// OnEnable and OnDisable together keep m_Count equal to the number of enabled jelly bears,
    /// counting a pooled object again each time it is re-enabled.
    /// </summary>
    private void OnEnable() => ++JellyBearItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --JellyBearItem.m_Count;
    }

    public override void MissionApply()
    {
        MissionManager.Instance.MissionApply(this.gameObject, this.GetMissionType, this.GetMissionKind);
    }
}
