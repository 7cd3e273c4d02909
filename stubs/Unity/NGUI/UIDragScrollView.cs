// Stand-in for NGUI's UIDragScrollView (no registry serves NGUI): forwards drags to a scroll view; no dragging happens here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
