// Stand-in for NGUI's UITable (no registry serves NGUI): settings kept as state; no layout is done.
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow = false;

    void LateUpdate()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    // Places the children in rows and columns: no layout here.
    public virtual void Reposition() { }
}
