// Stand-in for Unity's engine API: AssetBundle, Resources and their requests. Art is not written, so a bundle holds the
// plainest form of its one asset: its file's bytes are the asset itself (text for a TextAsset, PNG/JPEG for a texture);
// a prefab, model, sound or clip comes out as a blank placeholder named after the asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly byte[] m_bytes;
        readonly Dictionary<string, byte[]> m_parts;
        AssetBundle(byte[] bytes, string name) { m_bytes = bytes ?? new byte[0]; this.name = name ?? ""; m_parts = Parts(m_bytes); }

        // A bundle that holds several text assets (the game's config bundle) is the plain text
        //   #assets
        //   #asset <name>
        //   ...its lines...
        // with one "#asset" line before each asset; LoadAsset(name) then gives the asset of that name.
        static Dictionary<string, byte[]> Parts(byte[] bytes)
        {
            const string head = "#assets";
            if (bytes.Length < head.Length || Encoding.UTF8.GetString(bytes, 0, head.Length) != head) return null;
            var parts = new Dictionary<string, byte[]>();
            string current = null;
            var text = new StringBuilder();
            string[] lines = Encoding.UTF8.GetString(bytes).Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (i == lines.Length - 1 && line.Length == 0) break; // the file's final newline ends the last line
                if (line.StartsWith("#asset "))
                {
                    if (current != null) parts[current] = Encoding.UTF8.GetBytes(text.ToString());
                    current = line.Substring(7).Trim();
                    text.Clear();
                }
                else if (current != null) text.Append(line).Append('\n');
            }
            if (current != null) parts[current] = Encoding.UTF8.GetBytes(text.ToString());
            return parts;
        }
        byte[] BytesOf(string asset)
        {
            byte[] part;
            if (m_parts != null && asset != null && m_parts.TryGetValue(asset.Substring(asset.LastIndexOf('/') + 1), out part)) return part;
            return m_bytes;
        }

        // Each asset is made once; loading it again gives the same object, as from a real bundle.
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
        Object Get(string assetName, Type type)
        {
            string key = assetName + "|" + type.FullName;
            Object o;
            if (!m_loaded.TryGetValue(key, out o) || !o) m_loaded[key] = o = Assets.Make(assetName, type, BytesOf(assetName));
            return o;
        }

        internal static AssetBundle FromBytes(byte[] bytes, string name) { return new AssetBundle(bytes, name); }

        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(binary, ""); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { m_bundle = LoadFromMemory(binary) }; }
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }

        public Object mainAsset { get { return Get(name, typeof(Object)); } }
        public Object LoadAsset(string name) { return Get(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type) { return Get(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Get(name, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest { m_asset = LoadAsset(name) }; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { m_asset = LoadAsset(name, type) }; }
        public Object[] LoadAllAssets() { return new[] { mainAsset }; }
        public Object[] LoadAllAssets(Type type) { return new[] { Get(name, type) }.Where(o => o != null).ToArray(); }
        // Unload(true) destroys what was loaded from the bundle too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_loaded.Values) if (o) DestroyImmediate(o, true);
            m_loaded.Clear();
            m_destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_bundle;
        public AssetBundle assetBundle { get { return m_bundle; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_asset;
        public Object asset { get { return m_asset; } }
    }

    // Assets of the build's Resources folder: a file <dataPath>/Resources/<path>.<ext> gives the asset its type when the
    // caller names none; art (prefabs, sounds, textures) asked for by type gives a placeholder.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Type type = systemTypeInstance;
            if (type == typeof(Object) && file != null) type = Assets.TypeOfExtension(Path.GetExtension(file));
            if (type == typeof(Object)) return null;
            string key = path + "|" + type.FullName;
            var cache = SceneState.Current.resources;
            Object o;
            if (!cache.TryGetValue(key, out o) || !o) cache[key] = o = Assets.Make(path, type, file != null ? File.ReadAllBytes(file) : new byte[0]);
            return o;
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    internal static class Assets
    {
        internal static Type TypeOfExtension(string ext)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
                case ".txt": case ".bytes": case ".json": case ".xml": case ".csv": case ".html": return typeof(TextAsset);
                case ".ogg": case ".wav": case ".mp3": return typeof(AudioClip);
                case ".ttf": case ".otf": return typeof(Font);
                case ".anim": return typeof(AnimationClip);
                case ".mat": return typeof(Material);
                default: return typeof(GameObject);
            }
        }

        // The asset's type when the caller names none: images and sounds by their signature, no bytes a prefab, else text.
        static Type Sniff(byte[] b)
        {
            if (b.Length == 0) return typeof(GameObject);
            if (Starts(b, 0x89, 0x50, 0x4E, 0x47) || Starts(b, 0xFF, 0xD8, 0xFF)) return typeof(Texture2D);
            if (Starts(b, 0x4F, 0x67, 0x67, 0x53) || Starts(b, 0x52, 0x49, 0x46, 0x46) || Starts(b, 0x49, 0x44, 0x33)) return typeof(AudioClip);
            return typeof(TextAsset);
        }
        static bool Starts(byte[] b, params int[] sig) { return b.Length >= sig.Length && sig.Select((v, i) => b[i] == v).All(x => x); }

        internal static Object Make(string name, Type type, byte[] bytes)
        {
            if (type == null || type == typeof(Object)) type = Sniff(bytes);
            int slash = name.LastIndexOf('/');
            string shortName = slash >= 0 ? name.Substring(slash + 1) : name;
            if (type == typeof(TextAsset)) return new TextAsset(bytes) { name = shortName };
            if (typeof(Texture).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(Texture2D)))
            {
                var t = new Texture2D(2, 2) { name = shortName };
                if (bytes.Length > 0) t.LoadImage(bytes);
                return t;
            }
            if (type == typeof(GameObject)) return GameObject.Placeholder(shortName, true);
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.Placeholder(shortName, true).GetComponent(type);
            if (type == typeof(AudioClip)) return AudioClip.Create(shortName, 0, 1, 44100, false);
            if (type == typeof(Shader)) return Shader.Find(shortName);
            if (type == typeof(Material)) return new Material((Shader)null) { name = shortName };
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = (Object)Activator.CreateInstance(type);
                o.name = shortName;
                return o;
            }
            return null;
        }
    }
}
