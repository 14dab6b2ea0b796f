// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UIPanel, UIAtlas, UIRoot, UIAnchor): they keep their state, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	float m_Alpha = 1f;

	/// <summary>Kept within 0..1, as the widget's opacity is.</summary>
	public virtual float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Math.Clamp(value, 0f, 1f); }
	}
}

public class UIWidget : UIRect
{
	Color m_Color = new Color(1f, 1f, 1f, 1f);
	public int depth;

	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	public override float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = Math.Clamp(value, 0f, 1f); }
	}
}

public abstract class UIBasicSprite : UIWidget
{
	float m_FillAmount = 1f;

	public float fillAmount
	{
		get { return m_FillAmount; }
		set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
	}
}

public class UISprite : UIBasicSprite
{
	string m_SpriteName;

	public string spriteName
	{
		get { return m_SpriteName; }
		set { m_SpriteName = value; }
	}
}

public class UILabel : UIWidget
{
	string m_Text = "";

	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? ""; }
	}
}

public class UIPanel : UIRect
{
	public int depth;
}

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	List<UISpriteData> m_Sprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList
	{
		get { return m_Sprites; }
		set { m_Sprites = value ?? new List<UISpriteData>(); }
	}
}

public class UIRoot : MonoBehaviour
{
	public bool fitWidth;
	public bool fitHeight = true;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}
