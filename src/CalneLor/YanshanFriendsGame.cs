/*
 * Specializes the Yanshan mahjong game flow for friend tables. It adds friend-table, chat, GPS and
 * luck-box mediators and drives the UI by sending string-keyed notifications from overridden
 * lifecycle hooks, usually after calling the base hook. The state it shares with the base is
 * _gproxy (players, card data, settlement and game flags), _players, _loadList and _isOpenedDoor,
 * plus the static FriendTable and GameClient queries. Mediator names are added in
 * Func_InitLoadList, and their completion callbacks are wired in InitLoadCallBack and
 * Func_UpDatePatchReouse. Func_Init, Func_Restitution, Func_RecoveryGame and
 * Func_RecoveryGameAtEnd all pass through DealGameFinish, which switches to the final settlement
 * through Func_End once the table has finished.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using PelleVex;
using Mahjong;
using System.Collections;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace CalneLor
{
    /// <summary>
    /// Seat events rebuild the seat-to-player map, and the GPS panel is refreshed only before the
    /// first game, while no game is being played.
    /// </summary>
    public class YanshanFriendsGame : YanShanMajongGameBase
    {
        /// <summary>
        /// Set in Func_Constructor. Func_BackLobby reads its Connected flag without a null check,
        /// so the lookup must have found a GAChatproxy.
        /// </summary>
        private GAChatproxy chatproxy;

        public YanshanFriendsGame()
            : base()
        {

        }

        public override void Func_Constructor()
        {
            base.Func_Constructor();

            // The as-cast gives null when the proxy stored under "Chatproxy" is missing or is not
            // a GAChatproxy.
            chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }

        public override void RegisterMediator()
        {
            base.RegisterMediator();

            // Registers a new GAChatproxy with the facade after the base registrations have run.
            Facade.RegisterProxy(new GAChatproxy());
        }

        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();

            // FriendTableMediator gets its callback and instance in Func_UpDatePatchReouse, not in
            // InitLoadCallBack. Func_Init clears this list again.
            _loadList.Add("FriendTableMediator");
            _loadList.Add("ChatMediator");
            _loadList.Add("GPSMediator");
            _loadList.Add("LuckBoxMediator");
        }

        public override void InitLoadCallBack()
        {
            base.InitLoadCallBack();

            // For each mediator, LoadFinish is set as the callback before that mediator's load
            // notification is sent. LoadFinish is the shared completion handler for all three.
            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", LoadFinish);
            SendNotification("ChatMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", LoadFinish);
            SendNotification("GPSMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
            SendNotification("LuckBoxMediatorload");
        }

        protected override void LoadSceneFinish()
        {
            base.LoadSceneFinish();
        }

        public override void Func_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();

            // Unlike the three in InitLoadCallBack, this overload also passes a new
            // GAFriendTableMediator instance to be used for that name.
            GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), LoadFinish);
            SendNotification("FriendTableMediatorload");
        }
        /// <summary>
        /// Rebuilds the seat-to-player map from the current table snapshot and resets the waiting
        /// and settlement UI for a friend table.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            RenvoVio.GameHall.GameClient.start_get_continueTable();

            _curTalbe = TableMessageEvent.m_gameTable;
            // The local seat's m_player is read without a null check, so the table must already
            // hold the local player's seat.
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite((int)GAPlayerSite.MySite).m_player.userSex);
            _gproxy.EmptyTableMessage = false;
            SendNotification("SettlementMediatorhide");
            // If a settlement animation is still running, its coroutines are stopped, the flag is
            // cleared and the hand and settlement views are swapped for the desk player info
            // before the card data is reset.
            if (_gproxy.SettlementPlaying)
            {
                CoroutineManager.Instance.Stop();
                _gproxy.SettlementPlaying = false;
                SendNotification("SettlementMediatorhide");
                SendNotification("HandCardMediatorhide");
                SendNotification("DeskPlayerInfoMediatorshow");
                _gproxy.Func_ResetCardData();
            }

            GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameProxy.waitingState = false;
            // _players reuses the proxy's dictionary, so Clear empties both. When the proxy has
            // none, a new dictionary is created, but it is assigned only to _players.
            _players = _gproxy.Players;
            if (_players == null)
            {
                _players = new Dictionary<GAPlayerSite, GameMember>();
            }
            else
            {
                _players.Clear();
            }
            SendNotification("closepregameresult");
            // Every GAPlayerSite value is visited, and empty seats are skipped, so the map holds
            // only occupied seats. Other seats get their sound number here; the local seat got it
            // above.
            foreach (GAPlayerSite site in Enum.GetValues(typeof(GAPlayerSite)))
            {
                TableSite tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)site);
                if (tableSite != null)
                {
                    Debug.Log("site : " + tableSite + "   ========= user=" + tableSite.m_player.username + "," + tableSite.m_player.wx_userimg);
                    if (_players.ContainsKey(site))
                    {
                        _players[site] = tableSite.m_player;
                    }
                    else
                    {
                        _players.Add(site, tableSite.m_player);
                    }
                    if (site != GAPlayerSite.MySite)
                    {
                        _gproxy.Func_SetFriendSoundNumber(site, tableSite.m_player.userSex);
                    }
                }
            }
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            // The false argument goes with the waiting notification to the menu mediator.
            SendNotification("GameMenuMediatorshow waiting", false);

            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SetLuckBox();
        }


        public override void Func_WaitPeople()
        {
            // After the base wait setup, the seat-down message is sent and IsGameFinish is cleared
            // so the next hand starts unfinished.
            base.Func_WaitPeople();
            XDataMessage.click_site_down();
            _gproxy.IsGameFinish = false;
        }

        /// <summary>
        /// The first character of msg is dropped and the rest is split on commas. Field 7 goes to
        /// ShowBankerInfo, so at least eight fields are needed. For example, "x0,1,2,3,4,5,6,9"
        /// gives dataArray[7] = "9".
        /// </summary>
        public override void InitPosition(string msg)
        {
            base.InitPosition(msg);

            _gproxy.Func_InitPosition(msg);

            string[] dataArray = msg.Substring(1).Split(',');
            ShowBankerInfo(dataArray[7]);
        }

        /// <summary>
        /// Returns without showing anything when the special play-way list has more than one entry
        /// and the second is GPlayWay.WHJ. Otherwise the banker waiting panel is shown unless val
        /// is "8" or "9". For example, val "3" shows it.
        /// </summary>
        public virtual void ShowBankerInfo(string val)
        {
            var playWay = FriendTable.GetSpePlayWays();
            if (playWay != null && playWay.Count > 1 && playWay[1] == (int)GPlayWay.WHJ)
            {
                return;
            }

            if (val != "8" && val != "9")
            {
                SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
            }
        }

        public override void InitBanker(string cmd)
        {
            base.InitBanker(cmd);
            // The command is handled by the base first and then passed to the proxy stored under
            // "BankerProxy". The cast result is used without a null check.
            GABankerProxy bankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerProxy.Func_InitBanker(cmd);
        }

        /// <summary>
        /// After the base deal, the friend-table menu is switched to in-game mode. The first
        /// character of msg then picks how clickable the player info is.
        /// </summary>
        public override void Func_DealCards(string msg)
        {
            base.Func_DealCards(msg);

            SendNotification("DeskMediatorset label state", (int)DeskLabelState.readyhand);
            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");
            SendNotification("AlertMediatorexitallalert");

            // '0' disables clicking on player info and hides the cared cards, and '2' enables
            // clicking. Any other character changes nothing more. An empty msg throws here.
            char bankState = msg[0];
            if (bankState.Equals('0'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click", false);
                SendNotification("PlayerCareMediatorhide card");
            }

            if (bankState.Equals('2'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click");
            }
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
        }

        /// <summary>
        /// Does not call the base; it only signals that dealing should start.
        /// </summary>
        public override void IsReady()
        {
            SendNotification("start give cards");
        }

        /// <summary>
        /// The settlement is shown with false, and the luck box is told to hide.
        /// </summary>
        public override void GameEndInitView()
        {
            base.GameEndInitView();
            SendNotification("SettlementMediatorshow", false);
            SendNotification("openluckybox", LuckyType.Hide);
        }

        /// <summary>
        /// Resets players, UI and loaded names, then prepares the room view. It returns early when
        /// there is no current room, which skips everything after that point, including the loading
        /// releases.
        /// </summary>
        public override void Func_Init()
        {
            // This is the same dictionary that Func_InitPlayerInfo uses as _players.
            _gproxy.Players.Clear();
            InitUI();
            _loadList.Clear();
            InputMng.instance.TouchStart();//开关触摸
            InitModelAndAnimation();
            _gproxy.CurInfo.Func_Reset();

            GameRoom room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (room == null)
            {
                return;
            }
            SendNotification("DeskMediatorsetroominfo", room);
            // The door-opening sequence plays only on the first entry with no game in progress.
            // _isOpenedDoor then sends later calls to the else branch, which shows the desk
            // directly and enters Func_WaitPeople.
            if (!_isOpenedDoor && !_gproxy.IsGameing)
            {
                _isOpenedDoor = true;
                GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                SendNotification("GameLoadingMediatorshow");
                SendNotification("GameLoadingMediatorplay");
                GAGameCamera.InstanceVar.Func_PlayAnimation();
                Main.instance.StartCoroutine(WaitforOpenDoorEffect());
            }
            else
            {
                ShowDesk();
                GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                Func_WaitPeople();
                GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
                
            }

            // Any earlier "recoverygame" loading and mask are released, then shown again under the
            // same key if a game is in progress. Func_CleatTable, Func_Restitution or
            // Func_RecoveryGame's path later release or refresh them.
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            if (_gproxy.IsGameing)
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);

			Debug.LogWarning("Init_gproxy.IsGameing-----------------"+_gproxy.IsGameing);
            }

            _gproxy.SettlementPlaying = false;

            SendNotification("ZLSMediatorshow continue", false);

            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("DeskPlayerInfoMediatorhide info");
            SendNotification("DeskMediatorset label state", (int)DeskLabelState.readyhand);
            // If the table has already reached its final settlement, this replaces the waiting
            // view with it through Func_End.
            DealGameFinish();
        }

        public override void InitUI()
        {
            base.InitUI();

            // An empty transform list is sent as the card positions.
            List<Transform> cardPactors = new List<Transform>();
            SendNotification("PlayerCareMediatorset card position", cardPactors);
            // The menu mediator is used without a null check, so "GameMenuMediator" must already
            // be registered as a GAGameMenuMediator.
            var menuMediator = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
            SendNotification("ChatMediatorsetmictransform", menuMediator.Func_GetMicPosition());
            SendNotification("PlayerCareMediatorset render quene", 2945);
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("DeskPlayerInfoMediatorcan click");
			SendNotification("ChatMediatorshow");
        }

        /// <summary>
        /// Restores a hand from a server command. The final settlement, if there is one, takes
        /// priority and ends the call.
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            if (DealGameFinish())
            {
                return;
            }
            // Keeps the first two characters, so cmd needs at least two. The second character is
            // read as a digit phase.
            string subStr = cmd.Remove(2);
            SendNotification("GameMenuMediatorhide pot");
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorstop timer");
            SendNotification("HandCardMediatorstop store timer");
            SendNotification("HandCardMediatorhide button");
            SendNotification("SetBankerMediatorhide");
            // These clear-downs run before the phase check, so even the early return below leaves
            // hand cards, timers and settlement hidden.
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");



            // For example, a second character '1' gives phase 1. If that is below GPhase1.playing,
            // only the recovery loading and mask are released and the base restore is skipped.
            if (subStr[1] - '0' < (int)GPhase1.playing)
            {
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                return;
            }

            base.Func_Restitution(cmd);

            SendNotification("GameMenuMediatorhide");
            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");
        }

        /// <summary>
        /// Updates the map for each occupied seat and, before the first game while no game is being
        /// played, builds comma lists for the GPS panel. Seats that have been left are not removed
        /// here; Func_OnSiteStandUp does that.
        /// </summary>
        public override void Func_OnSiteDown(int usite)
        {
            string not_readySites = string.Empty;
            string readySites = string.Empty;

            foreach (GAPlayerSite site in Enum.GetValues(typeof(GAPlayerSite)))
            {
                int siteIndex = (int)site;
                TableSite tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)site);
                if (tableSite != null)
                {
                    Debug.Log("OnSiteDown : " + tableSite + "   ========= user=" + tableSite.m_player.username + "," + tableSite.m_player.wx_userimg);
                    // _players is used without a null check here, so Func_InitPlayerInfo must have
                    // set it first.
                    if (_players.ContainsKey(site))
                    {
                        _players[site] = tableSite.m_player;
                    }
                    else
                    {
                        _players.Add(site, tableSite.m_player);
                    }
                    // Unlike Func_InitPlayerInfo, the local seat's sound number is also set here.
                    _gproxy.Func_SetFriendSoundNumber(site, tableSite.m_player.userSex);
                    if (FriendTable.GetGameCount() == 0 && site != GAPlayerSite.MySite && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                    {
                        //不在游戏里才发送GPS消息
                        if (string.IsNullOrEmpty(readySites))
                        {
                            readySites = siteIndex + "";
                        }
                        else
                        {
                            readySites = readySites + "," + siteIndex;
                        }
                    }
                }
                else if (FriendTable.GetGameCount() == 0 && siteIndex != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    if (string.IsNullOrEmpty(not_readySites))
                    {
                        not_readySites = siteIndex + "";
                    }
                    else
                    {
                        not_readySites = not_readySites + "," + siteIndex;
                    }
                }
            }

            SendNotification("DeskPlayerInfoMediatorupdate role info");
            // Both lists are sent, even when empty, with "0" for empty seats and "1" for occupied
            // ones.
            if (FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
            {
                SendNotification("GPSMediatorFlushPlayer", not_readySites, "0");
                SendNotification("GPSMediatorFlushPlayer", readySites, "1");
            }
        }

        /// <summary>
        /// A player left a seat. When the local player leaves and is not the room owner, the game
        /// room is logged out and the lobby is reached, either at once or after a kicked-out alert.
        /// The call then returns before touching _players.
        /// </summary>
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            SendNotification("PlayerCareMediatorhide card by site", usite);
            //重新进房间跟数据中心不想要有任何关联
            if (!FriendTable.MyIsRoomOwner() && usite == (int)GAPlayerSite.MySite)
            {
                RenvoVio.GameHall.XDataMessage.m_GameClient.LogoutGameRoom();

                if (isKicked)
                {
                    // ConfirmKickedOut is the alert's confirm callback, so the return to the lobby
                    // waits for the user.
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                        GATextManager.Instance.GetByID("260008"),
                        GATextManager.Instance.GetByID("280015"),
                        GATextManager.Instance.GetByID("260007"),
                        ConfirmKickedOut,
                        false
                        ));
                }
                else
                {
                    ConfirmKickedOut();
                }

                return;
            }

            // Otherwise the seat's sound number is cleared and, if the map exists, the seat is
            // removed from it. This path also covers the room owner leaving their own seat.
            _gproxy.Func_RemoveSoundNumber((GAPlayerSite)usite);
            if (_players == null)
            {
                return;
            }
            if (_players.ContainsKey((GAPlayerSite)usite))
            {
                _players.Remove((GAPlayerSite)usite);
            }
            if (usite != (int)GAPlayerSite.MySite)
            {
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                SendNotification("GameMenuMediatorupdate friend button");
            }
            // Only another player's seat is reported to the GPS panel, and only before the first
            // game while no game is being played.
            if (FriendTable.GetGameCount() == 0 && usite != (int)GAPlayerSite.MySite && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
            {
                //不在游戏里才发送GPS消息
                SendNotification("GPSMediatorset_site_down", usite, "0");
            }
        }

        /// <summary>
        /// Used both as the kicked-out alert callback and directly when the player was not kicked.
        /// </summary>
        private void ConfirmKickedOut()
        {
            SendNotification("back lobby");
        }

        public override void Func_OnUserReady(int usite, int isReady)
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            if (usite == (int)GAPlayerSite.MySite)
            {
                SendNotification("GameMenuMediatorfriend mode");
            }
            // This check reads _gameproxy.GetGameCount, and the friend button is refreshed only
            // when it is zero.
            if(_gameproxy.GetGameCount == 0)
            {
                SendNotification("GameMenuMediatorupdate friend button");
            }
        }

        /// <summary>
        /// Handles the end of a game. Without a final score, the table is cleared if the player has
        /// stood up, and the next hand is prepared through Func_Continue(true). With a final score,
        /// the other panels are hidden. Both paths then show the friend-table settlement.
        /// </summary>
        public override void Func_End()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
            // DealGameFinish calls this only when a final score exists, so the null branch is
            // reached through other callers.
            if (friendEndScore == null)
            {
                if (_gproxy.IsStandUp)
                {
                    Func_CleatTable();
                }
                SendNotification("closepregameresult");
                Func_Continue(true);
            }
            else
            {

                SendNotification("HelpMediatorHide");
                SendNotification("FriendTableMediatorhide");
                SendNotification("SettlementMediatorhide");
            }
            SendNotification("FriendTableMediatorinit settlement");
            SendNotification("FriendTableMediatorshow settlement");
        }

        /// <summary>
        /// Clears every per-hand view and all card data and sets _autoContinue so the next hand can
        /// begin.
        /// </summary>
        public override void Func_Continue(bool flag)
        {
            SendNotification("SetBankerMediatorhide");
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorhide");
            SendNotification("HandCardMediatorhide button");
            SendNotification("GameLoadingMediatorhide");
            SendNotification("DeskMediatorshow");
            _gproxy.Count = 99;
            _gproxy.EmptyTableMessage = false;
            SendNotification("GameMenuMediatorshow next exit");
            _gproxy.Func_ResetCardData();
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorset ting star effect", false);
            _gproxy.CurInfo.Func_Reset();
            _autoContinue = true;
            GALastCardEffectManager.Instance.Func_HideEffect();

            //重新点击会影响到下一局保留游戏中状态
            try
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(_gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
            }
            catch
            {
                //不处理
            }
        }

        /// <summary>
        /// Leaves the chat room only while the chat proxy is connected, always asks for a chat
        /// disconnect, and then runs the base lobby return.
        /// </summary>
        public override void Func_BackLobby()
        {
            if (chatproxy.Connected)
            {
                // Both ids are converted to int, and a value that does not convert throws before
                // any notification is sent.
                var selfId = Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
                var roomId = Convert.ToInt32(FriendTable.GetCurFriendTableId());
                SendNotification("leavechatroom", new GAChatPack(selfId, roomId));
            }
            SendNotification("disconnectchatservercmd");
            
            base.Func_BackLobby();
        }

        /// <summary>
        /// Destroys the four friend-table mediators and clears the banker list before the base
        /// unload runs last.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            SendNotification("PlayerCareMediatordestroy");
            SendNotification("FriendTableMediatordestroy");
            SendNotification("ChatMediatordestroy");
            SendNotification("GPSMediatordestroy");
            GABankerProxy bankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerProxy.BankerInfos.Clear();
            base.Func_BackLoginUnLoad();
        }

        public override void Func_RecordValume(int cur)
        {
            SendNotification("GameMenuMediatorupdate sound volume", cur);
        }

        public override void Func_PlayVoice(string id, int length)
        {
            // Joins the two values with a comma; for example, id "v1" with length 12 gives
            // "v1,12".
            string data = id + "," + length;
            SendNotification("DeskPlayerInfoMediatorplay voice", data);
        }

        public override void Func_VoiceError(int type)
        {
            // Types 0 and 1 show the same title with different message texts. Any other type shows
            // nothing.
            switch (type)
            {
                case 0:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                        GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280033")));
                    break;
                case 1:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(
                        GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280034")));
                    break;
            }
        }

        /// <summary>
        /// Brings the view back to a neutral desk after recovery at the end of a game. It stops
        /// coroutines and background sound first so nothing keeps animating over the reset.
        /// </summary>
        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            CoroutineManager.Instance.Stop();//恢复的时候停止协程
            MahjongSoundPlay.Instance.StopBackgroundSound();
            SendNotification("GameMenuMediatorhide pot");
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorstop timer");
            SendNotification("HandCardMediatorstop store timer");
            SendNotification("HandCardMediatorhide button");
            SendNotification("HandCardMediatorhide");
            SendNotification("HandCardMediatordestory ting alert effect");
            SendNotification("SetBankerMediatorhide");
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("PlayerCareMediatorhide");
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("DeskPlayerInfoMediatorcan click");
            SendNotification("DeskMediatorstop update position");
            SendNotification("DeskMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide info");

            // The result is ignored, because nothing follows it here.
            DealGameFinish();
        }

        /// <summary>
        /// Returns true only when the friend game state is at least 2 and a final score exists, and
        /// in that case Func_End has already run. For example, state 2 with a score gives true, and
        /// state 3 with no score gives false. Callers return early on true.
        /// </summary>
        private bool DealGameFinish()
        {
            bool end = false;

            //游戏总结算了
            FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
            int gameState = FriendTable.GetFriendGameState();
            if (gameState >= 2 && friendEndScore != null)
            {
                Func_End();
                end = true;
            }
            return end;
        }

        public override void Func_CleatTable()
        {
            // The empty desk is shown only when no settlement is playing, so a running settlement
            // is not replaced. The effect and the recovery loading are always cleared.
            if (!_gproxy.SettlementPlaying)
            {
                Func_ShowEmptyDesk();
            }
            GALastCardEffectManager.Instance.Func_HideEffect();
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        /// <summary>
        /// Friend-table, help and menu panels are hidden before the base settlement is shown.
        /// </summary>
        public override void Func_Settlement(string msg)
        {
            SendNotification("HelpMediatorHide");
            SendNotification("FriendTableMediatorhide");
            SendNotification("GameMenuMediatorhide");
            SendNotification("GameMenuMediatorhide friend info");
            base.Func_Settlement(msg);
        }

        public override void Func_AutoPlayState(string msg)
        {
            base.Func_AutoPlayState(msg);
            SendNotification("PlayerCareMediatorhide card");
        }

        public override void Func_DealCommandsH(string cmd)
        {
            base.Func_DealCommandsH(cmd);
            SendNotification("PlayerCareMediatorhide card");
        }

        public override void Func_DealCommandsI(string cmd)
        {
            base.Func_DealCommandsI(cmd);
            SendNotification("PlayerCareMediatorhide card");
        }

        /// <summary>
        /// The first comma field of msg is the acting seat. For example, "0,..." gives seat 0. Only
        /// the local player's card event closes the friend info, cards, friend table and help
        /// panels.
        /// </summary>
        public override void Func_CardEvent(string msg)
        {
            base.Func_CardEvent(msg);
            string[] dataArray = msg.Split(',');
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(dataArray[0]);
            if (site == GAPlayerSite.MySite)
            {
                SendNotification("GameMenuMediatorhide friend info");
                SendNotification("PlayerCareMediatorhide card");
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
            }
        }

        protected override void WaitForTime()
        {
            base.WaitForTime();
            // The luck-box button is enabled once the base wait has finished.
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
        }

        public override void Func_ShareFinish()
        {
            SendNotification("FriendTableMediatorshare finish");
        }

        /// <summary>
        /// Empty override, so the base behaviour for this callback is not run.
        /// </summary>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
        }

        public override void InitGameEnd(List<string> list)
        {
            base.InitGameEnd(list);
            SendNotification("DeskPlayerInfoMediatorcan click");
        }

        public override void Func_ReInitPlayerInfo()
        {
            // Recovery refreshes players through RefreshPlayerInfo rather than the full
            // Func_InitPlayerInfo reset.
            RefreshPlayerInfo();
        }

        /// <summary>
        /// Players are refreshed before DealGameFinish, so the final settlement, if any, sees
        /// current seats. Otherwise the recovery loading and mask are shown until a later restore
        /// or clear releases them.
        /// </summary>
        public override void Func_RecoveryGame()
        {
            Func_ReInitPlayerInfo();
            if (DealGameFinish())
            {
                return;
            }
            // CurInfo is kept while a settlement is playing, because that settlement may still be
            // reading it.
            if (!_gproxy.SettlementPlaying)
            {
                _gproxy.CurInfo.Func_Reset();
            }
            GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            SendNotification("GameMenuMediatorupdate time");
        }

        public override void Func_SetGiveUpTip(bool state)
        {
            SendNotification("SettlementMediatorset give up tip", state);
            SendNotification("GameMenuMediatorset give up tip", state);
        }

        /// <summary>
        /// The message layout is a first digit, a second digit and then decimal seconds. For
        /// example, "1030" gives intstate 1, backstate 0 and sec 30, which starts the store timer
        /// with 30 and "1". Messages that are null or shorter than three characters are ignored,
        /// and a nonzero backstate does nothing.
        /// </summary>
        public override void Func_NetWork(string msg)
        {
            if (msg == null || msg.Length < 3)
            {
                return;
            }
            // Non-digit characters or a non-numeric tail make Convert.ToInt32 throw a
            // FormatException.
            int intstate = Convert.ToInt32(msg[0].ToString());
            int backstate = Convert.ToInt32(msg[1].ToString());
            string time = msg.Substring(2);
            int sec = Convert.ToInt32(time);
            if (backstate == 0)
            {
                SendNotification("HandCardMediatorstart store timer", sec, intstate.ToString());
            }
        }
    }
}
