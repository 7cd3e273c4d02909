namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The share gift activity: the player shares a link (wxshare_url + user id, share id, where
    /// it came from) and gets an award once the link was viewed view_max times before the time
    /// runs out (end_leave_time, minutes).
    /// </summary>
    public class ShareGift
    {
        public static string wxshare_url = string.Empty;

        public static int cur_share_id;

        /// <summary>
        /// 1: from the lobby's share gift, 2: from the settlement.
        /// </summary>
        public static int comefrom_type;

        /// <summary>
        /// 2 when the award was already given.
        /// </summary>
        public static int share_state;

        public static int view_count;

        public static int view_max;

        public static int end_leave_time;

        public static int award_type;

        public static int award_value;

        /// <summary>
        /// Reads "wxshare_url,cur_share_id,comefrom_type,share_state,view_count,view_max,
        /// end_leave_time,award_type,award_value".
        /// </summary>
        public static void OnShareGift(string msg)
        {
            string[] f = msg.Split(',');
            wxshare_url = f[0];
            cur_share_id = RechargeItem.ToInt(f, 1);
            comefrom_type = RechargeItem.ToInt(f, 2);
            share_state = RechargeItem.ToInt(f, 3);
            view_count = RechargeItem.ToInt(f, 4);
            view_max = RechargeItem.ToInt(f, 5);
            end_leave_time = RechargeItem.ToInt(f, 6);
            award_type = RechargeItem.ToInt(f, 7);
            award_value = RechargeItem.ToInt(f, 8);
        }
    }
}
