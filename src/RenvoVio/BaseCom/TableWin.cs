using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The table's window: one for each table the player sits at (GameClient.getNewTableWin).
    /// Games with their own table rules (Client_Ddz, Client_Jzd, ...) add theirs beside it.
    /// </summary>
    public class TableWin
    {
        public GameTable m_gameTable;

        public TableWin(GameTable gtable)
        {
            m_gameTable = gtable;
        }

        /// <summary>Asks the table to play for the player (T1) or stop (T0).</summary>
        public static void SetUiAutoPlay(bool auto)
        {
            GameClient.SendTableAction(auto ? "T1" : "T0");
        }
    }
}
