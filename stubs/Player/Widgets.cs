// Stand-in for the host (Unity's player): what the player reads from and does to NGUI widgets on a GameObject, as a
// tap, the keyboard and the screen would. Clicks and typing go through the NGUI stand-in's UICamera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Player
{
    static class Widgets
    {
        /// <summary>What the object's widgets hold, e.g. label="Login" sprite=btn_ok input="" toggle=true click (a
        /// sprite drawn in part adds its fill, sprite=voice fill=0.45; a sound source that plays, its clip's length, playing=1.5s).</summary>
        public static string Describe(GameObject go)
        {
            var parts = new List<string>();
            foreach (Component c in go.GetComponents(typeof(Component)))
            {
                if (c is UILabel)
                    parts.Add("label=" + Quote(((UILabel)c).text));
                else if (c is UISprite)
                    parts.Add("sprite=" + ((UISprite)c).spriteName + Fill((UISprite)c));
                else if (c is UITexture && ((UITexture)c).mainTexture != null)
                    parts.Add("texture=" + TextureName(((UITexture)c).mainTexture));
                else if (c is UIInput)
                    parts.Add("input=" + Quote(((UIInput)c).value));
                else if (c is UIToggle)
                    parts.Add("toggle=" + (((UIToggle)c).value ? "true" : "false"));
                else if (c is UIPopupList)
                    parts.Add("popup=" + Quote(((UIPopupList)c).value));
                else if (c is UIProgressBar)
                    parts.Add((c is UISlider ? "slider=" : "progress=") + ((UIProgressBar)c).value.ToString(CultureInfo.InvariantCulture));
                else if (c is AudioSource && ((AudioSource)c).isPlaying)
                    parts.Add("playing=" + ((AudioSource)c).clip.length.ToString("0.#", CultureInfo.InvariantCulture) + "s");
            }
            if (TakesClicks(go))
                parts.Add("click");
            return string.Join(" ", parts);
        }

        // A texture made by code has no name: its size, e.g. 256x256.
        static string TextureName(Texture t)
        {
            return string.IsNullOrEmpty(t.name) ? t.width + "x" + t.height : t.name;
        }

        // A sprite drawn in part (a meter, a timer) shows how much: " fill=0.45".
        static string Fill(UIBasicSprite sprite)
        {
            return sprite.fillAmount < 1f ? " fill=" + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "";
        }

        public static string LabelText(GameObject go)
        {
            Component[] labels = go.GetComponents(typeof(UILabel));
            return labels.Length > 0 ? ((UILabel)labels[0]).text : null;
        }

        static string Quote(string s)
        {
            if (s == null)
                return "null";
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }

        // An object takes clicks when NGUI would send it pointer events and one of its enabled scripts answers
        // OnClick or OnPress (UIButton, UIEventListener, UIToggle and the game's own).
        static bool TakesClicks(GameObject go)
        {
            if (!UICamera.IsClickable(go))
                return false;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (Component c in go.GetComponents(typeof(Behaviour)))
            {
                var b = c as Behaviour;
                if (b == null || !b.enabled)
                    continue;
                for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    if (t.GetMethod("OnClick", all | BindingFlags.DeclaredOnly) != null || t.GetMethod("OnPress", all | BindingFlags.DeclaredOnly) != null)
                        return true;
            }
            return false;
        }

        public static void Click(GameObject go)
        {
            if (!UICamera.Click(go))
                throw new InvalidOperationException(Host.PathOf(go) + " takes no clicks (inactive or its collider is off)");
        }

        // The mouse button down on the object (held), or let go over it.
        public static void Press(GameObject go, bool pressed)
        {
            if (!UICamera.Press(go, pressed))
                throw new InvalidOperationException(Host.PathOf(go) + (pressed ? " takes no presses (inactive or its collider is off)" : " is not the pressed object and takes no release"));
        }

        // Text ending in a newline is submitted after it is typed.
        public static void Type(GameObject go, string text)
        {
            if (!UICamera.Type(go, text))
                throw new ArgumentException(Host.PathOf(go) + " has no input, popup list or slider that takes " + Quote(text));
        }

        // Down in the next frame, up in the one after, as the engine stand-in's Input keeps keys.
        public static void Key(string keyCode)
        {
            KeyCode key;
            if (!Enum.TryParse(keyCode.Trim(), true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
                throw new ArgumentException("unknown key " + keyCode + " (a UnityEngine.KeyCode name, e.g. Escape, Return)");
            EngineLoop.PressKey(key);
        }
    }
}
