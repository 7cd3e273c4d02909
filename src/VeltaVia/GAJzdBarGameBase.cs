/*
 * Drives the client side of a card table game with numbered seats: it loads a scene and a set of
 * named UI bundles, then turns server command strings into notifications for mediators and into
 * state on a shared desk proxy. Loading works off a pending-name list in
 * GAPokerManager.bundleNameVar: Func_InitLoadList fills it, Func_Load starts the audio and
 * mediator loads, and every finish callback removes one name until an empty list triggers
 * Func_Init and Func_WaitPeople. Each game handler reads single digits as char minus 48 and
 * separator-split fields, updates ddzproxyVar (NDizhuSiteVar, NChuaiSiteVar, NfirstOnePosiVar,
 * cardNum, flags) and notifies mediators by string name. Virtual NonCommon hooks let subclasses
 * change which extra mediators are loaded, shown and restored, and Func_BackLoginUnLoad resets
 * state before a coroutine flips the flag that Func_UnLoadFinish reports.
 */
using System;
using UnityEngine;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using VelneRel;
using Common;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using System.Linq;

namespace VeltaVia
{
    /// <summary>
    /// Seat 0 is handled as the seat whose cards sit in the hand-poker mediator: only seat 0
    /// updates the hand, shows action buttons and sends "Q" when empty. Some loops run to
    /// ddzproxyVar.SiteCountVar and others to a fixed 3, so both must agree for the table being
    /// played.
    /// </summary>
    public class GAJzdBarGameBase : GAGameBase
    {
        /// <summary>
        /// Declared for subclasses; nothing shown here assigns or reads it.
        /// </summary>
        public GALuckBoxMediator luckmediatorVar = null;
        /// <summary>
        /// Set in Func_Load before any load is requested; Func_LoadBunlefinish dereferences it on
        /// every mediator callback, so Func_Load must run before bundle callbacks arrive.
        /// </summary>
        public GALoadingMediator loadingMediatorVar = null;
        /// <summary>
        /// Shared per-table state, fetched once in the constructor; every handler below reads or
        /// writes it, so a value set by one command (for example NDizhuSiteVar in Func_GetCard)
        /// steers how later commands draw the table.
        /// </summary>
        public GAJzdDeskProxy ddzproxyVar;
        /// <summary>
        /// False only between the start of the UnLoad coroutine and two frames after the destroy
        /// notifications are sent; Func_UnLoadFinish hands this value to the caller.
        /// </summary>
        bool _unloadFinishVar = true;//非许实现资源的释放 所以需要加此变量来控制
        /// <summary>
        /// Cached singleton whose bundleNameVar list acts as the set of loads still pending.
        /// </summary>
        public GAPokerManager pm = null;
        /// <summary>
        /// Loading bar value: starts at 0.7, each mediator callback adds 0.03, and only values
        /// below 1.0 are pushed to the view. Ten mediator callbacks take it to about 1.0; it is
        /// reset to 0.7 once all loads finish so the next load starts at the same point.
        /// </summary>
        float curProgress = 0.7f;
        /// <summary>
        /// Set by Func_GetCard when the message has more than three fields, and consumed by the
        /// next Func_CardEvent, which clears it after wiping the seat labels.
        /// </summary>
        protected bool _isJiaofenOver = false;
        /// <summary>
        /// Both lookups happen once; the "as" cast leaves ddzproxyVar null if the facade returns
        /// something other than GAJzdDeskProxy, and every handler assumes it is not null.
        /// </summary>
        public GAJzdBarGameBase()
        {
            ddzproxyVar = Facade.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;
            pm = GAPokerManager.instance;
        }
        /// <summary>
        /// The list must hold exactly the names whose finish callbacks will arrive: completion
        /// fires only when the count reaches zero, so a name with no matching load keeps the table
        /// from initializing. Order does not matter because names are removed by value.
        /// </summary>
        public override void Func_InitLoadList()
        {
            pm.bundleNameVar.Clear();
            pm.bundleNameVar.Add("BubbleMediator");
            pm.bundleNameVar.Add("PlayerCareMediator");
            // Called between the common and the desk entries; an override must add the same names
            // that Func_LoadNonCommonRes loads.
            Func_InitLoadNonCommonList();
            pm.bundleNameVar.Add("JzdDeskMediator");
            pm.bundleNameVar.Add("JzdPokerMediator");
            pm.bundleNameVar.Add("JzdMenuMediator");
            pm.bundleNameVar.Add("JzdSettlementMediator");
            pm.bundleNameVar.Add("JzdHandPokerMediator");
            // Not a mediator: it is removed by Func_LoadAudioFinish when GAAudioClipManager
            // reports back.
            pm.bundleNameVar.Add("audio");

        }
        /// <summary>
        /// Hook for the optional mediators; keep it paired with Func_LoadNonCommonRes and
        /// Func_InitNonCommonRes so the pending list and the load requests match.
        /// </summary>
        public virtual void Func_InitLoadNonCommonList()
        {

            pm.bundleNameVar.Add("LuckBoxMediator");
            pm.bundleNameVar.Add("ChallengTaskMediator");
            pm.bundleNameVar.Add("InterestingMediator");


        }

