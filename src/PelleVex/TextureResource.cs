using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A row cell that shows a picture on the UITexture found by uiName: read from the game's
    /// resources (isLocalRead) or downloaded from url at the given version.
    /// </summary>
    public class TextureResource : DefaultResource
    {
        public bool isLocalRead;

        public string url = string.Empty;

        public int version;

        protected override void ApplyTo(GameObject go, Transform row)
        {
            if (isLocalRead)
            {
                UITexture texture = go.GetComponent<UITexture>();
                if (texture != null)
                {
                    texture.mainTexture = Resources.Load(url) as Texture;
                }
            }
            else if (!string.IsNullOrEmpty(url))
            {
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(go, url, version);
            }
        }
    }
}
