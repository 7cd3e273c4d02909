using System;
using System.Collections.Generic;
using System.Text;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Friend tables: a room made by a player with chosen rules (game count, base score, cost way,
    /// play ways), joined by its six-digit number. Making and joining go to the hall ("FCREATE",
    /// "FJOIN"); the hall answers like a room login, then the table server runs the table and
    /// sends the friend state ("FSTATE") and the final account ("FEND") as table messages that
    /// GameClient stores here. Its own table actions start with '@' (@E leave, @K kick, @U use a
    /// prop, @G location), apart from the games' action letters.
    /// </summary>
    public class FriendTable
    {
        private static readonly object sync = new object();
        private static readonly List<FriendTableSvrInfo> gameList = new List<FriendTableSvrInfo>();
        private static readonly Dictionary<string, List<FriendGameReco>> recos = new Dictionary<string, List<FriendGameReco>>();
        private static string curTableId = string.Empty;
        private static string curRoomKeys = string.Empty;
        private static string curGameId = string.Empty;
        private static int ownerSite = -1;
        private static int gameCount;
        private static int maxGameCount;
        private static int gameState;
        private static int difen = 1;
        private static int costWay;
        private static int roomCost;
        private static int clubId;
        private static int partEndWait = -1;
        private static bool daoju = true;
        private static bool reqMobile;
        private static List<int> spePlayWays = new List<int>();
        private static FriendEndScore endScore;
        private static string gpsInfo = string.Empty;
        private static readonly Dictionary<string, string> knownRooms = new Dictionary<string, string>();

        /// <summary>Prices of the table props (index: item).</summary>
        private static readonly int[] daojuPrice = new int[] { 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Reads the FriendRoom config: a game a line,
        /// "server_id,gameid,gamename,counts,diamonds,playways,bases" where counts, playways and bases
        /// are ';'-separated numbers and diamonds is '|'-separated (one group a cost way) of
        /// ';'-separated numbers. Other lines are skipped.
        /// </summary>
        public static void InitFriendRoomSet(string config)
        {
            lock (sync)
            {
                gameList.Clear();
                if (string.IsNullOrEmpty(config))
                    return;
                foreach (string raw in config.Split('\n'))
                {
                    string[] f = raw.Trim().Split(',');
                    int sid;
                    if (f.Length < 6 || !int.TryParse(f[0], out sid))
                        continue;
                    FriendTableSvrInfo info = new FriendTableSvrInfo();
                    info.server_id = sid;
                    info.gameid = f[1];
                    info.gamename = f[2];
                    info.part_num_select = Ints(f[3]);
                    string[] groups = f[4].Split('|');
                    info.part_num_diamond = new int[groups.Length][];
                    for (int i = 0; i < groups.Length; i++)
                        info.part_num_diamond[i] = Ints(groups[i]);
                    info.playways_select = Ints(f[5]);
                    info.di_num_select = f.Length > 6 ? Ints(f[6]) : new int[0];
                    gameList.Add(info);
                }
            }
        }

        private static int[] Ints(string text)
        {
            List<int> r = new List<int>();
            foreach (string s in text.Split(';'))
            {
                int v;
                if (int.TryParse(s, out v))
                    r.Add(v);
            }
            return r.ToArray();
        }

        public static List<FriendTableSvrInfo> GetFriendTalbeGameList()
        {
            lock (sync)
                return new List<FriendTableSvrInfo>(gameList);
        }

        /// <summary>
        /// Asks the hall to make a room. Returns 0 when asked, 1 when not logged in, 2 when the
        /// game is unknown.
        /// </summary>
        public static int CreateFriendRoom(int server_id, int part_select, int di_select, int costway_select, List<int> playway_select, bool disable_daoju, bool isReqMobile, bool isRegGps, int iClubID)
        {
            FriendTableSvrInfo info;
            lock (sync)
                info = gameList.Find(g => g.server_id == server_id);
            if (info == null)
                return 2;
            int parts = part_select >= 0 && part_select < info.part_num_select.Length ? info.part_num_select[part_select] : 8;
            int difen = di_select >= 0 && di_select < info.di_num_select.Length ? info.di_num_select[di_select] : 1;
            if (!GameClient.SendHallRequestOk("FCREATE", info.gameid, parts, difen, costway_select,
                    playway_select != null ? string.Join(";", playway_select.ConvertAll(p => p.ToString()).ToArray()) : string.Empty,
                    disable_daoju ? 1 : 0, isReqMobile ? 1 : 0, isRegGps ? 1 : 0, iClubID))
                return 1;
            return 0;
        }

        /// <summary>Asks the hall to join room room_num. 0 asked, 1 not logged in, 2 bad number (no such room).</summary>
        public static int LoginFriendRoom(string room_num)
        {
            int n;
            if (string.IsNullOrEmpty(room_num) || !int.TryParse(room_num, out n) || GetFriendGameId(room_num).Length == 0)
                return 2;
            return GameClient.SendHallRequestOk("FJOIN", room_num) ? 0 : 1;
        }

        /// <summary>The game of room room_num: known from its state, else asked of the hall ("" when none).</summary>
        public static string GetFriendGameId(string room_num)
        {
            if (string.IsNullOrEmpty(room_num))
                return string.Empty;
            lock (sync)
            {
                string g;
                if (knownRooms.TryGetValue(room_num, out g))
                    return g;
            }
            string game = GameClient.QueryFriendRoomGame(room_num);
            if (game.Length > 0)
                lock (sync)
                    knownRooms[room_num] = game;
            return game;
        }

        /// <summary>
        /// Stores the friend state sent by the table: "roomnum,gameid,owner,count,max,state,difen,
        /// costway,roomcost,club,wait,daoju,mobile,keys,playways(;)".
        /// </summary>
        internal static void SetState(string text)
        {
            string[] f = text.Split(',');
            lock (sync)
            {
                curTableId = f[0];
                curGameId = f[1];
                knownRooms[f[0]] = f[1];
                ownerSite = int.Parse(f[2]);
                gameCount = int.Parse(f[3]);
                maxGameCount = int.Parse(f[4]);
                gameState = int.Parse(f[5]);
                difen = int.Parse(f[6]);
                costWay = int.Parse(f[7]);
                roomCost = int.Parse(f[8]);
                clubId = int.Parse(f[9]);
                partEndWait = int.Parse(f[10]);
                daoju = f[11] == "1";
                reqMobile = f[12] == "1";
                curRoomKeys = f[13];
                spePlayWays = new List<int>(Ints(f[14]));
                if (gameState == 0)
                    endScore = null;
            }
        }

        /// <summary>
        /// Stores the final account: seats separated by ';', each "name,image,score,ranking,
        /// diamond,counts(|)" (the five counts the settlement shows: hands won, lost,
        /// drawn, the best and the worst hand).
        /// </summary>
        internal static void SetEndScore(string text, int costway)
        {
            string[] seats = text.Split(';');
            FriendEndScore e = new FriendEndScore();
            int n = seats.Length;
            e.user_name = new string[n];
            e.user_image = new string[n];
            e.score = new int[n];
            e.last_ranking = new int[n];
            e.cost_diamond = new int[n];
            e.cost_reddiamond = new int[n];
            e.award_value = new int[n];
            e.proxy_code = new string[n];
            e.end_score_count = new int[n][];
            for (int i = 0; i < n; i++)
            {
                string[] f = seats[i].Split(',');
                e.user_name[i] = f[0];
                e.user_image[i] = f[1];
                e.score[i] = int.Parse(f[2]);
                e.last_ranking[i] = int.Parse(f[3]);
                e.cost_diamond[i] = int.Parse(f[4]);
                string[] parts = f[5].Split('|');
                e.end_score_count[i] = new int[parts.Length];
                for (int j = 0; j < parts.Length; j++)
                    int.TryParse(parts[j], out e.end_score_count[i][j]);
                e.proxy_code[i] = string.Empty;
            }
            e.cost_way = costway;
            e.room_ex_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            lock (sync)
            {
                endScore = e;
                gameState = 2;
            }
        }

        internal static void Clear()
        {
            lock (sync)
            {
                curRoomKeys = string.Empty;
                gameCount = 0;
                maxGameCount = 0;
                gameState = 0;
                ownerSite = -1;
                partEndWait = -1;
            }
        }

        public static string GetCurFriendTableId() { return curTableId; }
        public static string GetCurFriendRoomKeys() { return curRoomKeys; }
        public static int GetGameCount() { return gameCount; }
        public static int GetMaxGameCount() { return maxGameCount; }
        /// <summary>0 not started, 1 under way, 2 over.</summary>
        public static int GetFriendGameState() { return gameState; }
        public static int GetCurDifen() { return difen; }
        public static int GetCurCostWay() { return costWay; }
        public static int GetCurRoomCost() { return roomCost; }
        public static int GetJoinRoomCost() { return costWay == 1 ? roomCost : 0; }
        public static int GetClubId() { return clubId; }
        public static int GetPartEndWaitTime() { return partEndWait; }
        public static int GetRoomOwnerSite()
        {
            GameTable t = GameClient.GetCurGameTable();
            return t != null && ownerSite >= 0 ? t.GetDSite(ownerSite) : ownerSite;
        }
        public static bool CanUseDaoJu() { return daoju; }
        public static bool ReqRegMobile() { return reqMobile; }
        public static List<int> GetSpePlayWays() { return new List<int>(spePlayWays); }
        public static FriendEndScore GetFriendEndScore() { return endScore; }
        public static int[] GetDaojuPrice() { return daojuPrice; }

        public static bool MyIsRoomOwner()
        {
            GameTable t = GameClient.GetCurGameTable();
            return t != null && ownerSite >= 0 && t.my_site == ownerSite;
        }

        public static TableSite GetTableSiteByDSite(int dsite)
        {
            GameTable t = GameClient.GetCurGameTable();
            return t != null ? t.GetTableSiteByDSite(dsite) : null;
        }

        /// <summary>
        /// The name the player shows to friends (its WeChat nickname: a WeChat account's hall
        /// name is its nickname); empty while not logged in, which asks for WeChat authorisation.
        /// </summary>
        public static string GetWxUserName()
        {
            GameClient c = RenvoVio.GameHall.XDataMessage.m_GameClient;
            return c != null && GameClient.IsConnectionOk() ? c.GetMyUserName() : string.Empty;
        }

        public static string GetWxUserImage()
        {
            TableSite s = GetTableSiteByDSite(0);
            return s != null && s.m_player != null ? s.m_player.wx_userimg : string.Empty;
        }

        /// <summary>True when the friend table of gameid is over (all its games played).</summary>
        public static bool CheckIsGameEnd(string gameid)
        {
            return gameState == 2;
        }

        /// <summary>
        /// 0 the player may leave at once (no game played yet); 1 games were played, so leaving
        /// goes through the table (ClickExitFriendRoom).
        /// </summary>
        public static int CanExitFriendRoom()
        {
            return gameCount == 0 && !GameClient.IsOnPlaying() ? 0 : 1;
        }

        /// <summary>
        /// Asks the table to let the player leave (closeroom: the owner closes the room for all).
        /// 0 asked, 1 not at a table.
        /// </summary>
        public static int ClickExitFriendRoom(bool closeroom)
        {
            if (GameClient.GetCurGameTable() == null)
                return 1;
            GameClient.SendTableAction("@E" + (closeroom ? 1 : 0));
            return 0;
        }

        public static void ClickReadyOk(bool isup)
        {
            GameClient.SendTableAction(isup ? "B01" : "B00");
        }

        public static void click_kick_user(int dsite)
        {
            GameClient.SendTableAction("@K" + dsite);
        }

        /// <summary>Uses count of prop item on display seat dsite: 0 sent, 1 not allowed, 2 not seated.</summary>
        public static int use_daoju_for_site(int dsite, int item, int count)
        {
            if (!daoju)
                return 1;
            if (GameClient.GetCurGameTable() == null)
                return 2;
            GameClient.SendTableAction("@U" + dsite + "," + item + "," + count);
            return 0;
        }

        public static void SetGpsInfo(string info)
        {
            gpsInfo = info ?? string.Empty;
            GameClient.SendTableAction("@G" + gpsInfo);
        }

        /// <summary>
        /// Leaves the room after the final account: the table link is closed, as a socket closes,
        /// after the calls of this frame (which still see the room, e.g. the luck box's callback).
        /// </summary>
        public static void GameOverToCloseConnect()
        {
            Clear();
            Action leave = null;
            leave = () =>
            {
                PelleVex.Main.updateEvent -= leave;
                GameClient.LeaveRoom();
            };
            PelleVex.Main.updateEvent += leave;
        }

        public static List<FriendGameReco> GetFriendGameReco(string gameid)
        {
            lock (sync)
            {
                List<FriendGameReco> l;
                return gameid != null && recos.TryGetValue(gameid, out l) ? new List<FriendGameReco>(l) : new List<FriendGameReco>();
            }
        }

        /// <summary>Adds a finished friend game to the records of its game.</summary>
        internal static void AddGameReco(FriendGameReco reco)
        {
            lock (sync)
            {
                List<FriendGameReco> l;
                if (!recos.TryGetValue(reco.gameid, out l))
                    recos[reco.gameid] = l = new List<FriendGameReco>();
                l.Add(reco);
            }
        }
    }
}