        /// <summary>
        /// Locks input and shows the loading overlay under the key "JzdbarGamebase";
        /// Func_LoadComplete, Func_WaitUnlock, Func_ShowEmptyDesk and Func_BackLoginUnLoad release
        /// that key.
        /// </summary>
        public override void Func_Load()
        {
            GAUIMask.InstanceVar.Func_Lock("JzdbarGamebase", 99);
            GAUILoading.InstanceVar.Func_Show("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230006"));
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
            // Must come before Func_LoadRes, because mediator finish callbacks read
            // loadingMediatorVar to move the progress bar.
            loadingMediatorVar = Facade.RetrieveMediator("LoadingMediator") as GALoadingMediator;
            Func_LoadRes();
            // The desk mediators are only requested from Func_LoadSceneFinish, after the scene is
            // in place; audio and the common mediators load meanwhile.
            GASceneManager.InstanceVar.Func_LoadCurrentScene(Func_LoadSceneFinish);
         
        }
        /// <summary>
        /// Each callback is registered before the matching load notification is sent, so the finish
        /// report for that mediator has a handler to reach.
        /// </summary>
        public virtual void Func_LoadSceneFinish()
        {
           

          

            GAMediatorBase.Func_SetMediatorCallBack("JzdDeskMediator", Func_LoadBunlefinish);
            SendNotification("JzdDeskMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("JzdPokerMediator", Func_LoadBunlefinish);
            SendNotification("JzdPokerMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("JzdMenuMediator", Func_LoadBunlefinish);
            SendNotification("JzdMenuMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("JzdSettlementMediator", Func_LoadBunlefinish);
            SendNotification("JzdSettlementMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("JzdHandPokerMediator", Func_LoadBunlefinish);
            SendNotification("JzdHandPokerMediatorload");
        }

        /// <summary>
        /// The flag is ignored: "audio" is removed from the pending list whether or not the clips
        /// loaded.
        /// </summary>
        void Func_LoadAudioFinish(bool flag)
        {
            Func_LoadResCallBack("audio");
        }
        /// <summary>
        /// Starts the loads that do not need the scene: audio, the two common mediators, then the
        /// non-common set.
        /// </summary>
        void Func_LoadRes()
        {
            GAAudioClipManager.Instance.StartLoadingCur(Func_LoadAudioFinish);
            GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", Func_LoadBunlefinish);
            SendNotification("BubbleMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", Func_LoadBunlefinish);
            SendNotification("PlayerCareMediatorload");

            Func_LoadNonCommonRes();
        }
        /// <summary>
        /// Default extra mediators; their names must match those added by
        /// Func_InitLoadNonCommonList.
        /// </summary>
        public virtual void Func_LoadNonCommonRes()
        {

            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", Func_LoadBunlefinish);
            SendNotification("LuckBoxMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", Func_LoadBunlefinish);
            SendNotification("ChallengTaskMediatorload");

            GAMediatorBase.Func_SetMediatorCallBack("InterestingMediator", Func_LoadBunlefinish);
            SendNotification("InterestingMediatorload");



        }

        /// <summary>
        /// Shared finish callback for every mediator load. It bumps the loading bar, detaches
        /// itself from the mediator's event so it runs once per registration, and passes
        /// MediatorName on, which therefore has to equal the string put in bundleNameVar.
        /// </summary>
        public void Func_LoadBunlefinish(GAMediatorBase mediator)
        {
            // The bar only moves while the loading view exists; curProgress is not advanced
            // without it.
            if (loadingMediatorVar.ViewComponent != null)
            {
                curProgress += 0.03f;
                if (curProgress < 1.0f)
                {
                    loadingMediatorVar.ViewComponent.SetProgressValue(curProgress);
                }
            }
            mediator.loadFinishWithMediator -= Func_LoadBunlefinish;

            Func_LoadResCallBack(mediator.MediatorName);
        }
        /// <summary>
        /// Removes one finished name; names not in the list (or already removed) change nothing. A
        /// call made while the list is already empty runs the completion block again.
        /// </summary>
        void Func_LoadResCallBack(string name)
        {
            if (pm.bundleNameVar.Count > 0 && pm.bundleNameVar.Contains(name))
            {
                pm.bundleNameVar.Remove(name);
            }

            if (pm.bundleNameVar.Count == 0)
            {
                pm.bundleNameVar.Clear();
                // Reset so the next load starts its bar at 0.7 again.
                curProgress = 0.7f;
                TableMessageEvent.InitSceneComplete = true;
                TableMessageEvent.InitTableComplete = true;

                // JzdHandPokerMediator was in the pending list, so by the time the list is empty
                // its view exists and can supply the scene transform.
                GAJzdHandPokerMediator m = GameFacade.Instance.RetrieveMediator("JzdHandPokerMediator") as GAJzdHandPokerMediator;
                Main.instance.scene = m.ViewComponent.Func_GetSceneTransform();
                GAJzdSoundHelper.instance.Func_Init();
                // Order: the table is set up first, then "resourceloadcoplete" is announced, then
                // the seat request or recovery begins in Func_WaitPeople.
                Func_Init();
                SendNotification("resourceloadcoplete");
                Func_WaitPeople();
            }
        }
        /// <summary>
        /// Runs the base completion, then releases the mask and overlay taken in Func_Load.
        /// </summary>
        public override void Func_LoadComplete()
        {
            base.Func_LoadComplete();
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
        }
        /// <summary>
        /// Empty hook, called at the end of Func_WaitPeople.
        /// </summary>
        protected virtual void Func_WaitChampinPeople()
        { }
        /// <summary>
        /// Clears the hand and every seat's played cards before showing the mediators, so a reused
        /// view does not show the previous hand; menu toggles are put into their starting states,
        /// then the non-common hook runs last.
        /// </summary>
        public override void Func_Init()
        {
            SendNotification("JzdHandPokerMediatorclearmyhandpoker");
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
            }
            SendNotification("BubbleMediatorshow");
            SendNotification("JzdSettlementMediatorshow");
            SendNotification("JzdDeskMediatorshow");
            SendNotification("JzdMenuMediatorshow");
            SendNotification("JzdPokerMediatorshow");
            SendNotification("JzdHandPokerMediatorshow");
            SendNotification("JzdDeskMediatorsetbtninstertingactive", true);
            SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
            SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
            SendNotification("JzdMenuMediatorsetbtntoggleexitstate", false);
            SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            SendNotification("JzdDeskMediatorinit_playercardposition");
            SendNotification("JzdDeskMediatorinit_playerpropposition");
            Func_InitNonCommonRes();
        }
        /// <summary>
        /// Default shows for the extra mediators loaded by Func_LoadNonCommonRes.
        /// </summary>
        public virtual void Func_InitNonCommonRes()
        {

            SendNotification("ChallengTaskMediatorshow");
            SendNotification("open funny view");
        }
        public override void Func_Win()
        {
        }
        /// <summary>
        /// Resets the per-hand display after a part ends: normal heads, cleared played cards, base
        /// score from XDataMessage, multiplier "1", hidden icons and a closed settlement.
        /// </summary>
        public override void Func_End()
        {
            GameRoom game_room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                SendNotification("JzdDeskMediatorsetnomalhead", i);
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
            }
            SendNotification("JzdMenuMediatorupdatedifen", XDataMessage.m_GameClient.onebase_score.ToString());
            SendNotification("JzdMenuMediatorupdatebeishu", "1");
            SendNotification("JzdDeskMediatorhidealldizhuicon");
            SendNotification("JzdDeskMediatorhideeventicons");
            SendNotification("JzdSettlementMediatorclosesettlement");
            //比赛场不用还原
            GameRoom roombase = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            // Only outside match rooms are the card counters for desk slots 0 and 1 set to -1; a
            // null room also skips this.
            if (roombase != null && !roombase.IsMatchRoom())
            {
                SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(0, -1));
                SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(1, -1));
            }

            // IsSelecteExitVar becomes true only when this seat's end action is MEA_FLEE; if there
            // is no seat the previous value stays and is what SetExitPartState receives below.
            TableSite my_play_site = RenvoVio.GameHall.GameClient.getMyPlaySite();
            if (my_play_site != null)
            { ddzproxyVar.IsSelecteExitVar = my_play_site.g_end_action == (int)MINIGAME_END_ACTION.MEA_FLEE ? true : false; }

            // Continuing with a non-empty desk shows the new-table waiting text and re-enables the
            // exit controls.
            if (my_play_site != null && my_play_site.g_end_action == (int)MINIGAME_END_ACTION.MEA_CONTINUE && !ddzproxyVar.IsEmptyDeskVar)
            {
                SendNotification("JzdMenuMediatorshowwaitting", "  新桌匹配中...");
                SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
                SendNotification("JzdMenuMediatorsetbtntoggleexitstate", false);
                SendNotification("JzdMenuMediatorsetbtnexitbisai", true);
               
            }
            if (game_room != null)
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(ddzproxyVar.IsSelecteExitVar);
            }

               // The next part is only requested, and music restarted, when the desk is not marked
               // empty.
               if (!ddzproxyVar.IsEmptyDeskVar)
            {
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
                GAJzdSoundHelper.instance.Func_PlayBgMusic(false); 
            }
        

