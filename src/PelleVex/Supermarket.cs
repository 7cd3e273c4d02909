/*
 * Pairs a supermarket with one prize it offers; value, stock, purchase count and timers are
 * strings, so callers parse them before comparing or counting.
 */
namespace PelleVex
{
    public class Supermarket
    {
        public string SupermarketID;
        public string PrizeID;
        public string SupermarketName;
        public string PrizeName;
        public string PrizeValue;
        public string HaveValue;
        public string PrizeInventory;
        public string PrizeNote;
        public string PrizeIconVer;
        public string BuyPrizeNum;
        public string SalesTimer;
        public string RemainingTimer;
    }
}
