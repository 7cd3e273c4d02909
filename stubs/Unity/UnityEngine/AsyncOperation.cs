// Stand-in for Unity's engine API: AsyncOperation; placeholders load at once, so an operation is done when made.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }
    }
}
