using System;
using System.Collections.Generic;
using System.Text;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The client of the game's servers. It keeps one link to the login/hall server and, while the
    /// player is in a room, one to that room's table server (NetLink: TCP, length-prefixed UTF-8
    /// frames). Every frame is one message whose fields are separated by SEPARAT_CHAR (char 2),
    /// the first field naming it. What the servers say updates the state kept here (user, rooms,
    /// tables, seats) on the network thread, then goes to m_clientMessage as a hall or table event
    /// ("Method^count^types^args...") that the game handles on its main thread.
    ///
    /// Client to hall: LOGIN type,name,psw,machine,os,device,openid,wxnick,wxunion,wximg,sex,
    /// friendroom | ROOMLOGIN gameid,roomid,entertype,code | GETMONEY | FCREATE gameid,parts,difen,
    /// costway,playways,nodaoju,mobile,gps,club | FJOIN number | FQUERY number | ALMS | MATCH... |
    /// LOGOUT.
    /// Hall to client: LOGIN_RE err,msg,userid,name,md5psw,sex,head,money,diamond,reddiamond,vip,
    /// lpticket | ROOMS gameid,gamename,rooms (';' between rooms, GameRoom.Parse fields) |
    /// USERMONEY money,diamond,reddiamond | MSGBOX type (MessageBoxType),grade,title,text,icon,param |
    /// ROOMLOGIN_RE err,msg,gameid,roomid,host,port,ticket,room (a room the list lacks: a friend
    /// room) | LUCKCARD lucky card draw (LuckCard.OnLuckCard, before its MSGBOX) |
    /// RECHARGEYH the favourable recharge on offer (RechargeItem_Yh.OnRechargeYh) | FQUERY_RE number,gameid ("" unknown) | MATCHES championships (';' between them, ChampMatchObj.Parse) | EVENT hall event
    /// text.
    /// Client to table: TLOGIN userid,ticket,gameid,roomid,entertype,code | SITDOWN site,code |
    /// ACT text | INPUT input,start | LEAVE.
    /// Table to client: TLOGIN_RE err,msg | TABLE tableid,sitecount,mysite,basescore,seat... |
    /// SITE tableid,site,seat | PART paidui,playing,partend,scorepara |
    /// TMSG tableid,table event text | FSTATE friend state (FriendTable.SetState) |
    /// WHEEL the table's lucky wheel (LuckWheel.Parse; empty: none) | RENWU act,err,challenge task
    /// (LpRenWu.Parse; empty: none): act 0 offered, 1 the answer to a start, 4 a hand counted | MATCHINFO a wheel match's
    /// state: games,base score,ended(0/1),rank,last win,award |
    /// FEND final account,costway | TCLOSE reason.
    /// A seat is "state,userid,name,sex,head,money,ip,gps,vip" (userid 0: empty; gps with '|' for ',').
    /// </summary>
    public class GameClient
    {
        public const char SEP = (char)2;

        /// <summary>The client made last; the static accessors read it.</summary>
        protected static GameClient s_client;

        /// <summary>User numbers from the hall: 0 id, 1 sex, 2 head, 3 money, 4 diamond, 5 red
        /// diamond, 6 VIP grade, 7 lottery tickets, 9 1 when share rewards are off.</summary>
        public static int[] hall_userinfo = new int[16];
        public static bool has_exchange_reco;
        /// <summary>Score parameters of the last settlement (index 12: the cap).</summary>
        public static int[] score_para;

        public ClientMessage m_clientMessage;
        public int autoexit_timer;
        /// <summary>1 while the client is coming back into a game after a lost link.</summary>
        public int isreconn_game;
        public int onebase_score;
        public MatchRoom curMatchRoom;

        protected readonly object sync = new object();
        private NetLink hallLink;
        private NetLink tableLink;
        private string myUserId = string.Empty;
        private string myUserName = string.Empty;
        private string myMd5Psw = string.Empty;
        private GameRoom curRoom;
        private string tableTicket;
        private readonly Dictionary<int, GameTable> tables = new Dictionary<int, GameTable>();
        private int curTableId = -1;
        private int paiduiState;
        private bool onPlaying;
        private bool partEnd;
        private bool exitAfterPart;
        private static int netWorkState;
        private static int hallToPlatform;
        private static DateTime playStart = DateTime.Now;

        public GameClient(string startinfo)
        {
            s_client = this;
        }

        // ---------------------------------------------------------------- what the game overrides

        public virtual void showConfirmDlg(int dlg_id, string paramVal, string msg)
        {
        }

        public virtual void closeConfirmDlg()
        {
        }

        public virtual void printDebugMsg(string msg)
        {
        }

        public virtual TableWin getNewTableWin(GameTable gtable)
        {
            return new TableWin(gtable);
        }

        public virtual string GetNotifyText(string keyid)
        {
            return keyid;
        }

        public virtual void SavePlayerPrefs(string skey, string svalue)
        {
        }

        public virtual string GetPlayerPrefs(string skey)
        {
            return null;
        }

        /// <summary>The answer to a confirm prompt: choice 1 confirms leaving the table (dlg 1).</summary>
        public void clickConfirmDlg(int dlg_id, string paramVal, int choice)
        {
            if (dlg_id == 1 && choice == 1)
                LogoutGameRoom();
        }

        // ---------------------------------------------------------------- hall

        /// <summary>
        /// Connects to the hall at data.server_ip:server_port and sends the login. A server that
        /// does not answer gives the hall event On_ConnectFail.
        /// </summary>
        public void StartLoginHall(LoginData data)
        {
            CloseHall();
            NetLink link = null;
            link = new NetLink(OnHallData, () => OnHallClosed(link));
            if (!link.Connect(data.server_ip, data.server_port, 5000))
            {
                PostClient("On_ConnectFail", 0);
                return;
            }
            hallLink = link;
            SendHall("LOGIN", data.login_type, data.username, data.userpsw, data.machinecode, data.os_type,
                data.device_type, data.openid, data.wx_nickname, data.wx_unionid, data.wx_userimg,
                data.usersex, data.login_friend_roomnum);
        }

        public void LogoutHall()
        {
            LogoutGameRoom();
            NetLink link = hallLink;
            hallLink = null;
            if (link != null)
            {
                link.Send("LOGOUT");
                link.Close();
            }
        }

        private void CloseHall()
        {
            NetLink link = hallLink;
            hallLink = null;
            if (link != null)
                link.Close();
        }

        internal static string GetMyUserIdStatic()
        {
            return s_client != null ? s_client.myUserId : string.Empty;
        }

        internal static string GetMyMd5PswStatic()
        {
            return s_client != null ? s_client.myMd5Psw : string.Empty;
        }

        internal static string NotifyText(string keyid)
        {
            return s_client != null ? s_client.GetNotifyText(keyid) : keyid;
        }

        /// <summary>Hands a hall event to the game (from any thread).</summary>
        internal static void PostClientEvent(string method, params object[] args)
        {
            if (s_client != null)
                s_client.PostClient(method, args);
        }

        /// <summary>Asks the hall to send the player's money again (USERMONEY).</summary>
        public static void RequestUserMoney()
        {
            if (s_client != null)
                s_client.SendHall("GETMONEY");
        }

        /// <summary>Sends a request to the hall (from the static helpers: matches, alms ...).</summary>
        internal static void SendHallRequest(string head, params object[] fields)
        {
            if (s_client != null)
                s_client.SendHall(head, fields);
        }

        private readonly Dictionary<string, string> friendRoomGames = new Dictionary<string, string>();

        /// <summary>
        /// Asks the hall which game friend room number plays and waits for the answer (at most 3
        /// s); "" when the room does not exist or the hall does not answer.
        /// </summary>
        internal static string QueryFriendRoomGame(string number)
        {
            GameClient c = s_client;
            if (c == null)
                return string.Empty;
            lock (c.friendRoomGames)
                c.friendRoomGames.Remove(number);
            if (!c.SendHall("FQUERY", number))
                return string.Empty;
            DateTime end = DateTime.Now.AddSeconds(3);
            lock (c.friendRoomGames)
            {
                string g;
                while (!c.friendRoomGames.TryGetValue(number, out g))
                {
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (left <= 0 || !System.Threading.Monitor.Wait(c.friendRoomGames, left))
                        return string.Empty;
                }
                return g;
            }
        }

        internal static bool SendHallRequestOk(string head, params object[] fields)
        {
            return s_client != null && s_client.SendHall(head, fields);
        }

        /// <summary>Leaves the current room (the table link closes).</summary>
        internal static void LeaveRoom()
        {
            if (s_client != null)
                s_client.LogoutGameRoom();
        }

        internal static void SendTableAction(string msg)
        {
            if (s_client != null)
                s_client.SendPlayAction(msg);
        }

        public static bool IsConnectionOk()
        {
            return s_client != null && s_client.hallLink != null && s_client.hallLink.IsOpen;
        }

        public string GetMyUserId()
        {
            return myUserId;
        }

        public string GetMyUserName()
        {
            return myUserName;
        }

        public string GetMyMd5UserPsw()
        {
            return myMd5Psw;
        }

        /// <summary>True for a 32-digit hex text, which is how a stored MD5 password looks.</summary>
        public static bool CheckUserPswIsMd5(string psw)
        {
            if (psw == null || psw.Length != 32)
                return false;
            foreach (char c in psw)
            {
                if (!Uri.IsHexDigit(c))
                    return false;
            }
            return true;
        }

        /// <summary>The hall's confirm of a changed name (the change name answer): the name from now on.</summary>
        public static void OnNameChanged(string name)
        {
            if (s_client != null)
                s_client.myUserName = name;
        }

        /// <summary>The hall's confirm of a changed head portrait (its id, "0" and 8 digits).</summary>
        public static void OnHeadChanged(string headid)
        {
            int.TryParse(headid, out hall_userinfo[2]);
        }

        public static int GetMyCurMoney() { return hall_userinfo[3]; }
        public static int GetMyDiamond() { return hall_userinfo[4]; }
        public static int GetMyRedDiamond() { return hall_userinfo[5]; }
        public static int GetMyVipGrade() { return hall_userinfo[6]; }
        public static int GetMyLpTicketA() { return hall_userinfo[7]; }

        public static void SetNetWorkState(int state)
        {
            netWorkState = state;
        }

        public static void SetLoginHallToPlatform(int value)
        {
            hallToPlatform = value;
        }

        public static void ChangeHallToPlatform(int value)
        {
            hallToPlatform = value;
        }

        public static int GetCurHallToPlatform()
        {
            return hallToPlatform;
        }

        // ---------------------------------------------------------------- rooms and tables

        /// <summary>
        /// Asks the hall for room roomid of gameid. entertype: 0 plain, a match sign-up value, or 5
        /// with the invitation code of a friend table.
        /// </summary>
        public void startLoginGameRoom(string gameid, int roomid)
        {
            startLoginGameRoom(gameid, roomid, 0, string.Empty);
        }

        public void startLoginGameRoom(string gameid, int roomid, int entertype)
        {
            startLoginGameRoom(gameid, roomid, entertype, string.Empty);
        }

        public void startLoginGameRoom(string gameid, int roomid, int entertype, string code)
        {
            if (!SendHall("ROOMLOGIN", gameid, roomid, entertype, code))
                PostClient("On_LoginGameRoom_Re", 1, GetNotifyText("130007"));
        }

        /// <summary>Leaves the room: the table server is told and the link closed.</summary>
        public void LogoutGameRoom()
        {
            NetLink link = tableLink;
            tableLink = null;
            if (link != null)
            {
                link.Send("LEAVE");
                link.Close();
            }
            lock (sync)
            {
                if (curTableId >= 0 && m_clientMessage != null)
                    m_clientMessage.Init_TableMsgEvent(curTableId);
                tables.Clear();
                curTableId = -1;
                curRoom = null;
                luckWheel = null;
                onPlaying = false;
                partEnd = false;
                paiduiState = 0;
            }
        }

        public static GameRoom GetCurGameRoom()
        {
            return s_client != null ? s_client.curRoom : null;
        }

        public GameTable getGameTable(int tableid)
        {
            lock (sync)
            {
                GameTable t;
                return tables.TryGetValue(tableid, out t) ? t : null;
            }
        }

        public static GameTable GetCurGameTable()
        {
            return s_client != null ? s_client.getGameTable(s_client.curTableId) : null;
        }

        /// <summary>0 while not queued at a table, 1 while waiting for a table, 2 seated.</summary>
        public int GetCurPaiduiState()
        {
            return paiduiState;
        }

        /// <summary>Sits down at any free seat (site -1) or at site, with a friend table's code.</summary>
        public void SiteDown(int site, string invite_code)
        {
            paiduiState = 1;
            SendTable("SITDOWN", site, invite_code ?? string.Empty);
        }

        public void SetTableInput(int input, int g_start)
        {
            SendTable("INPUT", input, g_start);
        }

        /// <summary>Sends one play action (the game's own text) to the table.</summary>
        public void SendPlayAction(string msg)
        {
            SendTable("ACT", msg);
        }

        /// <summary>True when a hand was under way when the link came back (nothing to recover here).</summary>
        public bool CanRecoveryGame()
        {
            return onPlaying && isreconn_game == 1;
        }

        public static bool IsOnPlaying()
        {
            return s_client != null && s_client.onPlaying;
        }

        public static bool IsPartEnd()
        {
            return s_client != null && s_client.partEnd;
        }

        public static void SetExitPartState(bool exit)
        {
            if (s_client != null)
                s_client.exitAfterPart = exit;
        }

        /// <summary>The seconds of the current hand so far.</summary>
        public static float GetCurrentPlayTime()
        {
            return (float)(DateTime.Now - playStart).TotalSeconds;
        }

        /// <summary>True when seated at a table whose hand is not under way.</summary>
        public static bool CanInitToBankTable()
        {
            return GetCurGameTable() != null && !IsOnPlaying();
        }

        public static bool IsOnLiangfenStep()
        {
            return false;
        }

        /// <summary>Asks the table to start a fresh hand (same as the continue action).</summary>
        public static void ReturnToGameStart()
        {
            if (s_client != null)
                s_client.SendPlayAction("D0");
        }

        /// <summary>The room's fee a hand: a tenth of the base score, at least 1.</summary>
        public static int GetGameTaiFei()
        {
            GameRoom r = GetCurGameRoom();
            return r == null ? 0 : Math.Max(1, r.base_score / 10);
        }

        public static int GetRoomMinInput()
        {
            GameRoom r = GetCurGameRoom();
            return r == null ? 0 : r.min_input_value;
        }

        // ---------------------------------------------------------------- matches and tasks

        public static MatchInfo GetCurMatchInfo()
        {
            return s_client != null && s_client.curMatchRoom != null ? s_client.curMatchRoom.cur_match_info : null;
        }

        public void StartMatchPaidui()
        {
            SiteDown(-1, string.Empty);
        }

        /// <summary>
        /// Signs up again: in a wheel room (the player is already at its table) a new match starts
        /// at the table ("@M"); otherwise the hall is asked.
        /// </summary>
        public void ClickMatchSignUp(int sign)
        {
            GameRoom room = curRoom;
            if (room != null && room.room_Type == (int)RoomType.RT_TuoGuan)
            {
                if (curMatchRoom == null)
                    curMatchRoom = new MatchRoom();
                curMatchRoom.cur_match_info = new MatchInfo { cur_game_room = room };
                SendTable("ACT", "@M" + sign);
                return;
            }
            SendHall("MATCHSIGNUP", room != null ? room.gameid : GlobalVar.GAME_ID, room != null ? room.room_id : 0, sign);
        }

        public void CloseChampMatchRoom()
        {
            curMatchRoom = null;
        }

        public static void ClickQuitMatch()
        {
            if (s_client != null)
                s_client.SendHall("MATCHQUIT");
        }

        public static void ClickGiveUpMatch()
        {
            if (s_client != null)
                s_client.SendHall("MATCHGIVEUP");
        }

        private static LuckWheel luckWheel;

        /// <summary>The lucky wheel of the table (table message WHEEL), null while none is on.</summary>
        public static LuckWheel GetLuckWheel()
        {
            return luckWheel;
        }

        public static VipMonthCard GetVipMonthCard()
        {
            return VipMonthCard.my_card;
        }

        private static LpRenWu lpRenWu;

        public static LpRenWu GetLpRenWu()
        {
            return lpRenWu;
        }

        public static void ReSetLpRenWu()
        {
            lpRenWu = null;
        }

        public static bool IsLpRenWuShowing()
        {
            return lpRenWu != null && lpRenWu.rw_state > 0;
        }

        /// <summary>Asks the table for the challenge task: act 1 starts task select_item, 2 and 3 ask for another.</summary>
        public static void ClickLpRenWu(int act, int select_item)
        {
            if (s_client != null)
                s_client.SendTable("ACT", "@R" + act + "," + select_item);
        }

        // ---------------------------------------------------------------- wire

        private static string Join(string head, object[] fields)
        {
            StringBuilder sb = new StringBuilder(head);
            foreach (object f in fields)
                sb.Append(SEP).Append(f == null ? string.Empty : f.ToString());
            return sb.ToString();
        }

        protected bool SendHall(string head, params object[] fields)
        {
            NetLink link = hallLink;
            return link != null && link.Send(Join(head, fields));
        }

        protected bool SendTable(string head, params object[] fields)
        {
            NetLink link = tableLink;
            return link != null && link.Send(Join(head, fields));
        }

        protected void PostClient(string method, params object[] args)
        {
            if (m_clientMessage != null)
                m_clientMessage.On_ClientMsgEvent(ClientMessage.Format(method, args));
        }

        protected void PostTable(int tableid, string method, params object[] args)
        {
            if (m_clientMessage != null)
                m_clientMessage.On_TableMsgEvent(tableid, ClientMessage.Format(method, args));
        }

        private void OnHallClosed(NetLink link)
        {
            if (hallLink == link)
            {
                hallLink = null;
                PostClient("On_ConnectClose");
            }
        }

        private void OnHallData(string text)
        {
            string[] f = text.Split(SEP);
            switch (f[0])
            {
                case "LOGIN_RE":
                    {
                        int err = int.Parse(f[1]);
                        if (err == 0)
                        {
                            myUserId = f[3];
                            myUserName = f[4];
                            myMd5Psw = f[5];
                            hall_userinfo[0] = int.Parse(f[3]);
                            for (int i = 1; i <= 7; i++)
                                hall_userinfo[i] = int.Parse(f[5 + i]);
                        }
                        PostClient("On_LoginHall_Re", err, f[2]);
                    }
                    break;
                case "ROOMS":
                    {
                        List<GameRoom> list = new List<GameRoom>();
                        foreach (string r in f[3].Split(';'))
                        {
                            if (r.Length > 0)
                                list.Add(GameRoom.Parse(f[1], r));
                        }
                        GameRoomList.SetHallRooms(f[1], f[2], list);
                        PostClient("On_RoomList", f[1]);
                    }
                    break;
                case "USERMONEY":
                    hall_userinfo[3] = int.Parse(f[1]);
                    hall_userinfo[4] = int.Parse(f[2]);
                    hall_userinfo[5] = int.Parse(f[3]);
                    PostClient("On_Flush_UserMoney");
                    break;
                case "MSGBOX":
                    PostClient("On_MessageBox", int.Parse(f[1]), int.Parse(f[2]), f[3], f[4], f[5], f[6]);
                    break;
                case "ROOMLOGIN_RE":
                    OnRoomLogin(f);
                    break;
                case "FQUERY_RE":
                    lock (friendRoomGames)
                    {
                        friendRoomGames[f[1]] = f[2];
                        System.Threading.Monitor.PulseAll(friendRoomGames);
                    }
                    break;
                case "MATCHES":
                    {
                        List<ChampMatchObj> list = new List<ChampMatchObj>();
                        foreach (string m in f[1].Split(';'))
                        {
                            if (m.Length > 0)
                                list.Add(ChampMatchObj.Parse(m));
                        }
                        MatchRoom room = curMatchRoom;
                        if (room == null)
                            curMatchRoom = room = new MatchRoom();
                        room.SetMatches(list);
                    }
                    break;
                case "LUCKCARD":
                    LuckCard.OnLuckCard(f[1]);
                    break;
                case "RECHARGEYH":
                    RechargeItem_Yh.OnRechargeYh(f[1]);
                    break;
                case "EVENT":
                    if (m_clientMessage != null)
                        m_clientMessage.On_ClientMsgEvent(f[1]);
                    break;
                default:
                    if (!FrdGameRecMessages.OnHallData(f))
                        FrdCenterClient.OnHallData(f);
                    break;
            }
        }

        private void OnRoomLogin(string[] f)
        {
            int err = int.Parse(f[1]);
            if (err != 0)
            {
                PostClient("On_LoginGameRoom_Re", err, f[2]);
                return;
            }
            GameRoom room = GameRoomList.GetRoomById(f[3], int.Parse(f[4]));
            if (room == null && f.Length > 8 && f[8].Length > 0)
                room = GameRoom.Parse(f[3], f[8]);
            string host = f[5].Length > 0 ? f[5] : (GameRoomList.GetGameServerHost() ?? "127.0.0.1");
            int port = int.Parse(f[6]);
            LogoutGameRoom();
            NetLink link = null;
            link = new NetLink(OnTableData, () => OnTableClosed(link));
            if (!link.Connect(host, port, 5000))
            {
                PostClient("On_LoginGameRoom_Re", 2, GetNotifyText("130007"));
                return;
            }
            lock (sync)
            {
                curRoom = room;
                tableTicket = f[7];
                if (room != null && room.IsMatchRoom())
                {
                    if (curMatchRoom == null)
                        curMatchRoom = new MatchRoom();
                    MatchInfo mi = curMatchRoom.cur_match_info;
                    if (mi == null || mi.cur_game_room == null || mi.cur_game_room.room_id != room.room_id)
                        curMatchRoom.cur_match_info = new MatchInfo { cur_game_room = room };
                }
            }
            tableLink = link;
            SendTable("TLOGIN", myUserId, tableTicket, f[3], f[4], 0, string.Empty);
        }

        private void OnTableClosed(NetLink link)
        {
            if (tableLink == link)
            {
                tableLink = null;
                int tid = curTableId;
                if (tid >= 0)
                    PostTable(tid, "On_ConnectClose");
            }
        }

        private static GameMember ParseSeat(TableSite site, string text)
        {
            string[] s = text.Split(',');
            site.g_site_state = int.Parse(s[0]);
            int uid = int.Parse(s[1]);
            if (uid == 0)
                return null;
            GameMember m = new GameMember();
            m.iUserID = uid;
            m.username = s[2];
            m.userSex = int.Parse(s[3]);
            m.head_img = int.Parse(s[4]);
            m.money = int.Parse(s[5]);
            m.ip_value = s[6];
            if (s.Length > 7)
                m.gps_info = s[7].Replace('|', ',');
            if (s.Length > 8)
                int.TryParse(s[8], out m.m_vipLvl);
            return m;
        }

        private void OnTableData(string text)
        {
            string[] f = text.Split(SEP);
            switch (f[0])
            {
                case "TLOGIN_RE":
                    PostClient("On_LoginGameRoom_Re", int.Parse(f[1]), f[2]);
                    break;
                case "TABLE":
                    {
                        int tid = int.Parse(f[1]);
                        GameTable t = getGameTable(tid) ?? new GameTable(tid, int.Parse(f[2]));
                        t.my_site = int.Parse(f[3]);
                        for (int i = 0; i < t.site_count; i++)
                            t.sites[i].m_player = ParseSeat(t.sites[i], f[5 + i]);
                        bool fresh;
                        lock (sync)
                        {
                            fresh = !tables.ContainsKey(tid);
                            if (fresh && curTableId >= 0 && curTableId != tid)
                                tables.Remove(curTableId);
                            if (!fresh)
                                t.table_win = tables[tid].table_win;
                            tables[tid] = t;
                            curTableId = tid;
                            onebase_score = int.Parse(f[4]);
                            paiduiState = 2;
                        }
                        if (t.table_win == null)
                            t.table_win = getNewTableWin(t);
                        if (fresh && m_clientMessage != null)
                            m_clientMessage.Init_TableMsgEvent(tid);
                        PostTable(tid, "On_Flush_TableUserInfo", tid);
                    }
                    break;
                case "SITE":
                    {
                        int tid = int.Parse(f[1]);
                        GameTable t = getGameTable(tid);
                        if (t == null)
                            break;
                        int site = int.Parse(f[2]);
                        TableSite ts = t.sites[site];
                        GameMember before = ts.m_player;
                        ts.m_player = ParseSeat(ts, f[3]);
                        if (before != null && ts.m_player == null)
                            PostTable(tid, "On_Site_StandUp", t.GetDSite(site));
                        else
                            PostTable(tid, "On_Flush_TableSite", tid, t.GetDSite(site), 1);
                        if (before == null || ts.m_player == null || before.iUserID != ts.m_player.iUserID)
                            PostTable(tid, "On_Flush_TableUserInfo", tid);
                    }
                    break;
                case "PART":
                    lock (sync)
                    {
                        paiduiState = int.Parse(f[1]);
                        bool playing = f[2] == "1";
                        if (playing && !onPlaying)
                            playStart = DateTime.Now;
                        onPlaying = playing;
                        partEnd = f[3] == "1";
                    }
                    if (f.Length > 4 && f[4].Length > 0)
                    {
                        string[] p = f[4].Split(',');
                        int[] para = new int[p.Length];
                        for (int i = 0; i < p.Length; i++)
                            int.TryParse(p[i], out para[i]);
                        score_para = para;
                    }
                    break;
                case "MATCHINFO":
                    {
                        MatchRoom mr = curMatchRoom;
                        MatchInfo mi = mr != null ? mr.cur_match_info : null;
                        if (mi == null)
                            break;
                        string[] m = f[1].Split(',');
                        mi.cur_gamecount = int.Parse(m[0]);
                        mi.cur_difen = int.Parse(m[1]);
                        mi.IsEnd = m[2] == "1";
                        mi.last_paiming = Array.ConvertAll(m[3].Split('|'), int.Parse);
                        mi.last_win_money = new int[] { int.Parse(m[4]) };
                        mi.last_win_pxie = new int[] { 0 };
                        mi.award_value = int.Parse(m[5]);
                    }
                    break;
                case "RENWU":
                    lpRenWu = f[3].Length > 0 ? LpRenWu.Parse(f[3]) : null;
                    PostClient("On_LpRenWu", int.Parse(f[1]), int.Parse(f[2]));
                    break;
                case "WHEEL":
                    luckWheel = f[1].Length > 0 ? LuckWheel.Parse(f[1]) : null;
                    break;
                case "FSTATE":
                    FriendTable.SetState(f[1]);
                    break;
                case "FEND":
                    FriendTable.SetEndScore(f[1], int.Parse(f[2]));
                    break;
                case "TMSG":
                    if (m_clientMessage != null)
                        m_clientMessage.On_TableMsgEvent(int.Parse(f[1]), f[2]);
                    break;
                case "TCLOSE":
                    {
                        int tid = curTableId;
                        LogoutGameRoom();
                        PostClient("On_ExitGameRoom", f.Length > 1 ? f[1] : string.Empty);
                    }
                    break;
            }
        }
    }
}
