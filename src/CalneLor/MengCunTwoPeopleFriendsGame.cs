/*
 * Runs the two-player mahjong game flow for friend-room tables by overriding the base game's
 * lifecycle hooks. It registers the game's proxy and mediators, builds the load list, and then
 * drives almost all UI by sending named PureMVC notifications to mediators. Player state lives in
 * the shared _players dictionary keyed by GAPlayerSite. Func_InitPlayerInfo fills it from the
 * current table's seats, and the sit-down and stand-up handlers keep it current. Several entry
 * points call DealGameFinish first, which routes to Func_End once the room's final score exists,
 * so a returning player sees the overall settlement instead of a hand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using PureMVC.Interfaces;
using System;
using Common;
using RenvoVio.BaseCom;
using PureMVC.Patterns;

namespace CalneLor
{
    //继承于两人麻将类
    public class MengCunTwoPeopleFriendsGame : MengCunTwoPeopleGame
    {
        /// <summary>
        /// Set in Func_Constructor and read only by Func_BackLobby, which checks its Connected flag
        /// before sending a leave-room packet.
        /// </summary>
        private GAChatproxy chatproxy;

        /// <summary>
        /// 重构的构造方法！！！
        /// </summary>
        public override void Func_Constructor()
        {
            base.Func_Constructor();
            // The base constructor runs first. The proxy is looked up by the name "Chatproxy" on
            // GameFacade.Instance, and the as cast leaves null if the registered object is not a
            // GAChatproxy.
            chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }

        /// <summary>
        /// The base method is not called, so this override registers only this proxy and these
        /// mediators.
        /// </summary>
        public override void RegisterMediator()
        {
            Facade.RegisterProxy(new MengCunMahjongGameProxy());
            //加载窗体
            Facade.RegisterMediator(new GAGameLoadingMediator());
            Facade.RegisterMediator(new GAGameMenuMediator());
            Facade.RegisterMediator(new MengCunDeskPlayerInfoMediator());
            //定庄窗体
            Facade.RegisterMediator(new GASetBankerMediator());
            Facade.RegisterMediator(new MengCunHandCardMediator());
            Facade.RegisterMediator(new MengCunSettlementMediator());
            //热更新进度条的显示窗体
            Facade.RegisterMediator(new UpdateMediator());
        }

        /// <summary>
        /// 初始加载的窗体的列表
        /// </summary>
        public override void Func_InitLoadList()
        {
            // Cleared first so that calling this again does not append a second copy of every
            // entry.
            _loadList.Clear();
            _loadList.Add("loadscene");
            _loadList.Add("loadaudio");

            _loadList.Add("BubbleMediator");
            _loadList.Add("DeskMediator");
            // FriendTableMediator is listed here but is not started in InitLoadCallBack;
            // Func_UpDatePatchReouse creates and loads it.
            _loadList.Add("FriendTableMediator");
            _loadList.Add("ChatMediator");
            _loadList.Add("PlayerCareMediator");
            _loadList.Add("UpdateMediator");

            _loadList.Add("LoadGameScene");
        }
        /// <summary>
        /// 注册游戏需要的窗体
        /// </summary>
        public override void InitLoadCallBack()
        {
            // The scene and audio loads are started with their own completion callbacks before any
            // mediator load is requested.
            GASceneManager.InstanceVar.Func_LoadCurrentScene(LoadSceneFinish);

            GAAudioClipManager.Instance.StartLoadingCur(LoadAudioFinish);
            //实例化窗体
            GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", LoadFinish);
            SendNotification("BubbleMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", LoadFinish);
            SendNotification("ChatMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", LoadFinish);
            SendNotification("PlayerCareMediatorload");
            // UpdateMediator reports completion through LoadUpdateMediatorFinish rather than
            // LoadFinish.
            GAMediatorBase.Func_SetMediatorCallBack("UpdateMediator", LoadUpdateMediatorFinish);
            SendNotification("UpdateMediatorload");

        }

        public override void Func_UpDatePatchReouse()
        {
            base.Func_UpDatePatchReouse();
            // After the base patch update, FriendTableMediator is created as a new
            // GAFriendTableMediator, its callback is set, and its load is requested.
            GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), LoadFinish);
            SendNotification("FriendTableMediatorload");

        }



        public override void Func_InitPlayerInfo()
        {
            // Asks the game client for the continued table, then reads the current table; display
            // seat 0 is the local player, whose sex picks the sound set.
            RenvoVio.GameHall.GameClient.start_get_continueTable();
            _curTalbe = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);
            _gproxy.EmptyTableMessage = false;

            SendNotification("SettlementMediatorhide");//进入新局，将结算界面显示状态关闭
            // If a settlement animation is still playing when a new hand starts, the coroutines
            // are stopped and the flag is cleared. Settlement and hand cards are hidden, player
            // info is shown and the card data is reset.
            if (_gproxy.SettlementPlaying)
            {
                CoroutineManager.Instance.Stop();
                _gproxy.SettlementPlaying = false;
                SendNotification("SettlementMediatorhide");
                SendNotification("HandCardMediatorhide");
                SendNotification("DeskPlayerInfoMediatorshow");
                _gproxy.Func_ResetCardData();
            }

            // Fetches the proxy registered as "GameProxy" and clears its waitingState.
            GAGameProxy gproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gproxy.waitingState = false;

            // When the proxy already has a Players dictionary, it is cleared in place, so _players
            // and the proxy share the same entries; when it is null, a new dictionary is used.
            _players = _gproxy.Players;
            if (_players == null)
                _players = new Dictionary<GAPlayerSite, RenvoVio.BaseCom.GameMember>();
            else
                _players.Clear();

            SendNotification("closepregameresult");

            Debug.Log("InitPlayerInfo--------------MySite--------" + _curTalbe.GetTableSiteByDSite(0).m_player.getCurMoney());
            // The dictionary was just cleared, so adding MySite cannot hit a duplicate key.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);

            // Display seat 1 may be empty. Opposite and its sound set are added only when the seat
            // is occupied.
            TableSite tablesite = _curTalbe.GetTableSiteByDSite(1);
            if (tablesite != null)
            {
                _players.Add(GAPlayerSite.Opposite, tablesite.m_player);
                _gproxy.Func_SetFriendSoundNumber(GAPlayerSite.Opposite, tablesite.m_player.userSex);
            }
            SendNotification("DeskPlayerInfoMediatorupdate role info");
            SendNotification("GameMenuMediatorshow waiting", false);

            SendNotification("SettlementMediatorhide");

            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
        }

        public override void Func_WaitPeople()
        {
            base.Func_WaitPeople();
            // After the base wait step, sends the sit-down request and marks the game as not
            // finished.
            RenvoVio.GameHall.XDataMessage.click_site_down();
            _gproxy.IsGameFinish = false;
        }


        public override void Func_DealCards(string msg)
        {
            base.Func_DealCards(msg);

            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");

            // msg must be non-empty, because msg[0] throws on an empty string. Only '0' and '2'
            // change click state; any other first character leaves it as the notifications above
            // set it.
            char state = msg[0];
            //字符'0'表示庄闲位置未知（发牌之前，是否拔掉就是判断这个时间），发牌之后显示庄闲位置
            if (state.Equals('0'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click", false);
                SendNotification("PlayerCareMediatorhide card");
            }
            //字符'2'表示游戏已经开始，一般是在恢复游戏的时候，表示庄闲位置已知
            if (state.Equals('2'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click");
            }

            // Dismisses every open alert once the deal UI is in place.
            SendNotification("AlertMediatorexitallalert");
        }

        public override void InitGame(string msg)
        {
            base.InitGame(msg);
        }

        public override void ShowBankerInfo(string msg)
        {
            // Banker info is shown only when the table's special play-way list exists, is
            // non-empty and starts with a non-zero value. For example, [1, 0] shows it, while [0,
            // 1], an empty list or null skip it.
            List<int> spePlayWays = FriendTable.GetSpePlayWays();
            if (spePlayWays == null || spePlayWays.Count == 0) return;

            if (spePlayWays[0] != 0)
                base.ShowBankerInfo(msg);
        }

        public override void IsReady()
        {
            // The base method is not called; readiness only triggers the "start give cards"
            // notification.
            SendNotification("start give cards");
        }


        public override void GameEndInitView()
        {
            base.GameEndInitView();
            // After the base end view, the settlement is shown with a false body and the lucky box
            // is hidden.
            SendNotification("SettlementMediatorshow", false);
            SendNotification("openluckybox", LuckyType.Hide);
        }


        public override void Func_Init()
        {
            // Resets players, UI, load list, input, models and current hand info before anything
            // depends on them. If there is no current game room, it returns before the room info,
            // door animation and recovery overlay are set up.
            _gproxy.Players.Clear();

            InitUI();

            _loadList.Clear();

            InputMng.instance.TouchStart();

            InitModelAndAnimation();
            _gproxy.CurInfo.Func_Reset();

            GameRoom table = GameClient.GetCurGameRoom();
            if (table == null) return;

            //设置牌桌信息
            SendNotification("DeskMediatorsetroominfo", table);

            // The door-opening animation plays only on the first init with no game in progress,
            // and the flag makes later inits take the else path. That path shows the desk at once,
            // starts waiting for players and moves the camera straight to its post-effect
            // position.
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

            // The recovery overlay is always cleared first and is shown and locked again only
            // while a game is in progress. It uses the same values as Func_RecoveryGame.
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            if (_gproxy.IsGameing)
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

            // The return value is ignored; if the room has already finished, this ends in Func_End
            // after the rest of init.
            DealGameFinish();
        }

        public override void InitUI()
        {
            base.InitUI();

            // Sends an empty transform list as the card positions.
            List<Transform> temp = new List<Transform>();
            SendNotification("PlayerCareMediatorset card position", temp);

            // GameMenuMediator must already be registered, as RegisterMediator does, because its
            // mic position is read directly for the chat mediator.
            GAGameMenuMediator mediator = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
            SendNotification("ChatMediatorsetmictransform", mediator.Func_GetMicPosition());

            SendNotification("PlayerCareMediatorset render quene", 2945);

            SendNotification("FriendTableMediatorhide");

            SendNotification("HelpMediatorHide");

            SendNotification("DeskPlayerInfoMediatorcan click");

            SendNotification("ChatMediatorshow");
        }


        public override void Func_Restitution(string cmd)
        {
            // If the final settlement has been handled, nothing else is restored.
            if (DealGameFinish()) return;

            // Keeps the first two characters; cmd must have at least two, or Remove throws. The
            // second character is a digit turned into its value by subtracting '0' (48). For
            // example, '0' gives 0, which is below 1, so the recovery overlay is removed and the
            // base restore is skipped, while '3' gives 3 and restoration continues.
            string ss = cmd.Remove(2);
            SendNotification("GameMenuMediatorhide pot");
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorstop timer");
            SendNotification("HandCardMediatorhide button");
            SendNotification("SetBankerMediatorhide");
            _gproxy.Func_ResetCardData();
            SendNotification("SettlementMediatorhide");

            if (ss[1] - 48 < 1)
            {
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                return;
            }
            // The base restore runs first; then the menu is hidden and the friend-mode UI state is
            // applied again.
            base.Func_Restitution(cmd);
            SendNotification("GameMenuMediatorhide");

            SendNotification("GameMenuMediatorset friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");
        }

        public override void Func_OnSiteDown(int usite)
        {
            // The usite argument is not used. Every GAPlayerSite value is scanned, and values
            // above 1 are skipped, so only display seats 0 and 1 are read from the table.
            foreach (GAPlayerSite site in Enum.GetValues(typeof(GAPlayerSite)))
            {
                int siteNum = (int)site;
                if (siteNum > 1)
                    continue;
                var tableSite = RenvoVio.GameHall.TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)site);
                if (tableSite != null)
                {
                    Debug.Log(string.Format("OnSiteDown : {0}   ========= user={1},{2}", tableSite, tableSite.m_player.username, tableSite.m_player.wx_userimg));
                    GAPlayerSite playerSite = GAPlayerSite.MySite;
                    // Seat 1 maps to Opposite; seat 0 keeps its own enum value.
                    if (siteNum == 1)
                        playerSite = GAPlayerSite.Opposite;
                    else
                        playerSite = site;
                    // An existing entry is overwritten instead of added, so repeated sit-down
                    // events do not throw on a duplicate key.
                    if (_players.ContainsKey(playerSite))
                        _players[playerSite] = tableSite.m_player;
                    else
                        _players.Add(playerSite, tableSite.m_player);

                    _gproxy.Func_SetFriendSoundNumber(playerSite, tableSite.m_player.userSex);
                }
            }

            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            // Same mapping as Func_OnSiteDown: seat 1 becomes Opposite, and other seats are cast
            // directly.
            GAPlayerSite gSite = GAPlayerSite.MySite;
            if (usite == 1)
                gSite = GAPlayerSite.Opposite;
            else
                gSite = (GAPlayerSite)usite;

            // The card-hide notification uses the proxy's own seat mapping of usite, not gSite.
            SendNotification("PlayerCareMediatorhide card by site", (int)_gproxy.Func_GetPlayerSite(usite));
            //被踢出
            if (!FriendTable.MyIsRoomOwner() && usite == 0)
            {
                RenvoVio.GameHall.XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked)
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008")
                        , GATextManager.Instance.GetByID("280015")//您已被房主踢出游戏房间
                        , GATextManager.Instance.GetByID("260007")
                        , ConfirmKickedOut, false));
                }
                else
                {
                    ConfirmKickedOut();
                }
                return;

            }
            // The sound set is removed even if _players is null.
            _gproxy.Func_RemoveSoundNumber(gSite);
            if (_players == null) return;
            if (_players.ContainsKey(gSite))
                _players.Remove(gSite);

            // Info and the friend button are refreshed only when another seat left, not when the
            // local owner stood up.
            if (usite != 0)
            {
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                SendNotification("GameMenuMediatorupdate friend button");
            }
        }

        /// <summary>
        /// Used both as the kick alert's confirm callback and as a direct call.
        /// </summary>
        private void ConfirmKickedOut()
        {
            SendNotification("back lobby");
        }

        public override void Func_OnUserReady(int usite, int isReady)
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");

            // Only the local player's ready change refreshes friend mode, and the friend button is
            // updated only before the first hand has been counted.
            if (usite == 0)
                SendNotification("GameMenuMediatorfriend mode");

            if (_gameproxy.GetGameCount == 0)
                SendNotification("GameMenuMediatorupdate friend button");
        }

        public override void Func_End()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");

            //打完了指定的局数，就显示总结算界面
            FriendEndScore endScore = FriendTable.GetFriendEndScore();
            // A null end score means the room has not finished. A stood-up player's table is
            // cleared first, and the game then continues to the next hand with the flag true.
            if (endScore == null)
            {
                //当前不是所有分数结束的状态
                if (_gproxy.IsStandUp)
                {
                    Func_CleatTable();
                }
                SendNotification("closepregameresult");
                Func_Continue(true);
            }
            else
            {
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
                SendNotification("SettlementMediatorhide");
                // The friend settlement is initialized before it is shown, after the other
                // overlays are hidden.
                SendNotification("FriendTableMediatorinit settlement");
                SendNotification("FriendTableMediatorshow settlement");
            }
        }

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

            // Marks that the next hand should continue automatically.
            _autoContinue = true;

            GALastCardEffectManager.Instance.Func_HideEffect();

            // Any exception from these two client calls is discarded, so the UI reset above stays
            // in effect and the method returns normally.
            try
            {
                GameClient.SetExitPartState(_gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();//初始化下一局状态数据
            }
            catch { }
        }

        public override void Func_BackLobby()
        {
            // The leave-room packet is sent only while chat is connected. User and table ids must
            // be numeric strings, or Convert.ToInt32 throws. The disconnect is sent in every case,
            // before the base lobby return.
            if (chatproxy.Connected)
            {
                int userid = Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
                int tableid = Convert.ToInt32(FriendTable.GetCurFriendTableId());
                SendNotification("leavechatroom", new GAChatPack(userid, tableid));
            }


            SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }

        public override void Func_BackLoginUnLoad()
        {
            // After the base unload, the friend-mode mediators are destroyed and the stored banker
            // infos are cleared.
            base.Func_BackLoginUnLoad();
            SendNotification("PlayerCareMediatordestroy");
            SendNotification("FriendTableMediatordestroy");
            SendNotification("ChatMediatordestroy");
            SendNotification("GPSMediatordestroy");
            //销毁庄家信息
            GABankerProxy bankerProxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerProxy.BankerInfos.Clear();

        }

        public override void Func_RecordValume(int cur)
        {
            SendNotification("GameMenuMediatorupdate sound volume", cur);
        }

        public override void Func_PlayVoice(string id, int length)
        {
            // Joins the two values with a comma; for example, id "a7" and length 3 give "a7,3".
            string cmd = id + "," + length;
            SendNotification("DeskPlayerInfoMediatorplay voice", cmd);
        }

        public override void Func_VoiceError(int type)
        {

            // Types 0 and 1 show different alert texts; any other type shows nothing.
            switch (type)
            {
                case 0:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008")
                      , GATextManager.Instance.GetByID("280033")));
                    break;
                case 1:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008")
                       , GATextManager.Instance.GetByID("280034")));
                    break;
                default:
                    break;
            }
        }


        public override void Func_RecoveryGameAtEnd(System.Collections.ArrayList dataMessages)
        {
            // dataMessages is not read. The same card and menu reset as Func_Restitution runs, and
            // then overlays are hidden, desk position updates are stopped and the desk is shown.
            SendNotification("GameMenuMediatorhide pot");
            SendNotification("GameMenuMediatorautomatic play", false);
            SendNotification("GameMenuMediatorshow sihu alert", false);
            SendNotification("HandCardMediatorclear data");
            SendNotification("HandCardMediatorstop timer");
            SendNotification("HandCardMediatorhide button");
            SendNotification("HandCardMediatorhide");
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

            // The return value is ignored; a finished room continues into Func_End.
            DealGameFinish();
        }

        /// <summary>
        /// 牌桌状态已经是游戏结束的状态并且有总结算情况，就进行总结算
        /// </summary>
        /// <returns></returns>
        private bool DealGameFinish()
        {
            // Returns true only when the room state is at least 2 and an end score exists, after
            // calling Func_End. For example, state 2 with a score gives true, while state 3
            // without one gives false. Callers return early on true. Func_End does not call this
            // method, so there is no loop.
            bool result = false;
            var endScore = FriendTable.GetFriendEndScore();
            int state = FriendTable.GetFriendGameState();
            if (state >= 2 && endScore != null)
            {
                //玩完了，总结算数据已经出来了
                Func_End();
                result = true;
            }
            return result;
        }

        public override void Func_CleatTable()
        {
            // The empty desk is shown only when no settlement animation is playing, so an ongoing
            // settlement display is left in place.
            if (!_gproxy.SettlementPlaying)
                Func_ShowEmptyDesk();

            GALastCardEffectManager.Instance.Func_HideEffect();
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        public override void Func_Settlement(string msg)
        {
            // Friend overlays and the menu are hidden before the base settlement runs.
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("GameMenuMediatorhide");
            base.Func_Settlement(msg);
        }

        public override void Func_AutoPlayState(string msg)
        {
            base.Func_AutoPlayState(msg);
            // After the base handling, any care cards on screen are hidden.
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
            // The first comma-separated field must be an integer seat, or Convert.ToInt32 throws.
            // Only the local player's card events hide the overlays.
            string[] ss = msg.Split(',');

            GAPlayerSite cardPlayerstate = (GAPlayerSite)Convert.ToInt32(ss[0]);
            //本地玩家
            if (cardPlayerstate == GAPlayerSite.MySite)
            {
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

        public override void Func_RecoveryGame()
        {
            // A finished room is sent straight to the final settlement. Otherwise the recovery
            // overlay is shown and locked, and Func_Restitution or Func_CleatTable later hide it.
            if (DealGameFinish()) return;
            if (!_gproxy.SettlementPlaying)//这个判断修复：我方做完牌局，对方没有走出来，他退出了再进来的情况，那么他是不会接受cmd=V14的结算牌数据的，现在在他接到V1,x的时候，判断当前是不是在走出来结算的流程中，如果不是则清除手牌数据，否则继续进行结算展示！
                _gproxy.CurInfo.Func_Reset();
            GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);
            SendNotification("GameMenuMediatorupdate time");

        }


        public override void Func_NetWorkDelayNotify(string state)
        {
            // Only state "1" shows the delay notice, for 2 seconds; other states are ignored.
            if (state == "1")
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2f, MsgType.Nomal));
            }
        }

        /// <summary>
        /// Empty override: calls to ShowDealAutoMessage do nothing for this game, and the base
        /// version does not run.
        /// </summary>
        protected override void ShowDealAutoMessage()
        {

        }

        public override void Func_SetGiveUpTip(bool state)
        {
            // The same give-up flag goes to both the settlement and the menu.
            SendNotification("SettlementMediatorset give up tip", state);
            SendNotification("GameMenuMediatorset give up tip", state);
        }
    }
}
