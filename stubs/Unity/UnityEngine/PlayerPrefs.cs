// Stand-in for Unity's engine API (UnityEngine.PlayerPrefs): typed key/value pairs kept in a file in the work folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        /// <summary>
        /// Every setter here, and DeleteKey and DeleteAll, writes the whole file at once, unlike
        /// Unity, which keeps changes in memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return s_values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return key != null && s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (key != null && s_values.Remove(key)) Save(); }
        public static void DeleteAll() { s_values.Clear(); Save(); }

        static void Set(string key, object value)
        {
            s_values[key] = value;
            Save();
        }

        // One line a key: type letter, key, value, tab-separated, with \t, \n and \\ escaped.
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in s_values)
            {
                char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
                string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            System.IO.File.WriteAllText(File, sb.ToString(), Encoding.UTF8);
        }

        internal static void Load()
        {
            s_values.Clear();
            if (!System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllText(File, Encoding.UTF8).Split('\n'))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), val = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": s_values[key] = int.Parse(val, CultureInfo.InvariantCulture); break;
                    case "f": s_values[key] = float.Parse(val, CultureInfo.InvariantCulture); break;
                    default: s_values[key] = val; break;
                }
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
