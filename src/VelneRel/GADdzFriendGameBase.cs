/*
 * Drives a three-seat card table in friend-room mode by reacting to game and seat events and
 * turning each into named notifications for UI mediators. Loading runs in steps:
 * InitLoadNonCommonList names the bundles, LoadNonCommonRes and LoadSceneFinish register a
 * LoadBunlefinish callback before each load notification, and Func_Init shows chat and the luck
 * box and then resets the table. The handlers share the inherited ddzproxyVar, static FriendTable
 * queries and TableMessageEvent.m_gameTable. Func_End is the common reset, called from Func_Init,
 * Func_OnUserReady, Func_DealCards and Func_BackGameException. Site 0 is handled apart from the
 * other seats for standing up, the ready button and GPS updates.
 */
namespace VelneRel
{
    using PelleVex;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using LitJson;
    using System;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Hotfix is the XLua attribute that lets this class's methods be replaced from Lua at runtime.
    /// </summary>
    [Hotfix]
    public class GADdzFriendGameBase : GADdzbarGamebase
    {
        /// <summary>
        /// Looked up by the name "Chatproxy" through the facade; the 'as' cast leaves it null if
        /// the proxy registered under that name is of another type.
        /// </summary>
        private GAChatproxy chatproxyVar;

        /// <summary>
        /// Runs the proxy lookup at construction, so the "Chatproxy" proxy has to be registered on
        /// GameFacade before this class is created.
        /// </summary>
        public GADdzFriendGameBase()
        {
            this.chatproxyVar = GameFacade.Instance.RetrieveProxy("Chatproxy") as GAChatproxy;
        }

        public override void Func_Constructor()
        {
            base.Func_Constructor();
        }

        /// <summary>
        /// Registers the six friend-table, hand-poker and poker mediators with the facade, so the
        /// notifications sent below have receivers.
        /// </summary>
        public override void RegisterMediator()
        {
            base.Facade.RegisterMediator(new GADdzFriendTableDeskMediator());
            base.Facade.RegisterMediator(new GADdzFriendTableMediator());
            base.Facade.RegisterMediator(new GADdzFriendTableMenuMediator());
            base.Facade.RegisterMediator(new GADdzFriendTableSettlementMediator());
            base.Facade.RegisterMediator(new GADdzHandPokerMediator());
            base.Facade.RegisterMediator(new GADdzPokerMediator());
        }

        /// <summary>
        /// Each LoadBunlefinish callback is registered before its matching "...load" notification,
        /// so the handler is in place before the load request goes out.
        /// </summary>
        public override void LoadNonCommonRes()
        {
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChatMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("ChatMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("GPSMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("GPSMediatorload");
        }

        /// <summary>
        /// Lists LuckBox, Chat and the friend table mediator. The friend table mediator is loaded
        /// later in LoadSceneFinish, and GPSMediator, which LoadNonCommonRes loads, is not in this
        /// list.
        /// </summary>
        public override void InitLoadNonCommonList()
        {
            pmVar.bundleNameVar.Add("LuckBoxMediator");
            pmVar.bundleNameVar.Add("ChatMediator");
            pmVar.bundleNameVar.Add("DdzFriendTableMediator");
        }

        /// <summary>
        /// Runs the base scene-finish work first, then registers the callback and requests the
        /// friend table mediator load.
        /// </summary>
        public override void LoadSceneFinish()
        {
            base.LoadSceneFinish();
            GAMediatorBase.Func_SetMediatorCallBack("DdzFriendTableMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzFriendTableMediatorload");
        }

        /// <summary>
        /// Ends with Func_End, so the table starts from the same reset state that is used between
        /// hands.
        /// </summary>
        public override void Func_Init()
        {
            base.Func_Init();
            base.SendNotification("ChatMediatorshow");
            base.SendNotification("openluckybox", LuckyType.Update);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            base.SendNotification("LuckBoxMediatorsetluckboxbuttonpaneldepth", 4);
            this.Func_End();
        }

        /// <summary>
        /// Positions the mic and the friend-table luck box through the menu mediator before the
        /// friend table mediator is shown.
        /// </summary>
        public override void InitNonCommonRes()
        {
            base.SendNotification("DdzMenuMediatorinit_micposition");
            base.SendNotification("DdzMenuMediatorinit_ftableluckboxposition");
            base.SendNotification("DdzFriendTableMediatorshow");
        }

        /// <summary>
        /// Redraws every seat from the current table state, then asks the game client to fetch
        /// continue-table data.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            this.FlushPlayer();
            RenvoVio.GameHall.GameClient.start_get_continueTable();
        }

