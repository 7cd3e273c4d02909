namespace PelleVex
{
    /// <summary>
    /// The mall's goods scroll view: a UIScrollView that can be kept from dragging while the next
    /// page of goods is on its way (GAMallView.sendingData).
    /// </summary>
    public class ItemScrollView : UIScrollView
    {
        public bool CanDrag = true;
    }
}
