using System;
using System.Net.Sockets;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// The current game. Game ids are the lower-case names of the GameId_Type members ("ysmj",
    /// "mcmj", "tdhmj", "ddz", "jzdfour", ...).
    /// </summary>
    public class GlobalVar
    {
        public static string GAME_ID = string.Empty;

        /// <summary>The member named like gameid (case ignored); GAMEID_NONE for an unknown id.</summary>
        public static GameId_Type GetGameIdType(string gameid)
        {
            if (!string.IsNullOrEmpty(gameid))
            {
                try
                {
                    return (GameId_Type)Enum.Parse(typeof(GameId_Type), gameid, true);
                }
                catch (ArgumentException)
                {
                }
            }
            return GameId_Type.GAMEID_NONE;
        }

        public static string GetGameID(GameId_Type type)
        {
            return type.ToString().ToLowerInvariant();
        }

        /// <summary>The game's name from the hall's game list, or the id when the hall named none.</summary>
        public static string GetGameName(string gameid)
        {
            string name = GameRoomList.GetGameName(gameid);
            return name ?? gameid;
        }

        /// <summary>True when the login server's address is an IPv6 address.</summary>
        public static bool NetIsIpV6()
        {
            System.Net.IPAddress ip;
            if (System.Net.IPAddress.TryParse(RenvoVio.GameHall.GameSdkConfig.LoginSvr_Ip, out ip))
                return ip.AddressFamily == AddressFamily.InterNetworkV6;
            return false;
        }
    }
}
