namespace PelleVex
{
    /// <summary>
    /// One recharge item shown in the store: its key (IdVar, NetczIdVar), the recommend index
    /// (-1 when not recommended), the price, the amount bought and the bonus given.
    /// </summary>
    public class GAItem
    {
        public int IdVar;

        public int NetczIdVar;

        public int NetczRecommend_indexVar;

        public int NetPriceVar;

        public int NetCountVar;

        public int NetGiveVar;

        public int send_precentVar;

        /// <summary>
        /// Favourable info shown on the item's fire mark; "0" hides it.
        /// </summary>
        public string NetPreferential_infoVar;

        public int NetCzTypeVar;

        public int NetSendPxieVar;

        public int NetSendLpTicketVar;

        public int NetSendMcTicketVar;

        public string NetSendMcTicketNameVar;

        public string AwardTypeVar;

        public GAItem(int id, int recommendIndex, int price, int count, int give, string preferentialInfo, int czType, int sendPxie, int sendLpTicket, int sendMcTicket, string sendMcTicketName)
            : this(id, recommendIndex, price, count, give, 0, preferentialInfo, czType, sendPxie, sendLpTicket, sendMcTicket, sendMcTicketName, string.Empty)
        {
        }

        public GAItem(int id, int recommendIndex, int price, int count, int give, int sendPercent, string preferentialInfo, int czType, int sendPxie, int sendLpTicket, int sendMcTicket, string sendMcTicketName, string awardType)
        {
            IdVar = id;
            NetczIdVar = id;
            NetczRecommend_indexVar = recommendIndex;
            NetPriceVar = price;
            NetCountVar = count;
            NetGiveVar = give;
            send_precentVar = sendPercent;
            NetPreferential_infoVar = preferentialInfo;
            NetCzTypeVar = czType;
            NetSendPxieVar = sendPxie;
            NetSendLpTicketVar = sendLpTicket;
            NetSendMcTicketVar = sendMcTicket;
            NetSendMcTicketNameVar = sendMcTicketName;
            AwardTypeVar = awardType;
        }
    }
}
