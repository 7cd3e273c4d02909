// Stand-in for NGUI's UIRoot (no registry serves NGUI): the UI root's scaling settings, kept as state; nothing is scaled.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth = false;
    public bool fitHeight = true;
    public bool adjustByDPI = false;
    public bool shrinkPortraitUI = false;
}
