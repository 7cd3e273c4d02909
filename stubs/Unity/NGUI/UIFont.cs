// Stand-in for NGUI's UIFont (no registry serves NGUI): a bitmap font asset that labels refer to.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
