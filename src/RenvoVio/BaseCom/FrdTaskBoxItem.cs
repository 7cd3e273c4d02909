namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One prize of the friend table's task box (the luck wheel in friend tables): its name, odds
    /// in percent and picture (goods id folder, file name, version).
    /// </summary>
    public class FrdTaskBoxItem
    {
        public string aw_name = string.Empty;

        public int aw_odds;

        public int aw_goodsid;

        public string aw_image;

        public int img_version;

        /// <summary>
        /// Kind of the prize (7: nothing) and how many of it.
        /// </summary>
        public int aw_type;

        public int aw_num;
    }
}
