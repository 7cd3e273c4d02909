using UnityEngine;

namespace PelleVex
{
    /// <summary>Sets the render queue of the object's materials, so 3D effects draw in order with the UI panels.</summary>
    public class MaterialRenderQuene : MonoBehaviour
    {
        private int _renderQuene = 3000;

        public int RenderQuene
        {
            get { return _renderQuene; }
            set
            {
                _renderQuene = value;
                Apply();
            }
        }

        private void OnEnable()
        {
            Apply();
        }

        private void Apply()
        {
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            {
                if (r.material != null)
                {
                    r.material.renderQueue = _renderQuene;
                }
            }
        }
    }
}
