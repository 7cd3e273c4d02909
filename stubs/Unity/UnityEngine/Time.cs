// Stand-in for Unity's engine API (UnityEngine.Time): game time advanced by EngineLoop in steady frames.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return SceneState.Current.time; } }
        public static float unscaledTime { get { return SceneState.Current.unscaledTime; } }
        public static float deltaTime { get { return SceneState.FrameSeconds * timeScale; } }
        public static float unscaledDeltaTime { get { return SceneState.FrameSeconds; } }
        public static float timeScale { get { return SceneState.Current.timeScale; } set { SceneState.Current.timeScale = Math.Max(0f, value); } }
        public static int frameCount { get { return SceneState.Current.frame; } }
        public static float realtimeSinceStartup { get { return (float)SceneState.Current.clock.Elapsed.TotalSeconds; } }
    }
}
