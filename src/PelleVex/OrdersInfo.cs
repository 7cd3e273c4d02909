/*
 * A plain string record of one order's id, number, consumed and remaining amounts, and related
 * shop data.
 */
namespace PelleVex
{
    public class OrdersInfo
    {
        public string id;
        public string style;
        public string ordernumber;
        public string consumptionPangXie;
        public string remainingPangXie;
        public string remainingKLDou;
        public string shopdata;
        public string WXHBValue;
    }
}
