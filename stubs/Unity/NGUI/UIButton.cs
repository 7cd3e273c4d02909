// Stand-in for NGUI's UIButton (no registry serves NGUI): runs its onClick delegates on the OnClick message and shows
// its normal, pressed and disabled sprite names on the target sprite, as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public static UIButton current;

    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    UISprite mSprite;
    string mNormalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    bool mInitDone = false;
    bool mPressed = false;

    void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && mNormalSprite == null) mNormalSprite = mSprite.spriteName;
    }

    // On when the component is on and its collider, if any, is on; setting it switches the collider and the sprite.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = NGUITools.Existing<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            Collider col = NGUITools.Existing<Collider>(gameObject);
            if (col != null) col.enabled = value;
            else enabled = value;
            SetSprite(value ? mNormalSprite : disabledSprite);
        }
    }

    public string normalSprite
    {
        get { if (!mInitDone) OnInit(); return mNormalSprite; }
        set
        {
            if (!mInitDone) OnInit();
            mNormalSprite = value;
            if (!mPressed && isEnabled) SetSprite(value);
        }
    }

    void SetSprite(string sp)
    {
        if (!mInitDone) OnInit();
        if (mSprite != null && !string.IsNullOrEmpty(sp)) mSprite.spriteName = sp;
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        mPressed = isPressed;
        SetSprite(isPressed ? pressedSprite : mNormalSprite);
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }
}
