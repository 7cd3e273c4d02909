/*
 * Keeps the room and friend-table state for the game hall and runs its flows through PureMVC
 * notifications. Static tables hold the game list and room types parsed from config lines, the
 * pending friend-table server info and a per-game cache of friend-game records. Creating or
 * joining a friend table first requests an asset update, whose callback then calls FriendTable and
 * starts the game through GameProxy. The RoomMediator mask and loading view stay locked until a
 * result or alert callback unlocks them. A saved history of hall and friend-hall logins in
 * PlayerPrefs decides which hall GameClient is told to open.
 */
namespace PelleVex
{
    using System.Collections.Generic;
    using Common;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using GameClient = RenvoVio.GameHall.GameClient;
    using PureMVC.Patterns;
    using System;
    using UnityEngine;
    using XLua;

    public class GARoomProxy : Proxy
    {
        /// <summary>
        /// Same string that the constructor passes to the base class, so retrieving the proxy by
        /// NAME finds this instance.
        /// </summary>
        public const string NAME = "RoomProxy";
        public string roomidVar;
        public string gameidVar;
        public string codeVar;
        /// <summary>
        /// Holds empty, "1" or "3", as set by Func_Send_EnterRoom_Info.
        /// </summary>
        public string match_signupVar;
        /// <summary>
        /// Keyed by game_type and filled by Func_InitGameInfo, which clears it on every call; being
        /// static, it is shared by all instances.
        /// </summary>
        public static Dictionary<string, GAGameItemData> gameroomListVar = new Dictionary<string, GAGameItemData>();
        /// <summary>
        /// Keyed by gameid joined with csv_name; filled by Func_InitRoomConfig, which clears it
        /// first.
        /// </summary>
        public static Dictionary<string, GARoomConfigData> roomconfiglistVar = new Dictionary<string, GARoomConfigData>();
        /// <summary>
        /// Server, game and option choices for the friend table to create or join;
        /// Func_UpdateFinish reads every field it passes, and Func_JoinInFriendTable overwrites
        /// game_id.
        /// </summary>
        public static GAFTabelSvrInfo ftablesvrinfoVar = new GAFTabelSvrInfo();
        /// <summary>
        /// Room number waiting to be joined; while non-empty, Func_LoginFriendHallOrRoom joins that
        /// room instead of opening the friend hall, and Func_JoinUpdateFinish clears it after one
        /// login attempt.
        /// </summary>
        private string _friendTableRoomIdVar = string.Empty;
        public bool IsWechatAuthVar;
        /// <summary>
        /// Cache of friend-game records per game id; an entry once added is never replaced here, so
        /// later requests for that game are served from it without a server call.
        /// </summary>
        public static Dictionary<string, List<FriendGameReco>> friendgamerecoVar = new Dictionary<string, List<FriendGameReco>>();
        /// <summary>
        /// Game id the record callbacks store under; a non-'0' callback result overwrites it with
        /// the message text.
        /// </summary>
        public static string currtablegameidVar = string.Empty;
        private bool isToFriendAuthVar;
        public static int iReconnectFriendHallStateVar = -1;
        public static int iGetRecordIDVar = 0;
        public static string sVideoCodeVar = string.Empty;
        public static int iCurrentClubIdVar = 0;
        /// <summary>
        /// Starts true; only in this mode does Func_GetFriendTableCallBack save the auth time when
        /// none is stored yet.
        /// </summary>
        private bool enterLobbyModeVar = true;
        public static string SelectGameTypeVar = string.Empty;
        // the help's page before any game is chosen: the hall's first game, YanShan mahjong
        public static string typeTempStringVar = "-15";
        /// <summary>
        /// Set to false by Func_LoginFriendRoomHall when it logs into the friend hall.
        /// </summary>
        public static bool bPersistentConnectionVar = true;
        public const string CONNECTFRIENDTABLE = "RoomProxyconnect friend table";

        public GARoomProxy() : base("RoomProxy")
        {

        }

        /// <summary>
        /// Alert action for a failed create: refreshes the friend-table info and releases the
        /// RoomMediator lock taken by Func_CreatFriendTable.
        /// </summary>
        private void Func_CreatFriendRoomCallBack()
        {
            base.SendNotification("RoomMediatorFriendTableSvrInfo");
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
        }

