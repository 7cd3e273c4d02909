namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The favourable recharge that the support server offers (VIPRequest answer): its id, price,
    /// title and picture version, whether the lobby pops its window, and the store step it opens.
    /// </summary>
    public class RechargeItem_Yh
    {
        public static int cz_yhid;

        public static int cz_price;

        public static string cz_title = string.Empty;

        public static int img_vesion;

        public static bool pup_window;

        /// <summary>
        /// Store step opened after the request: 1/2 bean or diamond list, 3/4 pay type of the
        /// matching diamond item, 5/6 the pay type chooser.
        /// </summary>
        public static int next_step;

        /// <summary>
        /// Reads "cz_yhid,cz_price,cz_title,img_vesion,pup_window(0/1),next_step".
        /// </summary>
        public static void OnRechargeYh(string msg)
        {
            string[] f = msg.Split(',');
            cz_yhid = RechargeItem.ToInt(f, 0);
            cz_price = RechargeItem.ToInt(f, 1);
            cz_title = f.Length > 2 ? f[2] : string.Empty;
            img_vesion = RechargeItem.ToInt(f, 3);
            pup_window = f.Length > 4 && f[4] == "1";
            next_step = RechargeItem.ToInt(f, 5);
        }
    }
}
