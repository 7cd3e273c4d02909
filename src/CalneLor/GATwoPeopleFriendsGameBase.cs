/*
 * Drives a two-player friends-table game mode by overriding the lifecycle hooks of
 * GATwoPeopleGameBase. InitLoadList fills _loadList with pending load names, and InitLoadCallBack
 * starts those loads. Desk and friend-table mediators are started only after the scene finishes
 * loading. Player data comes from TableMessageEvent.m_gameTable and goes into _players, which is
 * keyed by GAPlayerSite, with display seat 0 as MySite and seat 1 as Opposite. UI changes are sent
 * as string notifications made of a mediator name plus a command. Restitution, recovery and init
 * all check DealGameFinish, which shows the final result once the friend game has ended.
 */
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using Common;
using PelleVex;

namespace CalneLor
{
    public class GATwoPeopleFriendsGameBase : GATwoPeopleGameBase
    {
        /// <summary>
        /// Filled in Func_Constructor from GameFacade. Func_BackLobby reads Connected on it without
        /// a null check, so Func_Constructor must run before any return to the lobby.
        /// </summary>
        private GAChatproxy chatproxy;

        /// <summary>
        /// Only chains to the base constructor; the proxy lookup happens in Func_Constructor, not
        /// here.
        /// </summary>
        public GATwoPeopleFriendsGameBase() : base()
        {
           
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public override void Func_Constructor()
        {
            base.Func_Constructor();
            // The base constructor logic runs first. The as-cast leaves the field null if the
            // "Chatproxy" entry is not a GAChatproxy.
            chatproxy = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }

        /// <summary>
        /// 注册Mediator
        /// </summary>
        public override void RegisterMediator()
        {
            
            base.RegisterMediator();
        }

        /// <summary>
        /// 新建加载列表
        /// </summary>
        public override  void Func_InitLoadList()
        {
            // Clearing first stops repeated calls from stacking duplicate names. The list ends
            // with ten pending names: two asset loads, six mediators, the "LoadGameScene" marker
            // and the luck box mediator.
            _loadList.Clear();
            _loadList.Add("loadscene");
            _loadList.Add("loadaudio");

            _loadList.Add("BubbleMediator");
            _loadList.Add("DeskMediator");
            _loadList.Add("FriendTableMediator");
            _loadList.Add("ChatMediator");
            _loadList.Add("PlayerCareMediator");
            _loadList.Add("GPSMediator");

            // A marker rather than a mediator: LoadSceneFinish removes it directly when the scene
            // callback fires.
            _loadList.Add("LoadGameScene");

            _loadList.Add("LuckBoxMediator");
        }

        /// <summary>
        /// Starts the scene and audio loads, then five mediator loads. Desk and FriendTable are
        /// left out here because LoadSceneFinish starts them once the scene exists.
        /// </summary>
        public override void InitLoadCallBack()
        {
            GASceneManager.InstanceVar.Func_LoadCurrentScene(LoadSceneFinish);
            GAAudioClipManager.Instance.StartLoadingCur(LoadAudioFinish);

            // Each callback is registered before its load notification is sent, so a load that
            // completes during the send still has LoadFinish to report to.
            GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", LoadFinish);
            SendNotification("BubbleMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", LoadFinish);
            SendNotification("ChatMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", LoadFinish);
            SendNotification("PlayerCareMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", LoadFinish);
            SendNotification("GPSMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", LoadFinish);
            SendNotification("LuckBoxMediatorload");
        }

        /// <summary>
        /// 场景加载完毕重置操作同时预加载模型
        /// </summary>
        protected override void LoadSceneFinish()
        {
            // Clears the marker added in Func_InitLoadList, since no mediator callback ever
            // reports this name.
            _loadList.Remove("LoadGameScene");

            // Starts the model request now that the scene is loaded; LoadModelFinish receives the
            // result.
            GAModelManager.Instance.Func_GetModelByID(1, LoadModelFinish);

            // Unlike the calls in InitLoadCallBack, this overload also hands over a fresh mediator
            // instance along with the name and callback.
            GAMediatorBase.Func_SetMediatorCallBack("DeskMediator", new GADeskMediator(), LoadFinish);
            SendNotification("DeskMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("FriendTableMediator", new GAFriendTableMediator(), LoadFinish);
            SendNotification("FriendTableMediatorload");
        }

        /// <summary>
        /// 初始化玩家数据
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            // Requests the continue-table data, then reads the shared game table. Display seat 0
            // is the local player, and that player's sex sets the sound number.
            RenvoVio.GameHall.GameClient.start_get_continueTable();
            _curTalbe = TableMessageEvent.m_gameTable;
            _gproxy.Func_InitSoundNumber(_curTalbe.GetTableSiteByDSite(0).m_player.userSex);

            _gproxy.EmptyTableMessage = false;

            SendNotification("SettlementMediatorhide");

            // If a settlement is still playing, its coroutines are stopped and the hand and
            // settlement views are torn down before the seats are rebuilt, so old results do not
            // overlay the new table.
            if (_gproxy.SettlementPlaying)
            {
                CoroutineManager.Instance.Stop();
                _gproxy.SettlementPlaying = false;
                SendNotification("SettlementMediatorhide");
                SendNotification("HandCardMediatorhide");
                SendNotification("DeskPlayerInfoMediatorshow");

                _gproxy.Func_ResetCardData();
            }

            GAGameProxy gameproxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gameproxy.waitingState = false;
            _players = _gproxy.Players;

            // Reuses the proxy's dictionary when there is one, so clearing it also empties
            // _gproxy.Players. When the proxy has none, the new dictionary is held only in
            // _players.
            if (_players == null)
            {
                _players = new Dictionary<GAPlayerSite, GameMember>();
            }
            else
            {
                _players.Clear();
            }

            SendNotification("closepregameresult");

            Debug.Log("InitPlayerInfo--------------MySite--------" + _curTalbe.GetTableSiteByDSite(0).m_player.getCurMoney());
            // MySite is always added from seat 0; Add cannot hit a duplicate key because the
            // dictionary was cleared above. Opposite is added only when seat 1 exists, so an empty
            // opposite seat leaves one entry.
            _players.Add(GAPlayerSite.MySite, _curTalbe.GetTableSiteByDSite(0).m_player);
            TableSite tablesite = _curTalbe.GetTableSiteByDSite(1);
            if (tablesite != null)
            {
                _players.Add(GAPlayerSite.Opposite, tablesite.m_player);
                _gproxy.Func_SetFriendSoundNumber(GAPlayerSite.Opposite, tablesite.m_player.userSex);
            }

            SendNotification("DeskPlayerInfoMediatorupdate role info");
            SendNotification("GameMenuMediatorshow waiting", false);
            SendNotification("SettlementMediatorhide");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorset friend info");
            SetLuckBox();
        }

        /// <summary>
        /// 重初始化玩家数据
        /// </summary>
        public override void Func_ReInitPlayerInfo()
        {
            // Re-init does not rebuild _players the way Func_InitPlayerInfo does; it defers
            // entirely to RefreshPlayerInfo.
            RefreshPlayerInfo();
        }

        /// <summary>
        /// 等待其他玩家准备
        /// </summary>
        public override void Func_WaitPeople()
        {
            // Runs the base wait logic, then sends the sit-down request and marks the game as not
            // finished.
            base.Func_WaitPeople();
            XDataMessage.click_site_down();
            _gproxy.IsGameFinish = false;
        }

        /// <summary>
        /// command-20000
        /// </summary>
        public override void Func_DealCards(string msg)
        {
            base.Func_DealCards(msg);

            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("GameMenuMediatorfriend mode");
            SendNotification("GameMenuMediatorhide friend button");
            SendNotification("DeskPlayerInfoMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide ready icon");
            SendNotification("ChatMediatorshow");

            // Assumes msg is non-empty, since msg[0] throws otherwise. A leading '0' disables seat
            // clicks and hides the care cards, '2' enables clicks, and any other character leaves
            // the click state as set above.
            char ch = msg[0];
            if (ch.Equals('0'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click", false);
                SendNotification("PlayerCareMediatorhide card");
            }
            if (ch.Equals('2'))
            {
                SendNotification("DeskPlayerInfoMediatorcan click");
            }
            SendNotification("AlertMediatorexitallalert");
        }

        /// <summary>
        /// 初始化游戏
        /// </summary>
        /// <param name="msg"></param>
        public override void InitGame(string msg)
        {
            // No friend-mode extras; the base handles game initialisation unchanged.
            base.InitGame(msg);
        }

        /// <summary>
        /// 玩家准备好
        /// </summary>
        public override void IsReady()
        {
            // The base IsReady is not called; the only reaction to readiness is the "start give
            // cards" notification.
            SendNotification("start give cards");
        }

        /// <summary>
        /// 游戏结束初始化视图
        /// </summary>
        public override void GameEndInitView()
        {
            base.GameEndInitView();

            // Shows the settlement with a false argument and hides the lucky box after the base
            // end-of-game view reset.
            SendNotification("SettlementMediatorshow", false);

            SendNotification("openluckybox", LuckyType.Hide);
        }

        public override void Func_Init()
        {
            // Clears the shared players dictionary and the load list, resets UI, input, models and
            // current info, then sets up the room view.
            _gproxy.Players.Clear();
            InitUI();
            _loadList.Clear();
            InputMng.instance.TouchStart();
            InitModelAndAnimation();
            _gproxy.CurInfo.Func_Reset();

            //初始化DeskMediator信息
            GameRoom room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            // With no current room, the method returns here and skips the door or desk setup, the
            // loading cleanup, the friend-mode notifications and DealGameFinish.
            if (room == null) return;

            SendNotification("DeskMediatorsetroominfo", room);

            // The door-opening sequence plays only on the first entry and only when no game is
            // running, because _isOpenedDoor is set straight away. WaitforOpenDoorEffect carries
            // on after the camera animation.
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
                // On later entries, or while a game is running, the desk appears directly and the
                // player goes straight to waiting.
                ShowDesk();

                GAUILoading.InstanceVar.Func_Hide("gamebase loadassets");
                GAUIMask.InstanceVar.Func_UnLock("gamebase loadassets");

                Func_WaitPeople();
                GAGameCamera.InstanceVar.Func_RefreshPositionToEffectFinish();
            }

            // The recovery overlay is always hidden first. It is shown again just below only when
            // a game is still in progress, so the loading label and mask stay up until recovery
            // data arrives.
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

            // Its result is ignored here; if the friend game has already ended, it shows the final
            // settlement on top of the freshly initialised view.
            DealGameFinish();
        }

        /// <summary>
        /// 重置UI
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();

            // An empty list is sent as the card positions, which leaves no positions set for the
            // care cards at this point.
            List<Transform> list = new List<Transform>();
            SendNotification("PlayerCareMediatorset card position", list);
            // The as-cast result is used without a null check, so GameMenuMediator must already be
            // registered before InitUI runs.
            GAGameMenuMediator gamemenu = Facade.RetrieveMediator("GameMenuMediator") as GAGameMenuMediator;
            SendNotification("ChatMediatorsetmictransform", gamemenu.Func_GetMicPosition());

            SendNotification("PlayerCareMediatorset render quene", 2945);

            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("DeskPlayerInfoMediatorcan click");
            SendNotification("ChatMediatorshow");
        }