            // The chuai seat is per hand, so it is cleared here; NDizhuSiteVar is reset elsewhere
            // (Func_DealCards, Func_ShowEmptyDesk).
            ddzproxyVar.NChuaiSiteVar = -1;
            SendNotification("JzdDeskMediatorupdatemybean");
            SendNotification("JzdDeskMediatorupdatemycrab");
            SendNotification("PlayerCareMediatorhide card");
            SendNotification("JzdPokerMediatorclearbombcloneobj");
        }
        /// <summary>
        /// Marks the desk occupied and shows name and figure for every other seat that has a
        /// player; seat 0 is skipped since it is never drawn as an other person.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            ddzproxyVar.IsEmptyDeskVar = false;
            GameTable table = TableMessageEvent.m_gameTable;
            // Seats are looked up by display index through GetTableSiteByDSite; a null site or
            // player leaves that seat as it was.
            for (int i = 0; i < table.site_count; i++)
            {
                if (i == 0)
                { continue; }
                TableSite ts = table.GetTableSiteByDSite(i);
                if (ts != null && ts.m_player != null)
                {
                    SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(i, true));
                    SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(i, ts.m_player.username));
                }
            }
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);

            GAJzdSoundHelper.instance.Func_PlayBgMusic(false);

            // Requested after the desk is drawn and music started.
            RenvoVio.GameHall.GameClient.start_get_continueTable();
        }

        /// <summary>
        /// With a recoverable game it shows the recovery overlay (released later by Func_WaitUnlock
        /// or Func_ShowEmptyDesk) and asks the client to recover; otherwise it sits down. The hook
        /// runs in both cases.
        /// </summary>
        public override void Func_WaitPeople()
        {
            if (ddzproxyVar.CanRecoveryGameVar)
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));

                GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
                XDataMessage.m_GameClient.CanRecoveryGame();
            }
            else
            {

                SendNotification("JzdMenuMediatorshowemptydeskmens", false);


                XDataMessage.click_site_down();
            }

            Func_WaitChampinPeople();
        }
        /// <summary>
        /// Starts a new hand; a null or empty command is ignored entirely. The proxy's per-hand
        /// fields are reset first so the following commands (calls, chuai, play) start from no seat
        /// chosen and zero counters.
        /// </summary>
        public override void Func_DealCards(string cmd)
        {
            if (!string.IsNullOrEmpty(cmd))
            {
                SendNotification("JzdPokerMediatorclearbombcloneobj");
                SendNotification("JzdMenuMediatorshowwaitting", "");
                ddzproxyVar._isShowHeitao4Var = false;
                ddzproxyVar.NfirstOnePosiVar = -1;
                ddzproxyVar.NYaofengCountVar = 0;
                ddzproxyVar._isHeiTao4HideVar = true;
                ddzproxyVar.IsSendDuiHong4Var = false;
                ddzproxyVar.NDizhuSiteVar = -1;
                ddzproxyVar.CurDifenVar = 0;
                // jCountVar counts zero-text calls in Func_DealCommandsI; it restarts at zero for
                // each hand.
                GAPokerManager.instance.jCountVar = 0;
                GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
                ddzproxyVar._nSetHeroHeadCountVar = 0; //为还原斗地主头像做初始化

                SendNotification("JzdMenuMediatorhidechupaibuttons");
                SendNotification("JzdMenuMediatorhide jiaofen button");
                // These loops assume three seats, unlike the SiteCountVar loops elsewhere.
                for (int i = 0; i < 3; i++)
                {
                    this.SendNotification("JzdDeskMediatorsetnomalhead", i);
                }

                SendNotification("JzdDeskMediatorsetbtninstertingactive", true);
                SendNotification("LuckBoxMediatorsetbtnboxenable", true);
                SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
                SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
                SendNotification("JzdMenuMediatorsetbtnexitbisai", true);

                for (int i = 0; i < 3; i++)
                {
                    SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                    SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1, false));
                    SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(i, false));
                    SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                }
                for (int i = 0; i < 3; i++)
                {
                    SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                }
                SendNotification("JzdHandPokerMediatorclearmyhandpoker");
                SendNotification("JzdPokerMediatorcleardipai");
                SendNotification("JzdHandPokerMediatorsetmypokerbg", true);

                ddzproxyVar.IsShowDipaiVar = false;
                String str_cmd = cmd;
                // The whole command split on ';' goes to the hand-poker mediator, which deals seat
                // 0's cards.
                string[] cmd_result = str_cmd.Split(';');
                SendNotification("JzdHandPokerMediatorsend poker", cmd_result);

                for (int i = 0; i < 3; i++)
                {
                    this.SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                }
                SendNotification("openluckybox", LuckyType.Open);
                SendNotification("openluckybox", LuckyType.Update);
                // The exchange bubble appears only while the index is 0, and the increment right
                // after means only on the first deal since it was last reset
                // (Func_BackLoginUnLoad); Func_Restitution also increments it.
                SendNotification("LuckBoxMediatorsetduihuafeipopactive", ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar == 0);
                ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar++;
                // Plays the effect sound named "07" for the deal.
                GAJzdSoundHelper.instance.Func_PlayEffectSound("07");
                SendNotification("ChallengTaskMediatorsettaskbarenable", true);
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }

        }
        /// <summary>
        /// 轮到某一个人 例如站起  播放阅牌动画 出牌的倒计时
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_DealCommandsH(string cmd)
        {
            // Format: cmd[0] is the action digit, cmd[1] the seat that acts next, then a comma and
            // a time. For "10,12.5": action 1, nextaction 0, time 12.5; for action 0 with next
            // seat 0, the text between the two digits and the comma becomes the jiaofen button
            // codes.
            SendNotification("JzdMenuMediatorshowwaitting", "");
            SendNotification("JzdPokerMediatorshowdipaiback");
            int action = cmd[0] - 48;
            int nextaction = cmd[1] - 48;
            string[] chuaiparams = cmd.Split(new char[] { ',' });
            // Throws if the command has no comma field after the digits, since chuaiparams[1] is
            // read unconditionally.
            float time = float.Parse(chuaiparams[1]);

            ddzproxyVar.NWhichtalkVar = nextaction;
            // The task bar, box button and exchange alpha are enabled only while another seat
            // acts, i.e. nextaction is not 0.
            SendNotification("ChallengTaskMediatorsettaskbarenable", nextaction != 0);
            // The acting seat's shine shows for actions other than 1, and its clock only counts
            // down for action 0.
            SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(nextaction, action != 1));
            SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(nextaction, time, action == 0));

            SendNotification("LuckBoxMediatorsetbtnboxenable", nextaction != 0);
            SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", nextaction != 0);
            SendNotification("JzdMenuMediatorhide jiaofen button");
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nextaction, ""));
            GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip", nextaction);
            // Action 0: the seats look toward the acting seat, only seat 0 gets the jiaofen button
            // with its codes, and the acting seat plays daiji while the others play chipai.
            if (action == 0)
            {
                Main.instance.StartCoroutine(Func_PlayLook(nextaction));
                if (nextaction == 0)
                {
                    string operCodes = chuaiparams[0].Substring(2);
                    SendNotification("JzdMenuMediatorshow jiaofen button", operCodes);
                }
                else
                {
                    SendNotification("JzdMenuMediatorhide jiaofen button");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == nextaction)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.daiji));
                    }
                    else
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                    }
                }
            }
            else if (action == 1)
            {
                SendNotification("JzdMenuMediatorhide jiaofen button");
                for (int i = 0; i < 3; i++)
                {
                    if (i != ddzproxyVar.NChuaiSiteVar)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.daiji));
                    }
                    else
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                    }
                }

                Main.instance.StartCoroutine(Func_PlayLook(-1));
                if (nextaction == 0)
                {
                    SendNotification("JzdMenuMediatorshow chuai button");
                }
                else
                {
                    SendNotification("JzdMenuMediatorhide chuai button");
                }
                SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", 0);
            }
            else if (action == 2)
            {
                SendNotification("JzdMenuMediatorhide chuai button");
                SendNotification("JzdMenuMediatorhide jiaofen button");
                Main.instance.StartCoroutine(Func_PlayLook(ddzproxyVar.NDizhuSiteVar));
                for (int i = 0; i < 3; i++)
                {
                    if (i != ddzproxyVar.NDizhuSiteVar)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                    }
                    else
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.daiji));
                    }
                }
                if (nextaction == 0)
                {
                    SendNotification("JzdMenuMediatorshow fan chuai button");
                }
                else
                {
                    SendNotification("JzdMenuMediatorhide fan chuai button");
                }
                SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", 1);
            }
        }

        /// <summary>
        /// Coroutine: after 0.2 s it points each of the three seats at nPos, one seat every 0.1 s,
        /// so the sweep ends about 0.5 s after start. With nPos -1 each seat gets HeroInfo(i, i),
        /// its own index, instead of a shared target.
        /// </summary>
        public virtual IEnumerator Func_PlayLook(int nPos)
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 3; i++)
            {
                if (nPos != -1)
                {
                    SendNotification("JzdDeskMediatorplaylookanybody", new HeroInfo(i, nPos));
                }
                else
                {
                    SendNotification("JzdDeskMediatorplaylookanybody", new HeroInfo(i, i));
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        /// <summary>
        /// Three digits: action, seat and choice. For "011": action 0, seat 1, choice 1, shown as
        /// TextInfo.jiaofen[1] with sound "01". The choice indexes the TextInfo arrays directly, so
        /// it must be inside them.
        /// </summary>
        public override void Func_DealCommandsI(string cmd)
        {
            int action = cmd[0] - 48;
            int nextsite = cmd[1] - 48;
            int text = cmd[2] - 48;
            SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(nextsite, -1, false));

            // Counts action-0 messages whose choice is 0. On the third, jCountVar is 3, and from
            // then every action-0 message sets a 0.25 s message delay until the counter is reset
            // by Func_DealCards, Func_GetCard, Func_DelayExcueCommandL or Func_Restitution.
            if (action == 0 && text == 0)
            {
                GAPokerManager.instance.jCountVar++;
            }
            if (action == 0 && GAPokerManager.instance.jCountVar > 2)
            {
                TableMessageEvent.SetMessageDelayTime(0.25f);
            }

            SendNotification("JzdMenuMediatorhide jiaofen button");
            // Only messages about seats other than 0 hide the disconnection tip.
            if (nextsite > 0)
            {
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }
            switch (action)
            {
                case 0:
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nextsite, TextInfo.jiaofen[text]));
                    GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(nextsite, "0" + text, HeroAction.Jiaofen);
                    break;
                // Chuai: the icon is marked when the choice is 1; the chuai animation runs and the
                // seat is stored in NChuaiSiteVar only if NDizhuSiteVar is already known,
                // otherwise only the sound and label record it.
                case 1:
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nextsite, TextInfo.chuai[text]));
                    SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(nextsite, 0, text == 1));
                    if (text == 1 && ddzproxyVar.NDizhuSiteVar != -1)
                    {
                        SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(nextsite, ddzproxyVar.NDizhuSiteVar));
                        ddzproxyVar.NChuaiSiteVar = nextsite;
                    }
                    if (text == 1)
                    {
                        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(nextsite, "07", HeroAction.Chuai);
                    }
                    else
                    {
                        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(nextsite, "04", HeroAction.Meishi);
                    }
                    if (nextsite == 0)
                    {
                        SendNotification("JzdMenuMediatorhide chuai button");
                    }
                    break;
                // Fan chuai: with choice 1 and a stored chuai seat, the animation runs from the
                // NDizhuSiteVar seat toward the NChuaiSiteVar seat.
                case 2:
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nextsite, TextInfo.fanchuai[text]));
                    SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(nextsite, 1, text == 1));
                    if (text == 1 && ddzproxyVar.NChuaiSiteVar != -1)
                    {
                        SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(ddzproxyVar.NDizhuSiteVar, ddzproxyVar.NChuaiSiteVar));
                    }
                    if (text == 1)
                    {
                        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(nextsite, "08", HeroAction.Fanchuai);
                    }
                    else
                    {
                        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(nextsite, "04", HeroAction.Meishi);
                    }
                    if (nextsite == 0)
                    {
                        SendNotification("JzdMenuMediatorhide fan chuai button");
                    }
                    break;
            }
            // Any action value, including ones outside 0 to 2, ends with the head animation,
            // flagged when the choice is 0.
            SendNotification("JzdDeskMediatorshowyaotouanmition", new HeroInfo(nextsite, text == 0));
        }
        /// <summary>
        /// cmd[0] is the seat digit and the rest is split on commas. "1,5,2" (three fields) updates
        /// difen to "5" and beishu to "2"; "2,5,2,a,b,c" sets seat 2, ends the calling phase and
        /// sends a, b, c as the three dipai cards.
        /// </summary>
        public override void Func_GetCard(string cmd)
        {
            string[] result = cmd.Split(',');
            if (result.Length > 3)
            {
                _isJiaofenOver = true;
                TableMessageEvent.SetMessageDelayTime(0.50f);
            }
            VelneRel.GAPokerManager.instance.jCountVar = 0;

            // The seat recorded here becomes NDizhuSiteVar, which later decides animations in
            // Func_DealCommandsH, Func_DealCommandsI, Func_DelayExcueCommandL and
            // Func_Restitution.
            int sendsite = cmd[0] - 48;
            ddzproxyVar.NDizhuSiteVar = sendsite;
            SendNotification("JzdDeskMediatorshowdizhuicon", new GADeskInfo(sendsite, true));
            // The head-change effect plays once per hand; the count is reset to 0 in
            // Func_DealCards, Func_DelayExcueCommandL and when Func_Restitution finds no seat
            // chosen.
            if (ddzproxyVar._nSetHeroHeadCountVar == 0)
            {
                SendNotification("JzdDeskMediatorshowchangeeffect", sendsite);
                ddzproxyVar._nSetHeroHeadCountVar++;
            }
            // Holds exactly three entries, so the long form may carry fields 3 to 5 only; a
            // seventh field would index past it.
            string[] cards = new string[3];
            if (result.Length > 3)
            {
                for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                {
                    this.SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                }
                for (int i = 3; i < result.Length; i++)
                {
                    cards[i - 3] = result[i];
                }
                this.SendNotification("JzdPokerMediatorupdatedipai", cards);
                SendNotification("JzdHandPokerMediatorrestmypokerposition");
                // When the first card field is the literal "0", the call, chuai and fan chuai
                // buttons are left as they are.
                if (cards[0] != "0")
                {
                    SendNotification("JzdMenuMediatorhide jiaofen button");
                    SendNotification("JzdMenuMediatorhide chuai button");
                    SendNotification("JzdMenuMediatorhide fan chuai button");
                }
                for (int i = 0; i < 3; i++)
                {
                    this.SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                }
                GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");
                GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemycrab");
                SendNotification("openluckybox", LuckyType.Update);
            }
            else
            {
                String[] operInfo = cmd.Split(',');
                SendNotification("JzdMenuMediatorupdatedifen", operInfo[1]);
                SendNotification("JzdMenuMediatorupdatebeishu", operInfo[2]);

            }
            // No first-out seat is known yet after cards are assigned; Func_ShowFirst sets it.
            ddzproxyVar.NfirstOnePosiVar = -1;
            SendNotification("JzdMenuMediatorshowwaitting", "");
        }
        /// <summary>
        /// 操作 chupai yaobuqi 地主猜按钮事件 核心
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_CardEvent(string cmd)
        {
            SendNotification("JzdMenuMediatorshowwaitting", "");

            string msg = cmd;
            //值 0 站起 1 出牌 5要不起  2地主猜 3 看牌地主猜 4看牌
            int action = msg[0] - 48;
            int sendsite = msg[1] - 48;
            // Labels are wiped once after calls finish or whenever the raw first digit is 1; seats
            // with no cards left keep their text.
            if (_isJiaofenOver || cmd[0] - 48 == 1)
            {
                _isJiaofenOver = false;
                for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                {
                    if (ddzproxyVar.cardNum[i] > 0)
                    {
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                    }
                    SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
                }
            }

            ddzproxyVar.NWhichtalkVar = sendsite;
            if (action >= 5)
            {
                ddzproxyVar.IsYaobuqiVar = true;
                action -= 5;
            }
            else
            {
                ddzproxyVar.IsYaobuqiVar = false;
            }
            SendNotification("ChallengTaskMediatorsettaskbarenable", sendsite != 0);

            SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
            string msgDetail = msg.Substring(2);
            // The local clock uses a fifth of the client's current play time; other seats use the
            // time carried in the command.
            float playTime = RenvoVio.BaseCom.GameClient.GetCurrentPlayTime() * 0.2f;

            if (sendsite != ddzproxyVar.NfirstOnePosiVar)
            {
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(sendsite, ""));
            }
            if (ddzproxyVar.cardNum[sendsite] > 0)
            {
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(sendsite, AnmiName.daiji));
            }
            else if (sendsite == ddzproxyVar.NfirstOnePosiVar)
            {
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(sendsite, AnmiName.Idle));
            }
            if (sendsite == 0)
            {
                // For seat 0 the clock counts down only when the detail is not "-1" and auto play
                // is off.
                if (msgDetail.Equals("-1"))
                {
                    SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(sendsite, playTime, false));
                }
                else
                {
                    SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(sendsite, playTime, ddzproxyVar.IsTuoGuanIngVar == false));
                }
                // NYaofengCountVar is raised from 0 to 1 here only under auto play, with seat 2 as
                // first out.
                if (ddzproxyVar.NfirstOnePosiVar == 2 && ddzproxyVar.NYaofengCountVar == 0 && ddzproxyVar.IsTuoGuanIngVar)
                {
                    ddzproxyVar.NYaofengCountVar++;
                }
            }
            else
            {
                // For seats other than 0 the detail must parse as a float, e.g. "028.0" gives seat
                // 2 a clock of 8.0 seconds.
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(sendsite, float.Parse(msgDetail), true));
            }

            // Played cards stay on the table for the seat in _bombsiteVar; when any other seat
            // takes its turn its own cards are cleared and the bomb seat is forgotten.
            if (sendsite != ddzproxyVar._bombsiteVar)
            {
                SendNotification("JzdPokerMediatorclearsendpokerbysite", sendsite);
                ddzproxyVar._bombsiteVar = -1;
            }

            SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(sendsite, true));
            Main.instance.StartCoroutine(Func_PlayLook(sendsite));
            SendNotification("LuckBoxMediatorsetbtnboxenable", sendsite != 0);
            SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", sendsite != 0);

            // The pass button replaces the play buttons for seat 0 when it cannot beat the table;
            // either is withheld while auto play is on.
            if (ddzproxyVar.IsYaobuqiVar)
            {
                if (sendsite == 0)
                {
                    if (ddzproxyVar.IsTuoGuanIngVar == false)
                    { SendNotification("JzdMenuMediatorshowyapbuqibtn"); }
                }
                else
                {
                    SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
                }
            }
            else
            {
                if (sendsite == 0)
                {
                    if (ddzproxyVar.IsTuoGuanIngVar == false)
                    { SendNotification("JzdMenuMediatorshowchupaibuttons", action == 1); }
                }
                else
                {
                    SendNotification("JzdMenuMediatorhidechupaibuttons");
                }

                // The heitao4 animation plays on the first regular turn of a hand only; the flag
                // is reset in Func_DealCards and Func_DelayExcueCommandL and set up front by
                // Func_Restitution.
                if (!ddzproxyVar._isShowHeitao4Var)
                {
                    SendNotification("JzdDeskMediatorshowheitao4animation", sendsite);
                    ddzproxyVar._isShowHeitao4Var = true;
                }
            }
        }
        /// <summary>
        /// 服务端通知客户端出牌
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_PlayCard(string cmd)
        {
            SendNotification("JzdMenuMediatorshowwaitting", "");
            SendNotification("JzdDeskMediatorhideheitao4animation");
            string msg = cmd;
            int sendsite = msg[0] - 48;
            AnmiName name = AnmiName.Idle;
            if (sendsite == 0)
            {
                SendNotification("JzdHandPokerMediatorrestmypokerposition");
                SendNotification("JzdMenuMediatorhidechupaibuttons");
                SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
            }
            else
            {
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }
            SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(sendsite, -1, false));
            // Pass: plays the pass sound, clears the seat's cards and shows TextInfo.buchu, then
            // returns before any card counting.
            if (msg.Length == 1)
            {
                TableMessageEvent.SetMessageDelayTime(0.25f);

                //要不起声音
                GAJzdSoundHelper.instance.Func_PlayCardSound(8, 3, sendsite, false);
                SendNotification("JzdDeskMediatorshowyaotouanmition", new HeroInfo(sendsite, true));
                SendNotification("JzdPokerMediatorclearsendpokerbysite", sendsite);
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(sendsite, TextInfo.buchu));
                // A seat with no cards left that is also NfirstOnePosiVar goes idle; every other
                // passing seat plays chipai.
                if (ddzproxyVar.cardNum[sendsite] <= 0 && sendsite == ddzproxyVar.NfirstOnePosiVar)
                {

                    name = AnmiName.Idle;
                }
                else
                {
                    name = AnmiName.chipai;
                }
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(sendsite, name));
                return;
            }
            string[] detail = msg.Split(';');
            int cardSort = int.Parse(detail[1]);
            int bIsOurCard = int.Parse(detail[2]);
            int small_card = int.Parse(detail[3]);
            string onesite = detail[0].Substring(1);
            SendNotification("JzdPokerMediatorshowsendpokers", new PokerInfo(sendsite, onesite, cardSort));

            string[] sendcards = onesite.Split(new char[] { ',' });
            // The seat's count drops by the number of comma entries, so "3,14" removes 2.
            ddzproxyVar.cardNum[sendsite] -= sendcards.Length;

            // Sort 9 marks IsSendDuiHong4Var and reads a fifth field (index 4) as the seat in
            // _bombsiteVar; the animation gets "sender,bombseat", e.g. "1,2".
            if (cardSort == 9)
            {
                string[] s_Data = cmd.Substring(1).Split(';');
                ddzproxyVar.IsSendDuiHong4Var = true;
                ddzproxyVar._bombsiteVar = int.Parse(s_Data[4]);
                string siteid = sendsite + "," + ddzproxyVar._bombsiteVar;
                SendNotification("JzdPokerMediatorplaygetbombpokeranmition", siteid);

            }
            else if (ddzproxyVar.NfirstOnePosiVar != -1)
            {
                SendNotification("JzdPokerMediatorclearsendpokerbysite", ddzproxyVar.NfirstOnePosiVar);
            }

            // The player who played gets chupai; others get chipai, except a seat with no cards
            // that is NfirstOnePosiVar, which goes idle.
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                if (i != sendsite)
                {
                    if (ddzproxyVar.cardNum[i] <= 0 && i == ddzproxyVar.NfirstOnePosiVar)
                    {

                        name = AnmiName.Idle;
                    }
                    else
                    {
                        name = AnmiName.chipai;
                    }
                }
                else
                {
                    name = AnmiName.chupai;
                }
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, name));
            }
            if (sendsite == 0)
            {
                VelneRel.GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
                // When seat 0 has played its last card the hand is cleared and action "Q" is sent
                // to the server.
                if (ddzproxyVar.cardNum[0] == 0)
                {
                    SendNotification("JzdHandPokerMediatorclearmyhandpoker");
                    SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
                    RenvoVio.GameHall.GameClient.sendPlayAction("Q");
                }
            }
            if (ddzproxyVar.NfirstOnePosiVar != sendsite)
            {
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(sendsite, ""));
            }
            GAJzdSoundHelper.instance.Func_PlayCardSound(cardSort, bIsOurCard, sendsite, small_card == 1);

        }

        /// <summary>
        /// Only '0' and '1' change auto play; any other first character is ignored, and an empty
        /// string throws on msg[0].
        /// </summary>
        public override void Func_AutoPlayState(string msg)
        {
            if (msg[0] == '0')
            {
                SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
                ddzproxyVar.IsTuoGuanIngVar = false;
            }
            else if (msg[0] == '1')
            {
                SendNotification("JzdMenuMediatorshoworhidecancertuoguan", true);
                ddzproxyVar.IsTuoGuanIngVar = true;
            }
        }

        /// <summary>
        /// Delays the end-of-hand view by 0.5 s; the command string is passed through as the object
        /// argument.
        /// </summary>
        public override void Func_CardShape(string cmd)
        {
            CoroutineManager.Instance.Play(0.5f, Func_DelayExcueCommandV, cmd);
        }
        /// <summary>
        /// Turns the table into its end view: hand hidden, top info on, dipai off, music stopped,
        /// every seat's label, clock, light, cards and shine reset, then the remaining cards from
        /// the command are shown.
        /// </summary>
        public virtual void Func_DelayExcueCommandV(object cmd)
        {
            SendNotification("JzdHandPokerMediatorsetmypokerbg", false);

            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            SendNotification("JzdPokerMediatorsettopdipaiactive", false);
            SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();


            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {

                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1, false));
                SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(i, false));

            }

            SendNotification("JzdHandPokerMediatorclearmyhandpoker");
            SendNotification("JzdPokerMediatorcleardipai");
            SendNotification("JzdPokerMediatorshowlastcards", cmd);
            SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);

        }
        /// <summary>
        /// Buttons and bomb copies go away at once; the scores are drawn 0.5 s later by
        /// Func_DelayExcueCommandL.
        /// </summary>
        public override void Func_Settlement(string str)
        {
            SendNotification("JzdPokerMediatorclearbombcloneobj");
            SendNotification("JzdMenuMediatorhidechupaibuttons");
            CoroutineManager.Instance.Play(0.5f, Func_DelayExcueCommandL, str);
        }
        /// <summary>
        /// cmd[0] is a digit for NDizhuSiteVar winning and the rest are comma-separated seat
        /// scores. "1-2,4,-2" gives isDizhuWin 1 and scores -2, 4, -2, and the settlement gets
        /// ["-2","4","-2","1"].
        /// </summary>
        public virtual void Func_DelayExcueCommandL(object cmd)
        {
            ddzproxyVar._isShowHeitao4Var = false;
            ddzproxyVar.NfirstOnePosiVar = -1;
            ddzproxyVar.NYaofengCountVar = 0;
            SendNotification("InterestingMediatorBouncePage");
            this.ddzproxyVar._nSetHeroHeadCountVar = 0;
            GAPokerManager.instance.jCountVar = 0;

            String msg = cmd.ToString();
            String[] temp = msg.Substring(1).Split(',');
            int isDizhuWin = msg.ToString()[0] - 48;
            String[] request = new String[4];

            // The first three scores are required, and the fourth slot repeats the raw first
            // character.
            for (int i = 0; i < request.Length; i++)
            {
                if (i < 3)
                {
                    request[i] = temp[i];
                }
                else
                {
                    request[i] = cmd.ToString()[0] + "";
                }

            }
            Main.instance.StartCoroutine(Func_PlayLook(-1));
            // Positive score plays shengli; negative plays shibai except at the NDizhuSiteVar
            // seat, which is left as it is. With the scores above seat 1 wins and seats 0 and 2
            // lose unless one of them is NDizhuSiteVar.
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {

                int pos = Convert.ToInt32(temp[i]);
                if (pos > 0)
                {
                    SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));

                }
                else if (pos < 0)
                {
                    if (ddzproxyVar.NDizhuSiteVar != i)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    }

                }
                else if (pos == 0)
                {
                    if (i == ddzproxyVar.NDizhuSiteVar && isDizhuWin == 1)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));

                    }
                    else if (i != ddzproxyVar.NDizhuSiteVar && isDizhuWin == 1)
                    {
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    }
                }
                SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
            }

            SendNotification("JzdSettlementMediatorshowsettlementscore", request);

            // Dipai and auto play flags, the NDizhuSiteVar icons, score and multiplier texts are
            // cleared once the result has been handed to the settlement view.
            ddzproxyVar.IsShowDipaiVar = false;
            ddzproxyVar.IsTuoGuanIngVar = false;
            SendNotification("JzdDeskMediatorhidealldizhuicon");
            SendNotification("JzdMenuMediatorupdatedifen", "");
            SendNotification("JzdMenuMediatorupdatebeishu", "");
            SendNotification("PlayerCareMediatorhide card");

        }
        /// <summary>
        /// 小车消除 更新牌数
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_UpdateCards(string cmd)
        {
            string msg = cmd;
            if (!string.IsNullOrEmpty(msg))
            {
                if (msg.Contains(";"))
                {
                    String[] cards = msg.Split(';');
                    for (int i = 0; i < cards.Length; i++)
                    {
                        // "-1" leaves a seat unchanged, except seat 0, whose hand is refreshed and
                        // whose count is taken from lMyPokerVar.
                        if (cards[i].ToString() != "-1")
                        {
                            if (i == 0)
                            {
                                if (cards[i] == "0")
                                {
                                    ddzproxyVar.cardNum[i] = 0;
                                }
                                else
                                {
                                    ddzproxyVar.cardNum[i] = cards[i].Split(',').Length;
                                }
                                SendNotification("JzdHandPokerMediatorupdatecards", cards[i]);
                                SendNotification("JzdHandPokerMediatorsetmypokerbg", true);
                            }
                            else
                            {
                                ddzproxyVar.cardNum[i] = int.Parse(cards[i]);
                                // Desk counters are indexed one lower than seats, so seat 1 uses
                                // counter 0 and seat 2 counter 1.
                                SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(i - 1, Convert.ToInt32(cards[i])));
                            }
                        }
                        else
                        {
                            if (i == 0)
                            {
                                SendNotification("JzdHandPokerMediatorRERFESHHANDPOKERS");
                                ddzproxyVar.cardNum[0] = GAPokerManager.instance.lMyPokerVar.Count;
                            }
                        }
                    }
                }
            }
        }






        /// <summary>
        /// 断线重连
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_Restitution(string cmd)
        {
            String msg = cmd.Substring(1);
            String[] temp = msg.Split(';');
            GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            GAUILoading.InstanceVar.Func_Show("recoverygame");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
            SendNotification("JzdMenuMediatorhidechupaibuttons");
            SendNotification("JzdMenuMediatorhide chuai button");
            SendNotification("JzdMenuMediatorhide fan chuai button");
            SendNotification("JzdMenuMediatorhide jiaofen button");
            SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
            // Each seat's last-play field starts at index 6, so seat i reads field 6 + i.
            String[] resaultcards = new string[ddzproxyVar.SiteCountVar];
            for (int i = 0; i < resaultcards.Length; i++)
            {
                resaultcards[i] = temp[6 + i];
            }
            for (int i = 0; i < resaultcards.Length; i++)
            {
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1, false));
                // A seat's label survives only when it has no cards, the part has not ended, the
                // game is on and its field is "-3"; in every other case it is cleared.
                if (ddzproxyVar.cardNum[i] > 0 || RenvoVio.BaseCom.GameClient.IsPartEnd() || ddzproxyVar.IsOnPlayingVar == false || resaultcards[i] != "-3")
                {
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                };
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);

            }
            // Extra mediators are restored before the exit toggle and the table state are rebuilt.
            Func_RestitutionNonCommonRes();
            SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", true);
            TableSite TablesSite = RenvoVio.GameHall.GameClient.getMyPlaySite();
            // The exit toggle shows the flee state only when this seat's end action is MEA_FLEE.
            if (TablesSite != null && TablesSite.g_end_action == (int)MINIGAME_END_ACTION.MEA_FLEE)
            {
                SendNotification("JzdMenuMediatorsetbtntoggleexitstate", true);
            }
            else
            {
                SendNotification("JzdMenuMediatorsetbtntoggleexitstate", false);
            }
            // "-1" means no NDizhuSiteVar seat yet: normal heads, top info on, dipai area off.
            if (temp[0] == "-1")
            {

                this.ddzproxyVar._nSetHeroHeadCountVar = 0;
                SendNotification("JzdDeskMediatorhidealldizhuicon");
                for (int i = 0; i < 3; i++)
                {
                    this.SendNotification("JzdDeskMediatorsetnomalhead", i);
                }

                SendNotification("JzdMenuMediatorsettopinfoactive", true);
                SendNotification("JzdPokerMediatorsettopdipaiactive", false);
            }
            else
            {
                // A chosen seat is stored, the heitao4 flag is set so Func_CardEvent does not
                // replay that animation, and the head is switched without animation.
                int dizhu = int.Parse(temp[0]);
                ddzproxyVar.NDizhuSiteVar = dizhu;
                ddzproxyVar._isShowHeitao4Var = true;
                GAPokerManager.instance.jCountVar = 0;
                // 设置自己是否是地主
                SendNotification("JzdDeskMediatorsetheroheadnoanmation", dizhu);
                SendNotification("JzdDeskMediatorshowdizhuicon", new GADeskInfo(dizhu, true));
                ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar++;
                ddzproxyVar._nSetHeroHeadCountVar = 1;// 不播放头像出现动画

            }
            String[] difenbeishu = new string[] { temp[3], temp[4] };
            // Field 4 becomes difen and field 3 beishu, the opposite order from how the fields
            // appear.
            SendNotification("JzdMenuMediatorupdatedifen", difenbeishu[1]);
            SendNotification("JzdMenuMediatorupdatebeishu", difenbeishu[0]);
            bool isjiaofenover = false;
            String[] poker = temp[5].Split(',');
            // The dipai is shown face up only with exactly three comma entries whose first parses
            // above 0; that also tells Func_ShowUserTalkInJiaofenState that calling is over.
            if (poker.Length == 3 && int.Parse(poker[0]) > 0)
            {
                SendNotification("JzdMenuMediatorsettopinfoactive", false);
                SendNotification("JzdPokerMediatorsettopdipaiactive", true);
                SendNotification("JzdPokerMediatorupdatedipaiwithoutanmition", poker);
                isjiaofenover = true;
            }
            else
            {
                SendNotification("JzdPokerMediatorshowdipaiback");
                SendNotification("JzdMenuMediatorsettopinfoactive", true);
                SendNotification("JzdPokerMediatorsettopdipaiactive", false);
            }
            //处理 不要 地主名 显示   
            Func_ShowUserTalk(temp);
      
            // The chuai and fan chuai icons are sent for whatever seats fields 10 and 11 hold,
            // including -1.
            int chuaiExpert = int.Parse(temp[10]);
            SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(chuaiExpert, 0, true));
            int fanchuaiExpert = int.Parse(temp[11]);
            SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(fanchuaiExpert, 1, true));
            // 处理操作对话信息
            Func_ShowUserTalkInJiaofenState(temp, isjiaofenover);

            SendNotification("JzdMenuMediatorshowwaitting", "");
            // Heitao4 is hidden when the NDizhuSiteVar seat holds fewer than 20 cards, or any
            // other seat fewer than 17, ignoring counts of -1.
            for (int i = 0; i < 3; i++)
            {
                this.SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                if (i == ddzproxyVar.NDizhuSiteVar)
                {
                    if (ddzproxyVar.cardNum[i] < 20 && ddzproxyVar.cardNum[i] != -1)
                    {
                        SendNotification("JzdDeskMediatorhideheitao4animation");
                    }
                }
                else
                {
                    if (ddzproxyVar.cardNum[i] < 17 && ddzproxyVar.cardNum[i] != -1)
                    {
                        SendNotification("JzdDeskMediatorhideheitao4animation");
                    }
                }

            }
            if (ddzproxyVar.cardNum[0] == 0)
            {
                SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            }
            if (ddzproxyVar.IsOnPlayingVar)
            {
                GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
            }
            // The overlays taken at the top are released half a second later by Func_WaitUnlock.
            Main.instance.StartCoroutine(Func_WaitUnlock());


        }
        /// <summary>
        /// Default restore for the extra mediators; overrides should match Func_InitNonCommonRes.
        /// </summary>
        public virtual void Func_RestitutionNonCommonRes()
        {

            SendNotification("openluckybox", LuckyType.Open);
            SendNotification("openluckybox", LuckyType.Update);
            SendNotification("open funny view");

        }
        /// <summary>
        /// While calling is not over, fields 10 and 11 name the chuai and fan chuai seats (-1 for
        /// none) and get the matching label. Fields from 12 on map to seats 0, 1, 2 in order: field
        /// 12 of "2" shows TextInfo.jiaofen[2] on seat 0; "-1" skips the seat.
        /// </summary>
        public virtual void Func_ShowUserTalkInJiaofenState(string[] operArr, bool isjiaofenover)
        {
            if (!isjiaofenover)
            {
                int nChupaiExpert = int.Parse(operArr[10]);
                int nFanchupaiExpert = int.Parse(operArr[11]);
                if (nChupaiExpert != -1)
                {
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nChupaiExpert, TextInfo.chuai[1]));
                }
                if (nFanchupaiExpert != -1)
                {
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(nFanchupaiExpert, TextInfo.fanchuai[1]));
                }
            }

            if (operArr.Length > 11)
            {
                for (int i = 12; i < operArr.Length; i++)
                {
                    if (operArr[i] != "-1")
                    {
                        int text = int.Parse(operArr[i]);
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i - 12, TextInfo.jiaofen[text]));
                    }
                }
            }

        }

        /// <summary>
        /// Waits half a second, then releases every mask and overlay key used by loading and
        /// recovery, plus the "toppricematch" overlay.
        /// </summary>
        public IEnumerator Func_WaitUnlock()
        {
            yield return new WaitForSeconds(0.5f);
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            GAUILoading.InstanceVar.Func_Hide("toppricematch");
          
        }
        /// <summary>
        /// Redraws each seat's last play from fields 6 to 8: "-1" is a pass, "-2" is nothing, and
        /// any other value is treated as a card list. With NfirstOnePosiVar 2 and fields "-1",
        /// "3,4", "-2", NYaofengCountVar grows by 1 for each seat, 3 in all.
        /// </summary>
        public virtual void Func_ShowUserTalk(string[] operArr)
        {
            for (int i = 0; i < 3; i++)
            {
                int index = 6 + i;
                string opercode = operArr[index];
                if (opercode == "-1")
                {
                    SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                    SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, TextInfo.buchu));
                    if (i == 0 || i == 1)
                    {
                        if (ddzproxyVar.NfirstOnePosiVar == 2) ddzproxyVar.NYaofengCountVar += 1;
                    }
                    SendNotification("JzdDeskMediatorhideheitao4animation");
                }
                if (opercode != "-2" && opercode != "-1")
                {
                    SendNotification("JzdPokerMediatorshowsendpokers", new PokerInfo(i, opercode));
                    if (i == 0)
                    {
                        // Seat 0's hand is refreshed and its count reduced by the cards shown;
                        // reaching 0 sends "Q" just like Func_PlayCard.
                        VelneRel.GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();

                        string[] card = opercode.Split(',');
                        ddzproxyVar.cardNum[0] -= card.Length;
                        if (ddzproxyVar.cardNum[0] == 0)
                        {

                            SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
                            RenvoVio.GameHall.GameClient.sendPlayAction("Q");
                        }
                    }
                    // With seat 2 first out, a play by seat 2 resets NYaofengCountVar and a play
                    // by seats 0 or 1 adds one.
                    if (ddzproxyVar.NfirstOnePosiVar == 2)
                    {
                        if (i == 2)
                        {
                            ddzproxyVar.NYaofengCountVar = 0;
                        }
                        else
                        {
                            ddzproxyVar.NYaofengCountVar += 1;
                        }
                    }


                    SendNotification("JzdDeskMediatorhideheitao4animation");

                }
                if (opercode == "-2" && ddzproxyVar.NfirstOnePosiVar == 2 && i == 2)
                {
                    ddzproxyVar.NYaofengCountVar += 1;
                }
            }
        }

        /// <summary>
        /// 处理底分和背倍数
        /// </summary>
        /// <param name="cmd"></param>
        public override void Func_DealCommandsY(string cmd)
        {
            string msg = cmd;
            UnityEngine.Debug.Log("低分背书：" + cmd);
            string[] temp = msg.Split(',');
            ddzproxyVar.CurDifenVar = int.Parse(temp[1]);
            SendNotification("JzdMenuMediatorupdatedifen", temp[1]);
            SendNotification("JzdMenuMediatorupdatebeishu", temp[0]);
        }
        /// <summary>
        /// An empty string does nothing; otherwise the click state is applied only when seat 0
        /// holds cards in lMyPokerVar.
        /// </summary>
        public override void Func_DealCommandsP(string cmd)
        {

            string msg = cmd;
            if (msg.Equals(string.Empty))
            {
            }
            else
            {
                if (VelneRel.GAPokerManager.instance.lMyPokerVar == null || VelneRel.GAPokerManager.instance.lMyPokerVar.Count == 0)
                { return; }
                SendNotification("JzdHandPokerMediatorrestmypokerposition");
                SendNotification("JzdHandPokerMediatorupdateclickpokers", msg);
            }
        }
        /// <summary>
        /// cmd[0] is the first-out seat, stored in NfirstOnePosiVar; seat 0 hides its hand at once,
        /// and the seat's light, idle pose and TextInfo.number[0] label follow one second later.
        /// </summary>
        public override void Func_ShowFirst(string msg)
        {
            int index = msg[0] - 48;
            ddzproxyVar.NfirstOnePosiVar = index;
            if (index == 0)
            {
                SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
                SendNotification("JzdHandPokerMediatorclearmyhandpoker");
                SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
            }
            CoroutineManager.Instance.Play(1, Func_DelayDealShowFirst, index);

        }
        /// <summary>
        /// Receives the seat boxed as object by CoroutineManager and unboxes it as int.
        /// </summary>
        void Func_DelayDealShowFirst(object msg)
        {
            int site = (int)msg;
            SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(site, false));
            SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, AnmiName.Idle));
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.number[0]));
        }
        /// <summary>
        /// Coroutine form of the same sequence, clearing seat 0's hand, then after one second the
        /// light and pose, then one frame later the label.
        /// </summary>
        private IEnumerator Func_DelayDealShowFirst(int site)
        {
            if (site == 0)
            {
                SendNotification("JzdHandPokerMediatorclearmyhandpoker");
                SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
            }
            yield return new WaitForSeconds(1);
            SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(site, false));
            SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(site, AnmiName.Idle));
            yield return 0;
            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(site, TextInfo.number[0]));
        }

        public override void Func_Task(string cmd)
        {
        }

        /// <summary>
        /// Takes the "recoverygame" mask and overlay; Func_WaitUnlock, Func_ShowEmptyDesk and
        /// Func_BackLoginUnLoad release them.
        /// </summary>
        public override void Func_RecoveryGame()
        {
            GAUILoading.InstanceVar.Func_Show("recoverygame");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
        }

        /// <summary>
        /// The list is ignored; the table is simply cleared.
        /// </summary>
        public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
        {
            Func_CleatTable();
        }


        /// <summary>
        /// Func_ShowEmptyDesk ends by hiding the empty-desk menus, so this call has to come after
        /// it for them to end up shown.
        /// </summary>
        public override void Func_CleatTable()
        {
            Func_ShowEmptyDesk();
            SendNotification("JzdMenuMediatorshowemptydeskmens", true);
            SendNotification("ChallengTaskMediatorsettaskbarenable", false);
            SendNotification("AlertMediatorhideautotweenalert");
        }

        /// <summary>
        /// 清除相关信息 这里断线也会调用
        /// </summary>
        public override void Func_ShowEmptyDesk()
        {
            if (!this.ddzproxyVar.IsEmptyDeskVar)
            {
                TableMessageEvent.InitMessage();
            }
            GAPokerManager pm = GAPokerManager.instance;
            pm.isSendOverVar = true;
            pm.isSendPokerVar = false;
            ddzproxyVar.IsEmptyDeskVar = true;
            ddzproxyVar.IsShowDipaiVar = false;
            ddzproxyVar.NChuaiSiteVar = -1;
            ddzproxyVar.NDizhuSiteVar = -1;
            ddzproxyVar.IsTuoGuanIngVar = false;
            ddzproxyVar.IsYaobuqiVar = false;
            ddzproxyVar.NWhichtalkVar = -1;
            GameRoom game_room = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            SendNotification("JzdMenuMediatorupdatedifen", XDataMessage.m_GameClient.onebase_score.ToString());
            SendNotification("JzdMenuMediatorupdatebeishu", "1");
            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(0, -1));
            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(1, -1));
            SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
            SendNotification("JzdMenuMediatorhidechupaibuttons");
            SendNotification("JzdMenuMediatorhide chuai button");
            SendNotification("JzdMenuMediatorhide fan chuai button");
            SendNotification("JzdMenuMediatorhide jiaofen button");
            SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
            SendNotification("JzdDeskMediatorhideeventicons");
            SendNotification("JzdDeskMediatorhidealldizhuicon");
            SendNotification("JzdPokerMediatorcleardipai");
            SendNotification("JzdHandPokerMediatorclearmyhandpoker");
            SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);
            SendNotification("JzdDeskMediatorsetbtninstertingactive", true);
            SendNotification("LuckBoxMediatorsetbtnboxenable", true);

            SendNotification("JzdHandPokerMediatorclearmyhandpoker");
            SendNotification("JzdSettlementMediatorclosesettlement");
            // Every seat's cardNum becomes -1, the value the other handlers treat as no count yet.
            for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
            {
                SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                SendNotification("JzdDeskMediatorsetnomalhead", i);
                SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, ""));
                SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(i, -1, false));
                SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(i, false));
                SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                ddzproxyVar.cardNum[i] = -1;

            }
            SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
            SendNotification("JzdMenuMediatorsettopinfoactive", true);
            SendNotification("JzdPokerMediatorsettopdipaiactive", false);
            SendNotification("JzdMenuMediatorsetbtntoggleexitstate", false);
            SendNotification("JzdMenuMediatorsetbuttonexittoggleactive", false);
            SendNotification("JzdMenuMediatorshowemptydeskmens", false);


            // Seats 1 and 2 are emptied; seat 0 stays since it is never drawn as an other person.
            SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(1, false));
            SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(1, ""));
            SendNotification("JzdDeskMediatorshow persion", new GADeskInfo(2, false));
            SendNotification("JzdDeskMediatorshow other person name", new GADeskInfo(2, ""));


            // Desk counters were set to -1 above; these calls leave them at 0.
            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(0, 0));
            SendNotification("JzdDeskMediatorsetpokernumner", new GADeskInfo(1, 0));
            SendNotification("JzdMenuMediatorshowwaitting", "");
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            // Music is stopped only outside match rooms; a null room keeps it playing.
            if (game_room != null && !game_room.IsMatchRoom())
            {
                GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
            }
            SendNotification("JzdMenuMediatorshowwaitting", "");
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemybean");
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemycrab");
            SendNotification("JzdDeskMediatorhideheitao4animation");
            SendNotification("PlayerCareMediatorhide card");

        }

        /// <summary>
        /// A closed table forces the clear with a message reset. Invalid, success, not-enough-gold,
        /// low and high score codes show err_msg in a 2 second alert; other codes show nothing.
        /// </summary>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            if (err_code == (int)XPlayerResult.PR_TABLE_CLOSED)
            {
                this.ddzproxyVar.IsEmptyDeskVar = false;
                Func_CleatTable();
            }
            if (err_code == (int)XPlayerResult.PR_RESULT_INVALID ||
                err_code == (int)XPlayerResult.PR_SUCCESS ||
                err_code == (int)XPlayerResult.PR_GOLD_NOT_ENOUGH)
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(err_msg, 2.0f, MsgType.Nomal));
            }

            if (err_code == (int)XPlayerResult.PR_LOW_SCORE || err_code == (int)XPlayerResult.PR_HIGH_SCORE)
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(err_msg, 2.0f, MsgType.Nomal));
            }
        }
        /// <summary>
        /// "1" alerts and hides the disconnection tip, "2" shows the new-table waiting text, and
        /// "0" or anything else does nothing.
        /// </summary>
        public override void Func_NetWorkDelayNotify(string state)
        {
            if (state == "1")
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2.0f, MsgType.Nomal));
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }
            else if (state == "0")
            {

            }
            else if (state == "2")
            {
                SendNotification("JzdMenuMediatorshowwaitting", "  新桌匹配中...");
            }
        }
        public override void Func_ReConnectCallBack(int state)
        {

        }

        public override void Func_LuckBoxCallBack()
        {

        }
        /// <summary>
        /// carbCount is not used; the crab count is reread and a tip shown.
        /// </summary>
        public override void Func_LuckBoxCrabCallBack(int carbCount)
        {
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatemycrab");
            SendNotification("JzdMenuMediatorshowgetcrabtips");
        }
        public override void Func_LuckBoxAwardCallBack()
        {
            SendNotification("JzdMenuMediatorshowgetcrabtips");
        }

        /// <summary>
        /// Sends action "F" plus the id to the server, then plays and labels it for seat 0 straight
        /// away.
        /// </summary>
        public override void Func_InterestingTranslate(string id)
        {
            RenvoVio.GameHall.GameClient.sendPlayAction("F" + id);
            GAJzdSoundHelper.instance.Func_PlayInsterTingSound(id, 0);
            GAInterestingProxy ip = Facade.RetrieveProxy("InterestingProxy") as GAInterestingProxy;
            string text = ip.GetInterestringText(id);
            SendNotification("JzdMenuMediatorshowintertinglabel", new HeroInfo(0, text));
        }

        /// <summary>
        /// msg[0] is the seat and the rest the id, so "215" plays id "15" for seat 2.
        /// </summary>
        public override void Func_InterestingPlay(string msg)
        {
            int index = msg[0] - 48;
            string id = msg.Substring(1);
            GAInterestingProxy ip = Facade.RetrieveProxy("InterestingProxy") as GAInterestingProxy;
            string text = ip.GetInterestringText(id);
            GAJzdSoundHelper.instance.Func_PlayInsterTingSound(id, index);
            SendNotification("JzdMenuMediatorshowintertinglabel", new HeroInfo(index, text));
        }
        /// <summary>
        /// The "newwork" mask and overlay are released only in Func_BackLoginUnLoad here.
        /// </summary>
        public override void Func_DisConnect()
        {
            GAUILoading.InstanceVar.Func_Show("newwork");
            GAUIMask.InstanceVar.Func_Lock("newwork", 99);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230003"));
        }
        public override void Func_GameEnd(List<string> list)
        {

        }
        /// <summary>
        /// Logs out of the room first, then asks for the game resources to be destroyed.
        /// </summary>
        public override void Func_BackLobby()
        {
            XDataMessage.m_GameClient.LogoutGameRoom();
            SendNotification("destorygamereresource");
        }
        /// <summary>
        /// Releases all overlay keys, restores the proxy fields to their starting values (seats -1,
        /// counters 0, TotalTimeVar 1), empties the card lists and then starts UnLoad; callers poll
        /// Func_UnLoadFinish to see when it is done.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            SendNotification("AlertMediatorhideautotweenalert");
            TableMessageEvent.InitSceneComplete = false;
            GAGameProxy gmp = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            gmp.IsWaiting = false;
            this.SendNotification("AlertMediatorhidegetcrabeffect");
            GAJzdSoundHelper.instance.Func_StopDdzBkMusic();
            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");
            GAUIMask.InstanceVar.Func_UnLock("JzdbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("JzdbarGamebase");

            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            this.ddzproxyVar.IsEmptyDeskVar = false;
            this.ddzproxyVar.NChuaiSiteVar = -1;
            this.ddzproxyVar.IsClickBgTopVar = false;
            this.ddzproxyVar.IsShowDipaiVar = false;
            this.ddzproxyVar.IsSelecteExitVar = false;
            this.ddzproxyVar.IsTuoGuanIngVar = false;
            this.ddzproxyVar.NWhichtalkVar = -1;
            this.ddzproxyVar.NfirstOnePosiVar = -1;
            this.ddzproxyVar.NYaofengCountVar = 0;
            this.ddzproxyVar._bombsiteVar = -1;
            this.ddzproxyVar.IsYaobuqiVar = false;
            this.ddzproxyVar.ExpTimeVar = 0;
            this.ddzproxyVar.TotalTimeVar = 1;
            for (int i = 0; i < 3; i++)
            {
                ddzproxyVar.cardNum[i] = -1;
            }
            ddzproxyVar.ShouDuihuanHuafeiQipaoIndexVar = 0;
            GAPokerManager.instance.lMyPokerVar.Clear();
            GAPokerManager.instance.lpokerMySendVar.Clear();
            GAPokerManager.instance.lpokerp1sendVar.Clear();
            GAPokerManager.instance.lpokerp2sendVar.Clear();
            Main.instance.StartCoroutine(UnLoad());
        }

        /// <summary>
        /// Sends the destroy notification for every mediator in the load list, then waits two
        /// frames (each "yield return 0" is one frame) before reporting the unload finished.
        /// </summary>
        IEnumerator UnLoad()
        {
            _unloadFinishVar = false;
            SendNotification("JzdDeskMediatordestroy");
            SendNotification("JzdPokerMediatordestroy");
            SendNotification("JzdMenuMediatordestroy");
            SendNotification("JzdSettlementMediatordestroy");
            SendNotification("JzdHandPokerMediatordestroy");
            SendNotification("PlayerCareMediatordestroy");
            SendNotification("BubbleMediatordestroy");
            SendNotification("InterestingMediatorDestroy");
            SendNotification("LuckBoxMediatordestroy");
            SendNotification("ChallengTaskMediatordestroy");

            yield return 0;

            yield return 0;
            _unloadFinishVar = true;
        }
        public override bool Func_UnLoadFinish()
        {
            return _unloadFinishVar;
        }

        /// <summary>
        /// Clears IsEmptyDeskVar so Func_ShowEmptyDesk also reinitialises the message queue.
        /// </summary>
        public override void Func_ExitGameTable()
        {
            ddzproxyVar.IsEmptyDeskVar = false;
            Func_CleatTable();
        }
        /// <summary>
        /// Counts ExpTimeVar down by each elapsed time; it is set to 0 in Func_BackLoginUnLoad.
        /// </summary>
        public override void Func_UpdatePlayTime(float time)
        {
            ddzproxyVar.ExpTimeVar -= time;
        }
        /// <summary>
        /// A value that float.Parse cannot read throws before the notification is sent.
        /// </summary>
        public override void Func_UpdateAndroidBattery(string values)
        {
            float level = float.Parse(values);
            SendNotification("JzdMenuMediatorupdatebattery", level);
        }

        public override void Func_UpdateMyInfo()
        {
            SendNotification("JzdDeskMediatorupdatemybean");
            SendNotification("JzdDeskMediatorupdatemycrab");
        }

        /// <summary>
        /// The last flag is false only when both seats are above 0: (1, 2) gives false, (0, 2) or
        /// (2, 0) gives true.
        /// </summary>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            GAPropVo propVo;
            if (siteFrom > 0 && siteTo > 0)
            {
                propVo = new GAPropVo(siteFrom, siteTo, type, count, false);

            }
            else
            {
                propVo = new GAPropVo(siteFrom, siteTo, type, count, true);
            }
            this.SendNotification("PlayerCareMediatorshow prop effect", propVo);
            this.SendNotification("JzdDeskMediatorupdatemybean");
        }

        /// <summary>
        /// Destroys only the two extra mediators, leaving the desk mediators loaded.
        /// </summary>
        public override void Func_DestoryExclusiveResource()
        {
            SendNotification("LuckBoxMediatordestroy");
            SendNotification("ChallengTaskMediatordestroy");
        }

        /// <summary>
        /// Empty hook for subclasses; nothing shown here calls it.
        /// </summary>
        public virtual void Func_FlushPlayer()
        {
        }
    }
}
