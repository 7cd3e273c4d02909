// Stand-in for the host (Unity's player): boots the engine stand-in, makes the start object "GameWorld" with PelleVex.Main,
// runs frames, and lets a person or a test read the active UI as text and click, press, release, type and press keys.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Host
    {
        /// <summary>The start behaviour that the first scene holds.</summary>
        public const string MainTypeName = "PelleVex.Main, Game";

        /// <summary>Frames a second when paced: the engine stand-in's game time advances 1/30 s a frame.</summary>
        public const int FrameRate = 30;

        readonly Stopwatch clock = new Stopwatch();
        long nextFrameTicks;

        public Host(string workFolder)
        {
            WorkFolder = System.IO.Path.GetFullPath(workFolder);
            Paced = true;
        }

        public string WorkFolder { get; private set; }

        /// <summary>When true (the default), Frames keeps real time in step with game time, so that sockets, web
        /// requests and timers see the time pass that the frames count; tests of pure UI may turn it off.</summary>
        public bool Paced { get; set; }

        /// <summary>The start object, once Start has made it.</summary>
        public GameObject MainObject { get; private set; }

        /// <summary>PelleVex.Main from the Game assembly, or null while it does not exist.</summary>
        public static System.Type FindMainType()
        {
            return System.Type.GetType(MainTypeName, false);
        }

        /// <summary>
        /// Boots the engine stand-in under the work folder, makes the first scene's "GameWorld" with its sound source and
        /// PelleVex.Main on it (its Awake and OnEnable run now) and runs the first frame, where its Start runs. False when PelleVex.Main does not exist.
        /// </summary>
        public bool Start()
        {
            System.Type mainType = FindMainType();
            if (mainType == null)
                return false;
            System.IO.Directory.CreateDirectory(WorkFolder);
            EngineLoop.Boot(WorkFolder);
            MainObject = new GameObject("GameWorld");
            MainObject.AddComponent<AudioSource>();
            MainObject.AddComponent(mainType);
            clock.Restart();
            nextFrameTicks = 0;
            Frames(1);
            return true;
        }

        /// <summary>Runs n frames, at the steady rate when Paced.</summary>
        public void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                if (Paced)
                    WaitForNextFrame();
                EngineLoop.RunFrame();
            }
        }

        /// <summary>Runs frames until the condition holds or maxFrames have run; true when it holds.</summary>
        public bool Until(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Frames(1);
            }
            return condition();
        }

        void WaitForNextFrame()
        {
            if (!clock.IsRunning)
                clock.Start();
            long frameTicks = Stopwatch.Frequency / FrameRate;
            long now = clock.ElapsedTicks;
            if (nextFrameTicks > now)
                Thread.Sleep((int)((nextFrameTicks - now) * 1000 / Stopwatch.Frequency));
            // A frame that ran late starts the next one now rather than bunching frames to catch up.
            nextFrameTicks = Math.Max(nextFrameTicks, now) + frameTicks;
        }

        // ---- Paths ----

        /// <summary>The object's path from its root: names joined by '/'.</summary>
        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent)
                names.Add(t.gameObject.name);
            names.Reverse();
            return string.Join("/", names);
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy)
                yield break;
            yield return go;
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                foreach (GameObject c in Walk(t.GetChild(i).gameObject, activeOnly))
                    yield return c;
        }

        /// <summary>The active objects of the scene, roots first, each followed by its children in order.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return EngineLoop.Roots.SelectMany(r => Walk(r, true));
        }

        /// <summary>
        /// The object at a path. A full path from a root is looked up name by name, an active object before an
        /// inactive one of the same name; a path that is not full matches the end of an active object's path (first
        /// in the order of "show"). Null when nothing matches.
        /// </summary>
        public GameObject Find(string path)
        {
            path = (path ?? "").Trim().Trim('/');
            if (path.Length == 0)
                return null;
            string[] parts = path.Split('/');
            foreach (GameObject root in EngineLoop.Roots.OrderBy(r => r.activeInHierarchy ? 0 : 1))
            {
                if (root.name != parts[0])
                    continue;
                GameObject found = Descend(root, parts, 1);
                if (found != null)
                    return found;
            }
            string suffix = "/" + path;
            return ActiveObjects().FirstOrDefault(g => ("/" + PathOf(g)).EndsWith(suffix, StringComparison.Ordinal));
        }

        static GameObject Descend(GameObject go, string[] parts, int index)
        {
            if (index == parts.Length)
                return go;
            Transform t = go.transform;
            var children = new List<GameObject>();
            for (int i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.name == parts[index])
                    children.Add(t.GetChild(i).gameObject);
            foreach (GameObject c in children.OrderBy(c => c.activeInHierarchy ? 0 : 1))
            {
                GameObject found = Descend(c, parts, index + 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        GameObject FindOrThrow(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                throw new ArgumentException("no object at " + path);
            return go;
        }

        // ---- Reading the UI ----

        /// <summary>
        /// The active UI as text: one line an active object, its full path, then what its widgets hold: label
        /// text, sprite name, input value, toggle and slider values, and "click" when it takes clicks.
        /// </summary>
        public string Show()
        {
            return Show(null);
        }

        /// <summary>As Show, only the object at path (active) and what is active under it.</summary>
        public string Show(string path)
        {
            IEnumerable<GameObject> shown = ActiveObjects();
            if (!string.IsNullOrEmpty(path))
                shown = Walk(FindOrThrow(path), true);
            var sb = new StringBuilder();
            foreach (GameObject go in shown)
            {
                sb.Append(PathOf(go));
                string state = Widgets.Describe(go);
                if (state.Length > 0)
                    sb.Append("  ").Append(state);
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>What the widgets on the object at path hold, as Show prints it.</summary>
        public string Describe(string path)
        {
            return Widgets.Describe(FindOrThrow(path));
        }

        /// <summary>The text of the label on the object at path (null when it has none).</summary>
        public string Text(string path)
        {
            return Widgets.LabelText(FindOrThrow(path));
        }

        // ---- Input ----

        /// <summary>Clicks the object at path as a tap on it would: its press, release and click handlers run.</summary>
        public void Click(string path)
        {
            GameObject go = FindOrThrow(path);
            if (!go.activeInHierarchy)
                throw new InvalidOperationException(path + " is not active");
            Widgets.Click(go);
        }

        /// <summary>Presses the mouse button down on the object at path and holds it: its hover and press handlers run
        /// (OnPress(true), UIEventListener.onPress), as NGUI sends them. Release ends the hold.</summary>
        public void Press(string path)
        {
            GameObject go = FindOrThrow(path);
            if (!go.activeInHierarchy)
                throw new InvalidOperationException(path + " is not active");
            Widgets.Press(go, true);
        }

        /// <summary>Lets the held mouse button go over the object at path: the pressed object gets OnPress(false), and
        /// the object is clicked when it is the one pressed.</summary>
        public void Release(string path)
        {
            Widgets.Press(FindOrThrow(path), false);
        }

        /// <summary>What the microphone hears from now on: samples in -1..1, repeated (none: silence).</summary>
        public void Hear(params float[] samples)
        {
            Microphone.Hear(samples);
        }

        /// <summary>Types text into the input on the object at path, replacing what it held; its change handlers
        /// run, and text ending in a newline is submitted. A popup list takes the item of that text, a slider or
        /// progress bar the number.</summary>
        public void Type(string path, string text)
        {
            GameObject go = FindOrThrow(path);
            if (!go.activeInHierarchy)
                throw new InvalidOperationException(path + " is not active");
            Widgets.Type(go, text);
        }

        /// <summary>Presses and releases a key (a UnityEngine.KeyCode name) over the next frames.</summary>
        public void Key(string keyCode)
        {
            Widgets.Key(keyCode);
        }

        // ---- Commands ----

        /// <summary>
        /// Runs one typed command and returns what it prints: "show" (or "show PATH"), "click PATH", "press PATH",
        /// "release PATH", "hear SAMPLES", "type PATH TEXT", "key KEYCODE", "wait N", "quit". A PATH with spaces is written in double quotes for "type"; a "\n" written at the end of its
        /// TEXT submits it. Sets Quit on "quit"; "wait"
        /// runs its frames here.
        /// </summary>
        public string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                return "";
            int sp = line.IndexOf(' ');
            string verb = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "show":
                        return Show(Unquote(rest));
                    case "click":
                        Click(Unquote(rest));
                        return "ok\n";
                    case "press":
                        Press(Unquote(rest));
                        return "ok\n";
                    case "release":
                        Release(Unquote(rest));
                        return "ok\n";
                    case "hear":
                        {
                            var samples = new List<float>();
                            foreach (string word in rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                float f;
                                if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f) || f < -1f || f > 1f)
                                    return "error: hear takes samples from -1 to 1\n";
                                samples.Add(f);
                            }
                            Hear(samples.ToArray());
                            return "ok\n";
                        }
                    case "type":
                        {
                            string path, text;
                            SplitFirst(rest, out path, out text);
                            // A "\n" written at the end submits the text after typing it.
                            if (text.EndsWith("\\n", StringComparison.Ordinal))
                                text = text.Substring(0, text.Length - 2) + "\n";
                            Type(path, text);
                            return "ok\n";
                        }
                    case "key":
                        Key(rest);
                        return "ok\n";
                    case "wait":
                        {
                            int n;
                            if (!int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) || n < 0)
                                return "error: wait takes a number of frames\n";
                            Frames(n);
                            return "ok\n";
                        }
                    case "quit":
                        Quit = true;
                        return "bye\n";
                    default:
                        return "error: unknown command " + verb + " (show, click, press, release, hear, type, key, wait, quit)\n";
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message + "\n";
            }
        }

        /// <summary>Set by the "quit" command, or when the game called Application.Quit.</summary>
        public bool Quit
        {
            get { return quitCommand || EngineLoop.QuitRequested; }
            private set { quitCommand = value; }
        }

        bool quitCommand;

        static string Unquote(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                return s.Substring(1, s.Length - 2);
            return s;
        }

        // The path is the first word, or a quoted string; the text is the rest of the line as it stands.
        static void SplitFirst(string s, out string first, out string rest)
        {
            s = s.TrimStart();
            if (s.StartsWith("\"", StringComparison.Ordinal))
            {
                int end = s.IndexOf('"', 1);
                if (end < 0)
                    throw new ArgumentException("unclosed quote");
                first = s.Substring(1, end - 1);
                rest = s.Substring(end + 1);
            }
            else
            {
                int sp = s.IndexOf(' ');
                first = sp < 0 ? s : s.Substring(0, sp);
                rest = sp < 0 ? "" : s.Substring(sp + 1);
            }
            if (rest.StartsWith(" ", StringComparison.Ordinal))
                rest = rest.Substring(1);
        }
    }
}
