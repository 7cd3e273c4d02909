namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One kind of goods in the player's backpack (index 0..12 into the goods texts): how many
    /// there are, the two expiring lots, prices, and what may be done with it (1 allowed).
    /// </summary>
    public class UserBoxGoods
    {
        public int index;

        public int all_num;

        public int ex1_num;

        public string ex1_date = string.Empty;

        public int ex2_num;

        public string ex2_date = string.Empty;

        public int buy_price_money;

        public int buy_price_diamond;

        public int group_num;

        public int can_use;

        public int can_buy;

        public int can_send;

        public int can_explain;

        public int has_log;

        /// <summary>
        /// Reads index,all_num,ex1_num,ex1_date,ex2_num,ex2_date,buy_price_money,buy_price_diamond,
        /// group_num,can_use,can_buy,can_send,can_explain,has_log.
        /// </summary>
        public static UserBoxGoods Parse(string text)
        {
            string[] f = text.Split(',');
            UserBoxGoods goods = new UserBoxGoods();
            goods.index = RechargeItem.ToInt(f, 0);
            goods.all_num = RechargeItem.ToInt(f, 1);
            goods.ex1_num = RechargeItem.ToInt(f, 2);
            goods.ex1_date = f.Length > 3 ? f[3] : string.Empty;
            goods.ex2_num = RechargeItem.ToInt(f, 4);
            goods.ex2_date = f.Length > 5 ? f[5] : string.Empty;
            goods.buy_price_money = RechargeItem.ToInt(f, 6);
            goods.buy_price_diamond = RechargeItem.ToInt(f, 7);
            goods.group_num = RechargeItem.ToInt(f, 8);
            goods.can_use = RechargeItem.ToInt(f, 9);
            goods.can_buy = RechargeItem.ToInt(f, 10);
            goods.can_send = RechargeItem.ToInt(f, 11);
            goods.can_explain = RechargeItem.ToInt(f, 12);
            goods.has_log = RechargeItem.ToInt(f, 13);
            return goods;
        }
    }
}
