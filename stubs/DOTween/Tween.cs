// Stand-in for DOTween (DG.Tweening): tweens, sequences and their settings, advanced by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
	public interface IPlugOptions { }
	public struct VectorOptions : IPlugOptions { }
	public struct ColorOptions : IPlugOptions { }
	public struct QuaternionOptions : IPlugOptions { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Unset, Linear, OutQuad, InCubic, OutCubic, InOutBack }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast }

	public abstract class Tween
	{
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal UnityEngine.Object target;
		internal bool isPlaying = true;
		internal bool inSequence;
		float m_Elapsed;

		internal bool IsComplete { get; private set; }
		internal bool IsActive { get; private set; }

		protected Tween()
		{
			IsActive = true;
			TweenManager.Add(this);
		}

		internal void Kill()
		{
			IsActive = false;
		}

		internal void Play()
		{
			isPlaying = true;
		}

		/// <summary>Moves the tween on by dt seconds; true while it still has to run.</summary>
		internal bool Advance(float dt)
		{
			if (!IsActive || IsComplete) return false;
			if (target is object && target == null) { Kill(); return false; }
			if (!isPlaying) return true;
			m_Elapsed += dt;
			if (duration <= 0f || (loops >= 0 && m_Elapsed >= duration * loops))
			{
				Finish();
				return false;
			}
			int loop = (int)(m_Elapsed / duration);
			float pos = m_Elapsed - loop * duration;
			Goto(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - pos : pos);
			return true;
		}

		/// <summary>Goes to where the last loop ends and completes.</summary>
		internal void Finish()
		{
			bool backAtStart = duration > 0f && loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
			Goto(backAtStart ? 0f : duration);
			Complete();
		}

		internal void Complete()
		{
			IsComplete = true;
			IsActive = false;
			if (onComplete != null) onComplete();
		}

		internal float Eased(float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
				case Ease.InOutBack:
				{
					const float s = 1.70158f * 1.525f;
					if (t < 0.5f) { float u = t * 2f; return 0.5f * (u * u * ((s + 1f) * u - s)); }
					float w = t * 2f - 2f;
					return 0.5f * (w * w * ((s + 1f) * w + s) + 2f);
				}
				default: return t * (2f - t);
			}
		}

		/// <summary>Sets the animated value for a position (seconds) inside one loop.</summary>
		internal abstract void Goto(float position);
	}

	public abstract class Tweener : Tween { }

	public sealed class Sequence : Tween
	{
		struct Entry { public float at; public Tween tween; }
		readonly List<Entry> m_Entries = new List<Entry>();
		float m_LastStart;

		internal Sequence() { ease = Ease.Linear; }

		internal void Add(float at, Tween t)
		{
			t.inSequence = true;
			TweenManager.Remove(t);
			m_Entries.Insert(m_Entries.FindLastIndex(e => e.at <= at) + 1, new Entry { at = at, tween = t });
			m_LastStart = at;
			duration = Math.Max(duration, at + t.duration * Math.Max(1, t.loops));
		}

		internal float End { get { return duration; } }
		internal float LastStart { get { return m_LastStart; } }

		internal override void Goto(float position)
		{
			float p = duration > 0f ? Eased(position / duration) * duration : position;
			if (position >= duration) p = duration;
			foreach (Entry e in m_Entries.ToArray())
			{
				Tween t = e.tween;
				// A nested tween that has completed stays inactive, so in this stub a looping
				// sequence runs its nested tweens only in its first loop, unlike DOTween, which
				// replays them on every loop.
				if (!t.IsActive || p < e.at) continue;
				if (t.target is object && t.target == null) { t.Kill(); continue; }
				float local = p - e.at;
				// Here a nested tween plays one loop only and then completes, even though its
				// loops count toward the sequence's length; DOTween plays a nested tween's loops
				// inside the sequence.
				if (local >= t.duration)
				{
					t.Goto(t.duration);
					t.Complete();
				}
				else
				{
					t.Goto(local);
				}
			}
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>Stops every tween on the target where it is (or, with complete, at its end); returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return TweenManager.Kill(targetOrId, complete);
		}

		public static Core.TweenerCore<Color, Color, Plugins.Options.ColorOptions> ToAlpha(Core.DOGetter<Color> getter, Core.DOSetter<Color> setter, float endValue, float duration)
		{
			return new Core.TweenerCore<Color, Color, Plugins.Options.ColorOptions>(getter, setter, default(Color), duration, c => c, TweenValues.Lerp)
			{
				endFromStart = c => new Color(c.r, c.g, c.b, endValue)
			};
		}
	}

	/// <summary>Keeps the running tweens and advances them once per engine frame.</summary>
	static class TweenManager
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();

		static TweenManager()
		{
			EngineHost.Resetting += () => s_Tweens.Clear();
		}

		internal static void Add(Tween t)
		{
			EngineHost.Tick -= Update;
			EngineHost.Tick += Update;
			s_Tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			s_Tweens.Remove(t);
		}

		internal static int Kill(object target, bool complete)
		{
			int count = 0;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.IsActive || !ReferenceEquals(t.target, target)) continue;
				if (complete) t.Finish();
				t.Kill();
				s_Tweens.Remove(t);
				count++;
			}
			return count;
		}

		/// <summary>Every tween moves on even if a callback of another throws; the first error goes on to the engine.</summary>
		static void Update()
		{
			Exception error = null;
			foreach (Tween t in s_Tweens.ToArray())
			{
				bool running = false;
				try { running = t.Advance(Time.deltaTime); }
				catch (Exception e) { error = error ?? e; }
				if (!running) s_Tweens.Remove(t);
			}
			// This stub rethrows the first error once every tween has moved on; DOTween in its
			// default safe mode catches a callback's error and logs it instead.
			if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.Add(s.End, t);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.Add(s.LastStart, t);
			return s;
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			s.Add(atPosition, t);
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			t.Play();
			return t;
		}
	}
}
