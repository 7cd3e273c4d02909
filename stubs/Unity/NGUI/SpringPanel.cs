// Stand-in for NGUI's SpringPanel (no registry serves NGUI): the component that NGUI adds to a scroll view while it springs
// back; nothing here scrolls, so it only exists where a prefab or code put it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
}
