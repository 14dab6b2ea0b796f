using UnityEngine;

/// <summary>
/// A pooled piece-burst effect, placed where the last burst was.
/// </summary>
public class ItemEffect : MonoBehaviour
{
    public bool isPlaying;

    public void BurstEffect(Vector3 pos, ColorType color)
    {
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
