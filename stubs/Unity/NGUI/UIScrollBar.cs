// Stand-in for NGUI's UIScrollBar (no registry serves NGUI): a slider whose value is the scroll position.
using UnityEngine;

public class UIScrollBar : UISlider
{
    protected float mSize = 1f;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
