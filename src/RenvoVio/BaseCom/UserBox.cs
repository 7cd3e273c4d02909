using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's backpack from the support server's box answer.
    /// </summary>
    public class UserBox
    {
        private static List<UserBoxGoods> box_goods_list = new List<UserBoxGoods>();

        public static List<UserBoxGoods> GetBoxGoodsList()
        {
            return box_goods_list;
        }

        /// <summary>
        /// Reads "goods;goods;..." (as UserBoxGoods.Parse reads them).
        /// </summary>
        public static void OnUserBox(string msg)
        {
            box_goods_list = new List<UserBoxGoods>();
            foreach (string text in msg.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                box_goods_list.Add(UserBoxGoods.Parse(text));
            }
        }
    }
}
