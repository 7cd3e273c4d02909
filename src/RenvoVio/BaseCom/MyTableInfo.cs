using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The player's own numbers that the tables and the lobby read: money brought to the table,
    /// tickets, badge counts and the alms (free money) state.
    /// </summary>
    public class MyTableInfo
    {
        /// <summary>The player as a table member (sex, head ...).</summary>
        public static GameMember m_gmember = new GameMember();
        public static int input_money;
        /// <summary>Badge counts: 0 messages, 1 bills, 4 settings.</summary>
        public static int[] pup_msgcount = new int[5];
        public static List<MatchTicket> match_tickets = new List<MatchTicket>();
        private static bool wxShared;
        private static bool almsRequested;

        public static void setAllMoney(int money)
        {
            GameClient.hall_userinfo[3] = money;
            m_gmember.money = money;
        }

        public static void setDiamond(int diamond)
        {
            GameClient.hall_userinfo[4] = diamond;
        }

        /// <summary>Tickets the player holds for room roomid of gameid.</summary>
        public static int GetMatchTicket(string gameid, int roomid)
        {
            lock (match_tickets)
                return match_tickets.FindAll(t => t.gameid == gameid && t.room_id == roomid).Count;
        }

        /// <summary>True until the player has shared once.</summary>
        public static bool IsFirstWxShare()
        {
            return !wxShared;
        }

        public static void SetWxShared()
        {
            wxShared = true;
        }

        /// <summary>
        /// True when the player's money is below the room's entry money and no alms were asked yet,
        /// so alms may be asked for.
        /// </summary>
        public static bool GetAlmsMoneyState(string gameid, int roomid)
        {
            GameRoom room = GameRoomList.GetRoomById(gameid, roomid);
            return room != null && !almsRequested && GameClient.GetMyCurMoney() < room.min_input_value;
        }

        public static void StartGetAlmsMoney(bool start)
        {
            almsRequested = start;
            if (start)
                GameClient.SendHallRequest("ALMS");
        }
    }
}
