/*
 * Tweens this object to a local position as one tutorial step, optionally shrinking it. The target
 * is a transform or the item whose ID Init loaded from addData. That item is resolved in
 * FindNextOrder or lazily by the Target getter. When a target is set, its local position replaces
 * TargetPos at play time. ResetOrder puts back the world position captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using JsonFx.Json;
using UnityEngine;
public class TutorialMoveInfo
{
    public float X;
    public float Y;
    public bool UseSmalling;
    public int TargetID = -1;
}
public class TutorialMove : TutorialOrder
{
    [SerializeField]
    private Transform m_Target;

    Vector3? StartPos = null;

    [HideInInspector]
    public int TargetID = -1;

    /// <summary>
    /// Resolves m_Target from TargetID on first read when it is unset; a TargetID of -1 means no
    /// target, and the getter then returns null.
    /// </summary>
    public Transform Target
    {
        get
        {
            if (m_Target == null)
            {
                if (TargetID != -1)
                {
                    m_Target = TutorialManagerEditor.Instance.FindIDToItem(TargetID).transform;
                }
            }
            return m_Target;
        }
        set
        {
            m_Target = value;
        }
    }

    public Vector3 TargetPos = Vector3.zero;
    public bool UseSmalling;
    void Start()
    {
        StartPos = transform.position;
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        if (Target != null)
        {
            TargetPos = Target.localPosition;
        }

        if (UseSmalling == true)
        {
            // Scales to 80% of the current scale over the same duration as the move, e.g. 1.5
            // becomes 1.2; ResetOrder does not restore the scale.
            transform.DOScale((transform.localScale * 0.8f), GetTime());
        }
        transform.DOLocalMove(TargetPos, GetTime());
        StartCoroutine(base.Actor());
        yield return null;
    }

    public override void ResetOrder()
    {
        // Nothing is reset before Start has captured the start position.
        if (StartPos == null)
            return;

        transform.position = StartPos.Value;

        base.ResetOrder();
    }
    public override TutorialOrderInfo GetOrderInfo()
    {
        TutorialOrderInfo info = base.GetOrderInfo();
        TutorialMoveInfo moveinfo = new TutorialMoveInfo();
        // Only x and y are stored. Init writes them into TargetPos and keeps its z, so (2, 3, 5)
        // loads into a zero TargetPos as (2, 3, 0).
        moveinfo.X = TargetPos.x;
        moveinfo.Y = TargetPos.y;
        moveinfo.UseSmalling = UseSmalling;
        if (Target != null)
        {
            moveinfo.TargetID = Target.GetComponent<TutorialItem>().ID;
        }
        info.addData = JsonWriter.Serialize(moveinfo);
        return info;
    }
    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialMoveInfo moveinfo = JsonReader.Deserialize<TutorialMoveInfo>(info.addData);

        TargetPos.x = moveinfo.X;
        TargetPos.y = moveinfo.Y;
        TargetID = moveinfo.TargetID;
        UseSmalling = moveinfo.UseSmalling;
    }

    public override void FindNextOrder()
    {
        base.FindNextOrder();

        if (TargetID != -1)
        {
            m_Target = TutorialManagerEditor.Instance.FindIDToItem(TargetID).transform;
        }
    }
}
