/*
 * Runs the friends-table mode of a mahjong game on top of GAMahjongGameBase, mostly by sending
 * named notifications to mediators instead of calling them directly. Loading starts from
 * Func_InitLoadList and InitLoadCallBack, and LoadSceneFinish continues it once the scene is
 * ready. Seat data is read from TableMessageEvent.m_gameTable into the shared _players dictionary,
 * keyed by GAPlayerSite, and each seat's sound number is set on _gproxy. Display seat 0 is treated
 * as the local player's seat throughout. DealGameFinish checks whether the whole friend session
 * has ended and, if so, runs Func_End; init, restore and recovery paths call it and stop early
 * when it returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using UnityEngine;

namespace CalneLor
{
    public class GAFriendsGameBase : GAMahjongGameBase
    {
        /// <summary>
        /// Cached chat proxy, read by Func_BackLobby to decide whether to leave the chat room. The
        /// `as` cast yields null if the retrieved object is not a GAChatproxy.
        /// </summary>
        private GAChatproxy chatproxy;

        /// <summary>
        /// Runs the base construction first, then looks up the chat proxy by name once, so later
        /// calls reuse it.
        /// </summary>
        public override void Func_Constructor()
        {
            base.Func_Constructor();
            this.chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }


        public override void Func_InitLoadList()
        {
            // Clearing first means a repeated call rebuilds the pending-load names rather than
            // adding duplicates. The friend table and desk mediators are listed here, but they are
            // only created later, in LoadSceneFinish.
            _loadList.Clear();
            _loadList.Add("loadscene");
            _loadList.Add("loadaudio");
            _loadList.Add("BubbleMediator");
            _loadList.Add("GPSMediator");
            _loadList.Add("DeskMediator");
            _loadList.Add("FriendTableMediator");
            _loadList.Add("ChatMediator");
            _loadList.Add("PlayerCareMediator");
            _loadList.Add("LoadGameScene");
            _loadList.Add("LuckBoxMediator");
        }

        /// <summary>
        /// 初始化加载回调
        /// </summary>
        public override void InitLoadCallBack()
        {
            // Scene and audio loads start with their own completion handlers. Each mediator below
            // has LoadFinish set as its callback before the notification that triggers its load is
            // sent.
            GASceneManager.InstanceVar.Func_LoadCurrentScene(LoadSceneFinish);
            GAAudioClipManager.Instance.StartLoadingCur(LoadAudioFinish);
            GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", LoadFinish);                 //气泡
            SendNotification("BubbleMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", LoadFinish);
            SendNotification("ChatMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", LoadFinish);           //玩家手牌
            SendNotification("PlayerCareMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", LoadFinish);
            SendNotification("GPSMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);           //幸运宝箱
            SendNotification("LuckBoxMediatorload");
        }

        /// <summary>
        /// 加载场景完成
        /// </summary>
        protected override void LoadSceneFinish()
        {
            // The friend table and desk mediators are created with fresh instances only here,
            // after the scene has loaded. Their completion also goes through LoadFinish, like the
            // mediators started in InitLoadCallBack.
            _loadList.Remove("LoadGameScene");
            GAModelManager.Instance.Func_GetModelByID(1, LoadModelFinish);
            GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), LoadFinish);
            SendNotification("FriendTableMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new GADeskMediator(), LoadFinish);                      //桌面
            SendNotification("DeskMediatorload");
        }

        /// <summary>
        /// 初始化玩家信息
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            // Any exception thrown in this block ends the method silently, so every notification
            // after the failing step goes unsent.
            try
            {
                // The continued table is requested first, and the shared table is read right
                // after. Seat 0's sex sets the local sound number.
                RenvoVio.GameHall.GameClient.start_get_continueTable();
                _curTalbe = TableMessageEvent.m_gameTable;
                _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
                _gproxy.EmptyTableMessage = false;
                SendNotification("SettlementMediatorhide");
                // If a settlement animation is still running, its coroutines are stopped and the
                // flag is cleared. Hand and settlement views are hidden and the card data is
                // reset, so the restored table does not show the previous round.
                if (_gproxy.SettlementPlaying)
                {
                    CoroutineManager.Instance.Stop();
                    _gproxy.SettlementPlaying = false;
                    SendNotification("SettlementMediatorhide");
                    SendNotification("HandCardMediatorhide");
                    SendNotification("DeskPlayerInfoMediatorshow");
                    _gproxy.Func_ResetCardData();
                }

                GAGameProxy gAGameProxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
                gAGameProxy.waitingState = false;
                // The proxy's dictionary is reused and cleared. When it is null, a new dictionary
                // is held only in _players.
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
                // Every GAPlayerSite value is visited and empty seats (null TableSite) are
                // skipped. The ContainsKey branch keeps Add from throwing if a key is already
                // present.
                foreach (GAPlayerSite unit in Enum.GetValues(typeof(GAPlayerSite)))
                {
                    TableSite loopVar = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)unit);
                    if (loopVar != null)
                    {
                        Debug.Log("site : " + loopVar + "   ========= user=" + loopVar.m_player.username + "," + loopVar.m_player.wx_userimg);

                        if (_players.ContainsKey(unit))
                        {
                            _players[unit] = loopVar.m_player;
                        }
                        else
                        {
                            _players.Add(unit, loopVar.m_player);
                        }
                        // Seat 0 already got its sound number through Func_InitSoundNumber above,
                        // so only the other seats are set here.
                        if ((int)unit != 0)
                            _gproxy.Func_SetFriendSoundNumber(unit, loopVar.m_player.userSex);
                    }
                }
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                SendNotification("GameMenuMediatorshow waiting", false);
                SendNotification("SettlementMediatorhide");
                SendNotification("GameMenuMediatorfriend mode");
                SendNotification("GameMenuMediatorset friend info");
                SetLuckBox();
            }
            catch (Exception)
            {
            }
        }

        public override void Func_WaitPeople()
        {
            // The base wait logic runs first; then the sit-down click is sent and the finished
            // flag is cleared for the coming round.
            base.Func_WaitPeople();
            XDataMessage.click_site_down();
            _gproxy.IsGameFinish = false;
        }

        public override void InitPosition(string msg)
        {
            // After the base and proxy handle the raw message, the first character is dropped and
            // the rest is split on commas. Field 7 holds the banker value. Example:
            // "P0,1,2,3,4,5,6,9" gives strs[7] = "9". A message with fewer than eight fields
            // throws IndexOutOfRangeException.
            base.InitPosition(msg);
            _gproxy.Func_InitPosition(msg);
            var strs = msg.Substring(1).Split(',');
            ShowBankerInfo(strs[7]);
        }

        public virtual void ShowBankerInfo(string val)
        {
            // When the special play-way list has at least two entries and entry 1 equals 3,
            // nothing is shown. Otherwise the waiting panel appears for any value but "8" and "9".
            // Example: "5" sends the notification, while "8" returns silently.
            var spWays = FriendTable.GetSpePlayWays();
            if (spWays != null && spWays.Count > 1 && spWays[1] == 3)//有铲必铲的玩法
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
            // The base handles the command first; the same raw command is then passed to the
            // banker proxy.
            base.InitBanker(cmd);
            GABankerProxy bankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerProxy.Func_InitBanker(cmd);
        }

        public override void Func_DealCards(string msg)
        {
            // The base deals first. The notifications switch the menu and desk from waiting mode
            // to in-round mode.
            base.Func_DealCards(msg);
            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");
            SendNotification("AlertMediatorexitallalert");
            // The first character selects the follow-up. '0' disables desk clicks and hides the
            // player-care cards. '2' re-enables clicks. Any other character adds nothing. An empty
            // message throws here, after the notifications above have already been sent.
            var bAuto = msg[0];
            if (bAuto.Equals('0'))//不是自己来牌
            {
                SendNotification("DeskPlayerInfoMediatorcan click", false);
                SendNotification("PlayerCareMediatorhide card");
            }

            if (bAuto.Equals('2'))//重新发牌了
            {
                SendNotification("DeskPlayerInfoMediatorcan click");
            }
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
        }

        public override void IsReady()
        {
            // This replaces the base behaviour without calling it and only sends the start-dealing
            // notification.
            SendNotification("start give cards");
        }

        public override void GameEndInitView()
        {
            // The settlement view is sent false and the lucky box is told to hide once the base
            // end view is built.
            base.GameEndInitView();
            SendNotification("SettlementMediatorshow", false);
            SendNotification("openluckybox", LuckyType.Hide);
        }

        public override void Func_Init()
        {
            // Players are cleared and UI, input, models and current info are reset before the room
            // is checked. If there is no current room, the method returns before the loading
            // screen is hidden or any door or desk handling runs.
            _gproxy.Players.Clear();
            InitUI();
            _loadList.Clear();
            PelleVex.InputMng.instance.TouchStart();
            InitModelAndAnimation();
            _gproxy.CurInfo.Func_Reset();
            var gameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (gameRoom == null)
            {
                return;
            }
            SendNotification("DeskMediatorsetroominfo", gameRoom);
            // On the first entry, when the door has not been opened and no game is in progress,
            // the door animation and loading effect play and a coroutine waits for them. Setting
            // _isOpenedDoor keeps later calls on the direct-desk branch.
            if (!_isOpenedDoor && !_gproxy.IsGameing)//第一次进游戏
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
                // On a re-entry or reconnect, the desk is shown at once, the camera jumps to the
                // end position of the door effect, and waiting for players starts.
                ShowDesk();
                GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");
                Func_WaitPeople();
                GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
            }


            // Any earlier "recoverygame" loading and lock are cleared first, so a reconnect shows
            // only the fresh ones set just below.
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            if (_gproxy.IsGameing)//断线重连
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
                Debug.LogWarning("Init_gproxy.IsGameing-----------------" + _gproxy.IsGameing);
            }
            _gproxy.SettlementPlaying = false;
            SendNotification("ZLSMediatorshow continue", false);
            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("DeskPlayerInfoMediatorhide info");
            // If the friend session has already ended, this jumps straight to the final
            // settlement.
            DealGameFinish();
        }

        public override void InitUI()
        {
            // The card-position list is sent empty; no transforms are added before the
            // notification.
            base.InitUI();
            var cardsList = new List<Transform>();

           
            SendNotification("PlayerCareMediatorset card position", cardsList);//设置麻将牌的四个位置

            // The microphone position comes from the menu mediator, which must already be
            // registered for this call to succeed.
            var gameMenu = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
            SendNotification("ChatMediatorsetmictransform", gameMenu.Func_GetMicPosition());

            SendNotification("PlayerCareMediatorset render quene", 2945);
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("DeskPlayerInfoMediatorcan click");
            SendNotification("ChatMediatorshow");
        }

        public override void Func_Restitution(string cmd)
        {
            // If the whole session has ended, Func_End has already run and no restore is
            // attempted.
            if (DealGameFinish())
            {
                return;
            }
            // Remove(2) keeps only the first two characters. A command shorter than 2 characters
            // throws ArgumentOutOfRangeException.
            var gameStatus = cmd.Remove(2);
            SendNotification("GameMenuMediatorhide pot");
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorstop timer");
            SendNotification("HandCardMediatorstop store timer");
            SendNotification("HandCardMediatorhide button");
            SendNotification("SetBankerMediatorhide");
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");
            // Character arithmetic turns the second status character into a digit. Example:
            // "30..." gives 0, so the recovery lock is removed and the base restore is skipped.
            // "31..." gives 1, so the restore continues.
            if (gameStatus[1] - '0' < 1)
            {
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                return;
            }
            // The base restore runs only after the hand UI and card data above have been cleared.
            // The menu is then put back into friend-mode layout.
            base.Func_Restitution(cmd);
            SendNotification("GameMenuMediatorhide");
            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");
        }

        public override void Func_OnSiteDown(int usite)
        {
            string setSite = string.Empty;
            string resetSite = string.Empty;

            // Every seat is copied into _players and its sound number is set, including seat 0.
            // Before the first game, and while not playing, non-zero seats are collected into
            // comma lists. Example: seats 1 and 3 occupied and seat 2 empty gives setSite "1,3"
            // and resetSite "2".
            foreach (GAPlayerSite unit in Enum.GetValues(typeof(GAPlayerSite)))//遍历4个位置
            {
                int iSite = (int)unit;
                TableSite loopVar = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)unit);
                if (loopVar != null)
                {
                    Debug.Log("OnSiteDown : " + loopVar + "   ========= user=" + loopVar.m_player.username + "," + loopVar.m_player.wx_userimg);
                    if (_players.ContainsKey(unit))
                    {
                        _players[unit] = loopVar.m_player;
                    }
                    else
                    {
                        _players.Add(unit, loopVar.m_player);
                    }
                    _gproxy.Func_SetFriendSoundNumber(unit, loopVar.m_player.userSex);
                    if (FriendTable.GetGameCount() == 0 && ((int)unit) != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                    {
                        if (string.IsNullOrEmpty(setSite))
                        {
                            setSite = iSite.ToString();
                        }
                        else
                        {
                            setSite = setSite + "," + iSite.ToString();
                        }
                    }
                }
                else
                {
                    if (FriendTable.GetGameCount() == 0 && ((int)unit) != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                    {
                        if (string.IsNullOrEmpty(resetSite))
                        {
                            resetSite = iSite.ToString();
                        }
                        else
                        {
                            resetSite = resetSite + "," + iSite.ToString();
                        }
                    }
                }
            }
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            // The GPS view is told about empty seats with "0" and occupied seats with "1". Either
            // list may be an empty string.
            if (FriendTable.GetGameCount() == 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
            {
                SendNotification("GPSMediatorFlushPlayer", resetSite, "0");
                SendNotification("GPSMediatorFlushPlayer", setSite, "1");
            }
        }

        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            // The seat's cards are hidden first, whichever branch follows.
            SendNotification("PlayerCareMediatorhide card by site", usite);
            // When the local seat stands up and the user does not own the room, the user logs out
            // of the room. After a kick, an alert is shown whose confirm runs ConfirmKickedOut;
            // otherwise it runs at once.
            if (!FriendTable.MyIsRoomOwner() && usite == 0)
            {
                XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked)
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), ConfirmKickedOut, false));
                }
                else
                {
                    ConfirmKickedOut();
                }
                //返回
            }
            else
            {
                // The sound number is removed even when _players is null and the method returns
                // early.
                _gproxy.Func_RemoveSoundNumber((GAPlayerSite)usite);
                if (_players == null)
                {
                    return;
                }

                if (_players.ContainsKey((GAPlayerSite)usite))
                {
                    _players.Remove((GAPlayerSite)usite);
                }

                if (usite != 0)
                {
                    SendNotification("DeskPlayerInfoMediatorupdate role info");
                    SendNotification("GameMenuMediatorupdate friend button");
                }

                // The GPS sit-down view is only updated before the first game starts and while no
                // game is being played.
                if (FriendTable.GetGameCount() == 0 && usite != 0 && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    SendNotification("GPSMediatorset_site_down", usite, "0");
                }
            }
        }

        void ConfirmKickedOut()
        {
            // Used both as the kick alert's confirm callback and as a direct call. It sends the
            // lobby notification.
            SendNotification("back lobby");
        }

        public override void Func_OnUserReady(int usite, int isReady)
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            // The friend-mode menu is refreshed only for the local seat. The friend button is
            // refreshed only while no game has been counted.
            if (usite == 0)
            {
                SendNotification("GameMenuMediatorfriend mode");
            }

            if (_gameproxy.GetGameCount == 0)
            {
                SendNotification("GameMenuMediatorupdate friend button");
            }
        }

        public override void Func_End()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            // Without a final score, the table is cleared when the player has stood up, and the
            // round continues as usual. With a score, the help, table and settlement panels are
            // hidden. Either way the friend-table settlement is built and shown.
            FriendEndScore endInfo = FriendTable.GetFriendEndScore();
            if (endInfo == null)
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

        public override void Func_Continue(bool flag)
        {
            // Resets the hand, banker and effect UI and the card data between rounds and marks
            // auto-continue. Errors from the two client calls below are caught and ignored, so a
            // failure there leaves the UI reset in place.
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

            try
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(_gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
            }
            catch
            {

            }
        }

        public override void Func_BackLobby()
        {
            // Leaves the chat room only while connected. Convert.ToInt32 throws if the user or
            // table ID cannot be converted. The chat disconnect is sent in every case before the
            // base returns to the lobby.
            if (chatproxy.Connected)
            {
                int idVar = Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
                int tableVar = Convert.ToInt32(FriendTable.GetCurFriendTableId());
                SendNotification("leavechatroom", new GAChatPack(idVar, tableVar));
            }
            SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }

        public override void Func_BackLoginUnLoad()
        {
            // Friend-mode mediators are destroyed and banker data is cleared before the base
            // unload runs.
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

        /// <summary>
        /// str[0]=voiceid,str[1]=playlength
        /// </summary>
        public override void Func_PlayVoice(string id, int length)
        {
            // The ID and length are joined with a comma. Example: "v7" and 3 give "v7,3".
            var msg = id + "," + length;
            SendNotification("DeskPlayerInfoMediatorplay voice", msg);
        }

        public override void Func_VoiceError(int type)
        {
            // Types 0 and 1 show alerts with different text IDs; any other type is ignored.
            switch (type)
            {
                case 0:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280033"))); break;
                case 1:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280034"))); break;
                default:
                    break;
            }
        }

        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Coroutines and background sound stop first, then every hand, menu and settlement
            // view is reset to the desk view. It ends with the check for a finished session.
            CoroutineManager.Instance.Stop();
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
            SendNotification("HelpMediatorHide");
            SendNotification("PlayerCareMediatorhide");
            SendNotification("FriendTableMediatorhide");
            SendNotification("DeskPlayerInfoMediatorcan click");
            SendNotification("DeskMediatorstop update position");
            SendNotification("DeskMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide info");
            DealGameFinish();
        }

        /// <summary>
        /// 好友模式处理总结算
        /// </summary>
        private bool DealGameFinish()
        {
            // Returns true only when the friend game state is at least 2 and a final score exists;
            // in that case Func_End has already run. Func_End does not call back here, so there is
            // no loop.
            bool result = false;
            FriendEndScore endInfo = FriendTable.GetFriendEndScore();
            int gameState = FriendTable.GetFriendGameState();
            if (gameState >= 2 && endInfo != null)
            {
                Func_End();
                result = true;
            }
            return result;
        }

        public override void Func_CleatTable()
        {
            // The empty desk is shown only when no settlement animation is playing, so it does not
            // replace that animation. The last-card effect and the recovery lock are always
            // cleared.
            if (!_gproxy.SettlementPlaying)
                Func_ShowEmptyDesk();
            GALastCardEffectManager.Instance.Func_HideEffect();
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        public override void Func_Settlement(string msg)
        {
            // Friend-mode panels are hidden before the base shows the settlement.
            SendNotification("HelpMediatorHide");
            SendNotification("FriendTableMediatorhide");
            SendNotification("GameMenuMediatorhide");
            SendNotification("GameMenuMediatorhide friend info");

            base.Func_Settlement(msg);
        }

        protected override void WaitForTime()
        {
            base.WaitForTime();
            // Re-enables the lucky-box button after the base wait.
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
        }

        /// <summary>
        /// 返回无自动摸牌状态;
        /// </summary>

        public override void Func_AutoPlayState(string msg)
        {
            // After each of these base handlers, the player-care cards are hidden.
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

        public override void Func_CardEvent(string msg)
        {
            base.Func_CardEvent(msg);
            // The first comma field is the seat. A non-numeric value makes Convert.ToInt32 throw,
            // after the base has already handled the event. For seat 0 the friend panels and cards
            // are hidden.
            string[] arr = msg.Split(',');
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(arr[0]);
            if ((int)site == 0)
            {
                SendNotification("GameMenuMediatorhide friend info");
                SendNotification("PlayerCareMediatorhide card");
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
            }


        }

        public override void Func_ShareFinish()
        {
            SendNotification("FriendTableMediatorshare finish");
        }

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
            // Recovery reuses the shared refresh of player info.
            RefreshPlayerInfo();
        }

        public override void Func_RecoveryGame()
        {
            // Player info is refreshed before the session-end check, so Func_End sees the current
            // seats. Current info is kept while a settlement is playing, and the recovery loading
            // and lock then cover the screen.
            Func_ReInitPlayerInfo();
            if (DealGameFinish())
            {
                return;
            }
            if(!_gproxy.SettlementPlaying)
                _gproxy.CurInfo.Func_Reset();
            GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            SendNotification("GameMenuMediatorupdate time");
        }

        public override void Func_SetGiveUpTip(bool state)
        {
            // The same flag goes to both the settlement view and the menu.
            SendNotification("SettlementMediatorset give up tip", state);
            SendNotification("GameMenuMediatorset give up tip", state);
        }


        public override void Func_NetWork(string msg)
        {
            // Layout: a seat digit, a flag digit, then the score. Example: "3012" gives seat 3,
            // flag 0 and score 12, which starts the store timer for seat "3". A message without a
            // score is ignored; Convert.ToInt32 throws FormatException on a non-digit.
            if (msg == null || msg.Length < 3)
            {
                return;
            }
            var seat = msg[0];
            var seatid = Convert.ToInt32(seat.ToString());
            var flag = msg[1];
            var iflag = Convert.ToInt32(flag.ToString());
            var score = msg.Substring(2);
            var iScore = Convert.ToInt32(score);

            // Any flag other than 0 leaves the message without effect.
            if (iflag == 0)
            {
                SendNotification("HandCardMediatorstart store timer", iScore, seatid.ToString());
            }
        }
    }
}
