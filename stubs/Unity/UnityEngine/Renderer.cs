// Stand-in for Unity's engine API: Renderer, MeshRenderer, MeshFilter, Mesh and ParticleSystem. Nothing is drawn;
// materials, meshes and flags are kept for code that reads them back.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_shared = new Material[0];
        bool m_instanced;

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool castShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_shared.Length > 0 ? m_shared[0] : null; }
            set { m_shared = new[] { value }; m_instanced = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_shared.Clone(); } set { m_shared = (Material[])value.Clone(); m_instanced = false; } }

        // The renderer's own copies, made on first use as Unity does.
        public Material material
        {
            get
            {
                if (m_shared.Length == 0) m_shared = new[] { new Material((Shader)null) };
                Instance();
                return m_shared[0];
            }
            set { sharedMaterial = value; m_instanced = true; }
        }
        public Material[] materials { get { Instance(); return (Material[])m_shared.Clone(); } set { m_shared = (Material[])value.Clone(); m_instanced = true; } }

        void Instance()
        {
            if (m_instanced) return;
            m_shared = m_shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
            m_instanced = true;
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        /// <summary>
        /// Returns the assigned mesh itself, unlike Unity, which hands back a copy of a shared mesh
        /// on first access; with none assigned, both make an empty one.
        /// </summary>
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing, where Unity removes all live particles; this stub keeps none.
        /// </summary>
        public void Clear() { }
    }
}
