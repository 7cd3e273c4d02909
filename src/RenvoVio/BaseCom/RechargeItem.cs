using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One recharge offer of the support server's recharge list (happy beans or diamonds): what it
    /// costs (pay_value), what it gives and the bonuses sent with it.
    /// </summary>
    public class RechargeItem
    {
        public int cz_type;

        public int pay_value;

        public int get_money;

        public int send_money;

        public int get_diamond;

        public int send_diamond;

        public int send_percent;

        public string econ_money = "0";

        public int send_pxie;

        public int send_lp_ticket;

        public int send_mc_ticket;

        public string send_mc_ticket_name = string.Empty;

        /// <summary>
        /// Room grade for which this offer is the recommended one; -1 when it is recommended nowhere.
        /// </summary>
        public int recommend_grade = -1;

        /// <summary>
        /// Reads one item: cz_type,pay_value,get_money,send_money,get_diamond,send_diamond,
        /// send_percent,econ_money,send_pxie,send_lp_ticket,send_mc_ticket,send_mc_ticket_name,
        /// recommend_grade. Missing trailing fields keep their defaults.
        /// </summary>
        public static RechargeItem Parse(string text)
        {
            string[] f = text.Split(',');
            RechargeItem item = new RechargeItem();
            item.cz_type = ToInt(f, 0);
            item.pay_value = ToInt(f, 1);
            item.get_money = ToInt(f, 2);
            item.send_money = ToInt(f, 3);
            item.get_diamond = ToInt(f, 4);
            item.send_diamond = ToInt(f, 5);
            item.send_percent = ToInt(f, 6);
            if (f.Length > 7) item.econ_money = f[7];
            item.send_pxie = ToInt(f, 8);
            item.send_lp_ticket = ToInt(f, 9);
            item.send_mc_ticket = ToInt(f, 10);
            if (f.Length > 11) item.send_mc_ticket_name = f[11];
            item.recommend_grade = f.Length > 12 ? int.Parse(f[12]) : -1;
            return item;
        }

        internal static int ToInt(string[] f, int i)
        {
            return f.Length > i && f[i].Length > 0 ? int.Parse(f[i]) : 0;
        }
    }
}
