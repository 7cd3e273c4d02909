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
        /// <summary>What the object's widgets hold, e.g. label="Login" sprite=btn_ok input="" toggle=true click.</summary>
        public static string Describe(GameObject go)
        {
            var parts = new List<string>();
            foreach (Component c in go.GetComponents(typeof(Component)))
            {
                if (c is UILabel)
                    parts.Add("label=" + Quote(((UILabel)c).text));
                else if (c is UISprite)
                    parts.Add("sprite=" + ((UISprite)c).spriteName);
                else if (c is UITexture && ((UITexture)c).mainTexture != null)
                    parts.Add("texture=" + ((UITexture)c).mainTexture.name);
                else if (c is UIInput)
                    parts.Add("input=" + Quote(((UIInput)c).value));
                else if (c is UIToggle)
                    parts.Add("toggle=" + (((UIToggle)c).value ? "true" : "false"));
                else if (c is UIPopupList)
                    parts.Add("popup=" + Quote(((UIPopupList)c).value));
                else if (c is UIProgressBar)
                    parts.Add((c is UISlider ? "slider=" : "progress=") + ((UIProgressBar)c).value.ToString(CultureInfo.InvariantCulture));
            }
            if (TakesClicks(go))
                parts.Add("click");
            return string.Join(" ", parts);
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
