/*
 * Turns compact server command strings for a three-seat card table into PureMVC notifications for
 * the desk, menu, poker, hand-poker, settlement and side-panel mediators. Each GAGameBase override
 * reads its command by character position or by splitting on ';' and ',', then updates shared
 * table state before notifying views. That state lives in GADdzDeskProxy (NDizhuSite, NChuaiSite,
 * per-seat cardNum, IsTuoGuanIng, IsYaobuqi, IsEmptyDesk) and in GAPokerManager counters, so later
 * handlers depend on what earlier ones stored. Loading runs Func_Load, then per-bundle callbacks
 * into LoadResCallBack; when the last pending bundle reports, Func_Init and Func_WaitPeople run.
 * Leaving the table runs the UnLoad coroutine, and Func_UnLoadFinish reports whether it has
 * finished.
 */
namespace VelneRel
{
    using PelleVex;
    using Common;
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Patterns;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Subclasses change the registered mediators, the extra bundles and the post-load views
    /// through virtual members such as RegisterMediator, InitLoadNonCommonList, LoadNonCommonRes,
    /// InitNonCommonRes, LoadSceneFinish and WaitChampinPeople.
    /// </summary>
    public class GADdzbarGamebase : GAGameBase
    {
        /// <summary>
        /// Assigned in Func_Load. LoadResCallBack dereferences it on every bundle report, so
        /// Func_Load has to run before any load callback arrives.
        /// </summary>
        public GALoadingMediator loadingMediatorVar;
        /// <summary>
        /// Retrieved in the constructor and again in Func_Load. Its NDizhuSite and NChuaiSite use
        /// -1 for "none yet", and cardNum uses -1 for an unknown count.
        /// </summary>
        public GADdzDeskProxy ddzproxyVar;
        public GAPokerManager pmVar;
        /// <summary>
        /// True at construction, false from the start of UnLoad until two frames after its destroy
        /// notifications go out. Func_UnLoadFinish returns it.
        /// </summary>
        private bool _unloadFinish;
        /// <summary>
        /// Loading-bar value. It starts at 0.7, gains 0.03 for each bundle report, and goes back to
        /// 0.7 once every pending bundle has reported.
        /// </summary>
        private float curProgress;
        /// <summary>
        /// Set by Func_GetCard when its command carries the dipai list. The next Func_CardEvent
        /// clears every seat's call labels and resets it, so the labels are wiped only once.
        /// </summary>
        protected bool _isJiaofenOver;

        public GADdzbarGamebase()
        {
            this._unloadFinish = true;
            this.curProgress = 0.7f;
            this.ddzproxyVar = Facade.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            this.pmVar = GAPokerManager.instance;
        }

