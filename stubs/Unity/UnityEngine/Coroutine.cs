// Stand-in for Unity's engine API: Coroutine and the yield instructions, stepped by EngineLoop each frame.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal bool done;
        Coroutine m_waiter;          // a coroutine that yielded this one
        object m_wait;               // what the routine waits for
        int m_frame;                 // the frame in which it yielded
        float m_until;               // game time for WaitForSeconds

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine waiter)
        {
            var c = new Coroutine { owner = owner, root = routine, m_waiter = waiter };
            owner.m_coroutines.Add(c);
            SceneState.Current.coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            owner.m_coroutines.Remove(this);
        }

        void Finish()
        {
            Stop();
            var w = m_waiter;
            m_waiter = null;
            if (w != null && !w.done && w.m_wait == this) w.Advance();
        }

        // Runs the routine up to its next yield.
        internal void Advance()
        {
            while (!done)
            {
                bool more;
                try { more = root.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, owner); Finish(); return; }
                if (!more) { Finish(); return; }
                object cur = root.Current;
                m_frame = SceneState.Current.frame;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction))
                {
                    var child = Start(owner, nested, this);
                    if (child.done) continue;
                    m_wait = child;
                    return;
                }
                if (cur is Coroutine co)
                {
                    if (co.done) continue;
                    if (co.m_waiter == null) co.m_waiter = this;
                    m_wait = co;
                    return;
                }
                if (cur is WaitForSeconds ws) m_until = Time.time + ws.m_seconds;
                m_wait = cur;
                return;
            }
        }

        // True when the awaited thing is over; endOfFrame tells which phase of the frame is being run.
        internal bool Ready(bool endOfFrame)
        {
            var w = m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            // anything else resumes in a later frame than the one it yielded in
            if (endOfFrame || SceneState.Current.frame <= m_frame) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= m_until;
                case Coroutine c: return c.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }
}