        /// <summary>
        /// command-20012
        /// 新局开始初始化位置信息 
        /// </summary>
        public override void InitPosition(string msg)
        {
            // After the base and proxy handle the message, its first character is dropped and the
            // rest is split on commas. Index 5 holds the banker value, so at least six fields must
            // follow. For example, "Xa,b,c,d,e,f" gives strs[5] = "f".
            base.InitPosition(msg);

            _gproxy.Func_InitPositionTwo(msg);

            char[] cs = { ',' };
            string[] strs = msg.Substring(1).Split(cs);
            ShowBankerInfo(strs[5]);
        }

        public override void ShowBankerInfo(string val)
        {
            // When the special play-ways list has at least two entries and its second entry is 3,
            // nothing is shown and the method returns.
            List<int> wayList = FriendTable.GetSpePlayWays();

            if (wayList != null && wayList.Count > 1 && wayList[1] == 3)
            {
                return;
            }

            // Any value except "8" and "9" shows the SetBanker waiting prompt; those two values
            // show nothing.
            if (val != "8" && val != "9")
            {
                SendNotification("SetBankerMediatorshow zuo la pao ti waiting");
            }
        }

        /// <summary>
        /// 游戏中退回
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            // If the friend game has already ended, DealGameFinish has shown the final result and
            // the restore is abandoned.
            if (DealGameFinish())
            {
                return;
            }

