/*
 * Adds no behavior or data of its own: Play starts Actor, which starts the base coroutine and
 * yields once, and reset and order info pass straight to the base class.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialEmphasis : TutorialOrder
{
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        StartCoroutine(base.Actor());
        yield return null;
    }
    public override void ResetOrder()
    {
        base.ResetOrder();
    }
    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        return info;
    }

}
