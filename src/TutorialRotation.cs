/*
 * Turns this object about its local Z axis from RotateZ_Start to RotateZ_End over GetTime, keeping
 * the current local X and Y angles. In ping-pong mode it goes there and back in two halves. Start
 * saves the world rotation that ResetOrder restores, and the three settings round-trip through
 * addData.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;

public class TutorialRotationInfo
{
    public int RotateZ_Start;
    public int RotateZ_End = 90;
    public bool isPingPong;
}
public class TutorialRotation : TutorialOrder
{
    public int RotateZ_Start;
    public int RotateZ_End = 90;
    public bool isPingPong;

    private Quaternion StartRotation = Quaternion.identity;
    void Start()
    {
        StartRotation = transform.rotation;
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        float x = transform.localRotation.eulerAngles.x;
        float y = transform.localRotation.eulerAngles.y;

        // The start angle is set in local space, as the tweens below rotate.
        transform.localRotation = Quaternion.Euler(x, y, RotateZ_Start);

        // E.g. Start 0, End 90 and GetTime 2 s give 0 to 90 in 1 s, then PingPong turns back to 0
        // in the next 1 s.
        if (isPingPong)
        {
            transform.DOLocalRotate(new Vector3(x, y, RotateZ_End), GetTime() * 0.5f);
            Invoke("PingPong", GetTime() * 0.5f);
        }
        else
        {
            // DOTween's default rotate mode takes the shortest way, so an End of 270 from a Start
            // of 0 turns by -90 degrees.
            transform.DOLocalRotate(new Vector3(x, y, RotateZ_End), GetTime());
        }

        StartCoroutine(base.Actor());
        yield return null;
    }

    void PingPong()
    {
        // X and Y are read again here, so the return tween keeps whatever values they hold at this
        // moment.
        float x = transform.localRotation.eulerAngles.x;
        float y = transform.localRotation.eulerAngles.y;

        transform.DOLocalRotate(new Vector3(x, y, RotateZ_Start), GetTime() * 0.5f);
    }

    public override void ResetOrder()
    {
        transform.rotation = StartRotation;
        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialRotationInfo rotationInfo = new TutorialRotationInfo();
        rotationInfo.RotateZ_Start = RotateZ_Start;
        rotationInfo.RotateZ_End = RotateZ_End;
        rotationInfo.isPingPong = isPingPong;

        info.addData = JsonWriter.Serialize(rotationInfo);

        return info;
    }

    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialRotationInfo rotationInfo = JsonReader.Deserialize<TutorialRotationInfo>(info.addData);

        RotateZ_Start = rotationInfo.RotateZ_Start;
        RotateZ_End = rotationInfo.RotateZ_End;
        isPingPong = rotationInfo.isPingPong;
    }
}
