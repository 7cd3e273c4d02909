using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The lucky card draw the hall offers after a game: the faces on the table and the one won.
    /// OnGetLuckCardOk marks the won card as received, so it is offered once.
    /// </summary>
    public class LuckCard
    {
        private static List<LuckCardItem> card_list = new List<LuckCardItem>();

        /// <summary>
        /// Id of the card won and not yet received; -1 when there is none.
        /// </summary>
        public static int cur_card_id = -1;

        public static List<LuckCardItem> GetLuckCardItemList()
        {
            return card_list;
        }

        public static LuckCardItem GetLuckCardItemById(int id)
        {
            return card_list.Find(item => item.item_id == id);
        }

        public static void OnGetLuckCardOk()
        {
            cur_card_id = -1;
        }

        /// <summary>
        /// Reads "won id|id,type,value;id,type,value;...".
        /// </summary>
        public static void OnLuckCard(string msg)
        {
            string[] parts = msg.Split('|');
            cur_card_id = int.Parse(parts[0]);
            card_list = new List<LuckCardItem>();
            if (parts.Length > 1)
            {
                foreach (string text in parts[1].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = text.Split(',');
                    card_list.Add(new LuckCardItem(RechargeItem.ToInt(f, 0), RechargeItem.ToInt(f, 1), RechargeItem.ToInt(f, 2)));
                }
            }
        }
    }
}
