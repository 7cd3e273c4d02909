/*
 * Runs the friend-table variant of a four-seat card game scene by overriding base-class lifecycle
 * and network hooks, and turns each event into named notifications for UI mediators (desk, menu,
 * settlement, luck box, chat, GPS). Loading registers Func_LoadBunlefinish as each mediator's
 * callback before sending that mediator's load notification. Seat and round state is read from
 * FriendTable, TableMessageEvent.m_gameTable and the inherited ddzproxyVar. GameClient.IsOnPlaying
 * and FriendTable.GetGameCount decide whether the pre-game ready buttons or the between-round
 * settlement buttons are shown. Func_End serves as a shared reset of timers, icons and buttons,
 * and Func_Init, Func_OnUserReady, Func_DealCards and Func_BackGameException all call it.
 */
using VelneRel;
using PelleVex;
using Common;
using RenvoVio;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using XLua;
using GameClient = RenvoVio.BaseCom.GameClient;

namespace VeltaVia
{
    /// <summary>
    /// 4人好友桌游戏基类
    /// </summary>
    [Hotfix]
    public class GAFourJzdFriendTableGameBase : GAFourJzdGameBase
    {
        #region private fields

        /// <summary>
        /// Chat proxy looked up once in the constructor.
        /// </summary>
        private GAChatproxy chatproxyVar;

        #endregion

        #region public methods

        public GAFourJzdFriendTableGameBase()
        {
            // The `as` cast leaves the field null, without throwing, when the proxy registered as
            // "Chatproxy" is not a GAChatproxy.
            this.chatproxyVar = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }
        /// <summary>
        /// 初始化加载列表
        /// </summary>
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
        }

        /// <summary>
        /// 初始化非通用资源值加载列表
        /// </summary>
        public override void Func_InitLoadNonCommonList()
        {
            // Each name matches a mediator whose load is requested in Func_LoadSceneFinish or
            // Func_LoadNonCommonRes.
            pm.bundleNameVar.Add("LuckBoxMediator");
            pm.bundleNameVar.Add("ChatMediator");
            pm.bundleNameVar.Add("JzdFriendTableMediator");
        }
        /// <summary>
        /// 加载
        /// </summary>
        public override void Func_Load()
        {
            base.Func_Load();
        }

        /// <summary>
        /// 加载场景完成
        /// </summary>
        public override void Func_LoadSceneFinish()
        {
            base.Func_LoadSceneFinish();

            // The callback is set before the load notification is sent, so it is already
            // registered when the mediator handles that notification.
            GAMediatorBase.Func_SetMediatorCallBack("JzdFriendTableMediator", Func_LoadBunlefinish);
            SendNotification("JzdFriendTableMediatorload");
        }

        /// <summary>
        /// 加载非通用资源
        /// </summary>
        public override void Func_LoadNonCommonRes()
        {
            // Same register-then-load pattern as Func_LoadSceneFinish, repeated for three
            // mediators that all report back to Func_LoadBunlefinish.
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", Func_LoadBunlefinish);
            SendNotification("LuckBoxMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", Func_LoadBunlefinish);
            SendNotification("ChatMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", Func_LoadBunlefinish);
            SendNotification("GPSMediatorload");
        }

        /// <summary>
        /// 初始化界面事件
        /// </summary>
        public override void Func_Init()
        {
            base.Func_Init();

            // After the base init, chat is shown and the luck box is refreshed, enabled and given
            // panel depth 4, and then Func_End puts the table into its idle, not-playing layout.
            SendNotification("ChatMediatorshow");

            SendNotification("openluckybox", LuckyType.Update);
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            SendNotification("LuckBoxMediatorsetluckboxbuttonpaneldepth", 4);

            Func_End();
        }

        /// <summary>
        /// 初始化非通用界面数据
        /// </summary>
        public override void Func_InitNonCommonRes()
        {
            // The mic and luck box positions are set before the friend table panel is shown.
            SendNotification("JzdMenuMediatorinit_micposition");
            SendNotification("JzdMenuMediatorinit_ftableluckboxposition");

            SendNotification("JzdFriendTableMediatorshow");
        }

