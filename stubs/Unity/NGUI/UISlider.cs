// Stand-in for NGUI's UISlider (no registry serves NGUI): a progress bar that the user sets (UICamera.Type with a number).
using UnityEngine;

public class UISlider : UIProgressBar
{
    public Transform foreground;
}
