/*
 * Plays a short pop-in whenever the object is enabled, scaling from 80% of its starting scale to
 * full size while fading alpha from 0 to 1. Disable plays both tweens backwards and deactivates
 * the object when the reverse ends. Missing tweens are added with a 0.2 second duration, and the
 * scale curve is copied from the TweenScale on Main.instance.
 */
using PelleVex;
using UnityEngine;

/// <summary>
/// 出现特效
/// </summary>
public class AppearEffect : MonoBehaviour
{
    Vector3 v1;
    Vector3 v2;


    private void Awake()
    {
        // Captured once in Awake, so a scale of 1 gives a start of 0.8, and later scale changes
        // are not picked up.
        v1 = gameObject.transform.localScale*0.8f;
        v2 = gameObject.transform.localScale;
    }

    void OnGUI()
    {
    }

    void OnEnable()
    {
        TweenScale tweenScale = GetComponent<TweenScale>();
        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
        if (tweenScale == null)
        {
            tweenScale = gameObject.AddComponent<TweenScale>();
            tweenScale.duration = 0.2f;
        }

        if (tweenAlpha == null)
        {
            tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.2f;
        }

        // The first UITweener on the object, which may be either the scale tween or the alpha
        // tween.
        UITweener tween = GetComponent<UITweener>();
        tweenScale.animationCurve = Main.instance.GetComponent<TweenScale>().animationCurve;
        tweenScale.from = v1;
        tweenScale.to = v2;
        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        tween.tweenFactor = 0;
        tweenAlpha.tweenFactor = 0;

        tween.PlayForward();
        tweenAlpha.PlayForward();
    }

    public void Disable()
    {

        TweenScale tweenScale = GetComponent<TweenScale>();
        TweenAlpha tweenAlpha = GetComponent<TweenAlpha>();
        if (tweenScale == null)
        {
            tweenScale = gameObject.AddComponent<TweenScale>();
            tweenScale.duration = 0.2f;
        }

        if (tweenAlpha == null)
        {
            tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.2f;
        }

        UITweener tween = GetComponent<UITweener>();
        tweenScale.animationCurve = Main.instance.GetComponent<TweenScale>().animationCurve;
        tweenScale.from = v1;
        tweenScale.to = v2;
        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        tween.tweenFactor = 1;
        tween.PlayReverse();
        tweenAlpha.tweenFactor = 1;
        tweenAlpha.PlayReverse();
        tween.SetOnFinished(OnFinish);

    }

    /// <summary>
    /// Returns when the tween ended at factor 1, as after a forward play, so only a reverse play
    /// ending at 0 hides the object.
    /// </summary>
    void OnFinish() {
        if (GetComponent<UITweener>().tweenFactor == 1) {
            return;
        }
        gameObject.SetActive(false);
    }
}