            // Remove(2) keeps only the first two characters, so cmd must be at least two
            // characters long or an exception is thrown.
            string subcmd = cmd.Remove(2);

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

            // Subtracting 48 turns the second character into its digit value. For example, "X0..."
            // gives 0, which only hides the recovery overlay and returns without calling the base
            // restore, while "X3..." gives 3 and continues.
            if (subcmd[1] - 48 < 1)
            {
                GAUILoading.InstanceVar.Func_Hide("recoverygame");
                GAUIMask.InstanceVar.Func_UnLock("recoverygame");
                return;
            }

            // The base restore runs only after every hand, banker and settlement view has been
            // cleared above. The friend-mode menu state is then applied over whatever the base
            // showed.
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
        /// 加轮玩法方法0
        /// </summary>
        public override void Func_OnSiteDown(int usite)
        {
            // The usite argument is not used; every seat is re-read from the game table instead.
            // Enum values above 1 are skipped, value 1 maps to Opposite, and any other remaining
            // value is used as the site itself.
            foreach (GAPlayerSite site in Enum.GetValues(typeof(GAPlayerSite)))
            {
                int s = (int)site;
                if (s > 1)
                {
                    continue;
                }

                TableSite tableSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite((int)site);
                if (tableSite != null)
                {
                    Debug.Log("OnSiteDown : " + tableSite + "   ========= user=" + tableSite.m_player.username + "," + tableSite.m_player.wx_userimg);
                    GAPlayerSite player = GAPlayerSite.MySite;

                    if (s == 1)
                    {
                        player = GAPlayerSite.Opposite;
                    }
                    else
                    {
                        player = site;
                    }

                    // Overwrites an existing entry instead of calling Add, so a repeated sit-down
                    // event for the same seat does not throw. _players must already exist, as it
                    // is set in Func_InitPlayerInfo.
                    if (_players.ContainsKey(player))
                    {
                        _players[player] = tableSite.m_player;
                    }
                    else
                    {
                        _players.Add(player, tableSite.m_player);
                    }

                    _gproxy.Func_SetFriendSoundNumber(player, tableSite.m_player.userSex);
                }
            }
            SendNotification("DeskPlayerInfoMediatorupdate role info");
        }

