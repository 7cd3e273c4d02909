using System;
using System.Collections.Generic;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The rooms of every game. The hall sends its room table after login (GameClient, "ROOMS");
    /// InitRoomList picks the game the lobby shows and adds the rows of that game's room config
    /// that the hall did not list.
    /// </summary>
    public class GameRoomList
    {
        /// <summary>Whether the room screens show the number of players online.</summary>
        public static bool show_online_count = true;

        private static readonly Dictionary<string, List<GameRoom>> rooms = new Dictionary<string, List<GameRoom>>();
        private static readonly Dictionary<string, string> gameNames = new Dictionary<string, string>();
        private static readonly object sync = new object();
        private static string curGameId = string.Empty;
        private static string gameServerHost;

        /// <summary>Stores the rooms the hall listed for gameid (replacing the earlier list).</summary>
        internal static void SetHallRooms(string gameid, string gamename, List<GameRoom> list)
        {
            lock (sync)
            {
                rooms[gameid] = list;
                gameNames[gameid] = gamename;
            }
        }

        /// <summary>The ids of the games the hall listed.</summary>
        internal static List<string> GetGameIds()
        {
            lock (sync)
            {
                return new List<string>(gameNames.Keys);
            }
        }

        internal static string GetGameName(string gameid)
        {
            lock (sync)
            {
                string name;
                return gameid != null && gameNames.TryGetValue(gameid, out name) ? name : null;
            }
        }

        /// <summary>
        /// The host of the table servers when the hall names none: the host part of url
        /// ("http://host:port/..." or "host:port").
        /// </summary>
        public static void InitGameServerIp(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;
            try
            {
                gameServerHost = url.Contains("://") ? new Uri(url).Host : url.Split(':')[0];
            }
            catch (UriFormatException)
            {
            }
        }

        internal static string GetGameServerHost()
        {
            return gameServerHost;
        }

        /// <summary>
        /// Makes gameid the current game. configText, the game's room config, holds a room a line
        /// (room_id,room_name,room_Type,room_grade,site_count,base_score,min_input_value,
        /// max_lose_win); lines not starting with a digit are skipped, and rooms the hall listed
        /// keep the hall's values.
        /// </summary>
        public static void InitRoomList(string configText, string gameid)
        {
            lock (sync)
            {
                curGameId = gameid ?? string.Empty;
                List<GameRoom> list;
                if (!rooms.TryGetValue(curGameId, out list))
                {
                    list = new List<GameRoom>();
                    rooms[curGameId] = list;
                }
                if (string.IsNullOrEmpty(configText))
                    return;
                foreach (string raw in configText.Split('\n'))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || !char.IsDigit(line[0]))
                        continue;
                    string[] f = line.Split(',');
                    if (f.Length < 8)
                        continue;
                    int id;
                    if (!int.TryParse(f[0], out id) || list.Exists(r => r.room_id == id))
                        continue;
                    GameRoom room = GameRoom.Parse(curGameId, string.Join(",", f, 0, 8) + ",0,,0");
                    list.Add(room);
                }
            }
        }

        /// <summary>Kinds of rooms (type and seat count) of the current game, each once.</summary>
        public static List<GameRoomType> GetRoomTypeList()
        {
            List<GameRoomType> result = new List<GameRoomType>();
            foreach (GameRoom r in CurRooms())
            {
                if (!result.Exists(t => t.room_type == r.room_Type && t.site_count == r.site_count))
                    result.Add(new GameRoomType(r.room_Type, r.site_count));
            }
            return result;
        }

        /// <summary>Rooms of the current game of one type and seat count.</summary>
        public static List<GameRoom> GetGameRoomList(int room_type, int site_count)
        {
            return CurRooms().FindAll(r => r.room_Type == room_type && r.site_count == site_count);
        }

        /// <summary>Rooms of game gameid of one type.</summary>
        public static List<GameRoom> GetGameRoomList(string gameid, int room_type)
        {
            lock (sync)
            {
                List<GameRoom> list;
                if (gameid == null || !rooms.TryGetValue(gameid, out list))
                    return new List<GameRoom>();
                return list.FindAll(r => r.room_Type == room_type);
            }
        }

        public static GameRoom GetRoomById(string gameid, int roomid)
        {
            lock (sync)
            {
                List<GameRoom> list;
                if (gameid == null || !rooms.TryGetValue(gameid, out list))
                    return null;
                return list.Find(r => r.room_id == roomid);
            }
        }

        /// <summary>The index-th room of the current game, or null.</summary>
        public static GameRoom GetRoomByIndex(int index)
        {
            List<GameRoom> list = CurRooms();
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        /// <summary>
        /// The room of gameid and room_type for the player's money: the one with the highest entry
        /// money the player has; the cheapest when none fits; -1 when the game has no such room.
        /// </summary>
        public static int GetRecommendRoomId(string gameid, int room_type)
        {
            List<GameRoom> list = GetGameRoomList(gameid, room_type);
            if (list.Count == 0)
                return -1;
            int money = GameClient.GetMyCurMoney();
            GameRoom best = null;
            GameRoom cheapest = null;
            foreach (GameRoom r in list)
            {
                if (cheapest == null || r.min_input_value < cheapest.min_input_value)
                    cheapest = r;
                if (r.min_input_value <= money && (best == null || r.min_input_value > best.min_input_value))
                    best = r;
            }
            return (best ?? cheapest).room_id;
        }

        private static List<GameRoom> CurRooms()
        {
            lock (sync)
            {
                List<GameRoom> list;
                return rooms.TryGetValue(curGameId, out list) ? new List<GameRoom>(list) : new List<GameRoom>();
            }
        }
    }
}
