/*
 * Fades a sprite, and any TextMeshPro child, between two percentages of its own starting alpha as
 * one tutorial order. Awake caches the renderer and its color. Actor applies the start alpha,
 * tweens to the end alpha over GetTime, then runs the base order coroutine. ResetOrder restores
 * the cached color, and both percentages travel as JSON in the order info's addData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JsonFx;
using JsonFx.Json;
using Ex;
using TMPro;

public class TutorialAlphaInfo {
    public int StartAlpha = 100;
    public int EndAlpha;
}

public class TutorialAlpha : TutorialOrder {
    SpriteRenderer SpriteRenderer;

    [Range(0, 100)]
    public int StartAlpha = 100;
    [Range(0, 100)]
    public int EndAlpha;
    /// <summary>
    /// Both alpha endpoints scale this cached color, not the current one, so repeated plays don't
    /// compound.
    /// </summary>
    Color StartColor = new Color();

    void Awake() {
        SpriteRenderer = GetComponent<SpriteRenderer>();
        StartColor = SpriteRenderer.color;
    }
    public override void Play() {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor() {
        Color start_a = StartColor;
        // Percent becomes a factor: with StartAlpha 50 and an original alpha of 0.8, the alpha
        // becomes 0.8 * 0.5 = 0.4.
        start_a.a *= StartAlpha * 0.01f;
        SpriteRenderer.color = start_a;

        Color end_a = StartColor;
        end_a.a *= EndAlpha * 0.01f;
        SpriteRenderer.DOColor(end_a, GetTime());
        TimeBomb(start_a, end_a);
        StartCoroutine(base.Actor());
        yield return null;
    }

    void TimeBomb(Color start_a, Color end_a) {
        TextMeshPro TextMeshPro = GetComponentInChildren<TextMeshPro>();
        if (TextMeshPro != null) {
            TextMeshPro.color = start_a;
            TextMeshPro.DOColor(end_a, GetTime());
        }
    }

    void TimeBomb(Color setcolor) {
        TextMeshPro TextMeshPro = GetComponentInChildren<TextMeshPro>();
        if (TextMeshPro != null) {
            TextMeshPro.color = setcolor;
        }
    }

    public override void ResetOrder() {
        // The whole reset, base reset included, is skipped when Awake found no SpriteRenderer.
        if (SpriteRenderer != null) {
            SpriteRenderer.color = StartColor;
            TimeBomb(StartColor);
            base.ResetOrder();
        }
    }

    public override TutorialOrderInfo GetOrderInfo() {
        var _info = base.GetOrderInfo();
        var info = new TutorialAlphaInfo();
        info.StartAlpha = StartAlpha;
        info.EndAlpha = EndAlpha;
        _info.addData = JsonWriter.Serialize(info);
        return _info;
    }

    public override void Init(TutorialOrderInfo info) {
        base.Init(info);
        var _info = JsonReader.Deserialize<TutorialAlphaInfo>(info.addData);
        StartAlpha = _info.StartAlpha;
        EndAlpha = _info.EndAlpha;
    }
}