        /// <summary>
        /// 加轮玩法方法1
        /// </summary>
        /// <param name="usite"></param>
        public override void Func_OnSiteStandUp(int usite,bool isKicked = false)
        {
            // Uses the same seat mapping as Func_OnSiteDown: seat 1 becomes Opposite, and any
            // other number is cast directly to GAPlayerSite.
            GAPlayerSite player = GAPlayerSite.MySite;
            if (usite == 1)
            {
                player = GAPlayerSite.Opposite;
            }
            else
            {
                player = (GAPlayerSite)usite;
            }

            // The care cards are hidden using the proxy's own seat mapping, not the local player
            // variable computed above.
            SendNotification("PlayerCareMediatorhide card by site", (int)(_gproxy.Func_GetPlayerSite(usite)));

            // When seat 0 stands and the local user is not the room owner, the client logs out of
            // the room. A kick shows an alert whose confirm action is ConfirmKickedOut; otherwise
            // the method goes straight back to the lobby. Returning skips the seat and sound
            // cleanup below.
            if (!FriendTable.MyIsRoomOwner() && usite == 0)
            {
                XDataMessage.m_GameClient.LogoutGameRoom();

                if(isKicked)
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"),GATextManager.Instance.GetByID("280015"),GATextManager.Instance.GetByID("260007"),ConfirmKickedOut, false));
                else
                    ConfirmKickedOut();
                return;
            }

            // The sound number is removed before the null check on _players, so it is cleared even
            // when no player dictionary exists yet.
            _gproxy.Func_RemoveSoundNumber(player);
            if (_players == null) return;

            if (_players.ContainsKey(player))
            {
                _players.Remove(player);
            }

            // The role-info and friend-button refresh runs only for seats other than 0.
            if (usite != 0)
            {
                SendNotification("DeskPlayerInfoMediatorupdate role info");
                SendNotification("GameMenuMediatorupdate friend button");
            }
        }

