// GameClient.GetVipMonthCard returns VipMonthCard.my_card.
namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's VIP month card (GameClient.GetVipMonthCard; null while none): its price and
    /// what it gives (all at once, first day, each day for vip_days days), the days left (0: not
    /// bought) and today's coins taken (0: not yet).
    /// </summary>
    public class VipMonthCard
    {
        /// <summary>
        /// The card last read from the support server's QUERY_VIP_MONTH_CARD answer.
        /// </summary>
        public static VipMonthCard my_card;

        public int buy_price;

        public int all_money;

        public int first_money;

        public int day_money;

        public int vip_days;

        public int left_day;

        public int today_money;

        /// <summary>
        /// Reads "buy_price,all_money,first_money,day_money,vip_days,left_day,today_money".
        /// </summary>
        public static VipMonthCard Parse(string msg)
        {
            string[] f = msg.Split(',');
            VipMonthCard card = new VipMonthCard();
            card.buy_price = RechargeItem.ToInt(f, 0);
            card.all_money = RechargeItem.ToInt(f, 1);
            card.first_money = RechargeItem.ToInt(f, 2);
            card.day_money = RechargeItem.ToInt(f, 3);
            card.vip_days = RechargeItem.ToInt(f, 4);
            card.left_day = RechargeItem.ToInt(f, 5);
            card.today_money = RechargeItem.ToInt(f, 6);
            return card;
        }
    }
}
