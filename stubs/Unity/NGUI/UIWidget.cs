// Stand-in for NGUI's UIWidget (no registry serves NGUI): color, alpha, depth and size kept as state; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    public bool autoResizeBoxCollider = false;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }

    // Visible: on, in an active object, and not fully transparent.
    public bool isVisible { get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // Where the pivot sits in the rectangle, from (0,0) bottom-left to (1,1) top-right.
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2(p % 3 * 0.5f, p < 3 ? 1f : (p < 6 ? 0.5f : 0f));
        }
    }

    // Places the widget so that its rectangle starts at (x, y) with that size, as NGUI does.
    public void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = pivotOffset;
        float fx = Mathf.Lerp(x, x + width, po.x);
        float fy = Mathf.Lerp(y, y + height, po.y);
        int finalWidth = Mathf.FloorToInt(width + 0.5f);
        int finalHeight = Mathf.FloorToInt(height + 0.5f);
        if (po.x == 0.5f) finalWidth = ((finalWidth >> 1) << 1);
        if (po.y == 0.5f) finalHeight = ((finalHeight >> 1) << 1);
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Floor(fx + 0.5f);
        pos.y = Mathf.Floor(fy + 0.5f);
        transform.localPosition = pos;
        this.width = finalWidth;
        this.height = finalHeight;
    }

    public virtual void MakePixelPerfect() { }
    public virtual void MarkAsChanged() { }
    public void SetDimensions(int w, int h) { width = w; height = h; }
}
