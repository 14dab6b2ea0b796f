/*
 * Hides this object's sprite and the first TextMeshPro found in it or its children when played,
 * and shows them again on reset. It adds nothing to addData.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialDelete : TutorialOrder
{
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        TimeBomb(false);
        StartCoroutine(base.Actor());
        yield return null;
    }

    public override void ResetOrder()
    {
        // An object that also has TutorialProduce stays hidden at rest, because that order hides
        // it in Start and ResetOrder.
        if (GetComponent<TutorialProduce>() == null)
        {
            GetComponent<SpriteRenderer>().enabled = true;
            TimeBomb(true);
        }
            base.ResetOrder();
    }
    void TimeBomb(bool enabled)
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
