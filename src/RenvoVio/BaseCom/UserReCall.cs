namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The user recall (invite back old friends) activity from the support server: how many were
    /// recalled, and per award step the number of people needed, the award amount and whether it
    /// was taken (1).
    /// </summary>
    public class UserReCall
    {
        /// <summary>
        /// 0: crabs, 1: happy beans.
        /// </summary>
        public static int award_type;

        public static int recall_ucount;

        public static int[] aword_ucount = new int[0];

        public static int[] aword_value = new int[0];

        public static int[] get_aword_state = new int[0];

        /// <summary>
        /// Reads "award_type,recall_ucount|ucount:value:state;ucount:value:state;...".
        /// </summary>
        public static void OnUserReCall(string msg)
        {
            string[] parts = msg.Split('|');
            string[] head = parts[0].Split(',');
            award_type = RechargeItem.ToInt(head, 0);
            recall_ucount = RechargeItem.ToInt(head, 1);
            string[] steps = parts.Length > 1 ? parts[1].Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries) : new string[0];
            aword_ucount = new int[steps.Length];
            aword_value = new int[steps.Length];
            get_aword_state = new int[steps.Length];
            for (int i = 0; i < steps.Length; i++)
            {
                string[] f = steps[i].Split(':');
                aword_ucount[i] = RechargeItem.ToInt(f, 0);
                aword_value[i] = RechargeItem.ToInt(f, 1);
                get_aword_state[i] = RechargeItem.ToInt(f, 2);
            }
        }
    }
}
