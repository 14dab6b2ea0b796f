using UnityEngine;

/// <summary>
/// A pooled particle burst, placed where it plays.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public bool isPlaying;

    public void Play(Vector3 pos, int index, int x)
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
