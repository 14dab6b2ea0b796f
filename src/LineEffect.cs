using UnityEngine;

/// <summary>
/// A pooled line-burst effect. Drawing does not happen here, so it is only placed and shown.
/// </summary>
public class LineEffect : MonoBehaviour
{
    void Show(Vector3 pos)
    {
        transform.position = pos;
        gameObject.SetActive(true);
    }

    public void LineXEffect(Vector3 pos, ColorType color)
    {
        Show(pos);
    }

    public void LineYEffect(Vector3 pos, ColorType color)
    {
        Show(pos);
    }

    public void LineCEffect(Vector3 pos, ColorType color, bool x)
    {
        Show(pos);
    }

    public void LineShotBigEffect(Vector3 pos, ColorType color, LineType type)
    {
        Show(pos);
    }

    public void CombineBrust_Sprite1(Vector3 pos, ColorType color, bool cross)
    {
        Show(pos);
    }

    public void CombineBrust_Sprite2(Vector3 pos, ColorType color, bool cross)
    {
        Show(pos);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}
