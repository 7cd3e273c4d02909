// Stand-in for NGUI's UITexture (no registry serves NGUI): keeps the texture, material and shader that code reads; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    Texture mTexture;
    Material mMat;
    Shader mShader;

    public Texture mainTexture { get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); } set { mTexture = value; } }
    public Material material { get { return mMat; } set { mMat = value; } }
    // The widget takes the texture's size in pixels, as NGUI does for a simple texture.
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0) { width = tex.width; height = tex.height; }
    }

    public Shader shader { get { return mShader != null ? mShader : (mMat != null ? mMat.shader : null); } set { mShader = value; } }
}