        /// <summary>
        /// Sets each seat's call label to TextInfo.ready when its g_site_state is 6, and blanks it
        /// otherwise. It then counts seats 0 to 2 in state 6 to toggle the friend-table buttons.
        /// With 3 ready seats the buttons are hidden. With 0 or 1 ready they are shown, but only
        /// before the first game (GetGameCount() == 0). With exactly 2 ready the button state is
        /// left as it is.
        /// </summary>
        private void UpdateReadyState()
        {
            // Every branch in the loop assigns content, so no label carries over from the previous
            // seat.
            string content = string.Empty;
            for (int i = 0; i < this.ddzproxyVar.SiteCount; i++)
            {
                TableSite tableSiteByDSite = FriendTable.GetTableSiteByDSite(i);
                if (tableSiteByDSite != null)
                {
                    if (tableSiteByDSite.g_site_state == 6)
                    {
                        content = TextInfo.ready;
                    }
                    else
                    {
                        content = string.Empty;
                    }
                }
                else
                {
                    content = string.Empty;
                }
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i, content));
            }
            int num2 = 0;
            // This count always checks three seats, while the label loop above uses SiteCount.
            for (int j = 0; j < 3; j++)
            {
                TableSite site2 = FriendTable.GetTableSiteByDSite(j);
                if ((site2 != null) && (site2.g_site_state == 6))
                {
                    num2++;
                }
            }
            if (num2 > 2)
            {
                base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", false);
            }
            else if (num2 < 2)
            {
                if (FriendTable.GetGameCount() == 0)
                {
                    base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", true);
                }
            }
        }

        /// <summary>
        /// Runs the base recovery first, then redraws seats and buttons through FlushPlayer.
        /// </summary>
        public override void Func_RecoveryGame()
        {
            base.Func_RecoveryGame();
            this.FlushPlayer();
        }

        /// <summary>
        /// When the proxy reports a recoverable game, it shows a loading screen and a mask under
        /// the key "recoverygame" and asks the client to recover. Func_DealCards hides and unlocks
        /// that same key.
        /// </summary>
        public override void Func_WaitPeople()
        {
            XDataMessage.click_site_down();
            if (this.ddzproxyVar.CanRecoveryGame)
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 0x63);
                XDataMessage.m_GameClient.CanRecoveryGame();
            }
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
        }

        /// <summary>
        /// Does nothing if no TableSite exists for usite. Otherwise it shows the player's avatar,
        /// name, user ID and image, and refreshes the score.
        /// </summary>
        public override void Func_OnSiteDown(int usite)
        {
            TableSite tableSiteByDSite = TableMessageEvent.m_gameTable.GetTableSiteByDSite(usite);
            if (tableSiteByDSite != null)
            {
                base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(usite, true));
                base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(usite, tableSiteByDSite.m_player.username, tableSiteByDSite.m_player.iUserID.ToString(), tableSiteByDSite.m_player.wx_userimg));
                base.SendNotification("DdzDeskMediatorshowfriendtablescore");
                // The GPS seat update with "1" is sent only before the first game, for seats other
                // than 0, and while the client is not playing.
                if (((FriendTable.GetGameCount() == 0) && (usite != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    base.SendNotification("GPSMediatorset_site_down", usite, "1");
                }
            }
        }

        /// <summary>
        /// If site 0 stands up and the local player is not the room owner, the client leaves the
        /// room. After a kick it shows an alert whose confirm action runs ConfirmKickedOut;
        /// otherwise it goes straight back to the lobby. Any other case clears the seat's avatar,
        /// name and call label, then refreshes ready state and the continue button.
        /// </summary>
        public override void Func_OnSiteStandUp(int usite, bool isKicked = false)
        {
            if (!FriendTable.MyIsRoomOwner() && (usite == 0))
            {
                XDataMessage.m_GameClient.LogoutGameRoom();
                if (isKicked)
                {
                    base.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("280015"), GATextManager.Instance.GetByID("260007"), new Action(this.ConfirmKickedOut), false));
                }
                else
                {
                    this.ConfirmKickedOut();
                }
            }
            else
            {
                base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(usite, false));
                base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(usite, string.Empty, string.Empty, string.Empty));
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(usite, string.Empty));
                this.UpdateReadyState();
                base.SendNotification("DdzSettlementMediatorupdateftablecontinuegamebutton");
                // Mirrors Func_OnSiteDown, sending GPS value "0" under the same conditions.
                if (((FriendTable.GetGameCount() == 0) && (usite != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    base.SendNotification("GPSMediatorset_site_down", usite, "0");
                }
            }
        }

        /// <summary>
        /// Used both as the kick alert's confirm action and directly after a voluntary stand-up.
        /// </summary>
        private void ConfirmKickedOut()
        {
            base.SendNotification("back lobby");
        }

        /// <summary>
        /// Updates the ready button only for site 0 before the first game. For site 0 after at
        /// least one game, it resets the table through Func_End instead. Both paths then refresh
        /// the continue button and the ready labels.
        /// </summary>
        public override void Func_OnUserReady(int usite, int isReady)
        {
            if ((usite == 0) && (FriendTable.GetGameCount() == 0))
            {
                base.SendNotification("DdzMenuMediatorupdate_readybutton", isReady == 1);
            }
            if ((FriendTable.GetGameCount() != 0) && (usite == 0))
            {
                this.Func_End();
            }
            base.SendNotification("DdzSettlementMediatorupdateftablecontinuegamebutton");
            this.UpdateReadyState();
        }

        /// <summary>
        /// After the base settlement it hides cards and buttons, refreshes progress and score, and
        /// stops each seat's timer bank by sending -1f.
        /// </summary>
        public override void Func_Settlement(string str)
        {
            base.Func_Settlement(str);
            base.SendNotification("PlayerCareMediatorhide card");
            base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", false);
            base.SendNotification("DdzDeskMediatorupdatefriendtablegameprogress");
            base.SendNotification("DdzDeskMediatorshowfriendtablescore");
            for (int i = 0; i < this.ddzproxyVar.SiteCount; i++)
            {
                base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(i, -1f, false));
            }
        }

        /// <summary>
        /// msg is one digit (num) followed by comma-separated fields. The first three fields are
        /// per-seat values that pick each seat's animation, and the settlement mediator gets an
        /// 8-entry array made of the digit plus the first seven fields. Example: "13,-3,0,4,5,6,7"
        /// gives num 1 and array ["1","3","-3","0","4","5","6","7"]. Seat 0 (3 &gt; 0) plays
        /// shengli. Seat 1 (-3) plays shibai unless it is NDizhuSite. Seat 2 (0) plays shengli if
        /// it is NDizhuSite, otherwise shibai, because num is 1.
        /// </summary>
        public override void DelayExcueCommandL(object msg)
        {
            string str = msg as string;
            // Both counters are zeroed before the settlement animations start.
            this.ddzproxyVar._nSetHeroHeadCount = 0;
            GAPokerManager.instance.jCountVar = 0;
            string[] strArray = str.Substring(1).Split(new char[] { ',' });
            // Subtracting '0' turns the leading digit character into its int value, for example
            // '1' - '0' = 1.
            int num = str[0] - '0';
            string[] strArray2 = new string[8];
            // Index 0 keeps the leading digit as text, and index i takes field i-1, so at least
            // seven comma fields are needed.
            for (int i = 0; i < strArray2.Length; i++)
            {
                if (i == 0)
                {
                    strArray2[i] = str[0].ToString();
                }
                else
                {
                    strArray2[i] = strArray[i - 1];
                }
            }
            Main.instance.StartCoroutine(this.PlayLook(-1));
            for (int j = 0; j < 3; j++)
            {
                int num4 = int.Parse(strArray[j]);
                if (num4 > 0)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.shengli));
                }
                else if (num4 == 0)
                {
                    if ((this.ddzproxyVar.NDizhuSite == j) && (num == 1))
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.shengli));
                    }
                    else if ((this.ddzproxyVar.NDizhuSite != j) && (num == 1))
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.shibai));
                    }
                }
                else if (this.ddzproxyVar.NDizhuSite != j)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.shibai));
                }
                base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(j, false));
            }
            base.SendNotification("DdzSettlementMediatorshowsettlementscore", strArray2);
            this.ddzproxyVar.IsShowDipai = false;
            this.ddzproxyVar.IsTuoGuanIng = false;
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("PlayerCareMediatorhide card");
            base.SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// Only hides the empty-desk menus; no table state is reset here.
        /// </summary>
        public override void Func_CleatTable()
        {
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
        }

        /// <summary>
        /// The settlement buttons are enabled only when not playing, and this is sent before the
        /// base restore runs. Afterwards, an idle table clears the bottom cards and refreshes ready
        /// state, while a table in play hides the room info and the friend-table settlement.
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            base.SendNotification("DdzSettlementMediatorsetftablebuttons", !this.ddzproxyVar.IsOnPlaying);
            base.SendNotification("DdzDeskMediatorshowfriendtablescore");
            base.Func_Restitution(cmd);
            if (!this.ddzproxyVar.IsOnPlaying)
            {
                base.SendNotification("DdzPokerMediatorcleardipai");
                this.UpdateReadyState();
                base.SendNotification("DdzSettlementMediatorupdateftablecontinuegamebutton");
            }
            else
            {
                base.SendNotification("DdzSettlementMediatorhideroominfo");
                base.SendNotification("DdzSettlementMediatorclosefriendtablesettlement");
            }
        }

        /// <summary>
        /// Leaves the chat room (keyed by the player's own user ID and the current friend table ID)
        /// and disconnects chat before the base returns to the lobby.
        /// </summary>
        public override void Func_BackLobby()
        {
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            int chatRoomID = Convert.ToInt32(proxy.MyInfo.UserIDVar);
            int chatPersonID = Convert.ToInt32(FriendTable.GetCurFriendTableId());
            base.SendNotification("leavechatroom", new GAChatPack(chatRoomID, chatPersonID));
            base.SendNotification("disconnectchatservercmd");
            base.Func_BackLobby();
        }

        /// <summary>
        /// Destroys the GPS, chat, friend table and player-care mediators before the base unload
        /// runs.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            base.SendNotification("GPSMediatordestroy");
            base.SendNotification("ChatMediatordestroy");
            base.SendNotification("DdzFriendTableMediatordestroy");
            base.SendNotification("PlayerCareMediatordestroy");
            base.Func_BackLoginUnLoad();
        }

        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            base.Func_UsedProps(siteFrom, siteTo, type, count);
        }

        /// <summary>
        /// Closes the settlement UI and resets through Func_End before the base deals, then
        /// refreshes progress. It also hides or unlocks every loading screen and mask key this flow
        /// may have opened: "DdzbarGamebase", "recoverygame" and "toppricematch".
        /// </summary>
        public override void Func_DealCards(string cmd)
        {
            base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", false);
            base.SendNotification("DdzSettlementMediatorclosefriendtablesettlement");
            base.SendNotification("DdzSettlementMediatorsetftablebuttons", false);
            this.Func_End();
            base.SendNotification("DdzSettlementMediatorhideroominfo");
            base.Func_DealCards(cmd);
            base.SendNotification("DdzDeskMediatorupdatefriendtablegameprogress");
            GAUIMask.InstanceVar.Func_UnLock("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
            base.SendNotification("DdzDeskMediatorshowfriendtablescore");
        }

        /// <summary>
        /// Resets the table between hands. It clears the card counts and the beishu and difen
        /// display (after the first game), all action buttons, landlord and chuai icons, each
        /// seat's animation, head, played cards and timers, and the hand. It also stops the
        /// background music, sets NChuaiSite, NDizhuSite and NWhichtalk to -1, and ends by showing
        /// the total settlement.
        /// </summary>
        public override void Func_End()
        {
            // Sets cardNum entries 0 to 2 to -1 before the per-seat loop below reads them.
            for (int i = 0; i < 3; i++)
            {
                this.ddzproxyVar.cardNum[i] = -1;
            }
            if (FriendTable.GetGameCount() > 0)
            {
                base.SendNotification("DdzMenuMediatorupdatebeishu", "1");
                base.SendNotification("DdzMenuMediatorupdatedifen", FriendTable.GetCurDifen().ToString());
            }
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0, -1));
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, -1));
            base.SendNotification("DdzMenuMediatorhidechupaibuttons");
            base.SendNotification("DdzMenuMediatorhide chuai button");
            base.SendNotification("DdzMenuMediatorhide fan chuai button");
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            base.SendNotification("DdzMenuMediatorHIDEYAOBUQIBTN");
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("DdzPokerMediatorcleardipai");
            base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
            base.SendNotification("DdzDeskMediatorhideallchuaiorfanhcuaiicons");
            for (int j = 0; j < this.ddzproxyVar.SiteCount; j++)
            {
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.Idle));
                base.SendNotification("DdzDeskMediatorsetnomalhead", j);
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", j);
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(j, -1f, false));
                base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(j, -1f, false));
                // For seats other than 0, the showbaojingdeng-off notification is skipped only
                // while playing with a cardNum of 1 to 3.
                if (j > 0)
                {
                    if (this.ddzproxyVar.IsOnPlaying && ((this.ddzproxyVar.cardNum[j] <= 3) && (this.ddzproxyVar.cardNum[j] > 0)))
                    {
                        continue;
                    }
                    base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(j, false));
                }
            }
            base.SendNotification("DdzHandPokerMediatorclearmyhandpoker");
            RenvoVio.GameHall.GameClient.sendPlayAction("Q");
            if (!this.ddzproxyVar.IsOnPlaying)
            {
                base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
            }
            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", false);
            // The friend-table buttons are active only when GetFriendGameState() is 0.
            base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", FriendTable.GetFriendGameState() == 0);
            base.SendNotification("PlayerCareMediatorhide card");
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("DdzDeskMediatorhideallchuaiorfanhcuaiicons");
            GADdzSoundHelper.instance.Func_StopDdzBkMusic();
            this.ddzproxyVar.NChuaiSite = -1;
            this.ddzproxyVar.NDizhuSite = -1;
            this.ddzproxyVar.NWhichtalk = -1;
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            base.SendNotification("openluckybox", LuckyType.Update);
            base.SendNotification("DdzSettlementMediatorsetftablebuttons", false);
            base.SendNotification("DdzSettlementMediatorclosefriendtablesettlement");
            base.SendNotification("DdzFriendTableMediatorshowtotalsettlement");
        }

        public override void Func_PlayVoice(string id, int length)
        {
            base.SendNotification("DdzDeskMediatorplaychattips", new ChatInfo(id, length));
        }

        /// <summary>
        /// Reads the site digit from cmd[1] before the base handles the command, then stops that
        /// site's timer bank; cmd needs at least two characters.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
            int num = cmd[1] - '0';
            base.Func_DealCommandsH(cmd);
            base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(num, -1f, false));
        }

        /// <summary>
        /// Same site parsing as Func_DealCommandsH, but the timer is stopped before the base
        /// handles the card event, and the luck box is refreshed afterwards.
        /// </summary>
        public override void Func_CardEvent(string cmd)
        {
            int gC = cmd[1] - '0';
            base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(gC, -1f, false));
            base.Func_CardEvent(cmd);
            base.SendNotification("openluckybox", LuckyType.Update);
        }

        /// <summary>
        /// Here the site digit is cmd[0], not cmd[1].
        /// </summary>
        public override void Func_PlayCard(string cmd)
        {
            int num = cmd[0] - '0';
            base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(num, -1f, false));
            base.Func_PlayCard(cmd);
        }

        /// <summary>
        /// After the base handles the exception, a missing end score with friend game state 2 or
        /// higher logs out and returns to the lobby through GameFacade. Every other case resets the
        /// table with Func_End.
        /// </summary>
        public override void Func_BackGameException()
        {
            base.Func_BackGameException();
            FriendEndScore friendEndScore = FriendTable.GetFriendEndScore();
            if (friendEndScore == null)
            {
                if (FriendTable.GetFriendGameState() >= 2)
                {
                    XDataMessage.m_GameClient.LogoutGameRoom();
                    GameFacade.Instance.SendNotification("back lobby");
                }
                else
                {
                    this.Func_End();
                }
            }
            else
            {
                this.Func_End();
            }
        }

        public override void Func_SetGiveUpTip(bool state)
        {
            base.SendNotification("DdzSettlementMediatorshowsettmentbtntips", state);
        }

        /// <summary>
        /// msg is a site digit, a second digit named time, then an integer; anything of length 2 or
        /// less is ignored. Example: "105" gives site 1, time 0 and 5, which hides site 1's clock
        /// and starts its timer bank with 5 and true. A nonzero time digit, or a value of 0 or
        /// less, sends nothing.
        /// </summary>
        public override void Func_NetWork(string msg)
        {
            if (!string.IsNullOrEmpty(msg) && (msg.Length > 2))
            {
                int site = msg[0] - '0';
                int time = msg[1] - '0';
                int num4 = Convert.ToInt32(msg.Substring(2));
                if ((time == 0) && (num4 > 0))
                {
                    base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(site, -1f, false));
                    base.SendNotification("DdzMenuMediatorstarttimeerbank", new TimeInfo(site, num4, true));
                }
            }
        }

        /// <summary>
        /// Clears every seat first and then redraws the occupied ones, so seats that were vacated
        /// end up blank. It also builds comma lists of occupied (str) and empty (str2) seats other
        /// than 0, before the first game and while not playing. Example: seat 1 occupied and seat 2
        /// empty gives str "1" and str2 "2", which are sent to GPS with "0" for the empty list and
        /// "1" for the occupied list.
        /// </summary>
        public void FlushPlayer()
        {
            string str = string.Empty;
            string str2 = string.Empty;
            // Marks the desk as not empty before the seats are redrawn.
            this.ddzproxyVar.IsEmptyDesk = false;
            GameTable table = TableMessageEvent.m_gameTable;
            // This loop uses the table's site_count, whereas the other handlers use
            // ddzproxyVar.SiteCount.
            for (int i = 0; i < table.site_count; i++)
            {
                base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(i, false));
                base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(i, string.Empty, string.Empty, string.Empty));
                TableSite tableSiteByDSite = table.GetTableSiteByDSite(i);
                if (tableSiteByDSite != null)
                {
                    base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(i, true));
                    // Unlike Func_OnSiteDown, this passes an empty user ID with the name and
                    // image.
                    base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(i, tableSiteByDSite.m_player.username, string.Empty, tableSiteByDSite.m_player.wx_userimg));
                    // The site 0 ready button is set here only for a player who is not the room
                    // owner, before the first game.
                    if ((!FriendTable.MyIsRoomOwner() && (FriendTable.GetGameCount() == 0)) && (i == 0))
                    {
                        base.SendNotification("DdzMenuMediatorupdate_readybutton", tableSiteByDSite.g_site_state == 6);
                    }
                    if (((FriendTable.GetGameCount() == 0) && (i != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                    {
                        if (string.IsNullOrEmpty(str))
                        {
                            str = i.ToString();
                        }
                        else
                        {
                            str = str + "," + i.ToString();
                        }
                    }
                }
                else if (((FriendTable.GetGameCount() == 0) && (i != 0)) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
                {
                    if (string.IsNullOrEmpty(str2))
                    {
                        str2 = i.ToString();
                    }
                    else
                    {
                        str2 = str2 + "," + i.ToString();
                    }
                }
            }
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
            // The friend-table buttons are active before the first game and the settlement buttons
            // after it, in both cases only while not playing.
            base.SendNotification("DdzMenuMediatorset_friendtablebuttonsactive", (FriendTable.GetGameCount() == 0) && !RenvoVio.BaseCom.GameClient.IsOnPlaying());
            base.SendNotification("DdzSettlementMediatorsetftablebuttons", (FriendTable.GetGameCount() != 0) && !RenvoVio.BaseCom.GameClient.IsOnPlaying());
            if (RenvoVio.BaseCom.GameClient.IsPartEnd() && (FriendTable.GetGameCount() != 0))
            {
                base.SendNotification("DdzSettlementMediatorupdateftablecontinuegamebutton");
            }
            this.UpdateReadyState();
            base.SendNotification("DdzDeskMediatorupdatefriendtablegameprogress");
            base.SendNotification("DdzDeskMediatorshowfriendtablescore");
            base.SendNotification("DdzSettlementMediatorshowspecialtips");
            base.SendNotification("DdzDeskMediatorshowfriendroomid");
            if ((FriendTable.GetGameCount() == 0) && !RenvoVio.BaseCom.GameClient.IsOnPlaying())
            {
                base.SendNotification("GPSMediatorFlushPlayer", str2, "0");
                base.SendNotification("GPSMediatorFlushPlayer", str, "1");
            }
            base.SendNotification("openluckybox", LuckyType.OpenFtableLuckBox);
            // Shows the current difen only between hands after at least one game.
            if ((FriendTable.GetGameCount() > 0) && !this.ddzproxyVar.IsOnPlaying)
            {
                base.SendNotification("DdzMenuMediatorupdatedifen", FriendTable.GetCurDifen().ToString());
            }
        }

        /// <summary>
        /// Overridden with an empty body, so no base behavior runs for luck box awards on this
        /// table.
        /// </summary>
        public override void Func_LuckBoxAwardCallBack()
        {
        }

        /// <summary>
        /// Also empty, so the crab callback does nothing here.
        /// </summary>
        public override void Func_LuckBoxCrabCallBack(int carbCount)
        {
        }
    }
}
