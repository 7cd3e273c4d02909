/*
 * Drives BubbleTip through EngineLoop frames and checks its scale, alpha and self-destruction over
 * time.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // NGUI stand-in under the game's own scripts: tweens run to their end and call what the scripts hang on them.
    public class PluginsTests
    {
        static void Frames(float seconds)
        {
            // Runs ceil(seconds × 30) frames, so 1 s is 30 frames and 2.1 s is 63.
            for (int i = 0; i < Mathf.CeilToInt(seconds * 30f); i++) EngineLoop.RunFrame();
        }

        [Fact]
        public void BubbleTipPlayShowsThenHidesAfterThreeSecondsAndDestroysItself()
        {
            EngineLoop.Boot(Path.Combine(Path.GetTempPath(), "plugins-tests-" + System.Guid.NewGuid().ToString("N")));
            var go = new GameObject("bubble");
            var sprite = go.AddComponent<UISprite>();
            var tip = go.AddComponent<BubbleTip>();
            EngineLoop.RunFrame();

            tip.Play();
            Frames(1f);
            Assert.Equal(Vector3.one, go.transform.localScale);
            Assert.Equal(1f, sprite.alpha);

            Frames(2.1f);
            Assert.True(go != null);
            Assert.True(sprite.alpha < 1f);

            Frames(0.5f);
            // After 3.6 s in all, the object is destroyed, which Unity's overloaded == reports as
            // null.
            Assert.True(go == null);
        }
    }
}