        /// <summary>
        /// Runs 0.5 s after Func_Settlement schedules it. The message is one digit followed by a
        /// comma list with at least seven fields, because strings[1..7] copy strArray[0..6]; fewer
        /// fields throw IndexOutOfRangeException.
        /// </summary>
        public virtual void DelayExcueCommandL(object msg)
        {
            string str = msg as string;
            base.SendNotification("InterestingMediatorBouncePage");
            // Reset here so the next hand replays the NDizhuSite change effect in Func_GetCard and
            // counts zero calls from scratch in Func_DealCommandsI.
            this.ddzproxyVar._nSetHeroHeadCount = 0;
            GAPokerManager.instance.jCountVar = 0;
            // strArray skips the leading digit, so strArray[i] is seat i's score. For
            // "130,-15,-15", num is 1 and seat 0 scored 30.
            string[] strArray = str.Substring(1).Split(new char[] { ',' });
            int num = str[0] - '0';
            string[] strings = new string[8];
            strings[0] = str[0].ToString();
            for (int j = 1; j < strings.Length; j++)
            {
                strings[j] = strArray[j - 1];
            }
            // With -1, PlayLook makes every seat look at itself.
            Main.instance.StartCoroutine(this.PlayLook(-1));
            // A positive score always plays shengli. A zero score animates only when the leading
            // digit is 1: the NDizhuSite seat wins and the others lose. A negative score plays
            // shibai only for seats other than NDizhuSite. Example "130,-15,-15,…" with NDizhuSite
            // 1: seat 0 plays shengli, seat 1 gets no result animation, seat 2 plays shibai.
            for (int i = 0; i < 3; i++)
            {
                int num3 = int.Parse(strArray[i]);
                if (num3 > 0)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
                }
                else if (num3 == 0)
                {
                    // When the leading digit is not 1, a zero-score seat keeps whatever animation
                    // it already had.
                    if ((i == this.ddzproxyVar.NDizhuSite) && (num == 1))
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
                    }
                    else if ((i != this.ddzproxyVar.NDizhuSite) && (num == 1))
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    }
                }
                else if (this.ddzproxyVar.NDizhuSite != i)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                }
                base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
            }
            // The settlement view receives all eight entries, with the leading digit as entry 0.
            base.SendNotification("DdzSettlementMediatorshowsettlementscore", strings);
            this.ddzproxyVar.IsShowDipai = false;
            this.ddzproxyVar.IsTuoGuanIng = false;
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("openluckybox", LuckyType.Hide);
            // Empty strings clear the base-score and multiplier labels until the next
            // Func_ShowEmptyDesk, Func_End or Func_DealCommandsY fills them again.
            base.SendNotification("DdzMenuMediatorupdatedifen", string.Empty);
            base.SendNotification("DdzMenuMediatorupdatebeishu", string.Empty);
            base.SendNotification("PlayerCareMediatorhide card");
        }

        /// <summary>
        /// Runs 0.5 s after Func_CardShape schedules it. It first returns every seat to Idle and
        /// clears labels, clocks, lamps, played cards, hand and dipai, and only then passes cmd
        /// unchanged to showlastcards. This order puts the final cards on a cleared table.
        /// </summary>
        private void DelayExcueCommandV(object cmd)
        {
            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", false);
            base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
            base.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
            base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
            GADdzSoundHelper.instance.Func_StopDdzBkMusic();
            for (int i = 0; i < 3; i++)
            {
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
                base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", -1);
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(i, -1f, false));
                base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
            }
            // Clears each seat's played-card area after the per-seat label reset above.
            for (int j = 0; j < 3; j++)
            {
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", j);
            }
            base.SendNotification("DdzHandPokerMediatorclearmyhandpoker");
            base.SendNotification("DdzPokerMediatorcleardipai");
            base.SendNotification("DdzPokerMediatorshowlastcards", cmd);
            base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
            // Turn-highlight shine is switched off for all three seats last.
            for (int k = 0; k < 3; k++)
            {
                base.SendNotification("DdzDeskMediatorshowshineanmition", new GADeskInfo(k, false));
            }
        }

        /// <summary>
        /// Leaves the server room first, then asks for the game resources to be destroyed.
        /// </summary>
        public override void Func_BackLobby()
        {
            XDataMessage.m_GameClient.LogoutGameRoom();
            base.SendNotification("destorygamereresource");
        }

        /// <summary>
        /// Releases every loading and mask key this class locks: "newwork" from Func_DisConnect,
        /// "DdzbarGamebase" from Func_Load, and "recoverygame" from Func_WaitPeople,
        /// Func_RecoveryGame and Func_Restitution. It then resets the proxy and card lists and
        /// starts UnLoad.
        /// </summary>
        public override void Func_BackLoginUnLoad()
        {
            base.SendNotification("AlertMediatorhideautotweenalert");
            // Set back to true by LoadResCallBack only after a later full load completes.
            TableMessageEvent.InitSceneComplete = false;
            GAGameProxy proxy = Facade.RetrieveProxy("GameProxy") as GAGameProxy;
            proxy.IsWaiting = false;
            base.SendNotification("AlertMediatorhidegetcrabeffect");
            GADdzSoundHelper.instance.Func_StopDdzBkMusic();
            GAUILoading.InstanceVar.Func_Hide("newwork");
            GAUIMask.InstanceVar.Func_UnLock("newwork");
            GAUIMask.InstanceVar.Func_UnLock("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            this.ddzproxyVar.IsEmptyDesk = false;
            this.ddzproxyVar.NChuaiSite = -1;
            this.ddzproxyVar.IsClickBgTop = false;
            this.ddzproxyVar.IsShowDipai = false;
            this.ddzproxyVar.IsSelecteExit = false;
            this.ddzproxyVar.IsTuoGuanIng = false;
            this.ddzproxyVar.NWhichtalk = -1;
            this.ddzproxyVar.IsYaobuqi = false;
            this.ddzproxyVar.ExpTime = 0f;
            // Resetting to 0 lets Func_DealCards show the exchange popup again on the next first
            // deal.
            this.ddzproxyVar.ShouDuihuanHuafeiQipaoIndex = 0;
            this.ddzproxyVar.TotalTime = 1f;
            // Uses the same -1 "unknown count" marker as Func_ShowEmptyDesk.
            for (int i = 0; i < 3; i++)
            {
                this.ddzproxyVar.cardNum[i] = -1;
            }
            GAPokerManager.instance.lMyPokerVar.Clear();
            GAPokerManager.instance.lpokerMySendVar.Clear();
            GAPokerManager.instance.lpokerp1sendVar.Clear();
            GAPokerManager.instance.lpokerp2sendVar.Clear();
            // Func_UnLoadFinish returns false from here until UnLoad has waited its two frames.
            Main.instance.StartCoroutine(this.UnLoad());
        }

        /// <summary>
        /// Turn message: cmd[0] is a state digit (raised by 5 when passing is forced), cmd[1] is
        /// the seat, and the rest is time text. Example "6215": 6 ≥ 5 sets IsYaobuqi and num
        /// becomes 1, seat 2 gets a 15 s clock, and the yaobuqi button is hidden. Example "1015":
        /// seat 0, not forced, and the chupai buttons are shown with true.
        /// </summary>
        public override void Func_CardEvent(string cmd)
        {
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            // Call labels are wiped when Func_GetCard has just ended the call phase, or when the
            // state digit is 1.
            if (this._isJiaofenOver || ((cmd[0] - '0') == 1))
            {
                for (int j = 0; j < 3; j++)
                {
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(j, string.Empty));
                    base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", -1);
                }
                this._isJiaofenOver = false;
            }
            string str = cmd;
            int num = str[0] - '0';
            int num2 = str[1] - '0';
            base.SendNotification("DdzPokerMediatorclearsendpokerbysite", num2);
            base.SendNotification("DdzDeskMediatorshowshineanmition", new GADeskInfo(num2, true));
            // The luck box, exchange button and task bar are enabled only while another seat (not
            // seat 0) is acting.
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", num2 != 0);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", num2 != 0);
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", (num2 == 0) ? false : true);
            // Starts at index 1, so seat 0's lamp is never touched here. A count of 0 or the -1
            // unknown marker hides that seat's warning lamp.
            for (int k = 1; k < this.ddzproxyVar.cardNum.Length; k++)
            {
                if (this.ddzproxyVar.cardNum[k] <= 0)
                {
                    GameFacade.Instance.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(k, false));
                }
            }
            this.ddzproxyVar.NWhichtalk = num2;
            // A state of 5 or more means the seat must pass; subtracting 5 restores the base state
            // used for the chupai buttons below.
            if (num >= 5)
            {
                this.ddzproxyVar.IsYaobuqi = true;
                num -= 5;
            }
            else
            {
                this.ddzproxyVar.IsYaobuqi = false;
            }
            string s = str.Substring(2);
            // Only the local seat's clock uses this value, 0.2 × the current play time. Other
            // seats parse the remaining text as seconds.
            float num4 = RenvoVio.BaseCom.GameClient.GetCurrentPlayTime() * 0.2f;
            base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(num2, string.Empty));
            base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", -1);
            base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(num2, AnmiName.daiji));
            if (num2 == 0)
            {
                // For seat 0, a '-' anywhere in the remaining text forces the clock's third
                // argument to false. Otherwise it is true unless auto-play is on.
                if (s.Contains("-"))
                {
                    base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(num2, num4, false));
                }
                else
                {
                    base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(num2, num4, !this.ddzproxyVar.IsTuoGuanIng));
                }
            }
            else
            {
                // float.Parse throws if another seat's remaining text is not a number.
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(num2, float.Parse(s), true));
            }
            Main.instance.StartCoroutine(this.PlayLook(num2));
            // The local seat in auto-play gets neither button. Another seat's forced pass hides
            // only the yaobuqi button, while another seat's normal turn hides the chupai buttons.
            if (this.ddzproxyVar.IsYaobuqi)
            {
                if (num2 == 0)
                {
                    if (!this.ddzproxyVar.IsTuoGuanIng)
                    {
                        base.SendNotification("DdzMenuMediatorshowyapbuqibtn");
                    }
                }
                else
                {
                    base.SendNotification("DdzMenuMediatorHIDEYAOBUQIBTN");
                }
            }
            else if (num2 == 0)
            {
                if (!this.ddzproxyVar.IsTuoGuanIng)
                {
                    // The base state is passed on as a bool: true only when it equals 1.
                    base.SendNotification("DdzMenuMediatorshowchupaibuttons", num == 1);
                }
            }
            else
            {
                base.SendNotification("DdzMenuMediatorhidechupaibuttons");
            }
        }

        /// <summary>
        /// cmd[0] is the seat. A one-character command is a pass; otherwise the layout is
        /// "&lt;seat&gt;&lt;cards&gt;;&lt;type&gt;;&lt;value&gt;;&lt;flag&gt;". Example
        /// "03,4,5;1;3;0": seat 0 plays cards "3,4,5" with type 1, value 3 and flag 0.
        /// </summary>
        public override void Func_PlayCard(string cmd)
        {
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            string str = cmd;
            int siteid = str[0] - '0';
            if (siteid == 0)
            {
                base.SendNotification("DdzMenuMediatorhidechupaibuttons");
                base.SendNotification("DdzMenuMediatorHIDEYAOBUQIBTN");
                // Only the local seat's hand needs its raised cards put back and its action
                // buttons hidden.
                base.SendNotification("DdzHandPokerMediatorrestmypokerposition");
            }
            else
            {
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }
            base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(siteid, -1f, false));
            base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(siteid, string.Empty));
            // Pass branch: it shortens the message delay to 0.25 s, plays the sound with fixed
            // arguments 13 and 3, shows the buchu label, and returns before any card count
            // changes.
            if (str.Length == 1)
            {
                TableMessageEvent.SetMessageDelayTime(0.25f);
                GADdzSoundHelper.instance.Func_PlayCardSound(13, 3, siteid, false);
                base.SendNotification("DdzDeskMediatorshowyaotouanmition", new HeroInfo(siteid, true));
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(siteid, AnmiName.chipai));
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", siteid);
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(siteid, TextInfo.buchu));
                return;
            }
            // Fewer than four ';' fields make the indexing or int.Parse below throw.
            string[] strArray = str.Split(new char[] { ';' });
            int cardType = int.Parse(strArray[1]);
            int cardValue = int.Parse(strArray[2]);
            int flag = int.Parse(strArray[3]);
            string pokers = strArray[0].Substring(1);
            base.SendNotification("DdzPokerMediatorshowsendpokers", new PokerInfo(siteid, pokers, cardType));
            string[] pokerArray = pokers.Split(new char[] { ',' });
            // The count drops by the number of comma-separated cards, so "3,4,5" takes seat 0 from
            // 17 to 14.
            this.ddzproxyVar.cardNum[siteid] -= pokerArray.Length;
            for (int i = 0; i < 3; i++)
            {
                // The playing seat gets chupai and the other two get chipai.
                AnmiName anmi = (i != siteid) ? AnmiName.chipai : AnmiName.chupai;
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, anmi));
            }
            if (siteid == 0)
            {
                // When the local hand reaches exactly 0, the hand background is switched off and
                // play action "Q" is sent to the server.
                if (this.ddzproxyVar.cardNum[0] == 0)
                {
                    base.SendNotification("DdzHandPokerMediatorsetmypokerbg", false);
                    RenvoVio.GameHall.GameClient.sendPlayAction("Q");
                }
                // The local hand is redrawn after its count has been updated.
                GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
            }
            GADdzSoundHelper.instance.Func_PlayCardSound(cardType, cardValue, siteid, flag == 1);
        }

        /// <summary>
        /// First character '0' turns auto-play off and '1' turns it on. Any other character changes
        /// nothing.
        /// </summary>
        public override void Func_AutoPlayState(string msg)
        {
            if (msg[0] == '0')
            {
                base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
                this.ddzproxyVar.IsTuoGuanIng = false;
            }
            else if (msg[0] == '1')
            {
                base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", true);
                this.ddzproxyVar.IsTuoGuanIng = true;
            }
        }

        public override void Func_CardShape(string cmd)
        {
            // The command is handed on as an object after 0.5 s. Func_Settlement below uses the
            // same delay for DelayExcueCommandL.
            CoroutineManager.Instance.Play(0.5f, new Action<object>(this.DelayExcueCommandV), cmd);
        }

        public override void Func_Settlement(string str)
        {
            CoroutineManager.Instance.Play(0.5f, new Action<object>(this.DelayExcueCommandL), str);
        }

        /// <summary>
        /// Func_ShowEmptyDesk sends showemptydeskmens false. The true sent afterwards is the last
        /// value the menu receives, and the task bar ends up disabled.
        /// </summary>
        public override void Func_CleatTable()
        {
            this.Func_ShowEmptyDesk();
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", true);
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", false);
            base.SendNotification("AlertMediatorhideautotweenalert");
        }

        /// <summary>
        /// TableMessageEvent.InitMessage runs only on the transition into the empty-desk state.
        /// Callers that need it again, Func_TakeInCallBack with code 6 and Func_ExitGameTable,
        /// clear IsEmptyDesk first.
        /// </summary>
        public override void Func_ShowEmptyDesk()
        {
            if (!this.ddzproxyVar.IsEmptyDesk)
            {
                TableMessageEvent.InitMessage();
            }
            GAPokerManager pokerManager = GAPokerManager.instance;
            pokerManager.isSendOverVar = true;
            pokerManager.isSendPokerVar = false;
            this.ddzproxyVar.IsEmptyDesk = true;
            this.ddzproxyVar.IsShowDipai = false;
            this.ddzproxyVar.NChuaiSite = -1;
            this.ddzproxyVar.NDizhuSite = -1;
            this.ddzproxyVar.IsTuoGuanIng = false;
            this.ddzproxyVar.IsYaobuqi = false;
            this.ddzproxyVar.NWhichtalk = -1;
            GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            base.SendNotification("DdzMenuMediatorupdatedifen", XDataMessage.m_GameClient.onebase_score.ToString());
            base.SendNotification("DdzMenuMediatorupdatebeishu", "1");
            // Counters 0 and 1 belong to seats 1 and 2, since Func_UpdateCards sends seat i to
            // index i-1. They are set to -1 here and to 0 further down.
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0, -1));
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, -1));
            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", false);
            base.SendNotification("DdzMenuMediatorhidechupaibuttons");
            base.SendNotification("DdzMenuMediatorhide chuai button");
            base.SendNotification("DdzMenuMediatorhide fan chuai button");
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            base.SendNotification("DdzMenuMediatorHIDEYAOBUQIBTN");
            base.SendNotification("DdzDeskMediatorhideallchuaiorfanhcuaiicons");
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("DdzPokerMediatorcleardipai");
            base.SendNotification("DdzHandPokerMediatorclearmyhandpoker");
            base.SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
            base.SendNotification("DdzDeskMediatorsetbtninstertingactive", true);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
            base.SendNotification("DdzSettlementMediatorclosesettlement");
            // Per-seat reset, including the -1 unknown card count that Func_CardEvent and
            // Func_Restitution read.
            for (int i = 0; i < 3; i++)
            {
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", i);
                base.SendNotification("DdzDeskMediatorsetnomalhead", i);
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.Idle));
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(i, -1f, false));
                base.SendNotification("DdzDeskMediatorshowshineanmition", new GADeskInfo(i, false));
                base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                this.ddzproxyVar.cardNum[i] = -1;
            }
            base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", -1);
            base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
            base.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
            base.SendNotification("DdzMenuMediatorsetbtntoggleexitstate", false);
            base.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", false);
            // Seats 1 and 2 are hidden and their names cleared. Func_InitPlayerInfo fills them in
            // again when players are present.
            base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(1, false));
            base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(1, string.Empty));
            base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(2, false));
            base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(2, string.Empty));
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0, 0));
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, 0));
            // The waiting label is sent empty twice in this method, here and after the music
            // check.
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            GAUIMask.InstanceVar.Func_UnLock("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
            // Background music stops only when a current room exists and it is not a match room.
            if ((curGameRoom != null) && !curGameRoom.IsMatchRoom())
            {
                GADdzSoundHelper.instance.Func_StopDdzBkMusic();
            }
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemybean");
            GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemycrab");
            // The settlement script is stopped only when an instance exists.
            if (GADdzSettmentScript.Instance != null)
            {
                GADdzSettmentScript.Instance.Func_Stop();
            }
            base.SendNotification("PlayerCareMediatorhide card");
        }

        /// <summary>
        /// Code 6 clears the table with a full message reset. Codes 0, 3, 4, 7 and 8 show err_msg
        /// for 2 s. Any other code has no effect.
        /// </summary>
        public override void Func_TakeInCallBack(int tableid, int err_code, string err_msg)
        {
            if (err_code == 6)
            {
                // Clearing the flag first makes Func_ShowEmptyDesk call InitMessage again.
                this.ddzproxyVar.IsEmptyDesk = false;
                this.Func_CleatTable();
            }
            if ((err_code == 4) || (err_code == 0) || (err_code == 3))
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(err_msg, 2f, MsgType.Nomal));
            }
            if ((err_code == 7) || (err_code == 8))
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(err_msg, 2f, MsgType.Nomal));
            }
        }

        public override void Func_Constructor()
        {
            // Mediator registration runs here rather than in the C# constructor.
            this.RegisterMediator();
        }

        /// <summary>
        /// Registers the five desk-specific mediators. The bundle names in Func_InitLoadList are
        /// tracked separately and are not registered here.
        /// </summary>
        public virtual void RegisterMediator()
        {
            Facade.RegisterMediator(new GADdzDeskMediator());
            Facade.RegisterMediator(new GADdzMenuMediator());
            Facade.RegisterMediator(new GADdzPokerMediator());
            Facade.RegisterMediator(new GADdzHandPokerMediator());
            Facade.RegisterMediator(new GADdzSettlementMediator());
        }

        /// <summary>
        /// Start of a hand. cmd is split on ';' and the pieces are passed as an array to the hand
        /// mediator's deal notification. Before that, every seat's animation, label, clock, shine,
        /// lamp, head, played cards, hand and dipai are reset.
        /// </summary>
        public override void Func_DealCards(string cmd)
        {
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            GADdzSoundHelper.instance.Func_PlayBgMusic();
            // These counters are reset so Func_GetCard plays its change effect once and
            // Func_DealCommandsI counts zero calls for this hand only.
            this.ddzproxyVar._nSetHeroHeadCount = 0;
            GAPokerManager.instance.jCountVar = 0;
            base.SendNotification("DdzMenuMediatorhidechupaibuttons");
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            base.SendNotification("openluckybox", LuckyType.Update);
            base.SendNotification("DdzDeskMediatorsetbtninstertingactive", true);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", true);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", true);
            base.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", true);
            for (int k = 0; k < 3; k++)
            {
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(k, AnmiName.Idle));
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(k, string.Empty));
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(k, -1f, false));
                base.SendNotification("DdzDeskMediatorshowshineanmition", new GADeskInfo(k, false));
                base.SendNotification("DdzDeskMediatorshowbaojingdeng", new GADeskInfo(k, false));
                base.SendNotification("DdzDeskMediatorsetnomalhead", k);
            }
            for (int m = 0; m < 3; m++)
            {
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", m);
            }
            base.SendNotification("DdzHandPokerMediatorclearmyhandpoker");
            base.SendNotification("DdzPokerMediatorcleardipai");
            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", true);
            base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
            base.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
            this.ddzproxyVar.IsShowDipai = false;
            char[] separator = new char[] { ';' };
            string[] strArray = cmd.Split(separator);
            base.SendNotification("DdzHandPokerMediatorsend poker", strArray);
            for (int n = 0; n < 3; n++)
            {
                base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(n, AnmiName.chipai));
            }
            base.SendNotification("openluckybox", LuckyType.Open);
            base.SendNotification("openluckybox", LuckyType.Update);
            // The exchange popup shows only while the index is 0, which means the first deal since
            // Func_BackLoginUnLoad reset it. The increment stops it on later deals.
            // Func_Restitution also increments it.
            base.SendNotification("LuckBoxMediatorsetduihuafeipopactive", this.ddzproxyVar.ShouDuihuanHuafeiQipaoIndex == 0);
            this.ddzproxyVar.ShouDuihuanHuafeiQipaoIndex++;
            GADdzSoundHelper.instance.Func_PlayEffectSound("07");
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", true);
            Facade.SendNotification("BubbleMediatorhide disconnection tip");
            // NDizhuSite stays unknown until Func_GetCard assigns it.
            this.ddzproxyVar.NDizhuSite = -1;
        }

        /// <summary>
        /// Call-phase prompt: cmd[0] is the phase (0, 1 or 2), cmd[1] is the seat, and the field
        /// after the first comma is the clock time. Example "01,12": phase 0, seat 1, a 12 s clock,
        /// and seat 1 plays daiji while the others play chipai.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            base.SendNotification("DdzPokerMediatorshowdipaiback");
            int num = cmd[0] - '0';
            int num2 = cmd[1] - '0';
            char[] separator = new char[] { ',' };
            string[] strArray = cmd.Split(separator);
            float f = float.Parse(strArray[1]);
            this.ddzproxyVar.NWhichtalk = num2;
            // The shine is shown in phases 0 and 2, and the clock's third argument is true only in
            // phase 0.
            base.SendNotification("DdzDeskMediatorshowshineanmition", new GADeskInfo(num2, num != 1));
            base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(num2, f, num == 0));
            base.SendNotification("ChallengTaskMediatorsettaskbarenable", num2 != 0);
            base.SendNotification("LuckBoxMediatorsetbtnboxenable", num2 != 0);
            base.SendNotification("LuckBoxMediatorsetbtnduihuanhuafeialpha", num2 != 0);
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(num2, string.Empty));
            base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
            base.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
            Facade.SendNotification("BubbleMediatorhide disconnection tip", num2);
            if (num == 0)
            {
                // Phase 0: everyone looks at the acting seat. Only the local seat gets the jiaofen
                // button.
                Main.instance.StartCoroutine(this.PlayLook(num2));
                if (num2 == 0)
                {
                    // The button state is the text between the two leading digits and the first
                    // comma.
                    string state = strArray[0].Substring(2);
                    base.SendNotification("DdzMenuMediatorshow jiaofen button", state);
                }
                else
                {
                    base.SendNotification("DdzMenuMediatorhide jiaofen button");
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == num2)
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.daiji));
                        continue;
                    }
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(j, AnmiName.chipai));
                }
            }
            else if (num == 1)
            {
                // Phase 1: non-NDizhuSite seats play daiji and NDizhuSite plays chipai. Every seat
                // looks at itself, and only the local seat gets the chuai button.
                base.SendNotification("DdzMenuMediatorhide jiaofen button");
                for (int k = 0; k < 3; k++)
                {
                    if (k != this.ddzproxyVar.NDizhuSite)
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(k, AnmiName.daiji));
                        continue;
                    }
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(k, AnmiName.chipai));
                }
                Main.instance.StartCoroutine(this.PlayLook(-1));
                if (num2 == 0)
                {
                    base.SendNotification("DdzMenuMediatorshow chuai button");
                }
                else
                {
                    base.SendNotification("DdzMenuMediatorhide chuai button");
                }
                base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", 0);
            }
            else if (num == 2)
            {
                // Phase 2 reverses phase 1's animations. Everyone looks at NDizhuSite, and only
                // the local seat gets the fan chuai button.
                base.SendNotification("DdzMenuMediatorhide jiaofen button");
                base.SendNotification("DdzMenuMediatorhide chuai button");
                Main.instance.StartCoroutine(this.PlayLook(this.ddzproxyVar.NDizhuSite));
                for (int m = 0; m < 3; m++)
                {
                    if (m != this.ddzproxyVar.NDizhuSite)
                    {
                        base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(m, AnmiName.chipai));
                        continue;
                    }
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(m, AnmiName.daiji));
                }
                if (num2 == 0)
                {
                    base.SendNotification("DdzMenuMediatorshow fan chuai button");
                }
                else
                {
                    base.SendNotification("DdzMenuMediatorhide fan chuai button");
                }
                base.SendNotification("DdzMenuMediatorshowchuaiorfanchuailabel", 1);
            }
        }

        /// <summary>
        /// Call result: three digits for phase, seat and choice. The choice indexes the TextInfo
        /// label tables and chooses the sound.
        /// </summary>
        public override void Func_DealCommandsI(string cmd)
        {
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            int num = cmd[0] - '0';
            int siteid = cmd[1] - '0';
            int num3 = cmd[2] - '0';
            base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(siteid, -1f, false));
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            // Each phase-0 choice of 0 adds one to jCountVar. DealCards, GetCard, Restitution and
            // settlement reset it. Once it passes 2, meaning after the third such choice, every
            // phase-0 result shortens the message delay to 0.25 s. Example: "000", "010", "020"
            // bring it to 3.
            if ((num == 0) && (num3 == 0))
            {
                GAPokerManager.instance.jCountVar++;
            }
            if ((num == 0) && (GAPokerManager.instance.jCountVar > 2))
            {
                TableMessageEvent.SetMessageDelayTime(0.25f);
            }
            // A result from any seat other than the local one hides the disconnection bubble.
            if (siteid > 0)
            {
                Facade.SendNotification("BubbleMediatorhide disconnection tip");
            }
            switch (num)
            {
                case 0:
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(siteid, TextInfo.jiaofen[num3]));
                    // The sound ID is "0" followed by the choice digit, so choice 2 sends "02".
                    GADdzSoundHelper.instance.Func_PlayHeroSoundEffect(siteid, "0" + num3, HeroAction.Jiaofen);
                    break;

                case 1:
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(siteid, TextInfo.chuai[num3]));
                    base.SendNotification("DdzDeskMediatorshowchuaiorfanchuaiicons", new GADeskInfo(siteid, 0, num3 == 1));
                    // The chuai animation plays only once NDizhuSite is known. The chosen seat is
                    // stored in NChuaiSite for phase 2 and is cleared by Func_End.
                    if ((num3 == 1) && (this.ddzproxyVar.NDizhuSite != -1))
                    {
                        base.SendNotification("DdzDeskMediatorplaychuaianmition", new HeroInfo(siteid, this.ddzproxyVar.NDizhuSite));
                        this.ddzproxyVar.NChuaiSite = siteid;
                    }
                    if (num3 == 1)
                    {
                        GADdzSoundHelper.instance.Func_PlayHeroSoundEffect(siteid, "07", HeroAction.Chuai);
                    }
                    else
                    {
                        GADdzSoundHelper.instance.Func_PlayHeroSoundEffect(siteid, "04", HeroAction.Meishi);
                    }
                    if (siteid == 0)
                    {
                        base.SendNotification("DdzMenuMediatorhide chuai button");
                    }
                    break;

                case 2:
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(siteid, TextInfo.fanchuai[num3]));
                    base.SendNotification("DdzDeskMediatorshowchuaiorfanchuaiicons", new GADeskInfo(siteid, 1, num3 == 1));
                    // The fan chuai animation runs from NDizhuSite to the stored NChuaiSite, and
                    // only if a chuai was recorded.
                    if ((num3 == 1) && (this.ddzproxyVar.NChuaiSite != -1))
                    {
                        base.SendNotification("DdzDeskMediatorplaychuaianmition", new HeroInfo(this.ddzproxyVar.NDizhuSite, this.ddzproxyVar.NChuaiSite));
                    }
                    if (num3 == 1)
                    {
                        GADdzSoundHelper.instance.Func_PlayHeroSoundEffect(siteid, "08", HeroAction.Fanchuai);
                    }
                    else
                    {
                        GADdzSoundHelper.instance.Func_PlayHeroSoundEffect(siteid, "04", HeroAction.Meishi);
                    }
                    if (siteid == 0)
                    {
                        base.SendNotification("DdzMenuMediatorhide fan chuai button");
                    }
                    break;
            }
            // The yaotou animation is switched on when the choice is 0 and off otherwise.
            base.SendNotification("DdzDeskMediatorshowyaotouanmition", new HeroInfo(siteid, num3 == 0));
        }

        /// <summary>
        /// Empty commands are ignored, and so is any command arriving while the local hand is
        /// empty. Card positions are reset before the clicked set is applied, so only the new
        /// selection stays raised.
        /// </summary>
        public override void Func_DealCommandsP(string cmd)
        {
            string str = cmd;
            if (!str.Equals(string.Empty))
            {
                if ((GAPokerManager.instance.lMyPokerVar != null) && (GAPokerManager.instance.lMyPokerVar.Count != 0))
                {
                    base.SendNotification("DdzHandPokerMediatorrestmypokerposition");
                    base.SendNotification("DdzHandPokerMediatorupdateclickpokers", str);
                }
            }
        }

        /// <summary>
        /// The layout is "&lt;multiplier&gt;,&lt;base score&gt;". For "2,100", beishu gets "2" and
        /// difen gets "100". A string without a comma makes strArray[1] throw.
        /// </summary>
        public override void Func_DealCommandsY(string cmd)
        {
            string str = cmd;
            char[] separator = new char[] { ',' };
            string[] strArray = str.Split(separator);
            base.SendNotification("DdzMenuMediatorupdatedifen", strArray[1]);
            base.SendNotification("DdzMenuMediatorupdatebeishu", strArray[0]);
        }

        public override void Func_Task(string cmd)
        {
        }

        /// <summary>
        /// Locks the UI at priority 99 under "newwork" with a text looked up by ID.
        /// Func_BackLoginUnLoad releases that key.
        /// </summary>
        public override void Func_DisConnect()
        {
            GAUILoading.InstanceVar.Func_Show("newwork");
            GAUIMask.InstanceVar.Func_Lock("newwork", 99);
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230003"));
        }

        /// <summary>
        /// Empty hook called at the end of Func_WaitPeople for subclasses.
        /// </summary>
        protected virtual void WaitChampinPeople()
        {
        }

        public override void Func_Win()
        {
        }

        /// <summary>
        /// End of a hand: heads and played cards are reset, the score labels go back to the room
        /// base and "1", and the icons and settlement are closed.
        /// </summary>
        public override void Func_End()
        {
            GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            for (int i = 0; i < 3; i++)
            {
                base.SendNotification("DdzDeskMediatorsetnomalhead", i);
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", i);
            }
            base.SendNotification("openluckybox", LuckyType.Update);
            base.SendNotification("DdzMenuMediatorupdatedifen", XDataMessage.m_GameClient.onebase_score.ToString());
            base.SendNotification("DdzMenuMediatorupdatebeishu", "1");
            base.SendNotification("DdzDeskMediatorhidealldizhuicon");
            base.SendNotification("DdzDeskMediatorhideallchuaiorfanhcuaiicons");
            base.SendNotification("DdzSettlementMediatorclosesettlement");
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0, -1));
            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, -1));
            TableSite myPlaySite = RenvoVio.GameHall.GameClient.getMyPlaySite();
            if (myPlaySite != null)
            {
                // IsSelecteExit is true only for g_end_action 3, and is left unchanged when there
                // is no play site.
                this.ddzproxyVar.IsSelecteExit = (myPlaySite.g_end_action == 3) ? true : false;
            }
            // The new-table waiting text and exit toggle appear only when g_end_action is 0 and
            // the desk is still occupied.
            if (((myPlaySite != null) && (myPlaySite.g_end_action == 0)) && !this.ddzproxyVar.IsEmptyDesk)
            {
                base.SendNotification("DdzMenuMediatorsetbtntoggleexitstate", false);
                base.SendNotification("DdzMenuMediatorshowwaitting", "  新桌匹配中...");
                base.SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", true);
            }
            if (curGameRoom != null)
            {
                RenvoVio.BaseCom.GameClient.SetExitPartState(this.ddzproxyVar.IsSelecteExit);
            }
            // The next part is allowed and the music restarted only while still seated at a
            // non-empty desk.
            if (!this.ddzproxyVar.IsEmptyDesk)
            {
                RenvoVio.GameHall.GameClient.SetCanStartNextPart();
                GADdzSoundHelper.instance.Func_PlayBgMusic();
            }
            this.ddzproxyVar.NChuaiSite = -1;
            base.SendNotification("DdzDeskMediatorupdatemybean");
            base.SendNotification("DdzDeskMediatorupdatemycrab");
            base.SendNotification("PlayerCareMediatorhide card");
        }

        /// <summary>
        /// Marks the desk as occupied and shows each other seat that has a player. Seat 0 is
        /// skipped as the local seat.
        /// </summary>
        public override void Func_InitPlayerInfo()
        {
            this.ddzproxyVar.IsEmptyDesk = false;
            GameTable gameTable = TableMessageEvent.m_gameTable;
            for (int i = 0; i < gameTable.site_count; i++)
            {
                if (i == 0)
                {
                    continue;
                }
                TableSite site = gameTable.GetTableSiteByDSite(i);
                if (site != null && site.m_player != null)
                {
                    base.SendNotification("DdzDeskMediatorshow persion", new GADeskInfo(i, true));
                    base.SendNotification("DdzDeskMediatorshow other person name", new GADeskInfo(i, site.m_player.username));
                }
            }
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
            GADdzSoundHelper.instance.Func_PlayBgMusic();
            // Called after the opponents are drawn and the music has started.
            RenvoVio.GameHall.GameClient.start_get_continueTable();
        }

        /// <summary>
        /// A recoverable game locks the UI under "recoverygame" and asks the server to recover.
        /// Otherwise the player sits down directly. The WaitChampinPeople hook runs in both cases.
        /// </summary>
        public override void Func_WaitPeople()
        {
            if (this.ddzproxyVar.CanRecoveryGame)
            {
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
                XDataMessage.m_GameClient.CanRecoveryGame();
            }
            else
            {
                base.SendNotification("DdzMenuMediatorshowemptydeskmens", false);
                XDataMessage.click_site_down();
            }
            this.WaitChampinPeople();
        }

        public override void Func_ExitGameTable()
        {
            this.ddzproxyVar.IsEmptyDesk = false;
            this.Func_CleatTable();
        }

        public override void Func_GameEnd(List<string> list)
        {
        }

        /// <summary>
        /// cmd[0] is the NDizhuSite seat. With a comma, the call phase is over and the dipai
        /// follows. Example "2,5,10,20,30": the text after the seat, trimmed of leading commas,
        /// splits to ["5","10","20","30"]. The first field is skipped and the dipai array becomes
        /// ["10","20","30"]. More than four fields would overflow the three-slot array.
        /// </summary>
        public override void Func_GetCard(string cmd)
        {
            if (cmd.Contains(","))
            {
                // Makes the next Func_CardEvent clear the call labels, and shortens the message
                // delay to 0.5 s.
                this._isJiaofenOver = true;
                TableMessageEvent.SetMessageDelayTime(0.5f);
            }
            int num = cmd[0] - '0';
            this.ddzproxyVar.NDizhuSite = num;
            GAPokerManager.instance.jCountVar = 0;
            base.SendNotification("DdzDeskMediatorshowdizhuicon", new GADeskInfo(num, true));
            // The change effect plays once per hand. Func_Restitution sets the counter to 1 so a
            // recovered game skips it.
            if (this.ddzproxyVar._nSetHeroHeadCount == 0)
            {
                base.SendNotification("DdzDeskMediatorshowchangeeffect", num);
                this.ddzproxyVar._nSetHeroHeadCount++;
            }
            string[] strArray = new string[3];
            if (cmd.Contains(","))
            {
                for (int i = 0; i < this.ddzproxyVar.SiteCount; i++)
                {
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
                }
                char[] separator = new char[] { ',' };
                string[] strArray2 = cmd.Substring(1).TrimStart(new char[]{','}).Split(separator);
                for (int j = 1; j < strArray2.Length; j++)
                {
                    strArray[j - 1] = strArray2[j];
                }
                base.SendNotification("DdzPokerMediatorupdatedipai", strArray);
                base.SendNotification("DdzHandPokerMediatorrestmypokerposition");
                // When the first dipai entry is anything but "0", all call buttons are hidden.
                if (strArray[0] != "0")
                {
                    base.SendNotification("DdzMenuMediatorhide jiaofen button");
                    base.SendNotification("DdzMenuMediatorhide chuai button");
                    base.SendNotification("DdzMenuMediatorhide fan chuai button");
                }
                for (int k = 0; k < 3; k++)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(k, AnmiName.chipai));
                }
                base.SendNotification("DdzDeskMediatorupdatemybean");
                base.SendNotification("DdzDeskMediatorupdatemycrab");
                base.SendNotification("openluckybox", LuckyType.Update);
            }
            else
            {
                // Without a comma, the text after the seat digit is the base score, so "1100"
                // shows difen "100".
                string str2 = cmd.Substring(1);
                base.SendNotification("DdzMenuMediatorupdatedifen", str2);
            }
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
        }

        /// <summary>
        /// Fills the list of names LoadResCallBack waits for: seven mediators plus "audio", then
        /// three more from InitLoadNonCommonList, eleven by default. It must be filled before any
        /// report arrives, because an empty list on a report triggers completion.
        /// </summary>
        public override void Func_InitLoadList()
        {
            this.pmVar.bundleNameVar.Clear();
            this.pmVar.bundleNameVar.Add("BubbleMediator");
            this.pmVar.bundleNameVar.Add("PlayerCareMediator");
            this.pmVar.bundleNameVar.Add("DdzDeskMediator");
            this.pmVar.bundleNameVar.Add("DdzPokerMediator");
            this.pmVar.bundleNameVar.Add("DdzMenuMediator");
            this.pmVar.bundleNameVar.Add("DdzSettlementMediator");
            this.pmVar.bundleNameVar.Add("DdzHandPokerMediator");
            this.pmVar.bundleNameVar.Add("audio");
            this.InitLoadNonCommonList();
        }

        /// <summary>
        /// Runs from LoadResCallBack once every bundle has reported. It reads the hand-poker
        /// mediator's ViewComponent to set Main.instance.scene, so that mediator must already be
        /// registered and loaded.
        /// </summary>
        public override void Func_Init()
        {
            SendNotification("DdzHandPokerMediatorclearmyhandpoker");
            for (int i = 0; i < 3; i++)
            {
                SendNotification("DdzPokerMediatorclearsendpokerbysite", i);
            }
            SendNotification("BubbleMediatorshow");
            SendNotification("DdzDeskMediatorshow");
            SendNotification("DdzMenuMediatorshow");
            SendNotification("DdzPokerMediatorshow");
            SendNotification("DdzSettlementMediatorshow");
            SendNotification("DdzHandPokerMediatorshow");
            SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", true);
            SendNotification("DdzMenuMediatorsetbtntoggleexitstate", false);
            SendNotification("DdzMenuMediatorshoworhidecancertuoguan", false);
            SendNotification("DdzDeskMediatorinit_playercardposition");
            SendNotification("DdzDeskMediatorinit_playerpropposition");
            GADdzHandPokerMediator handpoker = GameFacade.Instance.RetrieveMediator("DdzHandPokerMediator") as GADdzHandPokerMediator;
            Main.instance.scene = handpoker.ViewComponent.Func_GetSceneTransform();
            this.InitNonCommonRes();
        }

        /// <summary>
        /// Names added here have to match the names LoadNonCommonRes loads, or the pending list
        /// never empties.
        /// </summary>
        public virtual void InitLoadNonCommonList()
        {
            this.pmVar.bundleNameVar.Add("InterestingMediator");
            this.pmVar.bundleNameVar.Add("LuckBoxMediator");
            this.pmVar.bundleNameVar.Add("ChallengTaskMediator");
        }

        /// <summary>
        /// Runs last in Func_Init, after the shared views are shown.
        /// </summary>
        public virtual void InitNonCommonRes()
        {
            base.SendNotification("DdzDeskMediatorsetbtninstertingactive", true);
            base.SendNotification("ChallengTaskMediatorshow");
            base.SendNotification("open funny view");
        }

        /// <summary>
        /// The flag is ignored, so "audio" is reported whether or not loading succeeded.
        /// </summary>
        private void LoadAudioFinish(bool flag)
        {
            this.LoadResCallBack("audio");
        }

        /// <summary>
        /// Unsubscribes itself before reporting, so each mediator counts once per load.
        /// </summary>
        public void LoadBunlefinish(GAMediatorBase mediator)
        {
            mediator.loadFinishWithMediator -= new Action<GAMediatorBase>(this.LoadBunlefinish);
            this.LoadResCallBack(mediator.MediatorName);
        }

        /// <summary>
        /// Removes the reported name if it is pending. An unknown or repeated name still advances
        /// the bar and still triggers the empty check. From 0.7 the bar reaches about 1.0 after ten
        /// reports. The eleventh report reaches about 1.03 and is not passed to the bar.
        /// </summary>
        private void LoadResCallBack(string name)
        {
            if ((this.pmVar.bundleNameVar.Count > 0) && this.pmVar.bundleNameVar.Contains(name))
            {
                this.pmVar.bundleNameVar.Remove(name);
            }
            if (this.loadingMediatorVar.ViewComponent != null)
            {
                this.curProgress += 0.03f;
                if (this.curProgress < 1f)
                {
                    this.loadingMediatorVar.ViewComponent.SetProgressValue(this.curProgress);
                }
            }
            // Completion order: reset the list and progress, mark the scene and table ready,
            // initialise sound, show the views, announce the load, then wait for players.
            if (this.pmVar.bundleNameVar.Count == 0)
            {
                this.pmVar.bundleNameVar.Clear();
                this.curProgress = 0.7f;
                TableMessageEvent.InitSceneComplete = true;
                TableMessageEvent.InitTableComplete = true;
                GADdzSoundHelper.instance.Func_Init();
                this.Func_Init();
                this.SendNotification("resourceloadcoplete");
                this.Func_WaitPeople();
            }
        }

        /// <summary>
        /// Starts audio loading and the shared and extra bundles, which do not depend on the scene.
        /// Each callback is set before its load notification goes out.
        /// </summary>
        private void LoadRes()
        {
            GAAudioClipManager.Instance.StartLoadingCur(new Action<bool>(this.LoadAudioFinish));
            GAMediatorBase.Func_SetMediatorCallBack("BubbleMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("BubbleMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("PlayerCareMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("PlayerCareMediatorload");
            this.LoadNonCommonRes();
        }

        /// <summary>
        /// Passed to the scene loader, so the five desk bundles start loading only after the scene
        /// has loaded.
        /// </summary>
        public virtual void LoadSceneFinish()
        {
            GAMediatorBase.Func_SetMediatorCallBack("DdzDeskMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzDeskMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("DdzPokerMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzPokerMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("DdzMenuMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzMenuMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("DdzSettlementMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzSettlementMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("DdzHandPokerMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("DdzHandPokerMediatorload");
        }

        public virtual void LoadNonCommonRes()
        {
            GAMediatorBase.Func_SetMediatorCallBack("LuckBoxMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("LuckBoxMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("ChallengTaskMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("ChallengTaskMediatorload");
            GAMediatorBase.Func_SetMediatorCallBack("InterestingMediator", new Action<GAMediatorBase>(this.LoadBunlefinish));
            base.SendNotification("InterestingMediatorload");
        }

        /// <summary>
        /// msg[0] is the seat and the rest is a phrase ID. For "2" + id, seat 2 plays that phrase's
        /// sound and shows its text.
        /// </summary>
        public override void Func_InterestingPlay(string msg)
        {
            int siteid = msg[0] - '0';
            string id = msg.Substring(1);
            GAInterestingProxy proxy = Facade.RetrieveProxy("InterestingProxy") as GAInterestingProxy;
            string interestringText = proxy.GetInterestringText(id);
            GADdzSoundHelper.instance.Func_PlayInsterTingSound(id, siteid);
            base.SendNotification("DdzMenuMediatorshowintertinglabel", new HeroInfo(siteid, interestringText));
        }

        /// <summary>
        /// Sends "F" + id to the server, then plays and shows the same phrase locally as seat 0
        /// without waiting for a reply.
        /// </summary>
        public override void Func_InterestingTranslate(string id)
        {
            RenvoVio.GameHall.GameClient.sendPlayAction("F" + id);
            GADdzSoundHelper.instance.Func_PlayInsterTingSound(id, 0);
            GAInterestingProxy proxy = Facade.RetrieveProxy("InterestingProxy") as GAInterestingProxy;
            string interestringText = proxy.GetInterestringText(id);
            base.SendNotification("DdzMenuMediatorshowintertinglabel", new HeroInfo(0, interestringText));
        }

        public override void Func_LoadComplete()
        {
            base.Func_LoadComplete();
            GAUIMask.InstanceVar.Func_UnLock("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("DdzbarGamebase");
        }

        public override void Func_Load()
        {
            GAUIMask.InstanceVar.Func_Lock("DdzbarGamebase", 99);
            GAUILoading.InstanceVar.Func_Show("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230006"));
            GADdzSoundHelper.instance.Func_StopDdzBkMusic();
            this.ddzproxyVar = Facade.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            this.loadingMediatorVar = Facade.RetrieveMediator("LoadingMediator") as GALoadingMediator;
            this.LoadRes();
            GASceneManager.InstanceVar.Func_LoadCurrentScene(new Action(this.LoadSceneFinish));
        }

        public override void Func_LuckBoxAwardCallBack()
        {
            base.SendNotification("DdzMenuMediatorshowgetcrabtips");
        }

        public override void Func_LuckBoxCallBack()
        {
        }

        public override void Func_LuckBoxCrabCallBack(int count)
        {
            base.SendNotification("DdzMenuMediatorshowgetcrabtips");
        }

        /// <summary>
        /// The first two characters must be digits, or Convert.ToInt32 throws FormatException. Only
        /// a second digit of 4 produces output, a 2 s alert.
        /// </summary>
        public override void Func_NetWork(string msg)
        {
            char ch = msg[0];
            int num = Convert.ToInt32(ch.ToString());
            char ch2 = msg[1];
            int num2 = Convert.ToInt32(ch2.ToString());
            if (num2 == 4)
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2f, MsgType.Nomal));
            }
        }

        /// <summary>
        /// "1" shows the alert and hides the disconnection bubble. "2" shows the new-table waiting
        /// text. Other values are ignored.
        /// </summary>
        public override void Func_NetWorkDelayNotify(string state)
        {
            if (state == "1")
            {
                GameFacade.Instance.SendNotification("deal auto tween alert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("230004"), 2f, MsgType.Nomal));
                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
            }
            else if (state == "2")
            {
                base.SendNotification("DdzMenuMediatorshowwaitting", "  新桌匹配中...");
            }
        }

        public override void Func_ReConnectCallBack(int state)
        {
        }

        /// <summary>
        /// Locks the UI under "recoverygame". The WaitUnlock at the end of Func_Restitution, or
        /// Func_BackLoginUnLoad, releases it.
        /// </summary>
        public override void Func_RecoveryGame()
        {
            GAUILoading.InstanceVar.Func_Show("recoverygame");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
        }

        public override void Func_RecoveryGameAtEnd(ArrayList arrayList)
        {
            this.Func_CleatTable();
        }

        /// <summary>
        /// After the first character is dropped, the ';' fields are read as follows: [0] NDizhuSite
        /// or "-1", [3] multiplier, [4] base score, [5] dipai, [6..8] each seat's last play, [9]
        /// chuai seat, [10] fan chuai seat, [11..] each seat's call. Fewer than 11 fields throw.
        /// </summary>
        public override void Func_Restitution(string msg)
        {
            string str = msg.Substring(1);
            Facade.SendNotification("BubbleMediatorhide disconnection tip");
            GAUILoading.InstanceVar.Func_Show("recoverygame");
            GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
            GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
            if (GADdzSettmentScript.Instance != null)
            {
                GADdzSettmentScript.Instance.Func_Stop();
            }
            base.SendNotification("DdzMenuMediatorhidechupaibuttons");
            base.SendNotification("DdzMenuMediatorhide chuai button");
            base.SendNotification("DdzMenuMediatorhide fan chuai button");
            base.SendNotification("DdzMenuMediatorhide jiaofen button");
            base.SendNotification("DdzMenuMediatorHIDEYAOBUQIBTN");
            for (int j = 0; j < 3; j++)
            {
                base.SendNotification("DdzMenuMediatorshowtimeclock", new TimeInfo(j, -1f, false));
                base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(j, string.Empty));
                base.SendNotification("DdzPokerMediatorclearsendpokerbysite", j);
            }
            base.SendNotification("openluckybox", LuckyType.Open);
            base.SendNotification("openluckybox", LuckyType.Update);
            SendNotification("open funny view");
            SendNotification("DdzMenuMediatorsetbuttonexittoggleactive", true);
            TableSite myPlaySite = RenvoVio.GameHall.GameClient.getMyPlaySite();
            // The exit toggle starts on only when g_end_action is 3, the same value Func_End
            // treats as choosing to exit.
            if ((myPlaySite != null) && (myPlaySite.g_end_action == 3))
            {
                SendNotification("DdzMenuMediatorsetbtntoggleexitstate", true);
            }
            else
            {
                SendNotification("DdzMenuMediatorsetbtntoggleexitstate", false);
            }
            char[] separator = new char[] { ';' };
            string[] strArray2 = str.Split(separator);
            // "-1" means no NDizhuSite yet: heads and icons are reset, and the counter is set to 0
            // so Func_GetCard plays its effect later.
            if (strArray2[0] == "-1")
            {
                this.ddzproxyVar._nSetHeroHeadCount = 0;
                base.SendNotification("DdzDeskMediatorhidealldizhuicon");
                for (int k = 0; k < 3; k++)
                {
                    base.SendNotification("DdzDeskMediatorsetnomalhead", k);
                }
                base.SendNotification("DdzMenuMediatorsettopinfoactive", true);
                base.SendNotification("DdzPokerMediatorsettopdipaiactive", false);
            }
            else
            {
                int newDizhuSiteIndex = int.Parse(strArray2[0]);
                this.ddzproxyVar.NDizhuSite = newDizhuSiteIndex;
                GAPokerManager.instance.jCountVar = 0;
                // The head changes without animation, and the counter is set to 1 so Func_GetCard
                // does not replay the change effect.
                base.SendNotification("DdzDeskMediatorsetheroheadnoanmation", newDizhuSiteIndex);
                base.SendNotification("DdzDeskMediatorshowdizhuicon", new GADeskInfo(newDizhuSiteIndex, true));
                this.ddzproxyVar.ShouDuihuanHuafeiQipaoIndex++;
                this.ddzproxyVar._nSetHeroHeadCount = 1;
            }
            // Fields 3 and 4 are the same multiplier and base score that Func_DealCommandsY reads.
            string[] other = new string[] { strArray2[3], strArray2[4] };
            base.SendNotification("DdzMenuMediatorupdatedifen", other[1]);
            base.SendNotification("DdzMenuMediatorupdatebeishu", other[0]);
            bool isjiaofenover = false;
            char[] message = new char[] { ',' };
            string[] strArray4 = strArray2[5].Split(message);
            // The dipai is shown only with exactly three entries and a first entry above 0.
            // "12,3,40" shows the cards and marks the call phase over. "0,0,0" shows the back
            // instead.
            if ((strArray4.Length == 3) && (int.Parse(strArray4[0]) > 0))
            {
                base.SendNotification("DdzMenuMediatorsettopinfoactive", false);
                base.SendNotification("DdzPokerMediatorsettopdipaiactive", true);
                base.SendNotification("DdzPokerMediatorupdatedipaiwithoutanmition", strArray4);
                isjiaofenover = true;
            }
            else
            {
                base.SendNotification("DdzPokerMediatorshowdipaiback");
            }
            // Played cards and buchu labels are sent before the call labels of
            // ShowUserTalkInJiaofenState, so a seat with both gets the call label notification
            // last.
            this.ShowUserTalk(strArray2);
            // siteCount holds field 9 and num6 holds field 10. Both are sent as icon seats without
            // checking for -1.
            int siteCount = int.Parse(strArray2[9]);
            base.SendNotification("DdzDeskMediatorshowchuaiorfanchuaiicons", new GADeskInfo(siteCount, 0, true));
            int num6 = int.Parse(strArray2[10]);
            base.SendNotification("DdzDeskMediatorshowchuaiorfanchuaiicons", new GADeskInfo(num6, 1, true));
            this.ShowUserTalkInJiaofenState(strArray2, isjiaofenover);
            // Seats with a positive card count play chipai. Unknown (-1) and empty seats are left
            // as they are.
            for (int l = 0; l < 3; l++)
            {
                if (this.ddzproxyVar.cardNum[l] > 0)
                {
                    base.SendNotification("DdzDeskMediatorplayherpanmition", new GADeskInfo(l, AnmiName.chipai));
                }
            }
            GADdzSoundHelper.instance.Func_PlayBgMusic();
            base.SendNotification("DdzMenuMediatorshowwaitting", string.Empty);
            // The UI stays locked for 0.5 s more so the restored views settle before it is
            // released.
            Main.instance.StartCoroutine(this.WaitUnlock());
        }

        public override bool Func_UnLoadFinish()
        {
            // False only while UnLoad is between its destroy notifications and its second frame
            // wait.
            return this._unloadFinish;
        }

        public override void Func_UpdateAndroidBattery(string values)
        {
            // The battery text must parse as a float, or this throws.
            float f = float.Parse(values);
            base.SendNotification("DdzMenuMediatorupdatebattery", f);
        }

        public override void Func_SetEmptyTableButtons(bool flag)
        {
            base.SendNotification("DdzMenuMediatorshowemptydeskmens", flag);
        }

        /// <summary>
        /// ';' fields per seat: seat 0 holds its card list, and seats 1 and 2 hold counts. Example
        /// "3,4,5;17;16" sets cardNum to [3,17,16] and counters 0 and 1 to 17 and 16. A "-1" field
        /// is skipped, and a command without ';' is ignored.
        /// </summary>
        public override void Func_UpdateCards(string cmd)
        {
            if (!string.IsNullOrEmpty(cmd) && cmd.Contains(";"))
            {
                string[] strArray = cmd.Split(new char[] { ';' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i].ToString() != "-1")
                    {
                        if (i == 0)
                        {
                            // A lone "0" means an empty hand. Splitting it would count one card.
                            if (strArray[i] == "0")
                            {
                                this.ddzproxyVar.cardNum[i] = 0;
                            }
                            else
                            {
                                this.ddzproxyVar.cardNum[i] = strArray[i].Split(new char[] { ',' }).Length;
                            }
                            base.SendNotification("DdzHandPokerMediatorupdatecards", strArray[i]);
                            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", true);
                        }
                        else
                        {
                            this.ddzproxyVar.cardNum[i] = int.Parse(strArray[i]);
                            base.SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(i - 1, Convert.ToInt32(strArray[i])));
                        }
                    }
                }
            }
        }

        public override void Func_UpdateMyInfo()
        {
            base.SendNotification("DdzDeskMediatorupdatemybean");
            base.SendNotification("DdzDeskMediatorupdatemycrab");
        }

        public override void Func_UpdatePlayTime(float time)
        {
            // ExpTime is reduced by each reported play time. Func_BackLoginUnLoad resets it to 0.
            this.ddzproxyVar.ExpTime -= time;
        }

        /// <summary>
        /// The last GAPropVo argument is false only when both seats are above 0, so any prop
        /// involving seat 0 or below gets true.
        /// </summary>
        public override void Func_UsedProps(int siteFrom, int siteTo, int type, int count)
        {
            GAPropVo item;
            if ((siteFrom > 0) && (siteTo > 0))
            {
                item = new GAPropVo(siteFrom, siteTo, type, count, false);
            }
            else
            {
                item = new GAPropVo(siteFrom, siteTo, type, count, true);
            }
            base.SendNotification("PlayerCareMediatorshow prop effect", item);
            base.SendNotification("DdzDeskMediatorupdatemybean");
        }

        /// <summary>
        /// Reads fields 6 to 8 as each seat's last play. "-1" shows buchu, "-2" shows nothing, and
        /// anything else is a card list to display. For seat 0, its cards are also taken off
        /// cardNum[0], and reaching 0 sends "Q" just as Func_PlayCard does.
        /// </summary>
        private void ShowUserTalk(string[] operArr)
        {
            for (int i = 0; i < 3; i++)
            {
                int index = 6 + i;
                string s = operArr[index];
                if (s == "-1")
                {
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i, TextInfo.buchu));
                }
                if ((s != "-2") && (s != "-1"))
                {
                    base.SendNotification("DdzPokerMediatorshowsendpokers", new PokerInfo(i, s));
                    if (i == 0)
                    {
                        GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
                        char[] separator = new char[] { ',' };
                        string[] strArray = s.Split(separator);
                        this.ddzproxyVar.cardNum[0] -= strArray.Length;
                        if (this.ddzproxyVar.cardNum[0] == 0)
                        {
                            base.SendNotification("DdzHandPokerMediatorsetmypokerbg", false);
                            RenvoVio.GameHall.GameClient.sendPlayAction("Q");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Before the dipai is out, the chuai and fan chuai seats from fields 9 and 10 get their
        /// "yes" labels. Fields 11 onward give seat i-11 its call label, skipping "-1". Example:
        /// [11]="2", [12]="-1", [13]="3" labels seat 0 with jiaofen[2] and seat 2 with jiaofen[3].
        /// </summary>
        private void ShowUserTalkInJiaofenState(string[] operArr, bool isjiaofenover)
        {
            if (!isjiaofenover)
            {
                int num = int.Parse(operArr[9]);
                int num2 = int.Parse(operArr[10]);
                if (num != -1)
                {
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(num, TextInfo.chuai[1]));
                }
                if (num2 != -1)
                {
                    base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(num2, TextInfo.fanchuai[1]));
                }
            }
            if (operArr.Length > 11)
            {
                for (int i = 11; i < operArr.Length; i++)
                {
                    if (operArr[i] != "-1")
                    {
                        int index = int.Parse(operArr[i]);
                        base.SendNotification("DdzMenuMediatorshowusercalltextlabel", new TextInfo(i - 11, TextInfo.jiaofen[index]));
                    }
                }
            }
        }

        /// <summary>
        /// Sends destroy notifications for all ten mediators and bundles, then waits two frames
        /// before reporting the unload as finished.
        /// </summary>
        private IEnumerator UnLoad()
        {
            this._unloadFinish = false;
            base.SendNotification("DdzDeskMediatordestroy");
            base.SendNotification("DdzPokerMediatordestroy");
            base.SendNotification("DdzMenuMediatordestroy");
            base.SendNotification("DdzSettlementMediatordestroy");
            base.SendNotification("DdzHandPokerMediatordestroy");
            base.SendNotification("PlayerCareMediatordestroy");
            base.SendNotification("BubbleMediatordestroy");
            base.SendNotification("InterestingMediatorDestroy");
            base.SendNotification("LuckBoxMediatordestroy");
            base.SendNotification("ChallengTaskMediatordestroy");
            yield return 0;
            yield return 0;
            this._unloadFinish = true;
        }

        /// <summary>
        /// Waits 0.5 s, then releases both the "DdzbarGamebase" and "recoverygame" locks and
        /// loading screens.
        /// </summary>
        private IEnumerator WaitUnlock()
        {
            yield return new WaitForSeconds(0.5f);
            GAUIMask.InstanceVar.Func_UnLock("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("DdzbarGamebase");
            GAUILoading.InstanceVar.Func_Hide("recoverygame");
            GAUIMask.InstanceVar.Func_UnLock("recoverygame");
        }

        /// <summary>
        /// After 0.2 s, the three seats are told one at a time, 0.1 s apart, to look at nPos, or at
        /// themselves when nPos is -1. The sequence takes 0.5 s.
        /// </summary>
        public IEnumerator PlayLook(int nPos)
        {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(0.1f);
                if (nPos != -1)
                {
                    base.SendNotification("DdzDeskMediatorplaylookanybody", new HeroInfo(i, nPos));
                }
                else
                {
                    base.SendNotification("DdzDeskMediatorplaylookanybody", new HeroInfo(i, i));
                }
            }
        }
    }
}
