using UnityEngine;

/// <summary>
/// A pooled line-burst effect. Drawing does not happen here, so it keeps what it last played:
/// the effect's name, where and in which colour.
/// </summary>
public class LineEffect : MonoBehaviour
{
    public string m_EffectName = string.Empty;
    public ColorType m_Color;
    public LineType m_LineType;
    public bool m_Cross;

    void Show(string name, Vector3 pos, ColorType color)
    {
        m_EffectName = name;
        m_Color = color;
        transform.position = pos;
        gameObject.SetActive(true);
    }

    public void LineXEffect(Vector3 pos, ColorType color)
    {
        m_LineType = LineType.LineX;
        Show("LineX", pos, color);
    }

    public void LineYEffect(Vector3 pos, ColorType color)
    {
        m_LineType = LineType.LineY;
        Show("LineY", pos, color);
    }

    public void LineCEffect(Vector3 pos, ColorType color, bool x)
    {
        m_LineType = x ? LineType.CrossRT : LineType.CrossLT;
        Show("LineC", pos, color);
    }

    public void LineShotBigEffect(Vector3 pos, ColorType color, LineType type)
    {
        m_LineType = type;
        Show("LineShotBig", pos, color);
    }

    public void CombineBrust_Sprite1(Vector3 pos, ColorType color, bool cross)
    {
        m_Cross = cross;
        Show("CombineBrust1", pos, color);
    }

    public void CombineBrust_Sprite2(Vector3 pos, ColorType color, bool cross)
    {
        m_Cross = cross;
        Show("CombineBrust2", pos, color);
    }

    public void Restore()
    {
        m_EffectName = string.Empty;
        ObjectPool.Instance.Restore(gameObject);
    }
}
