// Stand-in for NGUI's UIWidgetContainer (no registry serves NGUI): the common base of NGUI's controls.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
