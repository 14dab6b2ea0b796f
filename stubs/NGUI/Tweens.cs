// Stand-in for NGUI's component tweens (UITweener, TweenAlpha/Position/Rotation/Scale) and UI2DSpriteAnimation, run by the engine's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Plays while enabled: tweenFactor moves from 0 to 1 (or back) over duration, then the tween disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float m_Direction = 1f;

	public void PlayForward()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		m_Direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		tweenFactor = m_Direction < 0f ? 1f : 0f;
		OnUpdate(tweenFactor);
	}

	protected virtual void Update()
	{
		// Steps by scaled Time.deltaTime along a straight line, with no delay, easing curve, or
		// Loop and PingPong styles. NGUI's UITweener by default ignores the time scale and offers
		// all of these.
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		tweenFactor = Math.Clamp(tweenFactor + step * m_Direction, 0f, 1f);
		OnUpdate(tweenFactor);
		if (m_Direction > 0f ? tweenFactor >= 1f : tweenFactor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected static float Lerp(float a, float b, float f)
	{
		return f >= 1f ? b : f <= 0f ? a : a + (b - a) * f;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
	{
		return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
	}

	protected abstract void OnUpdate(float factor);
}

/// <summary>Fades the UIRect on the same object (or its SpriteRenderer); the widget keeps alpha within 0..1.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Lerp(from, to, factor);
		UIRect rect = GetComponent<UIRect>();
		if (rect != null)
		{
			rect.alpha = a;
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null)
		{
			Color c = sr.color;
			c.a = Math.Clamp(a, 0f, 1f);
			sr.color = c;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localEulerAngles = Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Lerp(from, to, factor);
	}
}

/// <summary>Shows frames one after another on the object's SpriteRenderer; a negative rate plays backwards.
/// Without loop it stops on the last frame and disables itself.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	public int frameIndex;
	public Sprite[] frames;
	public bool loop = true;
	int m_Fps = 30;
	float m_Time;

	public int framesPerSecond
	{
		get { return m_Fps; }
		set { m_Fps = value; }
	}

	public bool isPlaying { get { return enabled; } }

	public void Play()
	{
		if (frames == null || frames.Length == 0) return;
		if (!enabled && !loop)
		{
			int next = m_Fps < 0 ? frameIndex - 1 : frameIndex + 1;
			if (next < 0 || next >= frames.Length) frameIndex = m_Fps < 0 ? frames.Length - 1 : 0;
		}
		enabled = true;
		Show();
	}

	public void Pause()
	{
		enabled = false;
	}

	public void ResetToBeginning()
	{
		m_Time = 0f;
		frameIndex = m_Fps < 0 && frames != null ? frames.Length - 1 : 0;
		Show();
	}

	void Update()
	{
		if (frames == null || frames.Length == 0)
		{
			enabled = false;
			return;
		}
		if (m_Fps == 0) return;
		m_Time += Time.deltaTime;
		float step = 1f / Math.Abs(m_Fps);
		while (m_Time >= step && enabled)
		{
			m_Time -= step;
			int next = frameIndex + (m_Fps > 0 ? 1 : -1);
			if (next < 0 || next >= frames.Length)
			{
				if (!loop)
				{
					enabled = false;
					break;
				}
				next = next < 0 ? frames.Length - 1 : 0;
			}
			frameIndex = next;
		}
		Show();
	}

	void Show()
	{
		if (frames == null || frames.Length == 0) return;
		frameIndex = Math.Clamp(frameIndex, 0, frames.Length - 1);
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) sr.sprite = frames[frameIndex];
	}
}
