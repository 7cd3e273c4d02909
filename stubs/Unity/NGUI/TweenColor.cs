// Stand-in for NGUI's TweenColor (no registry serves NGUI): tints the object's widget from -> to.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    UIWidget mWidget;
    Color mColor = Color.white;

    UIWidget widget
    {
        get
        {
            if (mWidget == null)
            {
                UIWidget[] ws = GetComponents<UIWidget>();
                mWidget = ws.Length > 0 ? ws[0] : null;
            }
            return mWidget;
        }
    }

    public Color value
    {
        get { return widget != null ? widget.color : mColor; }
        // NGUI also tints lights, materials and sprite renderers; here an object without a
        // UIWidget keeps the color only in a private field.
        set { if (widget != null) widget.color = value; else mColor = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}
