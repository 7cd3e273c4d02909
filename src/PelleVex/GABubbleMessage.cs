using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// A speech bubble at a seat: the seat, where the bubble points, the object it hangs under,
    /// the text, its look (bubble and arrow type) and its render queue.
    /// </summary>
    public class GABubbleMessage
    {
        public int SiteVar;
        public TipDirection DirectionVar;
        public Transform ParentVar;
        public string MsgVar = string.Empty;
        public BubbleType BubbleTypeVar = BubbleType.Type1;
        public ArrowType ArrowTypeVar = ArrowType.Type1;
        public int RenderQueueVar;

        public GABubbleMessage(int site, TipDirection direction, Transform parent, int renderQueue)
        {
            SiteVar = site;
            DirectionVar = direction;
            ParentVar = parent;
            RenderQueueVar = renderQueue;
        }

        public GABubbleMessage(int site, TipDirection direction, Transform parent, string msg, BubbleType bubbleType, int renderQueue)
            : this(site, direction, parent, renderQueue)
        {
            MsgVar = msg;
            BubbleTypeVar = bubbleType;
        }

        public GABubbleMessage(int site, TipDirection direction, Transform parent, string msg, BubbleType bubbleType, ArrowType arrowType, int renderQueue)
            : this(site, direction, parent, msg, bubbleType, renderQueue)
        {
            ArrowTypeVar = arrowType;
        }
    }
}
