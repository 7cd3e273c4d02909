namespace RenvoVio.Client_Wangsan
{
    /// <summary>The table rules the Client_Wangsan views ask for a hint: the same as Jzd's.</summary>
    public static class TableWin
    {
        /// <summary>See <see cref="Client_Jzd.TableWin.GetNotifyCards"/>.</summary>
        public static string GetNotifyCards(int cardId, string handPokers)
        {
            return Client_Jzd.TableWin.GetNotifyCards(cardId, handPokers);
        }
    }
}
