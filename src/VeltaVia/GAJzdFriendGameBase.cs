/*
 * Runs the friend-table mode of the Jzd card table on top of GAJzdBarGameBase. It overrides that
 * class's lifecycle hooks and turns each table event into notifications for the desk, menu,
 * settlement, poker, GPS, chat and lucky-box mediators. Loading registers Func_LoadBunlefinish as
 * each mediator's load callback before it requests the load. Seat events and Func_FlushPlayer
 * redraw the seats and recompute ready labels through Func_UpdateReadyState, and they behave
 * differently while FriendTable.GetGameCount() is still zero. Func_End is the shared reset: it
 * runs on init, on a ready after the first game, before dealing and after exceptions.
 */
using System;
using System.Collections;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using VelneRel;
using PelleVex;
using Common;

namespace VeltaVia
{
    public class GAJzdFriendGameBase : GAJzdBarGameBase
    {
        private GAChatproxy chatproxyVar;
          public GAJzdFriendGameBase()
        {
            // RetrieveProxy's result is cast with as, so chatproxyVar is null when the proxy
            // registered as "Chatproxy" is not a GAChatproxy.
            chatproxyVar = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
           
        }

        /// <summary>
        /// 添加场景和UI配置信息
        /// </summary>
        public override void Func_InitLoadList()
        {
            base.Func_InitLoadList();
           
        }
        /// <summary>
        /// 添加其他需要的配置信息
        /// </summary>
        public override void Func_InitLoadNonCommonList()
        {
            // These three bundle names extend the base load list; the loads for them are requested
            // in Func_LoadSceneFinish and Func_LoadNonCommonRes.
            pm.bundleNameVar.Add("LuckBoxMediator");//幸运宝箱
            pm.bundleNameVar.Add("ChatMediator");//聊天
            pm.bundleNameVar.Add("JzdFriendTableMediator");
        }
        /// <summary>
        /// 进入游戏加载资源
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
            // The callback is registered before the load notification is sent, so
            // Func_LoadBunlefinish is already in place when the mediator reports back.
            GAMediatorBase.Func_SetMediatorCallBack("JzdFriendTableMediator", new System.Action<GAMediatorBase>(Func_LoadBunlefinish));
            SendNotification("JzdFriendTableMediatorload");
        }
        /// <summary>
        /// 加载额外资源UI
        /// </summary>
        public override void Func_LoadNonCommonRes()
        {
            // Each of the three mediators follows the same order: register the completion
            // callback, then request the load.
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new System.Action<GAMediatorBase>(Func_LoadBunlefinish));
            SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new System.Action<GAMediatorBase>(Func_LoadBunlefinish));
            SendNotification("ChatMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", new System.Action<GAMediatorBase>(Func_LoadBunlefinish));
            SendNotification("GPSMediatorload");
        }

        /// <summary>
        /// 加载通用UI
        /// </summary>
        public override void Func_Init()
        {
            base.Func_Init();
            // After base setup the chat panel and lucky box are shown, then Func_End clears any
            // round state so the table starts in its between-rounds layout.
            SendNotification("ChatMediatorshow");
            SendNotification("openluckybox", LuckyType.Update);
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            SendNotification("LuckBoxMediatorsetluckboxbuttonpaneldepth", 4);
            Func_End();
        }

        /// <summary>
        /// 加载额外UI
        /// </summary>
        public override void Func_InitNonCommonRes()
        {
            SendNotification("JzdMenuMediatorinit_micposition");
            SendNotification("JzdMenuMediatorinit_ftableluckboxposition");
            SendNotification("JzdFriendTableMediatorshow");
        }

        /// <summary>
        /// 获取自己信息
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            // Seats are redrawn before the game client is asked to fetch the continue-table state.
            Func_FlushPlayer();
            GameClient.start_get_continueTable();
        }

        /// <summary>
        /// 恢复游戏
        /// </summary>
        public override void Func_RecoveryGame()
        {
            base.Func_RecoveryGame();
            Func_FlushPlayer();
        }

        /// <summary>
        /// 坐下恢复游戏
        /// </summary>
        public override void Func_WaitPeople()
        {
            XDataMessage.click_site_down();
            if (ddzproxyVar.CanRecoveryGameVar)
            {
                // The loading screen and mask opened under the "recoverygame" key stay up until
                // Func_DealCards hides and unlocks that key.
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", MaskSpeed.Fast);
                XDataMessage.m_GameClient.CanRecoveryGame();
            }
            SendNotification("JzdMenuMediatorshowemptydeskmens",false);
        }

        /// <summary>
        /// 坐下
        /// </summary>
        public override void Func_OnSiteDown(int usite)
        {
            TableSite site = TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
            // A seat index with no TableSite makes this call do nothing.
            if (site != null)
            {
                SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(usite, true));
                SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(usite, site.m_player.username, site.m_player.iUserID.ToString(),site.m_player.wx_userimg));
                SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

                // GPS seat updates are sent only before the first game, while no round is running,
                // and never for seat 0. "1" marks a sit-down here; Func_OnSiteStandUp sends "0".
                if (FriendTable.GetGameCount() == 0 && usite != 0 && GameClient.IsOnPlaying() == false)
                {
                    SendNotification("GPSMediatorset_site_down", usite, "1");
                }
            }
        }

        /// <summary>
        /// 站起
        /// </summary>
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            // A non-owner leaving seat 0 leaves the room entirely: logout, then back to the lobby,
            // either directly or after the kicked-out alert. The return skips the seat clearing
            // below, while a room owner at seat 0 falls through to it.
            if (!FriendTable.MyIsRoomOwner() && usite == 0)
            {
                XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked)
                {
                    // Func_ConfirmKickedOut is handed to the alert as its callback, so the lobby
                    // return waits on the alert.
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), Func_ConfirmKickedOut, false));
                }
                else
                {
                    Func_ConfirmKickedOut();
                }
                return;
            }
            SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(usite, false));
            SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(usite, string.Empty, string.Empty,string.Empty));
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(usite, string.Empty));
            // Ready labels and button state are recomputed because the seat that left may have
            // been counted as ready.
            Func_UpdateReadyState();
            SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");

            if (FriendTable.GetGameCount() == 0 && usite != 0 && GameClient.IsOnPlaying() == false)
            {
                SendNotification("GPSMediatorset_site_down", usite, "0");
            }
        }

        /// <summary>
        /// Used both as the kicked-out alert's callback and as the direct path when seat 0 leaves
        /// without being kicked.
        /// </summary>
        private void Func_ConfirmKickedOut()
        {
            SendNotification("back lobby");
        }

        public override void Func_OnUserReady(int usite, int isReady)
        {
            // Before the first game, seat 0's ready flag drives the ready button, and any isReady
            // other than 1 shows it as not ready. After the first game, a ready on seat 0 runs
            // Func_End instead to clear the previous round.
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
        /// Works in two passes. The first sets every seat's label to TextInfo.ready when its
        /// g_site_state is 6 and blanks it otherwise, vacant seats included. The second counts
        /// ready seats among seats 0 to 2 only.
        /// </summary>
        private void Func_UpdateReadyState()
        {
            string text = string.Empty;

            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                TableSite site = FriendTable.GetTableSiteByDSite(i);
                if (site != null)
                {
                    text =site.g_site_state == 6? TextInfo.ready: string.Empty; 
                }
                else
                {
                    text = string.Empty;
                }

                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, text));
            }

            int readyCount = 0;
           
            for(int i=0;i<3;i++)
            {
                TableSite site = FriendTable.GetTableSiteByDSite(i);
                if (site != null && site.g_site_state == 6)
                {
                    readyCount = readyCount + 1;
                }
            }
            
            // readyCount is at most 3, so this branch means all three are ready and the
            // friend-table buttons are turned off. With fewer than two ready and no game played,
            // they are turned on. With exactly two ready, for example seats 0 and 2, neither
            // branch runs and the buttons keep their last state.
            if(readyCount >2)
            {
                SendNotification("JzdMenuMediatorset_friendtablebuttonsactive",false);
            }
            else if (readyCount < 2 && FriendTable.GetGameCount() == 0)
            {
                SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", true); 
            }
        }

        public override void Func_Settlement(string str)
        {
            // The lucky-box effect plays only while the friend table has not ended.
            if (!GAGameProxy.IsFriendTableEnd)
            {
                SendNotification("openluckybox", LuckyType.ToPlayEffect);
            }

            base.Func_Settlement(str);

            SendNotification("PlayerCareMediatorhide card");
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive",false);
            SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
            // Every seat's countdown gets the same TimeInfo(i, -1, false) that Func_End sends.
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(i, -1, false));
                
            };
        }
       
        public override void Func_DelayExcueCommandL(object cmd)
        {
            // Per-round counters on ddzproxyVar and the poker manager are zeroed before the result
            // is parsed.
            ddzproxyVar._isShowHeitao4Var = false;
            ddzproxyVar.NfirstOnePosiVar = -1;
            ddzproxyVar.NYaofengCountVar = 0;
            ddzproxyVar._nSetHeroHeadCountVar = 0;
            GAPokerManager.instance.jCountVar = 0;

            // cmd is one digit followed by comma-separated seat scores. For "1-20,10,10" the digit
            // is 1 and jieSuanList is {"-20","10","10"}. Fewer entries than three or than
            // SiteCountVar throws IndexOutOfRangeException, and a non-numeric score makes
            // Convert.ToInt32 throw.
            string[] jieSuanList = cmd.ToString().Substring(1).Split(',');

            // Subtracting '0' turns the leading digit character into its numeric value.
            int winOrLoseCommand = cmd.ToString()[0] - '0';

            // The settlement view gets four strings: the first three scores, then the leading
            // character itself. For "1-20,10,10" that is {"-20","10","10","1"}.
            string[] jieSuanStr = new string[4];

            for (int i = 0; i < jieSuanStr.Length; i++)
            {
                if (i < 3)
                {
                    jieSuanStr[i] = jieSuanList[i];//绿字
                }
                else
                {
                    jieSuanStr[i] = cmd.ToString()[0].ToString();//黄字 用来当成判断输赢故障的标识
                }
            }
           
            Main.instance.StartCoroutine(Func_PlayLook(-1));

            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                // A positive score plays AnmiName.shengli. A negative score plays AnmiName.shibai,
                // except on NDizhuSiteVar, which gets no animation. A zero score animates only
                // when the leading digit is 1: shengli on NDizhuSiteVar, shibai elsewhere. For
                // example, "0-20,10,10" with NDizhuSiteVar 0 leaves seat 0 still and plays shengli
                // on seats 1 and 2.
                int score = System.Convert.ToInt32(jieSuanList[i]);

                if (score > 0)
                {
                    SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
                }
                else if (score < 0)
                {
                    if (ddzproxyVar.NDizhuSiteVar != i)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    }
                }
                else if (score == 0)
                {
                    if (i == ddzproxyVar.NDizhuSiteVar && winOrLoseCommand == 1)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
                    }
                    else if (i != ddzproxyVar.NDizhuSiteVar && winOrLoseCommand == 1)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    }
                }
               
                // The baojingdeng indicator is hidden on every seat once the round is settled.
                SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
            }

            SendNotification("JzdSettlementMediatorshowsettlementscore", jieSuanStr);

            ddzproxyVar.IsShowDipaiVar = false;
            ddzproxyVar.IsTuoGuanIngVar = false;
            SendNotification("JzdDeskMediatorhidealldizhuicon");
            SendNotification("PlayerCareMediatorhide card");
            SendNotification("openluckybox", LuckyType.Update);
        }
         
        public override void Func_GetCard(string cmd)
        {
            base.Func_GetCard(cmd);
            SendNotification("openluckybox", LuckyType.Update);
        }

        public override void Func_CleatTable()
        {
            // Only the empty-desk menu is hidden; the base implementation is not called.
            SendNotification("JzdMenuMediatorshowemptydeskmens",false);
        }
        /// <summary>
        /// 重连
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            // The settlement buttons are set from IsOnPlayingVar before base restores the table.
            // Afterwards an idle table has its bottom cards cleared and its ready state
            // recomputed, while a table in mid-round has its room info hidden and its settlement
            // panel closed.
            SendNotification("JzdSettlementMediatorsetftablebuttons",!ddzproxyVar.IsOnPlayingVar);
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
            base.Func_Restitution(cmd);

            SendNotification("openluckybox", LuckyType.Update);

            if (!ddzproxyVar.IsOnPlayingVar)
            {
                SendNotification("JzdPokerMediatorcleardipai");
                Func_UpdateReadyState();
                SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
            }
            else
            {
                SendNotification("JzdSettlementMediatorhideroominfo");
                SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            }
        }
        /// <summary>
        /// Empty, and the base version is not called.
        /// </summary>
        public override void Func_RestitutionNonCommonRes()
        {
        }


        public override void Func_BackLobby()
        {
            PlayerProxy playerProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;

            // Convert.ToInt32 throws if either the user id or the friend table id cannot be turned
            // into an int, and that happens before the chat room is left.
            int uid = Convert.ToInt32(playerProxyVar.MyInfo.UserIDVar);
            int code = Convert.ToInt32(FriendTable.GetCurFriendTableId());
            // The chat room is left and the chat server disconnected before the base lobby return
            // runs.
            SendNotification("leavechatroom", new GAChatPack(uid,code));
            SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }


        public override void Func_BackLoginUnLoad()
        {
            // The mediators specific to this mode are destroyed before base unloading.
            SendNotification("GPSMediatordestroy");

            SendNotification("ChatMediatordestroy");
           
            SendNotification("JzdFriendTableMediatordestroy");
            SendNotification("PlayerCareMediatordestroy");
            base.Func_BackLoginUnLoad();
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            base.Func_UsedProps(siteFrom, siteTo, type, count);
        }
        /// <summary>
        /// 发牌
        /// </summary>
        public override void Func_DealCards(string cmd)
        {
            // Friend-table overlays are closed and Func_End resets the table before base deals the
            // new hand.
            SendNotification("JzdSettlementMediatorhideroominfo");
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive", false);
            SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            SendNotification("JzdSettlementMediatorsetftablebuttons", false);
            Func_End();
            base.Func_DealCards(cmd);

            SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");

            SendNotification("openluckybox", LuckyType.Update);

            // Loading screens and masks opened under these keys are released here, among them the
            // "recoverygame" pair opened by Func_WaitPeople.
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");
        }


        public override void Func_End()
        {
            // Proxy state is reinitialized first. Most of the remaining steps send notifications
            // that return the table UI to its between-rounds layout.
            ddzproxyVar.Func_Init();

            if (FriendTable.GetGameCount() > 0)
            {
                // Once at least one game has been played, the current difen is shown and beishu
                // goes back to "1".
                SendNotification("JzdMenuMediatorupdatedifen", FriendTable.GetCurDifen().ToString());

                SendNotification("JzdMenuMediatorupdatebeishu", "1");
            }

            // Only seats 0 and 1 get the -1 poker count.
            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(0, -1));

            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(1, -1));

            SendNotification("JzdMenuMediatorhidechupaibuttons");
            SendNotification("JzdMenuMediatorhide chuai button");
            SendNotification("JzdMenuMediatorhide fan chuai button");
            SendNotification("JzdMenuMediatorhide jiaofen button");

            SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
            SendNotification("JzdDeskMediatorhideeventicons");
           
            SendNotification("JzdDeskMediatorhidealldizhuicon");

            SendNotification("JzdPokerMediatorcleardipai");

            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                
                SendNotification("JzdDeskMediatorsetnomalhead", i);
               
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);

                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(i, -1, false));

                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1, false)); 
              
                // For seats after 0, the baojingdeng indicator is hidden unless a round is running
                // and that seat holds 1 to 3 cards. For example, while playing with cardNum[2] ==
                // 2, seat 2 keeps its indicator.
                if (i > 0)
                {
                    if (!ddzproxyVar.IsOnPlayingVar || ddzproxyVar.cardNum[i] > 3 || ddzproxyVar.cardNum[i] <= 0)
                    {
                        SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                    }
                }
            }

            SendNotification("JzdHandPokerMediatorclearmyhandpoker");

            GameClient.sendPlayAction("Q");

            if (!ddzproxyVar.IsOnPlayingVar)
            {
                 SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            }

            SendNotification("JzdHandPokerMediatorsetmypokerbg", false);

            // The friend-table buttons are active only while GetFriendGameState() is 0.
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive",FriendTable.GetFriendGameState()==0);

            SendNotification("PlayerCareMediatorhide card");
            SendNotification("JzdDeskMediatorhidealldizhuicon");
            SendNotification("JzdDeskMediatorhideeventicons");
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();

            SendNotification("JzdSettlementMediatorsetftablebuttons", false);
            SendNotification("JzdSettlementMediatorclosefriendtablesettlement");
            SendNotification("JzdFriendTableMediatorshowtotalsettlement");

            SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            SendNotification("openluckybox", LuckyType.Update);
        }

        public override void Func_PlayVoice(string id, int length)
        {
            base.Func_PlayVoice(id, length);

            SendNotification("JzdDeskMediatorplaychattips", new ChatInfo(id, length));
        }

        public override void Func_DealCommandsH(string cmd)
        {
           
            // The second character is read as a one-digit seat: '2' (code 50) minus 48 gives 2,
            // and cmd needs at least two characters. The seat is read before base runs, and the
            // timer reset follows it.
            int site = (int)cmd[1] - 48;
            base.Func_DealCommandsH(cmd);
            SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(site, -1, false));
        }

        public override void Func_CardEvent(string cmd)
        {
            // Decodes the seat the same way as Func_DealCommandsH, but resets the timer before
            // base handles the event.
            int site = (int)cmd[1] - 48;
            SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(site, -1, false));
            base.Func_CardEvent(cmd);
            SendNotification("openluckybox", LuckyType.Update);
        }

        public override void Func_PlayCard(string cmd)
        {
            // Here the seat digit is the first character, so an empty cmd throws.
            int site = (int)cmd[0] - 48;
            SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(site, -1, false));
            base.Func_PlayCard(cmd);
        }
        /// <summary>
        /// 恢复游戏
        /// </summary>
        public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
        {
            base.Func_RecoveryGameAtEnd(arrayList);

            // CoroutineManager's Stop is called only after the base recovery has run.
            CoroutineManager.Instance.Stop();
        }

        /// <summary>
        /// 踢人退出房间或者局数到了返回大厅或者断开连接
        /// </summary>
        public override void Func_BackGameException()
        {
            base.Func_BackGameException();
            FriendEndScore endScore = FriendTable.GetFriendEndScore();
             
            // With no end score, a friend game state of 2 or more leaves the room and returns to
            // the lobby through GameFacade. Lower states, and any case with an end score, only
            // reset the table through Func_End.
            if (endScore == null)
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

        public override void Func_SetGiveUpTip(bool state)
        {
            SendNotification("JzdSettlementMediatorshowsettmentbtntips", state);

        }

        public override void Func_NetWork(string msg)
        {
            // msg needs at least three characters: a seat digit, a clock digit, then an integer.
            if (string.IsNullOrEmpty(msg) || msg.Length < 3)
            {
                return;
            }

            // For "1045", site is 1, clock 0 and net 45, so seat 1's clock is hidden and its timer
            // bank starts at 45. A nonzero clock or a net of 0 or below does nothing, and a
            // non-numeric tail makes Convert.ToInt32 throw.
            int site = (int)msg[0] - 48;
            int clock = (int)msg[1] - 48;
            int net = Convert.ToInt32(msg.Substring(2));

            if (clock == 0 && net > 0)
            {
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(site, -1, false));
                SendNotification("JzdMenuMediatorstarttimeerbank", new TimeInfo(site, net, true));
            }
        }

        /// <summary>
        /// 刷新玩家信息
        /// </summary>
        public override void Func_FlushPlayer()
        {
            // emptyDeskStr collects occupied seats and waitingStr vacant ones, as comma-separated
            // indexes. Both are filled only before the first game, while no round is running, and
            // never include seat 0.
            string emptyDeskStr = string.Empty;
            string waitingStr = string.Empty;

            ddzproxyVar.IsEmptyDeskVar = false;

            GameTable table = TableMessageEvent.m_gameTable;
            for (int i = 0; i < table.site_count; i++)
            {
                // Each seat is blanked first and redrawn only if occupied, so a vacated seat does
                // not keep its old name. The user id is passed empty here, unlike in
                // Func_OnSiteDown.
                SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i,  false));
                SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, string.Empty, string.Empty, string.Empty));
                TableSite site = table.GetTableSiteByDSite(i);
                 if (site != null)
                {
                     SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i,true));
                    SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, site.m_player.username, string.Empty, site.m_player.wx_userimg));
                     // Before the first game, seat 0's ready button mirrors whether its
                     // g_site_state is 6.
                     if (FriendTable.GetGameCount() == 0 && i == 0)
                     {
                         SendNotification("JzdMenuMediatorupdate_readybutton",site.g_site_state == 6);
                     }
                     if (FriendTable.GetGameCount() == 0 && i != 0 && GameClient.IsOnPlaying() == false)
                     {
                         // With three seats, seat 1 occupied and seat 2 vacant, emptyDeskStr ends
                         // as "1" and waitingStr as "2". Two occupied seats would give "1,2".
                         if (string.IsNullOrEmpty(emptyDeskStr))
                         {
                             emptyDeskStr = i.ToString();
                         }
                         else
                         {
                             emptyDeskStr = emptyDeskStr + ","+i.ToString(); 
                         }
                     }
                 }
                 else if (FriendTable.GetGameCount() == 0 && i != 0 && GameClient.IsOnPlaying() == false)
                 {
                     if (string.IsNullOrEmpty(waitingStr))
                     {
                         waitingStr = i.ToString();
                     }
                     else
                     {
                         waitingStr = waitingStr + "," + i.ToString(); 
                     }
                 }
            }

            SendNotification("JzdMenuMediatorshowemptydeskmens", false);

            // Before the first game the friend-table buttons show; after it, when idle, the
            // settlement buttons show instead; during a round neither shows.
            SendNotification("JzdMenuMediatorset_friendtablebuttonsactive",FriendTable.GetGameCount() == 0&& GameClient.IsOnPlaying() == false);
            SendNotification("JzdSettlementMediatorsetftablebuttons", FriendTable.GetGameCount() != 0 && GameClient.IsOnPlaying() == false);

            if (GameClient.IsPartEnd() && FriendTable.GetGameCount() != 0)
            {
                SendNotification("JzdSettlementMediatorupdateftablecontinuegamebutton");
            }
            
            // Ready labels are recomputed only when ddzproxyVar reports that no round is running.
            if (!ddzproxyVar.IsOnPlayingVar)
            {
                Func_UpdateReadyState();
            }

            SendNotification("JzdDeskMediatorupdatefriendtablegameprogress");
            SendNotification("JzdDeskMediatorsetjzdfivefriendtablescore");

            if (!GameClient.IsOnPlaying())
            {
                SendNotification("JzdSettlementMediatorshowspecialtips");
            }
            
            SendNotification("JzdDeskMediatorshowfriendroomid");

            // GPS receives the vacant list with "0" and the occupied list with "1", the same flags
            // sent on stand-up and sit-down.
            if (FriendTable.GetGameCount() == 0 && GameClient.IsOnPlaying() == false)
            {
                SendNotification("GPSMediatorFlushPlayer", waitingStr, "0");//离开房间室友座位是空的
                SendNotification("GPSMediatorFlushPlayer", emptyDeskStr, "1");//离开房间室友座位是有人的
            }

            SendNotification("openluckybox", LuckyType.Update);
            if (FriendTable.GetGameCount() > 0 && !ddzproxyVar.IsOnPlayingVar)
            {
                SendNotification("JzdMenuMediatorupdatedifen", FriendTable.GetCurDifen().ToString());
            }

            // LuckyType.OpenFtableLuckBox is sent as the last step, after the Update sent above.
            SendNotification("openluckybox", LuckyType.OpenFtableLuckBox);
        }


        /// <summary>
        /// Both lucky-box callbacks are empty overrides, so they do nothing here and the base
        /// versions are not run.
        /// </summary>
        public override void Func_LuckBoxAwardCallBack()
        {
           
        }

        public override void Func_LuckBoxCrabCallBack(int carbCount)
        {
            
        }


    }
}
