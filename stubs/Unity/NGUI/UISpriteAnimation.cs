// Stand-in for NGUI's UISpriteAnimation (no registry serves NGUI): frame rate kept as state; the frames are art and none is shown.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    protected int mFPS = 30;

    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
}
