// Stand-in for Unity's player loop: the host API that the player and the tests drive (Boot, RunFrame, Roots, FrameCount),
// and the scene's state that one boot owns.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Sets Application paths under workFolder, loads PlayerPrefs from it and starts an empty scene
        // (the objects of an earlier boot are destroyed first).
        public static void Boot(string workFolder)
        {
            var old = SceneState.Current;
            foreach (var root in old.roots.ToArray()) root.DestroyNow();
            SceneState.Current = new SceneState();
            Application.SetWorkFolder(workFolder);
            PlayerPrefs.Load();
            Input.Reset();
            Screen.Reset();
            GUIUtility.systemCopyBuffer = "";
        }

        // One frame: Start of new behaviours, Update, Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines,
        // then destroys; game time advances by a steady 1/30 s.
        public static void RunFrame()
        {
            var s = SceneState.Current;
            s.frame++;
            s.time += SceneState.FrameSeconds * s.timeScale;
            s.unscaledTime += SceneState.FrameSeconds;
            Input.BeginFrame();

            foreach (var mb in s.behaviours.ToArray())
                if (mb.m_enableCalled && !mb.m_started && !mb.m_destroyed) mb.DoStart();

            Send(s, "Update");
            RunInvokes(s);
            RunCoroutines(s, false);
            Send(s, "LateUpdate");
            Send(s, "OnGUI");
            RunCoroutines(s, true);

            foreach (var d in s.delayedDestroys.Where(d => d.Key <= s.time).ToArray())
            {
                s.delayedDestroys.Remove(d);
                Object.Destroy(d.Value);
            }
            while (s.pendingDestroys.Count > 0)
            {
                var list = s.pendingDestroys.ToArray();
                s.pendingDestroys.Clear();
                foreach (var o in list) o.DestroyNow();
            }
        }

        // The key (or mouse button, KeyCode.Mouse0..2) is down in the next frame and up in the one after.
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // Whether the game called Application.Quit.
        public static bool QuitRequested { get { return SceneState.Current.quit; } }

        public static IEnumerable<GameObject> Roots { get { return SceneState.Current.roots.Where(g => !g.m_destroyed).ToArray(); } }
        public static int FrameCount { get { return SceneState.Current.frame; } }

        static void Send(SceneState s, string message)
        {
            foreach (var mb in s.behaviours.ToArray())
                if (mb.m_enableCalled && mb.m_started && !mb.m_destroyed)
                {
                    var m = Messages.Find(mb.GetType(), message);
                    if (m != null) Messages.Call(mb, m);
                }
        }

        static void RunInvokes(SceneState s)
        {
            foreach (var inv in s.invokes.ToArray())
            {
                if (inv.time > s.time || !s.invokes.Contains(inv)) continue;
                if (inv.owner.m_destroyed) { s.invokes.Remove(inv); continue; }
                if (inv.repeat > 0f) inv.time += inv.repeat; else s.invokes.Remove(inv);
                var m = Messages.Find(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Messages.Call(inv.owner, m);
            }
        }

        static void RunCoroutines(SceneState s, bool endOfFrame)
        {
            foreach (var c in s.coroutines.ToArray())
            {
                if (!c.done && (c.owner.m_destroyed || c.owner.m_gameObject == null)) c.Stop();
                if (c.done) { s.coroutines.Remove(c); continue; }
                if (c.Ready(endOfFrame)) c.Advance();
            }
            s.coroutines.RemoveAll(c => c.done);
        }
    }

    // Everything one boot of the engine holds.
    internal sealed class SceneState
    {
        internal const float FrameSeconds = 1f / 30f;
        internal static SceneState Current = new SceneState();

        internal readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal readonly List<Object> pendingDestroys = new List<Object>();
        internal readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        internal readonly Stopwatch clock = Stopwatch.StartNew();
        internal readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal bool quit;
        internal int frame;
        internal float time, unscaledTime, timeScale = 1f;
    }
}
