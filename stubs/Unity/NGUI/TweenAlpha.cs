// Stand-in for NGUI's TweenAlpha (no registry serves NGUI): fades the alpha of the object's widget or panel from -> to.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    UIRect rect
    {
        get
        {
            if (mRect == null)
            {
                UIRect[] rects = GetComponents<UIRect>();
                mRect = rects.Length > 0 ? rects[0] : null;
            }
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : mAlpha; }
        // NGUI also fades materials and sprite renderers; here an object without a UIRect keeps
        // the alpha only in a private field.
        set { if (rect != null) rect.alpha = value; else mAlpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetEndToCurrentValue() { to = value; }
}
