// Stand-in for Unity's engine API: Material (its properties are kept), Shader (found by name), Font, TextAsset.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        Shader(string name) { this.name = name; }

        // Shaders come with the build; each name asked for gives the one shader of that name.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            // Every non-empty name gets a shader here, while Unity's Shader.Find returns null for
            // a name that no shader in the build has.
            if (!s_shaders.TryGetValue(name, out s) || !s) s_shaders[name] = s = new Shader(name);
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
        }

        internal override Object Copy() { return new Material(this); }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { m_props[name] = value; }
        public Color GetColor(string name) { object v; return m_props.TryGetValue(name, out v) ? (Color)v : Color.white; }
        public void SetFloat(string name, float value) { m_props[name] = value; }
        public void SetInt(string name, int value) { m_props[name] = (float)value; }
        public void SetTexture(string name, Texture value) { m_props[name] = value; }
        public Texture GetTexture(string name) { object v; return m_props.TryGetValue(name, out v) ? (Texture)v : null; }
    }

    public sealed class Font : Object { }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
    }
}
