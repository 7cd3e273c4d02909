/*
 * Game-state proxy for the MengCun variant. It reads the friend-table special play ways to decide
 * the NoHasFengCount tile reduction and whether IsZiMoFanDi is on. It parses the comma-separated
 * position message that seats the players and fills the banker proxy. It also keeps the local
 * auto-play choice in PlayerPrefs under a key per user.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using PelleVex;

namespace CalneLor
{
    [Hotfix]
    public class MengCunMahjongGameProxy : GAMahjongGameProxy
    {
        public MengCunMahjongGameProxy()
        {
        }

        public override int NoHasFengCount
        {
            get
            {
                List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
                int num = 0;
                // Only the first play way matters. Any positive value there yields 28, and a null
                // or empty list yields 0.
                if (spePlayWays != null && spePlayWays.Count >= 1)
                {
                    int num2 = spePlayWays[0];
                    if (num2 > 0)
                    {
                        num = 28;
                    }
                }
                return num;
            }
        }

        public bool IsZiMoFanDi
        {
            get
            {
                List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
                // Slots 3, 4 and 5 are each checked for the value 13. A list of three or fewer
                // entries returns false.
                if (spePlayWays.Count > 3 && spePlayWays[3] == 13)
                {
                    return true;
                }
                if (spePlayWays.Count > 4 && spePlayWays[4] == 13)
                {
                    return true;
                }
                if (spePlayWays.Count > 5 && spePlayWays[5] == 13)
                {
                    return true;
                }
                return false;
            }
        }

        public override void Func_InitPosition(string msg)
        {
            // The waiting flag is cleared both here and on the menu before the new layout is
            // parsed.
            this._isWaiting = false;
            base.SendNotification("GameMenuMediatorshow waiting", false);
            List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
            // Counts the tiles left in the wall after dealing. Start from the full four-player
            // tile count, subtract the NoHasFengCount reduction, subtract MAXCOUNT-1 tiles for
            // each of the four seats, then subtract one more.
            this._count = Constant.MAX_FOUR_MJ_COUNT - this.NoHasFengCount - (Constant.MAXCOUNT - 1) * 4 - 1;
            // The first character of msg is dropped before splitting. The code below reads fields
            // up to index 26, so the message needs at least 27 fields.
            string[] array = msg.Substring(1).Split(new char[]
            {
                ','
            });
            int num = Convert.ToInt32(array[0]);
            this._banker = (GAPlayerSite)Convert.ToInt32(array[1]);
            this._bankerCount = Convert.ToInt32(array[2]);
            string b = array[3];
            string b2 = array[4];
            string b3 = array[5];
            string b4 = array[6];
            // The local seat is the index whose MJPOSITON entry equals field 3. If no entry
            // matches, _mySite keeps its earlier value.
            for (int i = 0; i < 4; i++)
            {
                if (Constant.MJPOSITON[i].Equals(b))
                {
                    this._mySite = (GAPlayerSite)i;
                }
            }
            base.SendNotification("DeskMediatorupdate position", null);
            GABankerProxy gabankerProxy = base.Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            // Old select state is cleared first. Fields 7-10 then give each seat's select state,
            // and fields 11-26 give four banker values per seat, in the order MySite, Right,
            // Opposite, Left.
            gabankerProxy.SelectState.Clear();
            gabankerProxy.Func_AddSelectState(GAPlayerSite.MySite, array[7]);
            gabankerProxy.Func_AddSelectState(GAPlayerSite.Right, array[8]);
            gabankerProxy.Func_AddSelectState(GAPlayerSite.Opposite, array[9]);
            gabankerProxy.Func_AddSelectState(GAPlayerSite.Left, array[10]);
            gabankerProxy.Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.MySite, array[11], array[12], array[13], array[14]));
            gabankerProxy.Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Right, array[15], array[16], array[17], array[18]));
            gabankerProxy.Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Opposite, array[19], array[20], array[21], array[22]));
            gabankerProxy.Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Left, array[23], array[24], array[25], array[26]));
            // Field 27 is optional. When it is absent or empty, friendTablePaoInfo keeps its
            // previous value.
            if (array.Length > 27 && array[27] != string.Empty)
            {
                this.friendTablePaoInfo = Convert.ToInt32(array[27]);
            }
        }

        public override bool LocalAutoPlay
        {
            get
            {
                bool result = false;
                string text = pproxy.MyInfo.UserIDVar;
                string text2 = "mengcunmahjong autoplay" + text;
                // The key joins a fixed prefix with the user id and is URL-escaped, so each user
                // keeps a separate setting.
                text2 = WWW.EscapeURL(text2);
                if (PlayerPrefs.HasKey(text2))
                {
                    int @int = PlayerPrefs.GetInt(text2);
                    result = (@int == 1);
                }
                else
                {
                    // Reading has a side effect: a missing key is written as 0, without calling
                    // PlayerPrefs.Save.
                    PlayerPrefs.SetInt(text2, 0);
                    result = false;
                }
                return result;
            }
            set
            {
                string text = pproxy.MyInfo.UserIDVar;
                string text2 = "mengcunmahjong autoplay" + text;
                text2 = WWW.EscapeURL(text2);
                // The value is stored as 1 or 0 and saved to disk immediately.
                int value2 = value ? 1 : 0;
                PlayerPrefs.SetInt(text2, value2);
                PlayerPrefs.Save();
            }
        }
    }
}
