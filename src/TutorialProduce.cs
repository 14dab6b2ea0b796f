/*
 * Keeps this object's sprite and the first TextMeshPro found in it or its children hidden until
 * played, then shows them, and ResetOrder hides them again. TutorialDelete and TutorialMatching
 * check for this component and leave such objects hidden on reset.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialProduce : TutorialOrder
{
    void Start()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        TimeBomb(false);
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        TimeBomb(true);
        StartCoroutine(base.Actor());
        yield return null;
    }

    public override void ResetOrder()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        TimeBomb(false);
        base.ResetOrder();
    }

    protected void TimeBomb(bool enabled)
    {
        TextMeshPro timeBomb = GetComponentInChildren<TextMeshPro>();

        if (timeBomb != null)
        {
            timeBomb.enabled = enabled;
        }
    }
    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        return info;
    }

}
