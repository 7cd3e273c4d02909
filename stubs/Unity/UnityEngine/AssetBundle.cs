// Stand-in for Unity's engine API: AssetBundle, Resources and their requests. Art is not written, so a bundle holds the
// plainest form of its one asset: its file's bytes are the asset itself (text for a TextAsset, PNG/JPEG for a texture);
// a prefab, model, sound or clip comes out as a blank placeholder named after the asset.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly byte[] m_bytes;
        AssetBundle(byte[] bytes, string name) { m_bytes = bytes ?? new byte[0]; this.name = name ?? ""; }

        internal static AssetBundle FromBytes(byte[] bytes, string name) { return new AssetBundle(bytes, name); }

        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(binary, ""); }
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) { return LoadFromMemory(binary); }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { m_bundle = LoadFromMemory(binary) }; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) { return LoadFromMemoryAsync(binary); }
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path));
        }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { m_bundle = LoadFromFile(path) }; }

        public Object mainAsset { get { return Assets.Make(name, typeof(Object), m_bytes); } }
        public bool Contains(string name) { return true; }
        public string[] GetAllAssetNames() { return new[] { name }; }

        public Object LoadAsset(string name) { return Assets.Make(name, typeof(Object), m_bytes); }
        public Object LoadAsset(string name, Type type) { return Assets.Make(name, type, m_bytes); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Assets.Make(name, typeof(T), m_bytes); }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest { m_asset = LoadAsset(name) }; }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { m_asset = LoadAsset(name, type) }; }
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAssetAsync(name, typeof(T)); }
        public Object[] LoadAllAssets() { return new[] { mainAsset }; }
        public Object[] LoadAllAssets(Type type) { return new[] { Assets.Make(name, type, m_bytes) }.Where(o => o != null).ToArray(); }
        public T[] LoadAllAssets<T>() where T : Object { return LoadAllAssets(typeof(T)).Cast<T>().ToArray(); }
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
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
        public Object[] allAssets { get { return m_asset != null ? new[] { m_asset } : new Object[0]; } }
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
            return Assets.Make(path, type, file != null ? File.ReadAllBytes(file) : new byte[0]);
        }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { m_asset = Load(path) }; }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { m_asset = Load<T>(path) }; }
        public static T[] LoadAll<T>(string path) where T : Object { var o = Load<T>(path); return o != null ? new[] { o } : new T[0]; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object assetToUnload) { }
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
