namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's agent (favourable) code state from the support server: the bound yh code or
    /// promoter (tg) code, null while none is bound, and the binding limits the agent page shows.
    /// </summary>
    public class FriendYhCode
    {
        public static string yh_code;

        public static string tg_code;

        public static int tgcode_state;

        public static int tg_grade;

        public static string tg_weixin_id = string.Empty;

        public static int b_yh_lv;

        public static string mobile = string.Empty;

        public static bool IsRealName;

        public static int no_exbang_day;

        public static int to_canexbang_day;

        public static int to_noexbang_time;

        /// <summary>
        /// Reads "yh_code,tg_code,tgcode_state,tg_grade,tg_weixin_id,b_yh_lv,mobile,IsRealName(0/1),
        /// no_exbang_day,to_canexbang_day,to_noexbang_time"; an empty or "-" code means none bound.
        /// </summary>
        public static void OnYhCode(string msg)
        {
            string[] f = msg.Split(',');
            yh_code = Code(f, 0);
            tg_code = Code(f, 1);
            tgcode_state = RechargeItem.ToInt(f, 2);
            tg_grade = RechargeItem.ToInt(f, 3);
            tg_weixin_id = f.Length > 4 ? f[4] : string.Empty;
            b_yh_lv = RechargeItem.ToInt(f, 5);
            mobile = f.Length > 6 ? f[6] : string.Empty;
            IsRealName = f.Length > 7 && f[7] == "1";
            no_exbang_day = RechargeItem.ToInt(f, 8);
            to_canexbang_day = RechargeItem.ToInt(f, 9);
            to_noexbang_time = RechargeItem.ToInt(f, 10);
        }

        private static string Code(string[] f, int i)
        {
            return f.Length > i && f[i].Length > 0 && f[i] != "-" ? f[i] : null;
        }
    }
}
