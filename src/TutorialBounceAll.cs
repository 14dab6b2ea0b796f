/*
 * Pulses every TutorialItem transform under this object, this one included if it has one, between
 * two uniform scales for a set number of passes. Start collects the transforms and their scales
 * into two index-aligned lists. Actor snaps each transform to StartScale and tweens it to EndScale
 * over half of GetTime. PingPong then tweens them back and restarts Actor until Count reaches
 * LoopCount. ResetOrder kills the tweens and restores the saved scales.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;

public class TutorialBounceAllInfo
{
    public float StartScale = 1.39f;
    public float EndScale = 1.7f;
    public int LoopCount = 3;
}
public class TutorialBounceAll : TutorialOrder
{
    private List<Transform> transforms = new List<Transform>();
    private List<Vector3> ResetScales = new List<Vector3>();
    public float StartScale = 1.39f;
    public float EndScale = 1.7f;
    public int LoopCount = 3;

    /// <summary>
    /// Counts the passes done since the last ResetOrder and is reset only there. With LoopCount 3,
    /// a second Play without ResetOrder runs a single pass, because Count goes from 3 to 4.
    /// </summary>
    private int Count = 0;
    void Start()
    {
        TutorialItem[] items = GetComponentsInChildren<TutorialItem>();

        for (int i = 0; i < items.Length; i++)
        {
            transforms.Add(items[i].transform);
            ResetScales.Add(items[i].transform.localScale);
        }
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        for (int i = 0; i < transforms.Count; i++)
        {
            transforms[i].localScale = new Vector3(StartScale, StartScale, StartScale);
            transforms[i].DOScale(EndScale, GetTime() * 0.5f);
        }

        Invoke("PingPong", GetTime() * 0.5f);

        StartCoroutine(base.Actor());
        yield return null;
    }

    void PingPong()
    {
        for (int i = 0; i < transforms.Count; i++)
        {
            transforms[i].DOScale(StartScale, GetTime() * 0.5f);
        }

        Count++;

        // With LoopCount 3, Count goes 1, 2, 3, so Actor runs three times in all; a LoopCount of 0
        // or 1 gives a single pass.
        if (LoopCount > Count)
            StartCoroutine(Actor());
    }

    public override void ResetOrder()
    {
        // Also during a pass: its tweens stop and the scales go back.
        Count = 0;

        for (int i = 0; i < transforms.Count; i++)
        {
            DOTween.Kill(transforms[i]);
            transforms[i].localScale = ResetScales[i];
        }

        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialBounceAllInfo bounceInfo = new TutorialBounceAllInfo();
        bounceInfo.StartScale = StartScale;
        bounceInfo.EndScale = EndScale;
        bounceInfo.LoopCount = LoopCount;

        info.addData = JsonWriter.Serialize(bounceInfo);

        return info;
    }

    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialBounceAllInfo bounceInfo = JsonReader.Deserialize<TutorialBounceAllInfo>(info.addData);

        StartScale = bounceInfo.StartScale;
        EndScale = bounceInfo.EndScale;
        LoopCount = bounceInfo.LoopCount;

    }
}
