using System;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One seat of a table: who sits there (m_player, null when empty), its GameState and the
    /// player's chosen start/next/end actions of the hand.
    /// </summary>
    public class TableSite
    {
        public int site;
        public GameMember m_player;
        public int g_site_state;
        public int g_start_part;
        public int g_next_action;
        public int g_end_action;
        /// <summary>The last option text the table server sent for this seat (On_MyPlay_Option).</summary>
        public string action_value = string.Empty;
        /// <summary>The agent code of the player in this seat ("" when none).</summary>
        public string yh_code = string.Empty;

        public TableSite(int site)
        {
            this.site = site;
        }

        public int getCurMoney()
        {
            return m_player != null ? m_player.getCurMoney() : 0;
        }

        public void setActionValue(string msg)
        {
            action_value = msg ?? string.Empty;
        }
    }
}
