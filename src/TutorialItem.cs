using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of a tutorial. Its orders find it by ID; setting Color shows that colour's sprite
/// (colours count from 1, so colour n uses m_ColorSprites[n - 1]).
/// </summary>
public class TutorialItem : MonoBehaviour
{
    public int ID;
    public List<Sprite> m_ColorSprites = new List<Sprite>();

    [SerializeField]
    private ColorType m_Color = ColorType.RED;

    public ColorType Color
    {
        get
        {
            return m_Color;
        }
        set
        {
            m_Color = value;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            int index = (int)value - 1;
            if (sr != null && index >= 0 && index < m_ColorSprites.Count)
            {
                sr.sprite = m_ColorSprites[index];
            }
        }
    }
}