        /// <summary>
        /// 被开除返回大厅
        /// </summary>
        private void ConfirmKickedOut()
        {
            // Called either directly on a plain stand-up or as the confirm callback of the
            // kicked-out alert.
            SendNotification("back lobby");
        }

        /// <summary>
        /// 其他玩家准备好的消息
        /// </summary>
        /// <param name="usite"></param>
        public override void Func_OnUserReady(int usite,int isReady)
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");

            // A ready event from seat 0 re-applies friend mode to the menu. The friend button is
            // refreshed only while the game count is still 0.
            if (usite == 0)
            {
                SendNotification("GameMenuMediatorfriend mode");
            }

            if(_gameproxy.GetGameCount == 0)
            {
                SendNotification("GameMenuMediatorupdate friend button");
            }
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        public override void Func_End()
        {
            SendNotification("DeskPlayerInfoMediatorupdate role info");

            FriendEndScore score = FriendTable.GetFriendEndScore();
            // Without a final friend score, the table is cleared if the player has stood up, and
            // play moves on to the next round via Func_Continue. With a score, the help,
            // friend-table and settlement panels are hidden. Both paths then show the friend-table
            // settlement.
            if (score == null)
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
        /// 继续游戏
        /// </summary>
        public override void Func_Continue(bool flag)
        {
            // Tears down the hand and banker views, resets per-round proxy state and card data,
            // and marks _autoContinue so the next round can start.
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

            // Any exception from these two client calls is discarded, and the method returns
            // normally.
            try
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(_gproxy.WaitForOut);
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 退回大厅
        /// </summary>
        public override void Func_BackLobby()
        {
            // The room is left only while the chat connection is up. The role and table ids go
            // through Convert.ToInt32, which throws on non-numeric or out-of-range strings. The
            // disconnect is sent in every case before the base returns to the lobby.
            if (chatproxy.Connected)
            {
                int roleId = Convert.ToInt32(_pProxy.MyInfo.UserIDVar);
                int roomId = Convert.ToInt32(FriendTable.GetCurFriendTableId());

                SendNotification("leavechatroom", new GAChatPack(roleId, roomId));
            }
            SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }

        /// <summary>
        /// 卸载登陆层
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            // Destroys the four mediators this mode loads, then clears the banker infos;
            // BankerProxy must be registered or the cast result is null. The base unload runs
            // last.
            SendNotification("PlayerCareMediatordestroy");
            SendNotification("FriendTableMediatordestroy");
            SendNotification("ChatMediatordestroy");
            SendNotification("GPSMediatordestroy");

            GABankerProxy bankerproxy = Facade.RetrieveProxy("BankerProxy") as GABankerProxy;
            bankerproxy.BankerInfos.Clear();

            base.Func_BackLoginUnLoad();
        }

        public override void Func_RecordValume(int cur)
        {
            // Passes the volume level on to the game menu.
            SendNotification("GameMenuMediatorupdate sound volume", cur);
        }

        public override void Func_PlayVoice(string id, int length)
        {
            // Packs both values into one comma-separated string; for example, id "a1" and length 5
            // give "a1,5".
            string info = id + "," + length;
            SendNotification("DeskPlayerInfoMediatorplay voice", info);
        }

        public override void Func_VoiceError(int type)
        {
            // Type 0 and type 1 each show the same alert title with a different message text; any
            // other type is ignored.
            switch (type)
            {
                case 0:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280033")));
                    break;
                case 1:
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280034")));
                    break;
            }
        }

        /// <summary>
        /// 点击找到房间按钮恢复游戏
        /// </summary>
        public override void Func_RecoveryGameAtEnd(ArrayList dataMessages)
        {
            // Stops running coroutines and background sound, tears down the hand, banker,
            // settlement and panel views, shows the bare desk, and finally checks whether the
            // friend game has already ended.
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
            SendNotification("PlayerCareMediatorhide");
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("DeskPlayerInfoMediatorcan click");
            SendNotification("DeskMediatorstop update position");
            SendNotification("DeskMediatorshow");
            SendNotification("DeskPlayerInfoMediatorhide info");

            DealGameFinish();
        }

        private bool DealGameFinish()
        {
            // Returns true only when the friend game state is 2 or more and a final score exists;
            // in that case Func_End has already shown the result. Func_Restitution and
            // Func_RecoveryGame return early on true, while Func_Init and Func_RecoveryGameAtEnd
            // ignore the result.
            bool isFinish = false;
            FriendEndScore score = FriendTable.GetFriendEndScore();
            int state = FriendTable.GetFriendGameState();
            //message is out of dataï¼Œdisplay game end
            if (state >= 2 && score != null)
            {
                Func_End();
                isFinish = true;
            }
            return isFinish;
        }

        public override void Func_CleatTable()
        {
            // While a settlement is playing, the desk is left as it is rather than replaced by the
            // empty desk. The last-card effect and recovery overlay are always cleared.
            if (!_gproxy.SettlementPlaying)
            {
                Func_ShowEmptyDesk();
            }
            GALastCardEffectManager.Instance.Func_HideEffect();
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        public override void Func_Settlement(string msg)
        {
            // The friend and help panels and the game menu are hidden before the base settlement
            // shows its own view.
            SendNotification("GameMenuMediatorhide friend info");
            SendNotification("FriendTableMediatorhide");
            SendNotification("HelpMediatorHide");
            SendNotification("GameMenuMediatorhide");

            base.Func_Settlement(msg);
        }

        public override void Func_AutoPlayState(string msg)
        {
            // The care cards are hidden after the base handles the auto-play state.
            base.Func_AutoPlayState(msg);
            SendNotification("PlayerCareMediatorhide card");
        }

        public override void Func_DealCommandsH(string cmd)
        {
            // Same pattern as Func_AutoPlayState: the base handles the command first, then the
            // care cards are hidden.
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

            // The first comma field is the site number; Convert.ToInt32 throws if it is not
            // numeric. Only events on the local player's seat hide the friend, help and care-card
            // panels.
            string[] strs = msg.Split(',');
            //c,site,sub_command,card
            GAPlayerSite site = (GAPlayerSite)Convert.ToInt32(strs[0]);
            if (site == GAPlayerSite.MySite)
            {
                SendNotification("GameMenuMediatorhide friend info");
                SendNotification("PlayerCareMediatorhide card");
                SendNotification("FriendTableMediatorhide");
                SendNotification("HelpMediatorHide");
            }
        }

        /// <summary>
        /// 分享成功之后 发送请求
        /// </summary>
        public override void Func_ShareFinish()
        {
            // Forwards the share result to the friend table mediator.
            SendNotification("FriendTableMediatorshare finish");
        }

        /// <summary>
        /// AA支付后的发送请求之后的回调
        /// </summary>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
        }

        public override void InitGameEnd(List<string> list)
        {
            // Seat clicks are re-enabled after the base sets up the end-of-game state.
            base.InitGameEnd(list);

            SendNotification("DeskPlayerInfoMediatorcan click");
        }

        public override void Func_RecoveryGame()
        {
            // Player info is refreshed first. If the friend game has ended, the final result is
            // shown and no recovery overlay appears. Otherwise, current info is reset unless a
            // settlement is playing, and the recovery overlay is locked until another path, such
            // as Func_CleatTable, hides it.
            Func_ReInitPlayerInfo();

            if (DealGameFinish())
            {
                return;
            }

            if (!_gproxy.SettlementPlaying)
            {
                _gproxy.CurInfo.Func_Reset();
            }

            GAUILoading.InstanceVar.Func_Show("recoverygame", 51);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 50);

            SendNotification("GameMenuMediatorupdate time");
        }

