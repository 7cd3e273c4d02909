namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One prize line of a championship: the ranks it covers (mc_start to mc_end) and the award
    /// (aw_type, aw_value, or the text aw_desc).
    /// </summary>
    public class Match_Award_Item
    {
        public int mc_start;

        public int mc_end;

        public int aw_type;

        public int aw_value;

        public string aw_desc = string.Empty;
    }
}
