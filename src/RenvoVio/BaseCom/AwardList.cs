using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's prizes from the support server's activity list answer
    /// (AVAILIABLEACTIVITYLISTS), with the exchange-pack share page and its share award.
    /// </summary>
    public class AwardList
    {
        public static string expack_url = string.Empty;

        public static int share_award_money;

        private static List<AwardItem> award_list = new List<AwardItem>();

        /// <summary>
        /// The prizes of a type; type 0 gives them all.
        /// </summary>
        public static List<AwardItem> GetAwardList(int type)
        {
            if (type == 0)
            {
                return new List<AwardItem>(award_list);
            }
            return award_list.FindAll(item => item.award_type == type);
        }

        /// <summary>
        /// Reads "expack_url,share_award_money|item;item;..." (items as AwardItem.Parse reads them).
        /// </summary>
        public static void OnAwardList(string msg)
        {
            string[] parts = msg.Split('|');
            int comma = parts[0].LastIndexOf(',');
            expack_url = comma >= 0 ? parts[0].Substring(0, comma) : parts[0];
            share_award_money = comma >= 0 ? int.Parse(parts[0].Substring(comma + 1)) : 0;
            award_list = new List<AwardItem>();
            if (parts.Length > 1)
            {
                foreach (string item in parts[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    award_list.Add(AwardItem.Parse(item));
                }
            }
        }
    }
}
