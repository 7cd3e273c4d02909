namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One prize the player won (match prize, drawn prize, ...) as the support server lists it on
    /// the award page, with what is needed to exchange it (goods and shop ids, mobile required).
    /// </summary>
    public class AwardItem
    {
        public int award_id;

        /// <summary>
        /// 0: a ranked match prize, 1: a drawn prize, other: a plain prize.
        /// </summary>
        public int award_type;

        public string award_title = string.Empty;

        public int award_icon_id;

        public int award_icon_type;

        public int award_icon_vesion;

        public string get_time = string.Empty;

        public string match_name = string.Empty;

        public string match_start_time = string.Empty;

        public int match_ranking;

        public int goods_id = -1;

        public int shop_id = -1;

        /// <summary>
        /// Days left to exchange the prize; 0 means it can no longer be exchanged.
        /// </summary>
        public int ex_time;

        public int req_mobile;

        public int ex_pack_count;

        public int ex_pack_count_max;

        /// <summary>
        /// Reads award_id,award_type,award_title,award_icon_id,award_icon_type,award_icon_vesion,
        /// get_time,match_name,match_start_time,match_ranking,goods_id,shop_id,ex_time,req_mobile,
        /// ex_pack_count,ex_pack_count_max.
        /// </summary>
        public static AwardItem Parse(string text)
        {
            string[] f = text.Split(',');
            AwardItem item = new AwardItem();
            item.award_id = RechargeItem.ToInt(f, 0);
            item.award_type = RechargeItem.ToInt(f, 1);
            item.award_title = f.Length > 2 ? f[2] : string.Empty;
            item.award_icon_id = RechargeItem.ToInt(f, 3);
            item.award_icon_type = RechargeItem.ToInt(f, 4);
            item.award_icon_vesion = RechargeItem.ToInt(f, 5);
            item.get_time = f.Length > 6 ? f[6] : string.Empty;
            item.match_name = f.Length > 7 ? f[7] : string.Empty;
            item.match_start_time = f.Length > 8 ? f[8] : string.Empty;
            item.match_ranking = RechargeItem.ToInt(f, 9);
            item.goods_id = f.Length > 10 ? int.Parse(f[10]) : -1;
            item.shop_id = f.Length > 11 ? int.Parse(f[11]) : -1;
            item.ex_time = RechargeItem.ToInt(f, 12);
            item.req_mobile = RechargeItem.ToInt(f, 13);
            item.ex_pack_count = RechargeItem.ToInt(f, 14);
            item.ex_pack_count_max = RechargeItem.ToInt(f, 15);
            return item;
        }
    }
}
