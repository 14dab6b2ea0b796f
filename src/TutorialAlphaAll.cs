/*
 * Fades every SpriteRenderer under this object fully in or fully out as one tutorial order, with
 * isEnable choosing the direction. Actor snaps each renderer to the opposite alpha, tweens it to
 * the target over GetTime, then starts the base order coroutine. ResetOrder jumps straight to the
 * target alpha. The flag round-trips as JSON in the order info's addData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JsonFx;
using JsonFx.Json;
using Ex;

public class TutorialAlphaAllInfo {
    public bool isEnable = true;
}

public class TutorialAlphaAll : TutorialOrder {
    List<SpriteRenderer> SpriteRenderers = new List<SpriteRenderer>();
    public bool isEnable = true;

    void Awake() {
        // Collected once in Awake, so children added later are not faded.
        var _SpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderers.AddRange(_SpriteRenderers);
    }

    public override void Play() {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor() {
        foreach (var target in SpriteRenderers) {
            Color start_a = target.color;
            // With isEnable true this fades 0 to 1; with false it fades 1 to 0.
            start_a.a = isEnable ? 0 : 1;
            target.color = start_a;

            Color end_a = target.color;
            end_a.a = isEnable ? 1 : 0;
            target.DOColor(end_a, GetTime());
        }
        StartCoroutine(base.Actor());
        yield return null;
    }
    
    public override void ResetOrder() {
        foreach (var target in SpriteRenderers) {
            Color c = target.color;
            c.a = isEnable ? 1 : 0;
            target.color = c;
        }
        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo() {
        var _info = base.GetOrderInfo();
        var info = new TutorialAlphaAllInfo();
        info.isEnable = isEnable;
        _info.addData = JsonWriter.Serialize(info);
        return _info;
    }

    public override void Init(TutorialOrderInfo info) {
        base.Init(info);
        var _info = JsonReader.Deserialize<TutorialAlphaAllInfo>(info.addData);
        isEnable = _info.isEnable;
    }
}
