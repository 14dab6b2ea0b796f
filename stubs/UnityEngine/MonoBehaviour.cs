// Stand-in for the game engine's UnityEngine.MonoBehaviour with its coroutines (Coroutine, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, CustomYieldInstruction) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { EngineHost.s_Invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.timeAsDouble + time }); }
        public void CancelInvoke() { EngineHost.s_Invokes.RemoveAll(i => i.owner == (object)this); }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of enumerators (nested IEnumerators run inside their caller) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_Until;
        internal bool m_Done;
        int m_Frame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

        internal void Stop() { m_Done = true; m_Stack.Clear(); m_Wait = null; }

        /// <summary>True when what the coroutine waits for is over (endOfFrame: whether this is the end-of-frame pass).</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (m_Done) return false;
            if (m_Wait is WaitForEndOfFrame) return endOfFrame;
            if (m_Frame == Time.frameCount) return false;
            switch (m_Wait)
            {
                case WaitForSeconds _: return !endOfFrame && Time.timeAsDouble >= m_Until - 1e-6;
                case Coroutine co: return !endOfFrame && co.m_Done;
                default: return !endOfFrame;
            }
        }

        internal void Advance()
        {
            m_Wait = null;
            m_Frame = Time.frameCount;
            while (!m_Done && m_Stack.Count > 0)
            {
                var top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineHost.Report(e, m_Owner, "coroutine"); Stop(); return; }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { m_Stack.Push(nested); continue; }
                if (yielded is Coroutine co && co.m_Done) continue;
                if (yielded is WaitForSeconds w) m_Until = Time.timeAsDouble + w.m_Seconds;
                m_Wait = yielded;
                return;
            }
            m_Done = true;
            foreach (var waiter in EngineHost.s_Coroutines.ToArray()) if (waiter.m_Wait == this && !waiter.m_Done) waiter.Advance();
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        double m_Until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0) m_Until = Time.realtimeSinceStartupAsDouble + waitTime;
                if (Time.realtimeSinceStartupAsDouble < m_Until - 1e-6) return true;
                m_Until = -1;
                return false;
            }
        }
    }

    /// <summary>Only named by the game (a field of Splash); scene loads here finish at the end of the frame.</summary>
    public class AsyncOperation : YieldInstruction { }
}
