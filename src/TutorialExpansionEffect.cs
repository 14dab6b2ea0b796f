/*
 * Plays tutorial match effects at a position by fetching pooled effect objects under this
 * transform: a colour burst with particles, a bomb-item particle, or a line effect chosen by Type
 * and sized by isBig. Fetched objects are kept in fields so ResetOrder can hand each back to the
 * pool and stop any pending big-line coroutine. isNormal takes priority over isBombItem.
 */
using UnityEngine;
using System.Collections;

public class TutorialExpansionEffect : MonoBehaviour
{
    [SerializeField] private GameObject m_LineEffect_obj;
    [SerializeField] private GameObject m_ItemEffect_obj;
    [SerializeField] private GameObject m_ParticleManager_obj;
    [SerializeField] private GameObject m_CashItemEffect_obj;

    private LineEffect m_LineEffect;
    private ItemEffect m_ItemEffect;
    private ParticleManager m_ParticleManager;
    private ParticleManager m_CashItemEffect;
    public bool isNormal;
    public bool isBombItem;

    public bool isBig = true;
    public LineType Type;

    public void Play(Vector3 position, int color)
    {
        if (isNormal)
        {
            // The int colour is cast straight to ColorType, so callers pass the enum's numeric
            // value.
            BrustEffect(position, (ColorType)color);
        }
        else if (isBombItem)
        {
            BombItem(position);
        }
        else
        {
            
            m_LineEffect = ObjectPool.Instance.GetObject<LineEffect>(m_LineEffect_obj, transform);


            // The line effects, including the delayed steps of BigLineEffect, read this moved
            // position.
            transform.position = position;

            switch (Type)
            {
                // LineX and LineY start the same non-cross big sequence; only their small versions
                // differ.
                case LineType.LineX:
                    if (isBig)
                        StartCoroutine(BigLineEffect((ColorType)color ,false));
                    else
                        m_LineEffect.LineXEffect(transform.position, (ColorType)color);

                    break;
                case LineType.LineY:
                    if (isBig)
                        StartCoroutine(BigLineEffect((ColorType)color, false));
                    else
                        m_LineEffect.LineYEffect(transform.position, (ColorType)color);

                    break;
                case LineType.CrossLT:
                case LineType.CrossRT:
                    if (isBig)
                        StartCoroutine(BigLineEffect((ColorType)color, true));
                    else
                        m_LineEffect.LineCEffect(transform.position, (ColorType)color, false);
                    break;
            }
        }
    }

    /// <summary>
    /// Timed in scaled seconds: the first burst sprite plays at once, the first big shot and the
    /// second sprite after 1.04 s, and the last shot after 2.19 s in total. cross picks the two
    /// diagonal types; otherwise LineY plays, then LineX.
    /// </summary>
    private IEnumerator BigLineEffect(ColorType color, bool cross)
    {
        m_LineEffect.CombineBrust_Sprite1(transform.position, color, cross);
        yield return new WaitForSeconds(1.04f);
        m_LineEffect.LineShotBigEffect(transform.position, color, cross == true ? LineType.CrossLT : LineType.LineY);
        m_LineEffect.CombineBrust_Sprite2(transform.position, color, cross);
        yield return new WaitForSeconds(1.15f);
        m_LineEffect.LineShotBigEffect(transform.position, color, cross == true ? LineType.CrossRT : LineType.LineX);
    }

    public void ResetOrder()
    {
        if (m_LineEffect != null)
        {
            m_LineEffect.Restore();
        }
        if (m_ItemEffect != null)
        {
            m_ItemEffect.Restore();
        }
        if (m_ParticleManager != null)
        {
            m_ParticleManager.Restore();
        }
        if(m_CashItemEffect != null)
        {
            m_CashItemEffect.Restore();
        }

        // Stopping coroutines here keeps a pending BigLineEffect step from firing on a line effect
        // that was just restored.
        StopAllCoroutines();
    }

    public void BrustEffect(Vector3 pos, ColorType color)
    {
        m_ItemEffect = ObjectPool.Instance.GetObject<ItemEffect>(m_ItemEffect_obj, transform);
        m_ItemEffect.BurstEffect(pos, color);
        m_ParticleManager = ObjectPool.Instance.GetObject<ParticleManager>(m_ParticleManager_obj, transform);
        // The particle index is the colour value minus one, so a colour of 3 plays index 2.
        m_ParticleManager.Play(pos, (int)color -1 ,-2);
    }

    public void BombItem(Vector3 pos)
    {
        m_CashItemEffect = ObjectPool.Instance.GetObject<ParticleManager>(m_CashItemEffect_obj, transform);
        m_CashItemEffect.Play(pos, 0, -2);
    }

}
