// Stand-in for NGUI's UIPopupList (no registry serves NGUI): the items and the chosen one, with onChange delegates.
// The list is never drawn; the host picks an item with UICamera.Type(go, item).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public UIFont bitmapFont;
    public Font trueTypeFont;
    public int fontSize = 16;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;
    bool mExecuting = false;

    public Object ambigiousFont
    {
        get { if (trueTypeFont != null) return trueTypeFont; return bitmapFont; }
        set
        {
            if (value is Font f) { trueTypeFont = f; bitmapFont = null; }
            else if (value is UIFont uf) { bitmapFont = uf; trueTypeFont = null; }
        }
    }

    public string value { get { return mSelectedItem; } set { Set(value, true); } }

    public bool isOpen { get { return false; } }

    public void Set(string value, bool notify)
    {
        if (mSelectedItem == value) return;
        mSelectedItem = value;
        if (mSelectedItem == null) return;
        if (notify && !mExecuting)
        {
            mExecuting = true;
            UIPopupList old = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = old;
            mExecuting = false;
        }
    }

    public void CloseSelf() { }
}
