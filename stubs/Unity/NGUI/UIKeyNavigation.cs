// Stand-in for NGUI's UIKeyNavigation (no registry serves NGUI): the objects that the arrow and Tab keys move the focus to.
using UnityEngine;

public class UIKeyNavigation : MonoBehaviour
{
    public GameObject onUp;
    public GameObject onDown;
    public GameObject onLeft;
    public GameObject onRight;
    public GameObject onClick;
    public GameObject onTab;
}
