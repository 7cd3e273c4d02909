// Stand-in for Unity's engine API (UnityEngine.MonoBehaviour): lifecycle messages, coroutines and Invoke, driven by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's MonoBehaviour also has members such as IsInvoking and the static print, which this
    /// stub lacks.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_enableCalled;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        // ---- lifecycle ----
        internal void DoAwake()
        {
            if (m_awoken || m_destroyed) return;
            m_awoken = true;
            Messages.Send(this, "Awake");
            Reconcile();
        }

        // Calls OnEnable or OnDisable when the behaviour's effective state changed.
        internal void Reconcile()
        {
            bool on = m_awoken && !m_destroyed && enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
            if (on == m_enableCalled) return;
            m_enableCalled = on;
            Messages.Send(this, on ? "OnEnable" : "OnDisable");
        }

        internal override void EnabledChanged() { if (m_awoken) Reconcile(); else if (enabled && m_gameObject != null && m_gameObject.activeInHierarchy) DoAwake(); }

        internal void DoStart()
        {
            m_started = true;
            var m = Messages.Find(GetType(), "Start");
            var r = Messages.Call(this, m);
            if (r is IEnumerator e) StartCoroutine(e);
        }

        internal override void OnRemoved(bool callDestroy)
        {
            if (m_enableCalled) { m_enableCalled = false; Messages.Send(this, "OnDisable"); }
            StopAllCoroutines();
            CancelInvoke();
            if (callDestroy && m_awoken) Messages.Send(this, "OnDestroy");
            SceneState.Current.behaviours.Remove(this);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            bool withArg;
            var m = Messages.FindFor(GetType(), methodName, value, out withArg);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var e = m.Invoke(this, withArg ? new[] { value } : null) as IEnumerator;
            if (e == null) return null;
            var c = StartCoroutine(e);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in m_coroutines.Where(c => c.root == routine).ToArray()) c.Stop();
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_coroutines.Where(c => c.methodName == methodName).ToArray()) c.Stop();
        }
        public void StopAllCoroutines() { foreach (var c in m_coroutines.ToArray()) c.Stop(); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { SceneState.Current.invokes.Add(new InvokeEntry(this, methodName, Time.time + Math.Max(0f, time), -1f)); }
        /// <summary>
        /// This stub makes no check on repeatRate, unlike Unity, which throws a UnityException for
        /// a rate that is positive but not above 0.00001.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { SceneState.Current.invokes.Add(new InvokeEntry(this, methodName, Time.time + Math.Max(0f, time), repeatRate)); }
        public void CancelInvoke() { SceneState.Current.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { SceneState.Current.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    internal sealed class InvokeEntry
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal float time;
        internal readonly float repeat;
        internal InvokeEntry(MonoBehaviour owner, string method, float time, float repeat) { this.owner = owner; this.method = method; this.time = time; this.repeat = repeat; }
    }
}
