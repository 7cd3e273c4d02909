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

        /// <summary>
        /// The member named like gameid (case ignored), else the one named "GameId_" + gameid
        /// (Animal Run "dwkp" is GameId_dwkp); GAMEID_NONE for an unknown id.
        /// </summary>
        public static GameId_Type GetGameIdType(string gameid)
        {
            if (!string.IsNullOrEmpty(gameid))
            {
                foreach (string name in new[] { gameid, "GameId_" + gameid })
                {
                    try
                    {
                        return (GameId_Type)Enum.Parse(typeof(GameId_Type), name, true);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            return GameId_Type.GAMEID_NONE;
        }

        /// <summary>
        /// The game id of a kind: the hall's game of that kind (a kind has several member names:
        /// JZDFOUR is "jzdfour"), else its member name in lower case, but "x" for a kind with a
        /// member named GameId_x (Animal Run: GameId_dwkp is "dwkp").
        /// </summary>
        public static string GetGameID(GameId_Type type)
        {
            foreach (string gameid in GameRoomList.GetGameIds())
            {
                if (GetGameIdType(gameid) == type)
                    return gameid;
            }
            foreach (string name in Enum.GetNames(typeof(GameId_Type)))
            {
                if (name.StartsWith("GameId_") && name.IndexOf('_', 7) < 0 && (GameId_Type)Enum.Parse(typeof(GameId_Type), name) == type)
                    return name.Substring(7).ToLowerInvariant();
            }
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
