// Stand-in for Unity's AnimationCurve: the game only copies a tween's curve from one tweener to another; no
// curve is evaluated (tweens run linearly in the NGUI stand-in).
namespace UnityEngine
{
    public class AnimationCurve
    {
    }
}
