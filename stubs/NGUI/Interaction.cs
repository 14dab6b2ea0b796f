// Stand-in for NGUI's event delegates, buttons, grid, scroll view, progress bar and text list.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A call NGUI makes on an event: either a callback or a method (no arguments) of a component, found by name.</summary>
public class EventDelegate
{
	public delegate void Callback();

	readonly Callback m_Callback;
	readonly MonoBehaviour m_Target;
	readonly string m_MethodName;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_Target = target;
		m_MethodName = methodName;
	}

	public void Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
			return;
		}
		if (m_Target == null) return;
		MethodInfo m = m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
		m.Invoke(m_Target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>The engine sends OnClick when the button is tapped; it runs every onClick delegate.</summary>
	public virtual void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Lays the active children out in rows (or columns) of maxPerLine cells.</summary>
public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public virtual void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int indexInLine = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(indexInLine * cellWidth, -line * cellHeight, child.localPosition.z)
				: new Vector3(line * cellWidth, -indexInLine * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

/// <summary>Dragging is not simulated; ResetPosition puts the content back where it started.</summary>
public class UIScrollView : MonoBehaviour
{
	Vector3 m_Start;
	bool m_Known;

	void Awake()
	{
		m_Start = transform.localPosition;
		m_Known = true;
	}

	public void ResetPosition()
	{
		if (m_Known) transform.localPosition = m_Start;
	}
}

public class UIProgressBar : UIWidgetContainer
{
	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set { m_Value = Math.Clamp(value, 0f, 1f); }
	}
}

/// <summary>Keeps the last paragraphHistory entries and shows them, one per line, in textLabel.</summary>
public class UITextList : MonoBehaviour
{
	public UILabel textLabel;
	public UIProgressBar scrollBar;
	public int paragraphHistory = 100;
	readonly List<string> m_Paragraphs = new List<string>();

	public void Add(string text)
	{
		m_Paragraphs.Add(text);
		while (m_Paragraphs.Count > paragraphHistory) m_Paragraphs.RemoveAt(0);
		if (textLabel != null) textLabel.text = string.Join("\n", m_Paragraphs);
	}
}
