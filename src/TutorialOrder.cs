using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One step of a tutorial, sitting on the piece it acts on. ID is that piece's TutorialItem ID,
/// Order the step it starts in, and NextOrderID the step started when this one's time is up
/// (-1 for none). An order marked isNotUseOrder is started only as another order's next.
/// </summary>
public abstract class TutorialOrder : MonoBehaviour
{
    public int ID;
    public int Order;
    public bool isNotUseOrder;
    public int ParticleIndex;
    public float Time = 1.0f;
    public ColorType Color = ColorType.RED;
    public int NextOrderID = -1;

    [HideInInspector]
    public List<TutorialOrder> NextOrders = new List<TutorialOrder>();

    private Vector3 m_StartScale = Vector3.zero;

    public float GetTime()
    {
        return Time;
    }

    public abstract void Play();

    public virtual IEnumerator Actor()
    {
        yield return new WaitForSeconds(GetTime());

        for (int i = 0; i < NextOrders.Count; i++)
        {
            NextOrders[i].Play();
        }
    }

    /// <summary>
    /// Stops what is still waiting and gives the piece back the scale it had when the order was
    /// set up (a move may shrink it on the way).
    /// </summary>
    public virtual void ResetOrder()
    {
        StopAllCoroutines();
        CancelInvoke();
        if (m_StartScale != Vector3.zero)
        {
            transform.localScale = m_StartScale;
        }
    }

    public virtual TutorialOrderInfo GetOrderInfo()
    {
        TutorialOrderInfo info = new TutorialOrderInfo();
        info.ID = ID;
        info.Order = Order;
        info.isNotUseOrder = isNotUseOrder;
        info.ParticleIndex = ParticleIndex;
        info.Time = Time;
        info.Color = Color;
        info.NextOrderID = NextOrderID;
        info.Type = GetType().Name;
        return info;
    }

    public virtual void Init(TutorialOrderInfo info)
    {
        ID = info.ID;
        Order = info.Order;
        isNotUseOrder = info.isNotUseOrder;
        ParticleIndex = info.ParticleIndex;
        Time = info.Time;
        Color = info.Color;
        NextOrderID = info.NextOrderID;
        m_StartScale = transform.localScale;
    }

    public virtual void FindNextOrder()
    {
        NextOrders.Clear();
        if (NextOrderID == -1) return;

        List<TutorialOrder> orders = TutorialManagerEditor.Instance.m_ListOrder;
        for (int i = 0; i < orders.Count; i++)
        {
            if (orders[i].Order == NextOrderID)
            {
                NextOrders.Add(orders[i]);
            }
        }
    }
}
