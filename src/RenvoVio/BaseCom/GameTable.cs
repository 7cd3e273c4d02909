using System;
using System.Text;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// A table the player sits at. Seats are numbered by the server; the game sees them by display
    /// seat (DSite), counted from the player's own seat: DSite 0 is the player, 1 the next seat.
    /// </summary>
    public class GameTable
    {
        public int tableId;
        public int site_count;
        /// <summary>The player's own seat number, -1 while not seated.</summary>
        public int my_site = -1;
        public TableSite[] sites;
        public TableWin table_win;

        public GameTable(int tableId, int siteCount)
        {
            this.tableId = tableId;
            site_count = siteCount;
            sites = new TableSite[siteCount];
            for (int i = 0; i < siteCount; i++)
                sites[i] = new TableSite(i);
        }

        public int GetDSite(int site)
        {
            if (my_site < 0 || site < 0)
                return site;
            return (site - my_site + site_count) % site_count;
        }

        public int GetSiteByDSite(int dsite)
        {
            if (my_site < 0)
                return dsite;
            return (dsite + my_site) % site_count;
        }

        /// <summary>The seat at display seat dsite, or null when dsite is out of range or nobody sits there
        /// (the games skip empty seats by a null check and read m_player of the others).</summary>
        public TableSite GetTableSiteByDSite(int dsite)
        {
            if (dsite < 0 || dsite >= site_count)
                return null;
            TableSite site = sites[GetSiteByDSite(dsite)];
            return site.m_player != null ? site : null;
        }

        /// <summary>The display seat of the user with id uid, or -1 when nobody there has it.</summary>
        public int getUserDSiteByUID(int uid)
        {
            for (int i = 0; i < site_count; i++)
            {
                if (sites[i].m_player != null && sites[i].m_player.iUserID == uid)
                    return GetDSite(i);
            }
            return -1;
        }

        public int getPlayerNum()
        {
            int n = 0;
            for (int i = 0; i < site_count; i++)
            {
                if (sites[i].m_player != null)
                    n++;
            }
            return n;
        }

        /// <summary>Who sits where, as text; it changes whenever a seat changes hands.</summary>
        public string GetTableInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(tableId).Append(':').Append(my_site);
            for (int i = 0; i < site_count; i++)
            {
                GameMember m = sites[i].m_player;
                sb.Append('|').Append(m == null ? "-" : m.iUserID + "," + m.username);
            }
            return sb.ToString();
        }
    }
}
