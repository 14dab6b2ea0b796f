// Stand-in for DOTween (DG.Tweening): the value tweener and the shortcut extensions that create tweens.
using System;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
	/// <summary>Tweens a value read through getter and written through setter; start is read when the tween first runs.</summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
	{
		readonly DOGetter<T1> m_Getter;
		readonly DOSetter<T1> m_Setter;
		readonly Func<T1, T2> m_ToT2;
		readonly Func<T2, T2, float, T1> m_Lerp;
		internal Func<T2, T2> endFromStart;
		T2 m_Start, m_End;
		bool m_Started;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2> toT2, Func<T2, T2, float, T1> lerp)
		{
			m_Getter = getter;
			m_Setter = setter;
			m_End = endValue;
			m_ToT2 = toT2;
			m_Lerp = lerp;
			this.duration = duration;
		}

		internal override void Goto(float position)
		{
			if (!m_Started)
			{
				m_Started = true;
				m_Start = m_ToT2(m_Getter());
				if (endFromStart != null) m_End = endFromStart(m_Start);
			}
			float t = duration > 0f ? position / duration : 1f;
			m_Setter(m_Lerp(m_Start, m_End, Eased(t)));
		}
	}
}

namespace DG.Tweening
{
	static class TweenValues
	{
		internal static float Lerp(float a, float b, float t)
		{
			// Clamps the fraction to 0..1, so an ease that overshoots (OutBack, elastic) stops at
			// the end points here, unlike DOTween, which lets the value pass beyond them.
			return t >= 1f ? b : t <= 0f ? a : a + (b - a) * t;
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
		}

		internal static Color Lerp(Color a, Color b, float t)
		{
			return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
		}

		internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v, Lerp) { target = target };
		}

		internal static TweenerCore<Color, Color, ColorOptions> Colour(UnityEngine.Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, c => c, Lerp) { target = target };
		}
	}

	public static class ShortcutExtensions
	{
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			// snapping is ignored here, unlike DOTween, which rounds the tweened values to whole
			// numbers when it is true.
			return TweenValues.Vector(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return TweenValues.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return TweenValues.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>Tweens the x axis alone; the other axes keep what they are given meanwhile.</summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
		{
			return TweenValues.Vector(target, () => target.localScale, v => target.localScale = new Vector3(v.x, target.localScale.y, target.localScale.z), new Vector3(endValue, 0f, 0f), duration);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
		{
			return TweenValues.Vector(target, () => target.localScale, v => target.localScale = new Vector3(target.localScale.x, v.y, target.localScale.z), new Vector3(0f, endValue, 0f), duration);
		}

		/// <summary>Fast mode: each axis turns the short way round; the last step sets the end angles exactly.</summary>
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Func<float, float, float, float> turn = (a, b, t) =>
			{
				float d = ((b - a) % 360f + 540f) % 360f - 180f;
				return a + d * t;
			};
			// mode is ignored, so every rotation turns at most 180 degrees per axis, unlike
			// DOTween, where FastBeyond360 and the axis-add modes can turn further.
			return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, q => target.localRotation = q, endValue, duration,
				q => q.eulerAngles,
				(a, b, t) => t >= 1f ? Quaternion.Euler(b.x, b.y, b.z) : Quaternion.Euler(turn(a.x, b.x, t), turn(a.y, b.y, t), turn(a.z, b.z, t)))
			{ target = target };
		}

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return TweenValues.Colour(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}

	public static class ShortcutExtensionsTMPText
	{
		public static TweenerCore<Color, Color, ColorOptions> DOColor(this TMPro.TMP_Text target, Color endValue, float duration)
		{
			return TweenValues.Colour(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}
}
