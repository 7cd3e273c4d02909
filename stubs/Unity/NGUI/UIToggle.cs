// Stand-in for NGUI's UIToggle (no registry serves NGUI): an on/off state that a click flips, with radio groups,
// onChange delegates and the OnActivate message, as NGUI does. The active sprite's alpha shows the state.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        Collider col = NGUITools.Existing<Collider>(gameObject);
        if (enabled && (col == null || col.enabled)) value = !value;
    }

    public void Set(bool state) { Set(state, true); }

    public void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mIsActive == state) return;

        // A toggle of a group turns the others of that group off.
        if (group != 0 && state)
        {
            foreach (UIToggle tg in list.ToArray())
                if (tg != this && tg.group == group) tg.Set(false);
        }

        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

        if (notify && current == null)
        {
            UIToggle tog = current;
            current = this;
            EventDelegate.Execute(onChange);
            UICamera.Notify(gameObject, "OnActivate", state);
            current = tog;
        }
    }
}
