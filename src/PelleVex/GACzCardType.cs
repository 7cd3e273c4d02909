namespace PelleVex
{
    /// <summary>
    /// One row of the cz_card config (id, name, price, cptype, redirect url, arrange index): a
    /// recharge card kind. Cards with a negative arrange index are listed but closed.
    /// </summary>
    public class GACzCardType
    {
        public int IdVar;

        public string ChanelnameVar;

        public int PriceVar;

        public string Cz_type_idVar;

        public string RedirectUrlVar;

        public int ArrangeIndexVar;

        public int IopenVar;

        public string SpNameVar;

        public string DisnameVar;

        public GACzCardType(int id, string name, int price, string cptype, string redirecturl, int arrangeindex)
        {
            IdVar = id;
            ChanelnameVar = name;
            PriceVar = price;
            Cz_type_idVar = cptype;
            RedirectUrlVar = redirecturl;
            ArrangeIndexVar = arrangeindex;
            IopenVar = arrangeindex >= 0 ? 1 : 0;
            SpNameVar = "card_" + cptype;
            DisnameVar = "card_" + cptype + "_dis";
        }
    }
}
