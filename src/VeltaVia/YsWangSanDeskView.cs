using PelleVex;

namespace VeltaVia
{
    /// <summary>The YsWangSan table: the four-seat Jzd table.</summary>
    public class YsWangSanDeskView : JzdFourDeskView
    {
        public YsWangSanDeskView(UIAsset asset) : base(asset)
        {
        }
    }
}
