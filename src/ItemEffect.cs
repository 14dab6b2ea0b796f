using UnityEngine;

/// <summary>
/// A pooled piece-burst effect; it keeps the colour and place of the last burst.
/// </summary>
public class ItemEffect : MonoBehaviour
{
    public ColorType m_Color;
    public bool isPlaying;

    public void BurstEffect(Vector3 pos, ColorType color)
    {
        m_Color = color;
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