        /// <summary>
        /// 初始化玩家信息
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            // Seats are repainted first, and then the hall-side client
            // (RenvoVio.GameHall.GameClient, not the aliased BaseCom one) is asked to start
            // fetching continue-table data.
            Func_FlushPlayer();
            RenvoVio.GameHall.GameClient.start_get_continueTable();
        }

        /// <summary>
        /// 恢复游戏
        /// </summary>
        public override void Func_RecoveryGame()
        {
            base.Func_RecoveryGame();

            // The base recovery runs first, and then seats are repainted from the recovered table.
            Func_FlushPlayer();
        }

        /// <summary>
        /// 等待玩家
        /// </summary>
        public override void Func_WaitPeople()
        {
            // When recovery is possible, a loading screen and a mask both keyed "recoverygame" are
            // raised, and Func_DealCards releases that key once cards arrive.
            XDataMessage.click_site_down();
            if (ddzproxyVar.CanRecoveryGameVar)
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
                XDataMessage.m_GameClient.CanRecoveryGame();
            }
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);
        }

        /// <summary>
        /// 玩家坐下
        /// </summary>
        /// <param name="usite"></param>
        public override void Func_OnSiteDown(int usite)
        {
            // The display seat is resolved to a TableSite, and nothing happens when the lookup
            // returns null.
            TableSite _loc_2 = TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
            if (_loc_2 != null)
            {
                SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(usite, true));
                SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(usite, _loc_2.m_player.username, _loc_2.m_player.iUserID.ToString(), _loc_2.m_player.wx_userimg));

                SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

                // The GPS mediator gets the arrival flag "1" only before the first game, when no
                // round is being played, and only for seats other than 0, the seat this class
                // treats as the local player.
                if (FriendTable.GetGameCount() == 0 && usite != 0 && !GameClient.IsOnPlaying())
                {
                    SendNotification("GPSMediatorset_site_down", usite, "1");
                }
            }
        }

        /// <summary>
        /// 玩家站起
        /// </summary>
        /// <param name="usite"></param>
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            // A non-owner seeing seat 0 stand up means the local player has left the room. Kicked
            // players get an alert whose confirm button calls Func_ConfirmKickedOut, and the
            // others go straight back to the lobby. Every other case, the owner's own seat
            // included, clears that seat's display.
            if (FriendTable.MyIsRoomOwner() == false && usite == 0)
            {
                XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked == true)
                {
                    //主人把你踢出去啦
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), Func_ConfirmKickedOut, false));
                }
                else
                {
                    Func_ConfirmKickedOut();//主人结算房间啦
                }
            }
            else
            {
                SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(usite, false));
                SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(usite, string.Empty, string.Empty, string.Empty));
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(usite, string.Empty));

                // Ready labels and button visibility are recomputed because the vacated seat no
                // longer counts as ready.
                Func_UpdateReadyState();

                // Mirrors Func_OnSiteDown but sends "0" so the GPS view marks the seat as left.
                if (FriendTable.GetGameCount() == 0 && usite != 0 && !GameClient.IsOnPlaying())
                {
                    SendNotification("GPSMediatorset_site_down", usite, "0");
                }
            }
        }

        /// <summary>
        /// Called either as the alert confirm callback or directly, and both paths end with the
        /// "back lobby" notification.
        /// </summary>
        private void Func_ConfirmKickedOut()
        {
            SendNotification("back lobby");
        }

        /// <summary>
        /// 玩家是否已经准备
        /// </summary>
        /// <param name="usite"></param>
        /// <param name="isReady"></param>
        public override void Func_OnUserReady(int usite, int isReady)
        {
            // The local ready button is only updated before the first game. Once at least one game
            // has been played, a ready from seat 0 runs Func_End to reset the board for the next
            // round.
            if (usite == 0 && FriendTable.GetGameCount() == 0)
            {
                SendNotification("JzdMenuMediatorupdate_readybutton", isReady == 1);
            }

            if (FriendTable.GetGameCount() != 0 && usite == 0)
            {
                Func_End();
            }

            SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
            Func_UpdateReadyState();


        }

        /// <summary>
        /// 更新准备状态
        /// </summary>
        public override void Func_UpdateReadyState()
        {
            // Walks every seat, puts the ready label on those whose site state is 6, and counts
            // them.
            string _textinfoId = string.Empty;
            int _readyCount = 0;
            for (int i = 0; i < this.ddzproxyVar.SiteCountVar; ++i)
            {
                var _loc_2 = FriendTable.GetTableSiteByDSite(i);
                if (_loc_2 != null)
                {
                    _textinfoId = _loc_2.g_site_state == 6 ? TextInfo.ready : string.Empty;

                    if (_loc_2.g_site_state == 6)
                    {
                        _readyCount++;
                    }
                }
                else
                {
                    _textinfoId = string.Empty;
                }

                // Each seat gets a label every pass, and empty or not-ready seats get an empty id,
                // which clears any stale label.
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, _textinfoId));
            }

            // With SiteCountVar = 4, a count of 4 hides the friend-table buttons, and a count of 0
            // to 2 before the first game shows them. A count of exactly 3 matches neither branch,
            // so the buttons keep whatever state they had.
            if (_readyCount > this.ddzproxyVar.SiteCountVar - 1)
            {
                this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
            }
            else if (_readyCount < this.ddzproxyVar.SiteCountVar - 1 && FriendTable.GetGameCount() == 0)
            {
                this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", true);
            }
        }

        /// <summary>
        /// 一小局结束
        /// </summary>
        /// <param name="str"></param>
        public override void Func_Settlement(string str)
        {
            // The luck box effect plays only while the friend table has not reached its end.
            if (GAGameProxy.IsFriendTableEnd == false)
            {
                SendNotification("openluckybox", LuckyType.ToPlayEffect);
            }

            base.Func_Settlement(str);
            // The stored first-player position is reset to -1 after the base settlement, and
            // Func_DealCards resets it the same way.
            this.ddzproxyVar.NpreFirstOnePosiVar = -1;
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
            SendNotification("PlayerCareMediatorhide card");

            SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");


            // Sends each seat the same -1f/false TimeInfo that Func_End, Func_CardEvent and
            // Func_PlayCard send. Func_NetWork is the only method here that passes a positive time
            // with true.
            for (int i = 0; i < this.ddzproxyVar.SiteCountVar; ++i)
            {
                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(i, -1f, false));
            }

            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 清空桌子
        /// </summary>
        public override void Func_CleatTable()
        {
            // Clearing the table here only hides the empty-desk markers.
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);
        }

        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_Restitution(string cmd)
        {
            // The settlement buttons are set before the base restitution runs, shown when no round
            // is in progress and hidden otherwise.
            SendNotification("JzdSettlementMediatorsetftablebuttons", !GameClient.IsOnPlaying());
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");


            base.Func_Restitution(cmd);

            // Between rounds, the ready labels and the continue button are refreshed. During a
            // round, the room info and the settlement panel are closed instead.
            if (GameClient.IsOnPlaying() == false)
            {
                Func_UpdateReadyState();
                SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
            }
            else
            {
                this.SendNotification("JzdSettlementMediatorhideroominfo");
                this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            }

            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 恢复非通用游戏逻辑
        /// </summary>
        public override void Func_RestitutionNonCommonRes()
        {
        }

        /// <summary>
        /// 退出大厅
        /// </summary>
        public override void Func_BackLobby()
        {
            // The user id and table id go through Convert.ToInt32, which throws when a value
            // cannot be parsed or is outside Int32 range.
            var _loc_1 = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            int _userId = Convert.ToInt32(_loc_1.MyInfo.UserIDVar);
            int _fTableId = Convert.ToInt32(FriendTable.GetCurFriendTableId());
            // Leaving the chat room is requested before the disconnect notification, so the leave
            // is sent before the chat connection is told to close.
            SendNotification("leavechatroom", new GAChatPack(_userId, _fTableId));
            SendNotification("disconnectchatservercmd");

            base.Func_BackLobby();
        }

        /// <summary>
        /// 返回到登陆界面
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            // Destroys the GPS, chat, friend-table and player-care mediators before the base
            // unload runs.
            SendNotification("GPSMediatordestroy");
            SendNotification("ChatMediatordestroy");
            SendNotification("JzdFriendTableMediatordestroy");
            SendNotification("PlayerCareMediatordestroy");

            base.Func_BackLoginUnLoad();
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        /// <param name="siteFrom"></param>
        /// <param name="siteTo"></param>
        /// <param name="type"></param>
        /// <param name="count"></param>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            base.Func_UsedProps(siteFrom, siteTo, type, count);
        }

        /// <summary>
        /// 发牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_DealCards(string cmd)
        {
            // Room info, the friend-table buttons and the settlement panel are hidden before
            // Func_End and the base deal. Func_End then turns the buttons back on only when the
            // friend game state is 0.
            this.SendNotification("JzdSettlementMediatorhideroominfo");
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
            this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            this.SendNotification("JzdSettlementMediatorsetftablebuttons", false);

            Func_End();
            base.Func_DealCards(cmd);

            this.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
            // Releases every loading and mask key that may still be up, including "recoverygame"
            // from Func_WaitPeople, now that the hand has been dealt.
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");

            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

            ddzproxyVar.NpreFirstOnePosiVar = -1;
            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 游戏结束
        /// </summary>
        public override void Func_End()
        {
            base.Func_End();
            // The cancel-trustee control is hidden only when the proxy reports no round in
            // progress.
            if (this.ddzproxyVar.IsOnPlayingVar == false)
            {
                this.SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            }

            this.SendNotification("PlayerCareMediatorhide card");

            // The friend-table buttons are active only when the friend game state is 0.
            this.SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", FriendTable.GetFriendGameState() == 0);

            for (var i = 0; i < this.ddzproxyVar.SiteCountVar; ++i)
            {
                this.SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(i, -1f, false));
            }

            this.SendNotification("JzdDeskMediatorhidealldizhuicon");
            this.SendNotification("JzdDeskMediatorhideeventicons");

            // Background music is stopped, and the per-round settlement panel is closed while the
            // total settlement is shown.
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();

            this.SendNotification("JzdSettlementMediatorsetftablebuttons", false);
            this.SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            this.SendNotification("JzdFriendTableMediatorshowtotalsettlement");

            // The luck box button is re-enabled because Func_Init, Func_Settlement and similar
            // callers rely on Func_End to leave it usable.
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 发送有声聊天
        /// </summary>
        /// <param name="id"></param>
        /// <param name="length"></param>
        public override void Func_PlayVoice(string id, int length)
        {
            base.Func_PlayVoice(id, length);
            // After the base plays the voice, a chat tip is shown using the same id and length.
            SendNotification("JzdDeskMediatorplaychattips", new ChatInfo(id, length));
        }

        /// <summary>
        /// 处理hcmd命令
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_DealCommandsH(string cmd)
        {
            // When the command contains a comma, its second field is parsed as a seat and that
            // seat's timer gets the -1f/false TimeInfo. For "x,2" the seat is 2. Without a comma
            // only the base runs, and a non-numeric second field makes Convert.ToInt32 throw.
            var _loc_2 = -1;
            if (cmd.Contains(","))
            {
                string[] _loc_3 = cmd.Split(',');
                _loc_2 = Convert.ToInt32(_loc_3[1]);
                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(_loc_2, -1f, false));
            }

            base.Func_DealCommandsH(cmd);
        }

        /// <summary>
        /// 处理card
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_CardEvent(string cmd)
        {
            // Subtracting 48 turns an ASCII digit into its value, so cmd "a3…" gives seat 3. The
            // command needs at least two characters or indexing throws.
            var _loc_2 = cmd[1] - 48;
            SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(_loc_2, -1f, false));

            base.Func_CardEvent(cmd);

            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 玩家出牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_PlayCard(string cmd)
        {
            // Here the seat digit is the first character, so "2…" gives seat 2.
            var _loc_2 = cmd[0] - 48;
            SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(_loc_2, -1f, false));

            base.Func_PlayCard(cmd);
        }

        /// <summary>
        /// 查看结束时，退出游戏的处理
        /// </summary>
        /// <param name="arrayList"></param>
        public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
        {
            base.Func_RecoveryGameAtEnd(arrayList);

            // CoroutineManager.Instance.Stop is called only after the base end-of-game recovery
            // has finished.
            CoroutineManager.Instance.Stop();

        }

        /// <summary>
        /// 回到游戏，是游戏供断线的处理
        /// </summary>
        public override void Func_BackGameException()
        {
            // With no end score and a friend game state of 2 or more, the player leaves the room
            // and returns to the lobby. Every other case resets through Func_End. For example,
            // state 1 with no score, or any state with a score, runs Func_End.
            base.Func_BackGameException();
            var _loc_1 = FriendTable.GetFriendEndScore();
            if (_loc_1 == null)
            {
                if (FriendTable.GetFriendGameState() >= 2)
                {
                    XDataMessage.m_GameClient.LogoutGameRoom();
                    GameFacade.Instance.SendNotification("back lobby");
                }
                else
                {
                    Func_End();
                }
            }
            else
            {
                Func_End();
            }
        }

        /// <summary>
        /// 投降提示
        /// </summary>
        /// <param name="state"></param>
        public override void Func_SetGiveUpTip(bool state)
        {
            this.SendNotification("JzdSettlementMediatorshowsettmentbtntips", state);
        }

        /// <summary>
        /// 更新玩家的状态
        /// </summary>
        /// <param name="msg"></param>
        public override void Func_NetWork(string msg)
        {
            // Expected form: seat digit, state digit, then an integer time. "2045" gives seat 2,
            // state 0 and time 45, which shows seat 2's clock and starts a 45 timer. Messages
            // shorter than 3 characters are ignored, and a non-numeric tail makes Convert.ToInt32
            // throw.
            if (string.IsNullOrEmpty(msg) || msg.Length < 3)
            {
                return;
            }
            int index = msg[0] - 48;
            int state = msg[1] - 48;
            int time = System.Convert.ToInt32(msg.Substring(2));
            // Only state 0 with a positive time starts a timer, and any other state or time leaves
            // the seat untouched.
            if (state == 0 && time > 0)
            {
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(index, -1f, false));
                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(index, time, true));
            }
        }

        /// <summary>
        /// 刷新玩家
        /// </summary>
        public override void Func_FlushPlayer()
        {
            // Holds comma-joined lists of occupied (first) and empty (second) non-local seats,
            // which are sent to the GPS mediator at the end.
            string _loc_3 = string.Empty;
            string _loc_4 = string.Empty;

            ddzproxyVar.IsEmptyDeskVar = false;

            var _gameTable = TableMessageEvent.m_gameTable;
            for (int i = 0; i < _gameTable.site_count; ++i)
            {

                // Each seat is cleared first and redrawn only if occupied, so a player who left
                // since the last refresh does not linger.
                SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i, false));
                SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, string.Empty, string.Empty, string.Empty));

                TableSite _loc_5 = _gameTable.GetTableSiteByDSite(i);
                if (_loc_5 != null)
                {
                    SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i, true));
                    SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, _loc_5.m_player.username, _loc_5.m_player.iUserID.ToString(), _loc_5.m_player.wx_userimg));

                    if (FriendTable.GetGameCount() == 0 && i == 0)
                    {
                        SendNotification("JzdMenuMediatorupdate_readybutton", _loc_5.g_site_state == 6);
                    }

                    if (FriendTable.GetGameCount() == 0 && i != 0 && !GameClient.IsOnPlaying())
                    {
                        // With seats 1 and 3 occupied and seat 2 empty before the first game, the
                        // occupied list becomes "1,3" and the empty list "2".
                        if (string.IsNullOrEmpty(_loc_3))
                        {
                            _loc_3 = i.ToString();
                        }
                        else
                        {
                            _loc_3 = _loc_3 + "," + i.ToString();
                        }
                    }
                }
                else
                {
                    if (FriendTable.GetGameCount() == 0 && i != 0 && !GameClient.IsOnPlaying())
                    {
                        if (string.IsNullOrEmpty(_loc_4))
                        {
                            _loc_4 = i.ToString();
                        }
                        else
                        {
                            _loc_4 = _loc_4 + "," + i.ToString();
                        }
                    }
                }
            }

            SendNotification("JzdMenuMediatorshowemptydeskmens", false);
            // Friend-table buttons show before the first game and settlement buttons after it,
            // both only when no round is in progress, so at most one set is active.
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", FriendTable.GetGameCount() == 0 && !GameClient.IsOnPlaying());
            SendNotification("JzdSettlementMediatorsetftablebuttons", FriendTable.GetGameCount() != 0 && !GameClient.IsOnPlaying());

            // The continue-game button is refreshed when a round has partly ended and at least one
            // game has been played.
            if (GameClient.IsPartEnd() && FriendTable.GetGameCount() != 0)
            {
                SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
            }

            // Ready labels are only recomputed when the proxy reports no round in progress.
            if (this.ddzproxyVar.IsOnPlayingVar == false)
            {
                Func_UpdateReadyState();
            }

            this.SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
            this.SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

            if (!GameClient.IsOnPlaying())
            {
                this.SendNotification("JzdSettlementMediatorshowspecialtips");
            }

            this.SendNotification("JzdDeskMediatorshowfriendroomid");

            // The GPS lists are sent only before the first game and outside a round, and a list
            // may be an empty string when no seat matched.
            if (FriendTable.GetGameCount() == 0 && GameClient.IsOnPlaying() == false)
            {
                SendNotification("GPSMediatorFlushPlayer", _loc_4, "0");
                SendNotification("GPSMediatorFlushPlayer", _loc_3, "1");
            }

            // 打开好友桌幸运盒
            SendNotification("openluckybox", LuckyType.OpenFtableLuckBox);
            // Update follows the open request, which matches the final luck box refresh in most
            // handlers here.
            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 获取一张牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_GetCard(string cmd)
        {
            base.Func_GetCard(cmd);

            // A drawn card triggers a luck box refresh after the base handles the card.
            SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// 拆宝箱得到物品回调
        /// </summary>
        public override void Func_LuckBoxAwardCallBack()
        {
            
        }

        /// <summary>
        /// 拆螃蟹回调
        /// </summary>
        public override void Func_LuckBoxCrabCallBack(int carbCount)
        {
            
        }
    }

    #endregion

}
