/*
 * A shorter prize record than Detail: one icon field instead of four image versions, and the same
 * url prefix.
 */
namespace PelleVex
{
    public class Goods
    {
        public string PrizeID;
        public string PrizeName;
        public string PrizeValue;
        public string PrizeType;
        public string PrizeIcon;
        public string SalesValue;
        public string SalesTimer;
        public string url = GAEntry.getIconPath + "/jpImg/";
        public string Frequency;
    }
}
