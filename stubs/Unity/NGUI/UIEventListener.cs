// Stand-in for NGUI's UIEventListener (no registry serves NGUI): turns the event messages that UICamera sends to its object into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;

    public VoidDelegate onClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public BoolDelegate onActivate;
    public VectorDelegate onDrag;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;

    // An object whose collider is switched off takes no events, as with NGUI (the ray misses it).
    bool isColliderEnabled
    {
        get { Collider c = NGUITools.Existing<Collider>(gameObject); return c == null || c.enabled; }
    }

    void OnClick() { if (isColliderEnabled && onClick != null) onClick(gameObject); }
    void OnHover(bool isOver) { if (isColliderEnabled && onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (isColliderEnabled && onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (isColliderEnabled && onSelect != null) onSelect(gameObject, selected); }
    void OnActivate(bool state) { if (isColliderEnabled && onActivate != null) onActivate(gameObject, state); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDragOver() { if (isColliderEnabled && onDragOver != null) onDragOver(gameObject); }
    void OnDragOut() { if (isColliderEnabled && onDragOut != null) onDragOut(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
