/*
 * Pulls each target object to this object's position and hides it once the base coroutine
 * finishes, as one tutorial step. Start records the targets' world positions by index for
 * ResetOrder. Target IDs are written to addData through TutorialTargetParticlesInfo. Init reads
 * the IDs back, and FindNextOrder then rebuilds TargetObject from them through the manager.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;

public class TutorialMatchingInfo
{
    List<int> TargetObjectIDs = new List<int>();
}

public class TutorialMatching : TutorialOrder
{
    List<int> TargetObjectIDs = new List<int>();
    public List<GameObject> TargetObject = new List<GameObject>();
    /// <summary>
    /// Parallel to TargetObject: StartPos[i] is the position of TargetObject[i] at Start, so
    /// ResetOrder needs an entry for every target.
    /// </summary>
    private List<Vector3> StartPos = new List<Vector3>();
    void Start()
    {
        StartPos.Clear();
        for (int i = 0; i < TargetObject.Count; i++)
        {
            StartPos.Add(TargetObject[i].transform.position);
        }
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        for (int i = 0; i < TargetObject.Count; i++)
        {
            TargetObject[i].transform.DOMove(transform.position, GetTime());
        }

        // Waits for the base coroutine to end before hiding the targets, unlike the other orders,
        // which start it and carry on.
        yield return StartCoroutine(base.Actor());

        for (int i = 0; i < TargetObject.Count; i++)
        {
            TargetObject[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        yield return null;
    }

    public override void ResetOrder()
    {

        for (int i = 0; i < TargetObject.Count; i++)
        {
            // Targets that also carry TutorialProduce stay hidden, matching how that order rests.
            if (TargetObject[i].GetComponent<TutorialProduce>() == null)
            {
                TargetObject[i].GetComponent<SpriteRenderer>().enabled = true;
            }
            TargetObject[i].transform.position = StartPos[i];
        }

        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo()
    {
        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialTargetParticlesInfo particlesInfo = new TutorialTargetParticlesInfo();
        particlesInfo.TargetObjectIDs.Clear();

        for (int i = 0; i < TargetObject.Count; i++)
        {
            // Every target must carry a TutorialItem; the Type field of this info is left at its
            // default.
            particlesInfo.TargetObjectIDs.Add(TargetObject[i].GetComponent<TutorialItem>().ID);
        }

        info.addData = JsonWriter.Serialize(particlesInfo);

        return info;
    }

    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialTargetParticlesInfo particlesInfo = JsonReader.Deserialize<TutorialTargetParticlesInfo>(info.addData);

        TargetObjectIDs.Clear();

        for (int i = 0; i < particlesInfo.TargetObjectIDs.Count; i++)
        {
            TargetObjectIDs.Add(particlesInfo.TargetObjectIDs[i]);
        }
    }

    public override void FindNextOrder()
    {
        base.FindNextOrder();

        TargetObject.Clear();

        for (int i = 0; i < TargetObjectIDs.Count; i++)
        {
            // Entries of -1 are skipped, so TargetObject can end up shorter than TargetObjectIDs.
            if (TargetObjectIDs[i] != -1)
            {
                TargetObject.Add(TutorialManagerEditor.Instance.FindIDToItem(TargetObjectIDs[i]).gameObject);
            }
        }

    }
}
