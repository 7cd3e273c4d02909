using System;
using PelleVex;
using PureMVC.Patterns;
using RenvoVio.BaseCom;

namespace Common
{
    /// <summary>
    /// The game the player is in: the table game object (CurGame) made for the chosen game and
    /// room kind, the room kind itself (GameType), the match, and the waiting and sign-up flags
    /// that the lobby and the tables share.
    /// </summary>
    public class GAGameProxy : Proxy
    {
        public new const string NAME = "GameProxy";

        /// <summary>True once the friend table's last hand is over (its settlement is final).</summary>
        public static bool IsFriendTableEnd;

        /// <summary>The table game; null in the lobby.</summary>
        public GAGameBase CurGame;

        /// <summary>Kind of the room of the game (GameRoom.room_Type: 0 table, 4 championship, 5 friend...).</summary>
        public int GameType;

        /// <summary>Id of the match the player is in; -1 when none.</summary>
        public int MatchID = -1;

        /// <summary>True from a room login until the table answers (no second login meanwhile).</summary>
        public bool IsWaiting;

        /// <summary>True while the table shows its waiting-for-players overlay.</summary>
        public bool waitingState;

        /// <summary>A match sign-up is pending for the game being entered.</summary>
        public bool IsMatchSignUp;

        /// <summary>The sign-up panel is to be shown once the table is up.</summary>
        public bool NeedShowSignUp;

        /// <summary>A share of the settlement is in progress.</summary>
        public bool IsShareProc;

        /// <summary>How the lobby was entered: "login to hall" or "login to friend hall".</summary>
        public string LoginHallModeVar = "login to hall";

        public GAGameProxy() : base(NAME)
        {
        }

        public bool IsFriendTable
        {
            get { return GameType == (int)RoomType.RT_Friend; }
        }

        /// <summary>True when the game being played is a mahjong game.</summary>
        public bool IsCurrengMahjongVar
        {
            get
            {
                switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                {
                    case GameId_Type.YSMJ:
                    case GameId_Type.YANSHAN:
                    case GameId_Type.MCMJ:
                    case GameId_Type.MENGCUN:
                    case GameId_Type.TDHMJ:
                    case GameId_Type.TDH:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>Seats of the table being played (those of its room; 4 before a room is chosen).</summary>
        public int SeatCount
        {
            get
            {
                GameRoom room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
                return room != null && room.site_count > 0 ? room.site_count : 4;
            }
        }

        /// <summary>Hands played so far at the friend table.</summary>
        public int GetGameCount
        {
            get { return FriendTable.GetGameCount(); }
        }

        /// <summary>
        /// Table seat of a seat on screen. The table's seats are kept relative to this client
        /// (GameTable.GetTableSiteByDSite), so the two are the same.
        /// </summary>
        public int GetSeat(int site)
        {
            return site;
        }

        /// <summary>The player on a table seat; null when the seat is empty or no table is up.</summary>
        public GameMember GetGameMember(int seat)
        {
            GameTable table = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
            TableSite tableSite = table == null ? null : table.GetTableSiteByDSite(seat);
            return tableSite == null ? null : tableSite.m_player;
        }

        /// <summary>
        /// Makes the table game for a game id and room kind; a two-seat mahjong room (the room
        /// chosen in the lobby) gets the two-people game. The games live in their own folders
        /// (mahjong, poker, Animal Run); each is made by its class name.
        /// </summary>
        public void Func_InitGame(string gameId, int roomType)
        {
            GameType = roomType;
            IsFriendTableEnd = false;

            bool twoPeople = false;
            GARoomProxy roomProxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
            int roomId;
            if (roomProxy != null && int.TryParse(roomProxy.roomidVar, out roomId))
            {
                GameRoom room = GameRoomList.GetRoomById(gameId, roomId);
                twoPeople = room != null && room.site_count == 2;
            }

            string className = GetGameClassName(GlobalVar.GetGameIdType(gameId), roomType, twoPeople);
            Type type = className == null ? null : typeof(GAGameProxy).Assembly.GetType(className);
            if (type == null)
            {
                throw new InvalidOperationException("No table game for game " + gameId + " in a room of kind " + roomType);
            }

            CurGame = (GAGameBase)Activator.CreateInstance(type);
        }

        /// <summary>The class of the table game for a game kind and room kind, or null.</summary>
        public static string GetGameClassName(GameId_Type game, int roomType, bool twoPeople)
        {
            bool friend = roomType == (int)RoomType.RT_Friend;
            bool champ = roomType == (int)RoomType.RT_ChampMatch;
            bool challenge = roomType == (int)RoomType.RT_TuoGuan;

            switch (game)
            {
                case GameId_Type.YSMJ:
                case GameId_Type.YANSHAN:
                    if (twoPeople)
                    {
                        return friend ? "CalneLor.YanShanTwoPeopleFriendsGame" : "CalneLor.YanShanTwoPeopleGame";
                    }
                    return friend ? "CalneLor.YanshanFriendsGame"
                        : champ ? "CalneLor.YanShanChampionshipGame"
                        : challenge ? "CalneLor.YanShanZlsGame"
                        : "CalneLor.YanShanFourPeopleGame";
                case GameId_Type.MCMJ:
                case GameId_Type.MENGCUN:
                    if (twoPeople)
                    {
                        return friend ? "CalneLor.MengCunTwoPeopleFriendsGame" : "CalneLor.MengCunTwoPeopleGame";
                    }
                    return friend ? "CalneLor.MengCunFriendsGame"
                        : champ ? "CalneLor.MengCunChampionshipGame"
                        : challenge ? "CalneLor.MengCunZlsGame"
                        : "CalneLor.MengCunFourPeopleGame";
                case GameId_Type.TDHMJ:
                case GameId_Type.TDH:
                    // TuiDaoHu is played at friend tables only
                    return friend ? "CalneLor.TuiDaoHuFriendsGame" : null;
                case GameId_Type.DDZ:
                    return friend ? "VelneRel.GADdzFriendGameBase"
                        : champ ? "VelneRel.GADdzChampionshipsGameBase"
                        : "VelneRel.GADdzbarGamebase";
                case GameId_Type.JZDFOUR:
                case GameId_Type.JZD:
                    return friend ? "VeltaVia.GAFourJzdFriendTableGameBase"
                        : champ ? "VeltaVia.GAJzdChampionShipsGameBase"
                        : "VeltaVia.GAFourJzdGameBase";
                case GameId_Type.JZDFIVE:
                    return friend ? "VeltaVia.GAFiveJzdFriendTableGameBase" : "VeltaVia.GAFiveJzdGameBase";
                case GameId_Type.WangSan:
                    return friend ? "VeltaVia.GAYsWangSanFriendTableGameBase" : "VeltaVia.GAYsWangSanGameBase";
                case GameId_Type.Animal:
                case GameId_Type.GameId_dwkp:
                    return "ZenvaNo.AnimalrunGameBase";
                default:
                    if (twoPeople)
                    {
                        return friend ? "CalneLor.GATwoPeopleFriendsGame" : "CalneLor.GATwoPeopleGame";
                    }
                    return friend ? "CalneLor.GAFriendsGame"
                        : champ ? "CalneLor.GAMahjongChampionshipGame"
                        : challenge ? "CalneLor.GAZLSGame"
                        : "CalneLor.GAFourPeopleGame";
            }
        }

        /// <summary>
        /// A new hand (the deal) and its settlement end any auto play that was on: the table is
        /// told that auto play is off.
        /// </summary>
        public void SetMajongAutoPlay()
        {
            if (CurGame != null)
            {
                CurGame.Func_AutoPlayState("0");
            }
        }
    }
}
