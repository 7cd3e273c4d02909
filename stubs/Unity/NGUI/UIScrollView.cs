// Stand-in for NGUI's UIScrollView (no registry serves NGUI): settings kept as state; no layout, no dragging of content.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool disableDragIfFits = false;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    protected bool mDragStarted = false;

    public bool isDragging { get { return mDragStarted; } }

    // Back to the start of the content: nothing is laid out here, so there is nothing to move.
    public void ResetPosition() { }

    // A mouse wheel step: the content does not move (no layout).
    public void Scroll(float delta) { }
}
