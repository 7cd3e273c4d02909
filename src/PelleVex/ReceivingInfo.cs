/*
 * A delivery address split into province, city and area, with contact name and phone.
 */
namespace PelleVex
{
    public class ReceivingInfo
    {
        public string id;
        public string provinces;
        public string city;
        public string area;
        public string address;
        public string name;
        public string phone;
    }
}
