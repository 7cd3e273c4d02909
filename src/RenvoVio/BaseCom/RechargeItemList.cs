using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The recharge lists that the support server sends for the store (GetRechargeCommand and
    /// VIPRequest answers), kept for the store's proxy and the alerts that offer a recharge.
    /// </summary>
    public class RechargeItemList
    {
        public static List<RechargeItem> rechargeItemList;

        public static List<RechargeItem> diamond_rechargeItemList;

        public static bool req_realname_identify;

        public static bool can_cz_diamond;

        public static bool Is_IOS_Cz;

        public static int next_vipgrade_cznum;

        /// <summary>
        /// Index in rechargeItemList of the offer recommended for a room grade (-1: the lobby),
        /// or -1 when no offer is recommended there.
        /// </summary>
        public static int GetCurRecommendIndex(int roomgrade)
        {
            if (rechargeItemList == null)
            {
                return -1;
            }
            for (int i = 0; i < rechargeItemList.Count; i++)
            {
                if (rechargeItemList[i].recommend_grade >= 0 && rechargeItemList[i].recommend_grade == Math.Max(roomgrade, 0))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reads a recharge answer: "flags|bean items|diamond items", the flags being
        /// req_realname_identify,can_cz_diamond,Is_IOS_Cz,next_vipgrade_cznum (0/1 for the bools)
        /// and each list a ';' separated list of RechargeItem texts.
        /// </summary>
        public static void OnRechargeList(string msg)
        {
            string[] parts = msg.Split('|');
            string[] flags = parts[0].Split(',');
            req_realname_identify = flags[0] == "1";
            can_cz_diamond = flags.Length > 1 && flags[1] == "1";
            Is_IOS_Cz = flags.Length > 2 && flags[2] == "1";
            next_vipgrade_cznum = RechargeItem.ToInt(flags, 3);
            rechargeItemList = ParseList(parts.Length > 1 ? parts[1] : string.Empty);
            diamond_rechargeItemList = ParseList(parts.Length > 2 ? parts[2] : string.Empty);
        }

        private static List<RechargeItem> ParseList(string text)
        {
            List<RechargeItem> list = new List<RechargeItem>();
            foreach (string item in text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(RechargeItem.Parse(item));
            }
            return list;
        }
    }
}