        public void Func_CreatFriendTable()
        {
            // The game id must be set before the asset update is requested, since the update
            // finishes into Func_UpdateFinish, which creates the room for that game.
            XDataMessage.InitGameID(ftablesvrinfoVar.game_id);
            base.SendNotification("startupdategameassets", new UpdateAssetsInfo(new Action(this.Func_UpdateFinish)));
            // This lock is released under the same RoomMediator key by
            // Func_CreatFriendRoomCallBack after a failed create.
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
        }

        private void Func_UpdateFinish()
        {
            // Passes every choice held in ftablesvrinfoVar; result 0 starts the game, 1 to 3 all
            // show the same alert, and other values match no case.
            switch (FriendTable.CreateFriendRoom(ftablesvrinfoVar.server_id, ftablesvrinfoVar.part_select, ftablesvrinfoVar.di_select, ftablesvrinfoVar.costway_select, ftablesvrinfoVar.playway_select, ftablesvrinfoVar.disable_daoju, ftablesvrinfoVar.isReqMobile, ftablesvrinfoVar.isRegGps, ftablesvrinfoVar.iClubID))
            {
                case 0:
                {
                    base.SendNotification("RoomMediatorFriendTableSvrInfo");
                    GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                    // Mode 5 is the same value Func_JoinUpdateFinish passes when a join succeeds.
                    proxy.Func_InitGame(ftablesvrinfoVar.game_id, 5);
                    break;
                }
                case 1:
                case 2:
                case 3:
                    // Func_CreatFriendRoomCallBack is given as the alert's action; it is what
                    // unlocks the RoomMediator mask on this path.
                    base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("260008"), new Action(this.Func_CreatFriendRoomCallBack)));
                    break;
            }
        }

        /// <summary>
        /// Runs right after Func_SendFriendTableInfo: unlocks its mask, then, if a Wx user name
        /// exists, logs into the friend hall or the pending room, otherwise shows the auth prompt.
        /// </summary>
        private void Func_GetFriendTableCallBack()
        {
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // Per-user key, shared with Func_SaveWxAuthTime, which writes the time stored under
            // it.
            string key = "GetWxAuth_PreDate" + proxy.MyInfo.UserIDVar;
            string str2 = PlayerPrefs.GetString(key);
            // Compared against the minutes since the saved auth time; a non-empty text entry
            // 260039 replaces it and must parse as an integer or Convert.ToInt32 throws.
            int num2 = 0xa8c0;
            string byID = GATextManager.Instance.GetByID("260039");
            if (!string.IsNullOrEmpty(byID))
            {
                num2 = Convert.ToInt32(byID);
            }
            // Both an empty name and a null name route to Func_ToGetWxAuth instead of logging in.
            if ((FriendTable.GetWxUserName() != string.Empty) && (FriendTable.GetWxUserName() != null))
            {
                if (this.EnterLobbyModeVar)
                {
                    // With no saved time yet, the current time is stored first so later calls have
                    // a time to compare against.
                    if (string.IsNullOrEmpty(str2))
                    {
                        this.Func_SaveWxAuthTime();
                        this.Func_LoginFriendHallOrRoom();
                    }
                    else
                    {
                        // The stored string was written by DateTime.Now.ToString(), so it parses
                        // back under the same culture settings; a malformed value makes
                        // Convert.ToDateTime throw.
                        int num3 = DateConvert.DateDiffReturnMinute(Convert.ToDateTime(str2), DateTime.Now);
                        if (num3 < num2)
                        {
                            this.Func_LoginFriendHallOrRoom();
                        }
                        else
                        {
                            this.Func_LoginFriendHallOrRoom();
                        }
                    }
                }
                else
                {
                    this.Func_LoginFriendHallOrRoom();
                }
            }
            else
            {
                this.Func_ToGetWxAuth();
            }
        }

        /// <summary>
        /// Callback for the request from Func_SendFriendGameReco; result '0' stores records under
        /// the current currtablegameidVar, any other result first takes the game id from msg, and
        /// both send the list notification.
        /// </summary>
        internal void Func_GetFriendGameRecoCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            if (re_result == '0')
            {
                // ContainsKey guards Add, which throws on a duplicate key if two replies arrive
                // for the same game.
                if (!friendgamerecoVar.ContainsKey(currtablegameidVar))
                {
                    friendgamerecoVar.Add(currtablegameidVar, FriendTable.GetFriendGameReco(currtablegameidVar));
                }
                base.SendNotification("RoomMediatorCreatFriendRecordLits");
            }
            else
            {
                currtablegameidVar = msg;
                if (!friendgamerecoVar.ContainsKey(currtablegameidVar))
                {
                    friendgamerecoVar.Add(msg, FriendTable.GetFriendGameReco(currtablegameidVar));
                }
                base.SendNotification("RoomMediatorCreatFriendRecordLits");
            }
        }

        /// <summary>
        /// Callback for Func_SenFriendGameRecoInit; only a non-'0' result stores records and sends
        /// the init notification, while '0' just releases the mask.
        /// </summary>
        internal void Func_GetInitFriendGameRecoCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            if (re_result != '0')
            {
                currtablegameidVar = msg;
                if (!friendgamerecoVar.ContainsKey(currtablegameidVar))
                {
                    friendgamerecoVar.Add(msg, FriendTable.GetFriendGameReco(currtablegameidVar));
                }
                base.SendNotification("RoomMediatorInitFriendRecord");
            }
        }

        /// <summary>
        /// Rebuilds gameroomListVar from the game_list config, one comma-separated line per game;
        /// each line needs at least 13 fields or the array index throws.
        /// </summary>
        public void Func_InitGameInfo()
        {
            List<string> list = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.game_list);
            gameroomListVar.Clear();
            foreach (string str in list)
            {
                str.Trim(new char[] { '\r' });
                // Field positions are fixed: 0 is game_type (the dictionary key), 9 the SvrConfig
                // id, 10 the Md5Id, and 11 and 12 the grade limits.
                string[] strArray = str.Split(new char[] { ',' });
                GAGameItemData data = new GAGameItemData();
                data.game_type = strArray[0].Trim();
                data.game_icon = strArray[1].Trim();
                data.button_color = strArray[2].Trim();
                data.game_state = strArray[3].Trim();
                data.ui_pos = strArray[4].Trim();
                data.game_csv = strArray[5].Trim();
                data.game_name = strArray[6].Trim();
                data.game_titel = strArray[7].Trim();
                data.bk_name = strArray[8].Trim();
                data.ConfigListId = strArray[9].Trim();
                data.Md5Id = strArray[10].Trim();
                // A config id selects an SvrConfig asset whose url holds ';'-separated addresses
                // in iOS, Android, Windows order; fewer than three parts throw.
                if (!string.IsNullOrEmpty(data.ConfigListId))
                {
                    GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[Convert.ToUInt32(data.ConfigListId)];
                    string[] strArray2 = asset.url.Split(new char[] { ';' });
                    data.IOS_Address = strArray2[0];
                    data.ANDROID_Address = strArray2[1];
                    data.WINDOWS_Address = strArray2[2];
                }
                else
                {
                    data.IOS_Address = string.Empty;
                    data.ANDROID_Address = string.Empty;
                    data.WINDOWS_Address = string.Empty;
                }
                // When game_type repeats, the first line's item stays in the table and later ones
                // are dropped.
                if (!gameroomListVar.ContainsKey(data.game_type))
                {
                    gameroomListVar.Add(data.game_type, data);
                }
                data.gameswitch_grade_limit = strArray[11].Trim();
                data.gameswitch_vipgrade_limit = strArray[12].Trim();
            }
        }

        /// <summary>
        /// Rebuilds roomconfiglistVar from roomtype_list; each line needs at least 10 comma fields,
        /// and only fields 6 to 9 are trimmed.
        /// </summary>
        public void Func_InitRoomConfig()
        {
            List<string> list = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.roomtype_list);
            roomconfiglistVar.Clear();
            foreach (string str in list)
            {
                str.Trim(new char[] { '\r' });
                string[] strArray = str.Split(new char[] { ',' });
                GARoomConfigData data = new GARoomConfigData();
                data.gameid = strArray[0];
                data.iconbk = strArray[1];
                data.icon = strArray[2];
                data.btncolor = strArray[3];
                data.ui_pos = strArray[4];
                data.csv_name = strArray[5];
                data.game_name = strArray[6].Trim();
                data.game_ticp = strArray[7].Trim();
                data.game_titel = strArray[8].Trim();
                data.game_BK = strArray[9].Trim();
                // Rows whose gameid is already a key of gameroomListVar are skipped, so the result
                // depends on whether Func_InitGameInfo ran first. The key joins gameid and
                // csv_name, e.g. "12" and "a.csv" give "12a.csv"; a repeated pair makes Add throw.
                if (!gameroomListVar.ContainsKey(data.gameid))
                {
                    roomconfiglistVar.Add(data.gameid + data.csv_name, data);
                }
            }
        }

        public string Func_FriendTableRoomId
        {
            get => 
                this._friendTableRoomIdVar;
            set => 
                this._friendTableRoomIdVar = value;
        }

        /// <summary>
        /// Read from GameClient on every access; the parameterless Func_GetVipIcon uses it.
        /// </summary>
        public int Func_GetMyVipGrade =>
            GameClient.GetMyVipGrade();

        public int Func_GetNextVipNeedMoney =>
            RechargeItemList.next_vipgrade_cznum;

        /// <summary>
        /// Sets full mask alpha and sends enter lobby, then unlocks the RoomMediator lock taken by
        /// Func_JoinInFriendTable.
        /// </summary>
        private void Func_JoinInFriendCallBack()
        {
            GAUIMask.InstanceVar.Func_SetMaskAlpha(0xff);
            base.SendNotification("enter lobby");
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
        }

        /// <summary>
        /// Stores the room number so Func_JoinUpdateFinish can log into it once the asset update
        /// finishes.
        /// </summary>
        public void Func_JoinInFriendTable(string room_num)
        {
            this.Func_FriendTableRoomId = room_num;
            // The game id is looked up from the room number, so assets for that game are updated
            // before joining.
            ftablesvrinfoVar.game_id = FriendTable.GetFriendGameId(room_num);
            XDataMessage.InitGameID(ftablesvrinfoVar.game_id);
            base.SendNotification("startupdategameassets", new UpdateAssetsInfo(new Action(this.Func_JoinUpdateFinish)));
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
        }

        private void Func_JoinUpdateFinish()
        {
            // The room id is consumed here: it is cleared before the result is checked, so a
            // failed join is not retried by the next Func_LoginFriendHallOrRoom.
            int num = FriendTable.LoginFriendRoom(this.Func_FriendTableRoomId);
            this.Func_FriendTableRoomId = string.Empty;
            switch (num)
            {
                case 0:
                {
                    GAGameProxy proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
                    proxy.Func_InitGame(ftablesvrinfoVar.game_id, 5);
                    break;
                }
                case 2:
                    // Results 2 and 4 show different texts, but both alerts end in
                    // Func_JoinInFriendCallBack, which returns to the lobby and releases the lock.
                    base.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280058"), GATextManager.Instance.GetByID("280059"), new Action(this.Func_JoinInFriendCallBack)));
                    break;

                case 4:
                    base.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280005"), GATextManager.Instance.GetByID("260007"), new Action(this.Func_JoinInFriendCallBack)));
                    break;
            }
        }

        /// <summary>
        /// Chooses between joining the room pending in Func_FriendTableRoomId and opening the
        /// friend hall.
        /// </summary>
        private void Func_LoginFriendHallOrRoom()
        {
            if (!string.IsNullOrEmpty(this.Func_FriendTableRoomId))
            {
                // GPSManager is notified before Func_JoinInFriendTable starts the join.
                GPSManager.Instance.SendBeforeJoin();
                this.Func_JoinInFriendTable(this.Func_FriendTableRoomId);
            }
            else
            {
                this.Func_LoginFriendRoomHall();
                // These notifications go out even when Func_LoginFriendRoomHall skipped its login
                // because the hall was logged out.
                base.SendNotification("RoomMediatorFriendTableSvrInfo");
                base.SendNotification("RoomMediatorrefresh msg tip");
                GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
            }
        }

        /// <summary>
        /// Does nothing when AlertProxy reports IsHallLogOut; otherwise calls
        /// ChangeHallToPlatform(1) and logs into the friend room hall.
        /// </summary>
        public void Func_LoginFriendRoomHall()
        {
            GAAlertProxy proxy = GameFacade.Instance.RetrieveProxy("AlertProxy") as GAAlertProxy;
            if (!proxy.IsHallLogOut)
            {
                GameClient.ChangeHallToPlatform(1);
                RenvoVio.BaseCom.FrdCenterClient.LoginFriendRoomHall();
                bPersistentConnectionVar = false;
                // Locks under the CONNECTFRIENDTABLE string rather than RoomMediator, so the
                // matching unlock must use that key.
                GAUIMask.InstanceVar.Func_Lock("RoomProxyconnect friend table", 0x63);
                GAUILoading.InstanceVar.Func_Show("RoomProxyconnect friend table");
            }
        }

        /// <summary>
        /// Calls ChangeHallToPlatform(0), the value Func_GetLoginHallMode reports as the normal
        /// hall.
        /// </summary>
        public void Func_LogoutFriendRoomHall()
        {
            GameClient.ChangeHallToPlatform(0);
        }

        /// <summary>
        /// Callback for Func_SendPupMsgCount; only result '1' refreshes the message tip.
        /// </summary>
        public void Func_OnPupMsgCount(char result, string msg)
        {
            if (result == '1')
            {
                base.SendNotification("RoomMediatorrefresh msg tip");
            }
        }

        /// <summary>
        /// Maps platform value 0 to the hall label and any other value to the friend-hall label,
        /// the same labels Func_SetSaveLoginHallMode stores.
        /// </summary>
        public string Func_GetLoginHallMode()
        {
            string str = "login to hall";
            if (GameClient.GetCurHallToPlatform() == 0)
            {
                str = "login to hall";
            }
            else
            {
                str = "login to friend hall";
            }
            return str;
        }

        /// <summary>
        /// Appends one label to the comma-separated login history in PlayerPrefs. Past 100 entries
        /// it keeps those from index 70 on: 101 entries shrink to 31, and the new one makes 32.
        /// </summary>
        private void Func_SaveHallMode(string data)
        {
            string str = PlayerPrefs.GetString("Login mode", string.Empty);
            if (str != string.Empty)
            {
                string[] strArray = str.Split(new char[] { ',' });
                if (strArray.Length > 100)
                {
                    str = string.Empty;
                    for (int i = 70; i < strArray.Length; i++)
                    {
                        if (str == string.Empty)
                        {
                            str = strArray[i];
                        }
                        else
                        {
                            str = str + "," + strArray[i];
                        }
                    }
                }
            }
            if (str == string.Empty)
            {
                str = data;
            }
            else
            {
                str = str + "," + data;
            }
            PlayerPrefs.SetString("Login mode", str);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns 0 for the normal hall or 1 for the friend hall, judged from the saved history
        /// and SvrConfig asset 100100038, whose url must have at least three ';' parts.
        /// </summary>
        public int Func_GetSaveLoginHallMode()
        {
            string str = PlayerPrefs.GetString("Login mode", string.Empty);
            string str2 = "login to hall";
            GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100038];
            string url = asset.url;
            string[] strArray = url.Split(new char[] { ';' });
            if (str == string.Empty)
            {
                // With no history, the first url part decides: "0" gives 0, anything else 1.
                string str5 = strArray[0];
                return ((str5 != "0") ? 1 : 0);
            }
            // Part 2 is a ratio threshold and part 1 the count of most recent entries considered;
            // both must parse or Convert throws.
            float num = Convert.ToSingle(strArray[2]);
            int num2 = Convert.ToInt32(strArray[1]);
            string[] strArray2 = str.Split(new char[] { ',' });
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            str2 = strArray2[strArray2.Length - 1];
            // Walks from the newest entry back and counts only the first num2 entries. With url
            // "1;10;0.5" and history hall, friend hall, hall, num4 is 2 and num5 is 1, and 0.67 is
            // at least 0.5, so 0 is returned.
            for (int i = strArray2.Length - 1; i >= 0; i--)
            {
                if (num3 < num2)
                {
                    if (strArray2[i] == "login to hall")
                    {
                        num4++;
                    }
                    else
                    {
                        num5++;
                    }
                }
                num3++;
            }
            // Both counts stay zero only when num2 is zero or less; a window with no hall entries
            // returns 1 before the division.
            if ((num4 == 0) && (num5 == 0))
            {
                return 0;
            }
            if ((num4 == 0) && (num5 != 0))
            {
                return 1;
            }
            float num8 = ((float) num4) / ((float) (num4 + num5));
            if (num8 >= num)
            {
                str2 = "login to hall";
            }
            else
            {
                str2 = "login to friend hall";
            }
            return ((str2 != "login to hall") ? 1 : 0);
        }

        /// <summary>
        /// Serves cached records at once; otherwise it asks the support server and leaves the mask
        /// locked until Func_GetFriendGameRecoCallBack unlocks it.
        /// </summary>
        public void Func_SendFriendGameReco(string gameid)
        {
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
            if ((friendgamerecoVar != null) && friendgamerecoVar.ContainsKey(gameid))
            {
                GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
                GAUILoading.InstanceVar.Func_Hide("RoomMediator");
                base.SendNotification("RoomMediatorCreatFriendRecordLits");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add(gameid);
                RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.ENUM_CMDID_GET_WANRENGAME, list, new SupportConnCallBack(this.Func_GetFriendGameRecoCallBack));
            }
        }

        /// <summary>
        /// Loads the FriendRoom config into FriendTable, then continues synchronously into
        /// Func_GetFriendTableCallBack, which releases the lock taken here.
        /// </summary>
        public void Func_SendFriendTableInfo()
        {
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
            string str = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.FriendRoom);
            FriendTable.InitFriendRoomSet(str);
            this.Func_GetFriendTableCallBack();
        }

        public void Func_SendPupMsgCount()
        {
            RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.ENUM_CMDID_GETNOLOOK_COUNT, null, new SupportConnCallBack(this.Func_OnPupMsgCount));
        }

        /// <summary>
        /// Same cache check as Func_SendFriendGameReco, but it ends with the init notification and
        /// the init callback.
        /// </summary>
        public void Func_SenFriendGameRecoInit(string gameid)
        {
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
            if ((friendgamerecoVar != null) && friendgamerecoVar.ContainsKey(gameid))
            {
                GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
                GAUILoading.InstanceVar.Func_Hide("RoomMediator");
                base.SendNotification("RoomMediatorInitFriendRecord");
            }
            else
            {
                List<string> list = new List<string>();
                list.Add(gameid);
                RenvoVio.GameHall.SupportConnect.SendToSupportServer(DataCommand.ENUM_CMDID_GET_WANRENGAME, list, new SupportConnCallBack(this.Func_GetInitFriendGameRecoCallBack));
            }
        }

        /// <summary>
        /// Stores the room, game and code for the select game command and locks RoomMediator.
        /// _match_signup "" stays empty, "2" becomes "3", and "0" or "-5" becomes "1"; non-numeric
        /// text makes int.Parse throw.
        /// </summary>
        public void Func_Send_EnterRoom_Info(string _roomid, string _gameid, string _match_signup = "", string _code = "")
        {
            this.roomidVar = _roomid;
            this.gameidVar = _gameid;
            this.codeVar = _code;
            if (_match_signup == string.Empty)
            {
                this.match_signupVar = string.Empty;
            }
            else if (int.Parse(_match_signup) > 0)
            {
                this.match_signupVar = "3";
            }
            else
            {
                this.match_signupVar = "1";
            }
            Common.Console.LogWarning("进到这来了：：：：：：：：：Send_EnterRoom_Info");
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 0x63);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
            base.SendNotification("select game");
            Common.Console.LogWarning("进到这来了：：：：：：：：：Commands.SELECT_GAME完事");
        }

        /// <summary>
        /// Tells GameClient which hall to open at login, from the decision
        /// Func_GetSaveLoginHallMode makes on the saved history.
        /// </summary>
        public void Func_SendToServerLoginMode()
        {
            if (this.Func_GetSaveLoginHallMode() == 0)
            {
                GameClient.SetLoginHallToPlatform(0);
            }
            else
            {
                GameClient.SetLoginHallToPlatform(1);
            }
        }

        /// <summary>
        /// Mode 0 stores the hall label and any other mode the friend-hall label.
        /// </summary>
        public void Func_SetSaveLoginHallMode(int mode)
        {
            string data = string.Empty;
            if (mode == 0)
            {
                data = "login to hall";
            }
            else
            {
                data = "login to friend hall";
            }
            this.Func_SaveHallMode(data);
        }

        /// <summary>
        /// Shows the auth prompt only when the hall is not logged out and a user name exists; this
        /// alert gets no action.
        /// </summary>
        private void Func_ToGetWxAuth()
        {
            string str = XDataMessage.m_GameClient.GetMyUserName();
            GAAlertProxy proxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
            if (!proxy.IsHallLogOut && (!string.IsNullOrEmpty(str) && (str != string.Empty)))
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("280057"), GATextManager.Instance.GetByID("280058"), GATextManager.Instance.GetByID("280059")));
            }
        }

        /// <summary>
        /// When IsInstallWechat is true, the prompt's action is Func_WxSyncCall, which sends
        /// openwechatauth; otherwise the prompt has no action.
        /// </summary>
        private void Func_ToUpdateWxAuth()
        {
            string str = XDataMessage.m_GameClient.GetMyUserName();
            GAAlertProxy proxy = base.Facade.RetrieveProxy("AlertProxy") as GAAlertProxy;
            if (!proxy.IsHallLogOut && (!string.IsNullOrEmpty(str) && (str != string.Empty)))
            {
                if (Main.instance.IsInstallWechat())
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("2800000"), GATextManager.Instance.GetByID("260005"), new Action(this.Func_WxSyncCall), true));
                }
                else
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("280054"), GATextManager.Instance.GetByID("280055"), GATextManager.Instance.GetByID("280056"), true));
                }
            }
        }

        /// <summary>
        /// Writes the current local time as text under the per-user key that
        /// Func_GetFriendTableCallBack reads.
        /// </summary>
        public void Func_SaveWxAuthTime()
        {
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            string key = "GetWxAuth_PreDate" + proxy.MyInfo.UserIDVar;
            PlayerPrefs.SetString(key, DateTime.Now.ToString());
            PlayerPrefs.Save();
        }

        public Texture Func_GetVipIcon() => 
            this.Func_GetVipIcon(this.Func_GetMyVipGrade);

        /// <summary>
        /// Clamps grade to 0..7 before building the texture name, so 9 loads vip7 and -1 loads
        /// vip0.
        /// </summary>
        public Texture Func_GetVipIcon(int grade)
        {
            if (grade < 0)
            {
                grade = 0;
            }
            if (grade > 7)
            {
                grade = 7;
            }
            return GATextureResManager.InstanceVar.Func_GetCurTextureByName("vip" + grade);
        }

        private void Func_WxChatAuthCancle()
        {
        }

        private void Func_WxSyncCall()
        {
            GameFacade.Instance.SendNotification("openwechatauth");
        }

        /// <summary>
        /// False when no RoomMediator is registered; otherwise the mediator's IsFriendTable.
        /// </summary>
        public bool isFriendTableViewVar
        {
            get
            {
                GARoomMediator mediator = base.Facade.RetrieveMediator("RoomMediator") as GARoomMediator;
                if (mediator != null)
                {
                    return mediator.IsFriendTable;
                }
                return false;
            }
        }

        public bool IsToFriendAuthVar
        {
            get => 
                this.isToFriendAuthVar;
            set => 
                this.isToFriendAuthVar = value;
        }

        /// <summary>
        /// Read by Func_GetFriendTableCallBack to decide whether an auth time is saved before
        /// logging in.
        /// </summary>
        public bool EnterLobbyModeVar
        {
            get => 
                this.enterLobbyModeVar;
            set => 
                this.enterLobbyModeVar = value;
        }
    }
}
