// Stand-in for NGUI's UIPlayTween (no registry serves NGUI): on its trigger event (click, press, select, toggle) it plays
// the tweens of its group on the target, and runs its onFinished delegates when all of them have finished, as NGUI does.
using System;
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Plays the target's tweens (or its children's, with includeChildren) whose tweenGroup matches,
/// when a hover, press, click, select or toggle event fits trigger; a playDirection of -1 flips the
/// event's direction and 0 toggles each tween. Play counts the started tweens in mActive, each
/// finishing tween counts down in OnFinished, and onFinished runs after the last, with current set
/// meanwhile.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public static UIPlayTween current;

    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public Trigger trigger = Trigger.OnClick;
    // AnimationOrTween.Direction (Reverse -1, Toggle 0, Forward 1) is declared in the game's assembly (src/AnimationOrTween),
    // which this library cannot see, so the field takes any enum and reads its number; unset means Forward.
    public Enum playDirection;
    public bool resetOnPlay = false;
    public bool resetIfDisabled = false;
    public bool includeChildren = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UITweener[] mTweens;
    int mActive = 0;

    int direction { get { return playDirection != null ? Convert.ToInt32(playDirection) : 1; } }

    void Start()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
    }

    void OnEnable()
    {
        UIToggle toggle = NGUITools.Existing<UIToggle>(gameObject);
        if (toggle != null) EventDelegate.Add(toggle.onChange, OnToggle);
    }

    void OnDisable()
    {
        UIToggle toggle = NGUITools.Existing<UIToggle>(gameObject);
        if (toggle != null) EventDelegate.Remove(toggle.onChange, OnToggle);
    }

    void OnHover(bool isOver)
    {
        if (enabled && (trigger == Trigger.OnHover || (trigger == Trigger.OnHoverTrue && isOver) || (trigger == Trigger.OnHoverFalse && !isOver)))
            Play(isOver);
    }

    void OnPress(bool isPressed)
    {
        if (enabled && (trigger == Trigger.OnPress || (trigger == Trigger.OnPressTrue && isPressed) || (trigger == Trigger.OnPressFalse && !isPressed)))
            Play(isPressed);
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Play(true);
    }

    void OnSelect(bool isSelected)
    {
        if (enabled && (trigger == Trigger.OnSelect || (trigger == Trigger.OnSelectTrue && isSelected) || (trigger == Trigger.OnSelectFalse && !isSelected)))
            Play(isSelected);
    }

    void OnToggle()
    {
        if (!enabled || UIToggle.current == null) return;
        bool v = UIToggle.current.value;
        if (trigger == Trigger.OnActivate || (trigger == Trigger.OnActivateTrue && v) || (trigger == Trigger.OnActivateFalse && !v))
            Play(v);
    }

    public void Play(bool forward)
    {
        mActive = 0;
        GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
        if (!go.activeInHierarchy) return;

        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        if (mTweens.Length == 0) return;

        if (direction == -1) forward = !forward;
        foreach (UITweener tw in mTweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            ++mActive;
            if (direction == 0)
            {
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Toggle();
            }
            else
            {
                if (resetOnPlay || (resetIfDisabled && !tw.enabled))
                {
                    tw.Play(forward);
                    tw.ResetToBeginning();
                }
                EventDelegate.Add(tw.onFinished, OnFinished, true);
                tw.Play(forward);
            }
        }
    }

    void OnFinished()
    {
        if (--mActive == 0 && current == null)
        {
            current = this;
            EventDelegate.Execute(onFinished);
            current = null;
        }
    }
}
