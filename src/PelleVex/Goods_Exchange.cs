/*
 * String fields for an exchange request: item id, value, quantity, freight, recipient name, phone
 * and address, plus supplier and shop ids.
 */
namespace PelleVex
{
    public class Goods_Exchange
    {
        public string id;
        public string style;
        public string prizevalue;//价值
        public string num;
        public string freight;//运费
        public string inputvalues;
        public string name;
        public string phone;
        public string address;
        public string SupplierID;
        public string ShopID;
        public string LandMarks1;
        public string LandMarks2;
    }
}
