using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A row cell that sets the sprite name of the UISprite found by uiName, at its own size when
    /// isPixelPerfect.
    /// </summary>
    public class SpriteResource : DefaultResource
    {
        public bool isPixelPerfect;

        protected override void ApplyTo(GameObject go, Transform row)
        {
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = val;
                if (isPixelPerfect)
                {
                    sprite.MakePixelPerfect();
                }
            }
        }
    }
}
