using UnityEngine;

/// <summary>
/// A pooled particle burst. Play picks the particle by index (a colour less one, or 0) and keeps
/// the sorting order it is drawn at.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public int m_Index;
    public int m_SortingOrder;
    public bool isPlaying;

    public void Play(Vector3 pos, int index, int x)
    {
        m_Index = index;
        m_SortingOrder = x;
        transform.position = pos;
        isPlaying = true;
        gameObject.SetActive(true);
    }

    public void Restore()
    {
        isPlaying = false;
        ObjectPool.Instance.Restore(gameObject);
    }
}
