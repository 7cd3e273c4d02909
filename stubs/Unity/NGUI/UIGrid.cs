// Stand-in for NGUI's UIGrid (no registry serves NGUI): settings kept as state; no layout is done.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    // Places the children in cells: no layout here.
    public virtual void Reposition() { }
}
