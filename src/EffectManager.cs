using System.Collections;
using UnityEngine;

/// <summary>
/// Burst effects: a pooled copy of the effect prefab is put at the burst and goes back to the pool
/// when it has played. m_LastEffect names the last one shown.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    public GameObject m_BrustEffect;
    public GameObject m_NotPieceEffect;
    public GameObject m_CollectionEffect;
    public float m_EffectTime = 0.5f;

    [HideInInspector]
    public string m_LastEffect = string.Empty;

    private void Awake()
    {
        Instance = this;
    }

    public void BrustEffect(Vector3 pos, ColorType color)
    {
        Show(m_BrustEffect, pos, "Brust " + color);
    }

    public void BrustEffet_NotPiece(Vector3 pos, ColorType color)
    {
        Show(m_NotPieceEffect, pos, "NotPiece " + color);
    }

    public void BrustEffect_CollectionEffect(Vector3 pos)
    {
        Show(m_CollectionEffect, pos, "Collection");
    }

    private void Show(GameObject prefab, Vector3 pos, string name)
    {
        m_LastEffect = name;
        GameObject effect = ObjectPool.Instance.GetObject(prefab, transform);
        effect.transform.position = pos;
        StartCoroutine(Co_Restore(effect));
    }

    private IEnumerator Co_Restore(GameObject effect)
    {
        yield return new WaitForSeconds(m_EffectTime);
        ObjectPool.Instance.Restore(effect);
    }
}
