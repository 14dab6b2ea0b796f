/*
 * Snaps this object to a uniform StartScale, then tweens its X and/or Y scale to EndScale over
 * GetTime. In ping-pong mode it goes out and back in two halves. Start saves the local scale that
 * ResetOrder restores, and the five settings round-trip through addData.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;

public class TutorialScaleInfo
{
    public float StartScale = 1.39f;
    public float EndScale = 1.7f;
    public bool isPingPong;
    public bool X = true;
    public bool Y = true;

}
public class TutorialScale : TutorialOrder
{
    public float StartScale = 1.39f;
    public float EndScale = 1.7f;
    public bool isPingPong;
    public bool X = true;
    public bool Y = true;


    /// <summary>
    /// Zero means Start has not run yet; ResetOrder then returns without changing anything, and
    /// base.ResetOrder is skipped too.
    /// </summary>
    private Vector3 ResetScale = Vector3.zero;
    void Start()
    {
        ResetScale = transform.localScale;
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        // Z takes StartScale as well and is never tweened; with X and Y both off, only this snap
        // happens.
        transform.localScale = new Vector3(StartScale, StartScale, StartScale);

        // E.g. StartScale 1.39, EndScale 1.7 and GetTime 1 s give 1.39 to 1.7 in 0.5 s, then
        // PingPong scales back to 1.39 in the next 0.5 s.
        if (isPingPong)
        {
            if (X)
                transform.DOScaleX(EndScale, GetTime() * 0.5f);
            if (Y)
                transform.DOScaleY(EndScale, GetTime() * 0.5f);

            Invoke("PingPong", GetTime() * 0.5f);
        }
        else
        {
            if (X)
                transform.DOScaleX(EndScale, GetTime());
            if (Y)
                transform.DOScaleY(EndScale, GetTime());
        }

        StartCoroutine(base.Actor());
        yield return null;
    }

    void PingPong()
    {
        if (X)
            transform.DOScaleX(StartScale, GetTime() * 0.5f);
        if (Y)
            transform.DOScaleY(StartScale, GetTime() * 0.5f);
    }

    public override void ResetOrder()
    {
        if (ResetScale == Vector3.zero)
            return;

        transform.localScale = ResetScale;

        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialScaleInfo scaleInfo = new TutorialScaleInfo();
        scaleInfo.StartScale = StartScale;
        scaleInfo.EndScale = EndScale;
        scaleInfo.isPingPong = isPingPong;
        scaleInfo.X = X;
        scaleInfo.Y = Y;

        info.addData = JsonWriter.Serialize(scaleInfo);

        return info;
    }

    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialScaleInfo scaleInfo = JsonReader.Deserialize<TutorialScaleInfo>(info.addData);

        StartScale = scaleInfo.StartScale;
        EndScale = scaleInfo.EndScale;
        isPingPong = scaleInfo.isPingPong;
        X = scaleInfo.X;
        Y = scaleInfo.Y;

    }
}
