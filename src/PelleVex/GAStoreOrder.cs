namespace PelleVex
{
    /// <summary>
    /// One pending recharge order of the store (GAStoreProxy.dPayOrderVar), kept until the pay
    /// channel reports back. PriceOrderVar is the order id sent to the server.
    /// </summary>
    public class GAStoreOrder
    {
        public int IdVar;

        public int CzTypeVar;

        public string GameIdVar = string.Empty;

        public string PriceOrderVar = string.Empty;

        /// <summary>
        /// Upmp trade number that the Upmp pay page needs; "-" or empty when there is none.
        /// </summary>
        public string UpmptnVar = string.Empty;

        public string ItemCountVar = string.Empty;

        public string PrimkeyVar = string.Empty;

        public string StateVar = string.Empty;

        public GAStoreOrder()
        {
        }

        public GAStoreOrder(int id, int czType, string gameId, string priceOrder, string upmptn, string itemCount, string primkey, string state)
        {
            IdVar = id;
            CzTypeVar = czType;
            GameIdVar = gameId;
            PriceOrderVar = priceOrder;
            UpmptnVar = upmptn;
            ItemCountVar = itemCount;
            PrimkeyVar = primkey;
            StateVar = state;
        }
    }
}