        protected override void WaitForTime()
        {
            // After the base wait, the luck box button is enabled.
            base.WaitForTime();

            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
        }

        public override void Func_NetWorkDelayNotify(string state)
        {
            // State "1" shows a delay alert through the facade singleton; state "0" and any other
            // value do nothing.
            if (state == "1") {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2.0f, MsgType.Nomal)); 
            } else if (state == "0") {

            }
        }

        /// <summary>
        /// The empty body means calls through this class do nothing; BaseShowDealAutoMessage still
        /// reaches the inherited version.
        /// </summary>
        protected override void ShowDealAutoMessage()
        {

        }

        public override void Func_SetGiveUpTip(bool state)
        {
            // Sends the same flag to both the settlement view and the game menu so their give-up
            // tips stay in step.
            SendNotification("SettlementMediatorset give up tip", state);
            SendNotification("GameMenuMediatorset give up tip", state);
        }

        public override void Func_NetWork(string msg)
        {
            if (msg == null || msg.Length < 3)
            {
                return;
            }

            char test = msg[0];
            // Layout is one digit for the site, one digit for a flag, then a number. Messages
            // without the number are dropped by the check above.
            int site = Convert.ToInt32(test.ToString());

            char flag = msg[1];
            int secondFlag = Convert.ToInt32(flag.ToString());

            string str = msg.Substring(2);
            int num = Convert.ToInt32(str);

            // Seat 1 is sent as "2". For example, "1045" gives site 2, flag 0 and num 45, which
            // starts the store timer with 45 for "2". Any other flag does nothing, and a non-digit
            // character makes Convert.ToInt32 throw.
            if (site == 1)
            {
                site = 2;
            }

            if (secondFlag == 0)
            {
                SendNotification("HandCardMediatorstart store timer", num, site.ToString());
            }
        }

      /// <summary>
      /// This and each following Base-prefixed method call the inherited implementation directly,
      /// bypassing the override in this class. That lets other code run the base behaviour without
      /// the friend-mode steps.
      /// </summary>
      public void BaseFunc_Constructor()
      {
        base.Func_Constructor();
      }

      public void BaseRegisterMediator()
      {
        base.RegisterMediator();
      }

      public void BaseFunc_InitLoadList()
      {
        base.Func_InitLoadList();
      }

      public void BaseInitLoadCallBack()
      {
        base.InitLoadCallBack();
      }

      public void BaseLoadSceneFinish()
      {
        base.LoadSceneFinish();
      }

      public void BaseFunc_InitPlayerInfo()
      {
        base.Func_InitPlayerInfo();
      }

      public void BaseFunc_ReInitPlayerInfo()
      {
        base.Func_ReInitPlayerInfo();
      }

      public void BaseFunc_WaitPeople()
      {
        base.Func_WaitPeople();
      }

      public void BaseFunc_DealCards(string msg)
      {
        base.Func_DealCards(msg);
      }

      public void BaseInitGame(string msg)
      {
        base.InitGame(msg);
      }

      public void BaseIsReady()
      {
        base.IsReady();
      }

      public void BaseGameEndInitView()
      {
        base.GameEndInitView();
      }

      /// <summary>
      /// Runs only the base Func_Init, so the room info, door effect, recovery overlay and
      /// DealGameFinish check added above do not happen.
      /// </summary>
      public void BaseFunc_Init()
      {
        base.Func_Init();
      }

      public void BaseInitUI()
      {
        base.InitUI();
      }

      public void BaseInitPosition(string msg)
      {
        base.InitPosition(msg);
      }

      public void BaseShowBankerInfo(string val)
      {
        base.ShowBankerInfo(val);
      }

      public void BaseFunc_Restitution(string cmd)
      {
        base.Func_Restitution(cmd);
      }

      public void BaseFunc_OnSiteDown(int usite)
      {
        base.Func_OnSiteDown(usite);
      }

      /// <summary>
      /// Unlike the override, isKicked has no default here, so callers must always pass it.
      /// </summary>
      public void BaseFunc_OnSiteStandUp(int usite, bool isKicked)
      {
        base.Func_OnSiteStandUp(usite, isKicked);
      }

      public void BaseFunc_OnUserReady(int usite, int isReady)
      {
        base.Func_OnUserReady(usite, isReady);
      }

      public void BaseFunc_End()
      {
        base.Func_End();
      }

      public void BaseFunc_Continue(bool flag)
      {
        base.Func_Continue(flag);
      }

      public void BaseFunc_BackLobby()
      {
        base.Func_BackLobby();
      }

      public void BaseFunc_BackLoginUnLoad()
      {
        base.Func_BackLoginUnLoad();
      }

      public void BaseFunc_RecordValume(int cur)
      {
        base.Func_RecordValume(cur);
      }

      public void BaseFunc_PlayVoice(string id, int length)
      {
        base.Func_PlayVoice(id, length);
      }

      public void BaseFunc_VoiceError(int type)
      {
        base.Func_VoiceError(type);
      }

      public void BaseFunc_RecoveryGameAtEnd(ArrayList dataMessages)
      {
        base.Func_RecoveryGameAtEnd(dataMessages);
      }

      public void BaseFunc_CleatTable()
      {
        base.Func_CleatTable();
      }

      public void BaseFunc_Settlement(string msg)
      {
        base.Func_Settlement(msg);
      }

      public void BaseFunc_AutoPlayState(string msg)
      {
        base.Func_AutoPlayState(msg);
      }

      public void BaseFunc_DealCommandsH(string cmd)
      {
        base.Func_DealCommandsH(cmd);
      }

      public void BaseFunc_DealCommandsI(string cmd)
      {
        base.Func_DealCommandsI(cmd);
      }

      public void BaseFunc_CardEvent(string msg)
      {
        base.Func_CardEvent(msg);
      }

      public void BaseFunc_ShareFinish()
      {
        base.Func_ShareFinish();
      }

      public void BaseFunc_TakeInCallBack(int tableid, int err_code, string err_msg)
      {
        base.Func_TakeInCallBack(tableid, err_code, err_msg);
      }

      public void BaseInitGameEnd(List<string> list)
      {
        base.InitGameEnd(list);
      }

      public void BaseFunc_RecoveryGame()
      {
        base.Func_RecoveryGame();
      }

      public void BaseWaitForTime()
      {
        base.WaitForTime();
      }

      public void BaseFunc_NetWorkDelayNotify(string state)
      {
        base.Func_NetWorkDelayNotify(state);
      }

      /// <summary>
      /// The only route to the base ShowDealAutoMessage, since the override above is empty.
      /// </summary>
      public void BaseShowDealAutoMessage()
      {
        base.ShowDealAutoMessage();
      }

      public void BaseFunc_SetGiveUpTip(bool state)
      {
        base.Func_SetGiveUpTip(state);
      }

      /// <summary>
      /// Skips the message parsing and store-timer start done by the override above.
      /// </summary>
      public void BaseFunc_NetWork(string msg)
      {
        base.Func_NetWork(msg);
      }
    }
}
