// Stand-in for NGUI's UIBasicSprite (no registry serves NGUI): the fill state shared by sprites and textures.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    protected Type mType = Type.Simple;
    protected FillDirection mFillDirection = FillDirection.Radial360;
    protected float mFillAmount = 1.0f;
    protected bool mInvert = false;
    protected Flip mFlip = Flip.Nothing;

    /// <summary>
    /// Unlike NGUI, whose setters mark the widget as changed so that it gets redrawn, these setters
    /// only store the value; fillAmount is still clamped to 0–1 as in NGUI.
    /// </summary>
    public virtual Type type { get { return mType; } set { mType = value; } }
    public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public bool invert { get { return mInvert; } set { mInvert = value; } }
    public Flip flip { get { return mFlip; } set { mFlip = value; } }
}
