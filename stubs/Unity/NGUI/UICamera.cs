// Stand-in for NGUI's UICamera (no registry serves NGUI): the event dispatcher. No rays are cast; the host (player, tests)
// names the object it clicks or types into, and the same messages that NGUI sends reach that object's scripts.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public int clickCount;
    }

    public static Camera currentCamera = null;
    public static MouseOrTouch currentTouch = null;
    public static int currentTouchID = -100;
    public static GameObject hoveredObject;
    public static bool inputHasFocus = false;

    // UI cameras that take input now (on and active), and how many exist at all.
    public static readonly System.Collections.Generic.List<UICamera> list = new System.Collections.Generic.List<UICamera>();
    static int mCount = 0;

    static GameObject mSelected;
    static int mNotifying = 0;
    static readonly MouseOrTouch mMouse = new MouseOrTouch();

    // Size in pixels of the UI camera's view: the screen, as the UI camera renders full screen.
    public static int pixelWidth { get { return Screen.width; } }
    public static int pixelHeight { get { return Screen.height; } }

    // The object that has the focus: it gets OnSelect(false) when another one takes it, the new one OnSelect(true).
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (mSelected != null) Notify(mSelected, "OnSelect", true);
            UIInput input = mSelected != null ? NGUITools.Existing<UIInput>(mSelected) : null;
            inputHasFocus = input != null;
        }
    }

    void Awake() { ++mCount; }
    void OnDestroy() { --mCount; }
    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    // The game locks input by switching its UI camera off: while every UI camera of the scene is off, nothing is clicked.
    // (With no UI camera in the scene at all, the host's events go through.)
    public static bool inputLocked { get { return mCount > 0 && list.Count == 0; } }

    // Sends the message to every script on the object, if the object is active, as NGUI does. A toggle is the widget's
    // own component, on the prefab before any listener that code adds, so it takes the message first.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (mNotifying > 10) return;
        if (go != null && go.activeInHierarchy)
        {
            ++mNotifying;
            UIToggle toggle = NGUITools.Existing<UIToggle>(go);
            if (toggle != null && go.m_components.Remove(toggle)) go.m_components.Insert(1, toggle);
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            --mNotifying;
        }
    }

    // ---- host input (the player and tests call these) ----

    // An object takes pointer events when input is not locked, it is active in the hierarchy and its collider, if it has
    // one, is on.
    public static bool IsClickable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy || inputLocked) return false;
        Collider c = NGUITools.Existing<Collider>(go);
        return c == null || c.enabled;
    }

    // A mouse click on the object: hover, press, select, release, click, as NGUI sends them. False when it takes no events.
    // The release follows the press even if a press handler has locked input meanwhile.
    public static bool Click(GameObject go)
    {
        if (!Press(go, true)) return false;
        Deliver(go, false);
        return true;
    }

    // Press (true) or release (false) of the mouse button over the object; a release over the pressed object is a click.
    // A release is taken by the pressed object even while input is locked.
    public static bool Press(GameObject go, bool pressed)
    {
        if (!IsClickable(go) && (pressed || go == null || go != mMouse.pressed)) return false;
        Deliver(go, pressed);
        return true;
    }

    static void Deliver(GameObject go, bool pressed)
    {
        MouseOrTouch prev = currentTouch;
        currentTouch = mMouse;
        currentTouchID = -1;
        try
        {
            if (hoveredObject != go)
            {
                if (hoveredObject != null) Notify(hoveredObject, "OnHover", false);
                hoveredObject = go;
                Notify(go, "OnHover", true);
            }
            mMouse.current = go;
            if (pressed)
            {
                mMouse.pressed = go;
                mMouse.delta = mMouse.totalDelta = Vector2.zero;
                Notify(go, "OnPress", true);
                selectedObject = go;
            }
            else
            {
                GameObject was = mMouse.pressed;
                mMouse.pressed = null;
                if (was != null) Notify(was, "OnPress", false);
                if (was == go)
                {
                    mMouse.clickCount = 1;
                    Notify(go, "OnClick", null);
                }
            }
            mMouse.last = go;
        }
        finally
        {
            currentTouch = prev;
            currentTouchID = -100;
        }
    }

    // Types text into the object's UIInput (focus, value, submit on a trailing "\n"), or picks the item of that text
    // in its UIPopupList, or sets its slider or progress bar to the number. False when the object holds none of these or
    // takes no events (as for a click).
    public static bool Type(GameObject go, string text)
    {
        if (!IsClickable(go)) return false;
        UIInput input = NGUITools.Existing<UIInput>(go);
        if (input != null)
        {
            bool submit = text.EndsWith("\n");
            if (submit) text = text.Substring(0, text.Length - 1);
            selectedObject = go;
            input.value = text;
            if (submit) input.Submit();
            return true;
        }
        UIPopupList list = NGUITools.Existing<UIPopupList>(go);
        if (list != null)
        {
            if (!list.items.Contains(text)) return false;
            list.value = text;
            return true;
        }
        UIProgressBar bar = NGUITools.Existing<UIProgressBar>(go);
        float f;
        if (bar != null && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
        {
            bar.value = f;
            return true;
        }
        return false;
    }
}
