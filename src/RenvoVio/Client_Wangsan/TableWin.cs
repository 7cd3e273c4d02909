namespace RenvoVio.Client_Wangsan
{
    using RenvoVio.Client_Ddz;
    using VelneRel;

    /// <summary>The table rules the Client_Wangsan views ask for a hint.</summary>
    public static class TableWin
    {
        /// <summary>
        /// The smallest play out of the hand (comma-separated ids) that holds the card cardId and
        /// beats the play on the table (or leads), as comma-separated ids; empty when none does.
        /// </summary>
        public static string GetNotifyCards(int cardId, string handPokers)
        {
            int[] play = PokerRules.Jzd.FindPlay(PokerRules.ToIds(handPokers), cardId, GAPokerManager.instance.Func_GetCardsToBeat());
            return play == null ? string.Empty : string.Join(",", System.Array.ConvertAll(play, c => c.ToString()));
        }
    }
}
