/*
 * Handles the server's game commands for a four-seat card game and turns each one into UI
 * notifications and updates on the shared `ddzproxyVar` proxy. Every public method first checks
 * its own static XLua bridge; when that bridge is set, the whole call is handed to it and the C#
 * body is skipped. `Func_Restitution` rebuilds the table after a reconnect from one
 * semicolon-split message, and calls `Func_ShowUserTalkInJiaofenState` and `Func_ShowUserTalk` to
 * fill in labels and played cards. `Func_DealCards` and `Func_UpdateCards` pad short hands to 13
 * entries and reverse them with `arrSort`. `GAPokerManager.instance.jCountVar` is shared state:
 * `Func_DealCommandsI` increments it, and most other handlers reset it to zero.
 */
using System;
using UnityEngine;
using XLua;
using VelneRel;
using RenvoVio.GameHall;
using PelleVex;
using RenvoVio.BaseCom;

namespace VeltaVia
{
    /// <summary>
    /// Overrides the handlers of `GAFourJzdGameBase` for this game variant. Each override either
    /// forwards to a Lua bridge or runs its own body, which only sends notifications and writes to
    /// `ddzproxyVar` and `GAPokerManager`.
    /// </summary>
    public class GAYsWangSanGameBase : GAFourJzdGameBase
    {
		//hotfix
		
        private static XLua.DelegateBridge _c__Hotfix0_ctor;//构造
        private static XLua.DelegateBridge __Hotfix0_Func_Restitution;//重连恢复
        private static XLua.DelegateBridge __Hotfix0_Func_ShowUserTalk;//显示姓名前文字（初始化）
        private static XLua.DelegateBridge __Hotfix0_Func_ShowUserTalkInJiaofenState;//显示姓名前文字（重连恢复）
        private static XLua.DelegateBridge __Hotfix0_Func_DealCards;//发牌
        private static XLua.DelegateBridge __Hotfix0_arrSort;//牌排序
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandsH;
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandsI;
        private static XLua.DelegateBridge __Hotfix0_Func_GetCard;
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandAtK;//认输
        private static XLua.DelegateBridge __Hotfix0_Func_DelayExcueCommandL;//结算
        private static XLua.DelegateBridge __Hotfix0_Func_DealCommandsY;//桌面分数
        private static XLua.DelegateBridge __Hotfix0_Func_CardEvent;//通知客户端是否要牌
        private static XLua.DelegateBridge __Hotfix0_Func_UpdateCards;//更新手牌

        /// <summary>
        /// With no bridge set, the constructor adds nothing beyond the base constructor.
        /// </summary>
        public GAYsWangSanGameBase()
        {
            XLua.DelegateBridge _c__Hotfix0_ctor_hotfix = _c__Hotfix0_ctor;
            if (null != _c__Hotfix0_ctor_hotfix)
            {
                _c__Hotfix0_ctor_hotfix.__Gen_Delegate_Imp6(this) ;                
            }
        }

        /// <summary>
        /// Rebuilds the table after a reconnect. The first character of `cmd` is dropped and the
        /// rest is split on ';'. Fields used are: 0 dizhu seat, 1 stage, 3 difen, 5 a comma pair,
        /// 6–9 each seat's played cards, 10 yaobuqi flag, 11 chuai seat, 12 fanchuai seat, 13–16
        /// tianchuai values, and 17–20 jiaofen values.
        /// </summary>
        public override void Func_Restitution(string cmd)
        {
            DelegateBridge __Hotfix0_Func_Restitution_hotfix = __Hotfix0_Func_Restitution;
            if(null != __Hotfix0_Func_Restitution_hotfix)
            {
                __Hotfix0_Func_Restitution_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                GAPokerManager.instance.jCountVar = 0;
                bool _isHavetianyao = false;
                // Example: `cmd` "R0;2;..." becomes "0;2;...", so `msgarr2[0]` is "0" (dizhu at
                // seat 0) and `msgarr2[1]` is "2" (stage 2).
                string cmdvalue = cmd.Substring(1);
                string[] msgarr2 = cmdvalue.Split(';');

                GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
                GAUILoading.InstanceVar.Func_Show("recoverygame");
                GAUILoading.InstanceVar.Func_ShowLodingLable(GATextManager.Instance.GetByID("230005"));
                // The lock uses the key "recoverygame" and the value 99. This method never
                // releases it itself; its last step starts the `Func_WaitUnlock` coroutine.
                GAUIMask.InstanceVar.Func_Lock("recoverygame", 99);
                // The stage field is kept in two forms. `jIndex` is the number used for
                // comparisons below, and `JiaoFenStageVar` holds the raw string that later
                // handlers compare against "1" and "2".
                int jIndex = Convert.ToInt32(msgarr2[1]);
                ddzproxyVar.JiaoFenStageVar = msgarr2[1];

                // Every menu button and the local hand are hidden or cleared before the state is
                // redrawn, so nothing left over from before the disconnect stays on screen.
                SendNotification("JzdMenuMediatorhidechupaibuttons");
				SendNotification("JzdMenuMediatorhide chuai button");
				SendNotification("JzdMenuMediatorhide fan chuai button");
				//隐藏叫分按钮
				SendNotification("JzdMenuMediatorhide jiaofen button");
				SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
				//发送通知,清空桌面玩家手上牌
				SendNotification("JzdHandPokerMediatorclearmyhandpoker");


                // All four seats are reset here with a fixed count of 4. Each one gets a stopped
                // clock (-1), an empty label, no played cards, a normal head and the `chipai`
                // animation.
                for (int i = 0; i < 4; i++)
                {
                    SendNotification("JzdMenuMediatorshowtimeclock", new VelneRel.TimeInfo(i, -1, false));
					SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(i, string.Empty));
					SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
					SendNotification("JzdDeskMediatorsetnomalhead", i);
				   SendNotification("JzdDeskMediatorplayherpanmition", new VelneRel.GADeskInfo(i, AnmiName.chipai));
                }
                ddzproxyVar.NDizhuSiteVar = Convert.ToInt32(msgarr2[0]);
                ddzproxyVar.NChuaiSiteVar = Convert.ToInt32(msgarr2[11]);
                ddzproxyVar.NFanChuaiSiteVar = Convert.ToInt32(msgarr2[12]);
                int isYaobuqi = Convert.ToInt32(msgarr2[10]);


                SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);

                // Field 10 set to -1 gives `TianYaoVar` 0; any other value gives 1. For example,
                // "3" gives 1, which turns on the special background effect further down and keeps
                // the background music from being started.
                ddzproxyVar.TianYaoVar = isYaobuqi == -1 ? 0 : 1;
                _isHavetianyao = ddzproxyVar.TianYaoVar > 0;
                // A stage below 4 is passed as the second argument. Labels for chuai and fanchuai
                // are also drawn only when the stage is below 4.
                Func_ShowUserTalkInJiaofenState(msgarr2, jIndex < 4);
                // A chuai or fanchuai seat of -1 means nobody holds that role, so no icon or label
                // is drawn for it.
                if (ddzproxyVar.NChuaiSiteVar != -1)
                {
                    SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NChuaiSiteVar, EventIcon.Chuai));
                    if (jIndex < 4)
                    {
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(ddzproxyVar.NChuaiSiteVar, TextInfo.chuai[1]));
                    }
                }
                if (ddzproxyVar.NFanChuaiSiteVar != -1)
                {
                    SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(ddzproxyVar.NFanChuaiSiteVar, EventIcon.FanChuai));
                    if (jIndex < 4)
                    {
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(ddzproxyVar.NFanChuaiSiteVar, TextInfo.fanchuai[1]));
                    }
                }
                SendNotification("JzdMenuMediatorshoworhidecancertuoguan", false);

                // The dizhu head is set without animation, since this is a restore and not a live
                // event.
                if (ddzproxyVar.NDizhuSiteVar != -1)
                {
                    SendNotification("JzdDeskMediatorsetheroheadnoanmation", ddzproxyVar.NDizhuSiteVar);
                }

                // Fields 13–16 hold one tianchuai value per seat. They are copied into the proxy
                // so that later handlers can read them.
                string[] tianchuaiarr = new string[] { msgarr2[13], msgarr2[14], msgarr2[15], msgarr2[16] };
                for (int j = 0; j < 4; j++)
                {
                    ddzproxyVar.TianChuaiValueVar[j] = tianchuaiarr[j];
                    // A value of "1" puts the chuai icon on that seat whatever the stage is.
                    if (ddzproxyVar.TianChuaiValueVar[j] == "1")
                    {
                        SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(j, EventIcon.Chuai));
                    }
                    // In stage "2" only, every seat except the dizhu whose value is not "-1" also
                    // gets a label from `TextInfo.chuai`. For example, a value of "0" shows
                    // `chuai[0]`.
                    if (ddzproxyVar.JiaoFenStageVar == "2")
                    {
                        if (ddzproxyVar.TianChuaiValueVar[j] != "-1" && ddzproxyVar.NDizhuSiteVar != j)
                        {
                            int value = Convert.ToInt32(ddzproxyVar.TianChuaiValueVar[j]);
                            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(j, TextInfo.chuai[value]));
                        }
                    }

                }

                // Background music restarts only while a game is in progress and there is no
                // tianyao. With tianyao, the special background effect is shown instead.
                if (ddzproxyVar.IsOnPlayingVar)
                {
                    if (!_isHavetianyao)
                        GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
                }
                if (ddzproxyVar.TianYaoVar > 0)
                {
                    SendNotification("JzdSettlementMediatorshowspecialbgeffect", true);
                }
                SendNotification("JzdMenuMediatorupdatedifen", msgarr2[3]);

                //显示玩家状态文字及发牌
                Func_ShowUserTalk(msgarr2);
                // After the stage passes 3, field 5 is split on ',' and its two parts are swapped
                // before display. For example, "3,54" is shown as "54,3".
                if (jIndex > 3)
                {
                    string[] guanjunarr = msgarr2[5].Split(',');
					SendNotification("JzdMenuMediatorupdatetopinfo", guanjunarr[1] + "," + guanjunarr[0]);
                }
                // The coroutine runs on `Main.instance` because this class starts no coroutines of
                // its own.
                Main.instance.StartCoroutine(Func_WaitUnlock());
            }
        }

        /// <summary>
        /// Reads each seat's played cards from field 6 + seat index, for seats 0 up to
        /// `SiteCountVar` - 1. A value of "-1" means the seat passed: its cards are cleared and the
        /// `buchu` label is shown. "-2" changes nothing. Any other value is a card list, and it is
        /// displayed.
        /// </summary>
        public override void Func_ShowUserTalk(string[] operArr)
        {
            DelegateBridge __Hotfix0_Func_ShowUserTalk_hotfix = __Hotfix0_Func_ShowUserTalk;
            if(null != __Hotfix0_Func_ShowUserTalk_hotfix)
            {
               __Hotfix0_Func_ShowUserTalk_hotfix.__Gen_Delegate_Imp17(this, operArr);
            }            
            else
            {
                for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                {
                    int index = 6 + i;
                    String hdvalue = operArr[index];
                    if (hdvalue == "-1")
                    {
                        //隐藏手上的票
                        SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, TextInfo.buchu));
                    }
                    if (hdvalue != "-2" && hdvalue != "-1")
                    {
                        ddzproxyVar._isShowHeitao4Var = true;
                        //显示发牌
                        SendNotification("JzdPokerMediatorshowsendpokers", new PokerInfo(i, hdvalue));
                        // Seat 0 is the local player. Its `cardNum` goes down by the number of
                        // cards just played. For example, 2 cards left and a played value of
                        // "12,25" brings it to 0. The hand background is then turned off and
                        // action "Q" is sent to the server.
                        if (i == 0)
                        {
                            //更新自己手牌
                            GAPokerManager.instance.Func_UpdateMyHandPokerByMySelf();
                            string[] deals = hdvalue.Split(',');
                            ddzproxyVar.cardNum[0] -= deals.Length;
                            if (ddzproxyVar.cardNum[0] == 0)
                            {
                                SendNotification("JzdHandPokerMediatorsetmypokerbg", false);
                                //发送亮牌
                                RenvoVio.GameHall.GameClient.sendPlayAction("Q");
                            }
                        }
                    }

                }
            }            

        }

        /// <summary>
        /// When the array has more than 17 entries, fields 17–20 give one jiaofen value per seat.
        /// Each value other than "-1" is parsed and used as an index into `TextInfo.jiaofen` for
        /// that seat's label. The C# body does not read `isjiaofenover`.
        /// </summary>
        public override void Func_ShowUserTalkInJiaofenState(string[] operArr, bool isjiaofenover)
        {
            DelegateBridge __Hotfix0_Func_ShowUserTalkInJiaofenState_hotfix = __Hotfix0_Func_ShowUserTalkInJiaofenState;
            if(null != __Hotfix0_Func_ShowUserTalkInJiaofenState_hotfix)
            {
                __Hotfix0_Func_ShowUserTalkInJiaofenState_hotfix.__Gen_Delegate_Imp16(this, operArr, isjiaofenover);
            }            
            else
            {
                if (operArr.Length > 17)
                {
                    string[] jiaofenArr = { operArr[17], operArr[18], operArr[19], operArr[20] };
                    for (int i = 0; i < jiaofenArr.Length; i++)
                    {
                        if (jiaofenArr[i] != "-1")
                        {
                            int value = int.Parse(jiaofenArr[i]);
                            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, TextInfo.jiaofen[value]));
                        }
                    }
                }
            }            

        }


        /// <summary>
        /// A leading '0' in `cmd` means a new hand. The proxy is reinitialised and the whole table
        /// is reset before the cards are handled. With any other first character, only the steps
        /// that follow that block run.
        /// </summary>
        public override void Func_DealCards(string cmd)
        {
            DelegateBridge __Hotfix0_Func_DealCards_hotfix = __Hotfix0_Func_DealCards;
            if(null != __Hotfix0_Func_DealCards_hotfix)
            {
               __Hotfix0_Func_DealCards_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                if (cmd[0] == '0')
                {
                    // `jCountVar` is zeroed both before and after `Func_Init`. Either way, the
                    // counter used by `Func_DealCommandsI` starts the hand at 0.
                    GAPokerManager.instance.jCountVar = 0;
                    ddzproxyVar.Func_Init();
                    GAPokerManager.instance.jCountVar = 0;
                    GAJzdSoundHelper.instance.Func_PlayBgMusic(false);
                    // Zeroing this counter lets `Func_GetCard` play the dizhu change effect once
                    // more in the new hand.
                    ddzproxyVar._nSetHeroHeadCountVar = 0;
                    SendNotification("JzdMenuMediatorhidechupaibuttons");
					SendNotification("JzdMenuMediatorhide jiaofen button");
					SendNotification("JzdMenuMediatorshowwaitting", string.Empty);
					SendNotification("JzdDeskMediatorhideeventicons");

                    for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                    {
						SendNotification("JzdDeskMediatorsetnomalhead", i);
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new VelneRel.TextInfo(i, string.Empty));
                        SendNotification("JzdMenuMediatorshowtimeclock", new VelneRel.TimeInfo(i, -1, false));
                        SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(i, false));
                        SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
						SendNotification("JzdPokerMediatorclearsendpokerbysite", i);
						SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.chipai));
                    }

					SendNotification("JzdHandPokerMediatorclearmyhandpoker");
                    ddzproxyVar.IsShowDipaiVar = false;
                    GameFacade.Instance.SendNotification("BubbleMediatorhide disconnection tip");
                }

				SendNotification("JzdHandPokerMediatorsetmypokerbg", true);
				ddzproxyVar.JiaoFenStageVar = string.Empty;
				// The top info is always set to the literal pair "54,3" at this point. It stays
				// that way until a later message replaces it.
				SendNotification("JzdMenuMediatorupdatetopinfo", 54 + ","
					+ 3);

                string cmdvalue = cmd;
                string[] msgarr = cmdvalue.Split(';');
                //获得玩家手牌
                string[] cardIdArr = null;
                // With more than two ';' parts, the whole split array goes straight to the hand
                // mediator. With two parts, field 1 is read as a list of card ids.
                if (msgarr.Length > 2)
                {
                    GAJzdSoundHelper.instance.Func_PlayEffectSound("07");
                    SendNotification("JzdHandPokerMediatorsend poker", msgarr);

                }
                else
                {
                    string cardsValue = string.Empty;
                    cardIdArr = msgarr[1].Split(',');
                    int addIndex = 0;
                    // The hand is padded to 13 entries. Any slot past the real cards is filled
                    // with 55, 56 and so on. For example, 3 cards "a,b,c" become
                    // "a,b,c,55,56,…,64": 10 filler values with no trailing comma.
                    for (int cin = 0; cin < 13; cin++)
                    {
                        if (cin < cardIdArr.Length)
                            cardsValue += cardIdArr[cin] + ",";
                        else
                        {
                            cardsValue += (55 + addIndex++);
                            if (cin < 13 - 1)
                                cardsValue += ",";
                        }
                    }
                    string[] personCardsArr = { cardsValue };
                    // A 3-card list is sent as a new deal with a sound effect. A 4-card list is
                    // reversed and sent as an update instead. Any other count sends nothing.
                    if (cardIdArr.Length == 3)
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("07");
                        SendNotification("JzdHandPokerMediatorsend poker", personCardsArr);
                    }
                    else if (cardIdArr.Length == 4)
                    {
                        // With 4 cards the padded list is "a,b,c,d,55,…,63", and after reversing
                        // it is sent as "63,…,55,d,c,b,a".
                        string[] cardsIDArr = arrSort(personCardsArr[0].Split(','));
                        string card = string.Empty;
                        for (int i = 0; i < cardsIDArr.Length; i++)
                        {
                            card += cardsIDArr[i];
                            if (i < cardsIDArr.Length - 1)
                                card += ",";
                        }
                        GameFacade.Instance.SendNotification("JzdHandPokerMediatorupdatecards", card);
                    }
                }
            }            

        }


        /// <summary>
        /// Returns a new array holding the input in reverse order; it does not sort by value. A
        /// null or empty input returns null. When the bridge is set, its result is returned
        /// directly, which is why no else branch follows.
        /// </summary>
        public string[] arrSort(string[] arr)
        {
            DelegateBridge __Hotfix0_arrSort_hotfix = __Hotfix0_arrSort;
            if(null != __Hotfix0_arrSort_hotfix)
            {
                return __Hotfix0_arrSort_hotfix.__Gen_Delegate_Imp45(this, arr);
            }            
            if (arr == null || arr.Length == 0)
            {
                return null;
            }
            int len = arr.Length;

            string[] sortedArr = new string[len];
            int k = 0;
            for (int i = len - 1; i >= 0; i--)
            {
                sortedArr[k] = arr[i];
                k++;
            }
            return sortedArr;
        }
        /// <summary>
        /// Forwards `cmd` to the five-call buttons only when it holds at least one comma. Any other
        /// command is ignored.
        /// </summary>
        public override void Func_DealCommandsH(string cmd)
        {
            DelegateBridge __Hotfix0_Func_DealCommandsH_hotfix = __Hotfix0_Func_DealCommandsH;
            if(null != __Hotfix0_Func_DealCommandsH_hotfix)
            {
               __Hotfix0_Func_DealCommandsH_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                if (cmd.Contains(","))
                {
                    SendNotification("JzdMenuMediatorshowjzdfivecallbuttons", cmd);
                }
            }

        }
        /// <summary>
        /// `cmd` carries three one-digit fields: `cmd[0]` is the kind of call, `cmd[1]` is the
        /// seat, and `cmd[2]` is the call value. For example, "213" gives kind 2, seat 1 and value
        /// 3.
        /// </summary>
        public override void Func_DealCommandsI(string cmd)
        {
            DelegateBridge __Hotfix0_Func_DealCommandsI_hotfix = __Hotfix0_Func_DealCommandsI;
            if(null != __Hotfix0_Func_DealCommandsI_hotfix)
            {
               __Hotfix0_Func_DealCommandsI_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                int jiaoFenSite = cmd[0] - '0';
                int siteInfo = cmd[1] - '0';
                int jiaoFenType = cmd[2] - '0';
                // When the seat is 0, the local player's clock is stopped whatever the kind of
                // call is.
                if (siteInfo == 0)
                {
                    SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(0, 0.0f, false));
                }
                // For kinds 1 and 2, the buttons for that round are hidden only when the local
                // seat acted. For other kinds, they are also hidden when another seat made a call
                // with a value above 0.
                if (jiaoFenSite == 2 || jiaoFenSite == 1)
                {
                    if (siteInfo == 0)
                    {
                        SendNotification("JzdMenuMediatorhidejiaofenbuttonbyround", jiaoFenSite);
                    }
                }
                else if (siteInfo == 0)
                {
                    SendNotification("JzdMenuMediatorhidejiaofenbuttonbyround", jiaoFenSite);
                }
                else if (jiaoFenType > 0)
                {
                    SendNotification("JzdMenuMediatorhidejiaofenbuttonbyround", jiaoFenSite);
                }
                // The counter counts these calls. On every call that takes it past 3, the table
                // message delay is set and the counter goes back to 0. The delay is 0.35 s when
                // the kind is 1 and 0.25 s otherwise. Other handlers reset the counter as well, so
                // the count restarts after them.
                GAPokerManager.instance.jCountVar++;
                if (GAPokerManager.instance.jCountVar > 3)
                {
                    if (jiaoFenSite == 1)
                    {
                        TableMessageEvent.SetMessageDelayTime(0.35f);
                    }
                    else
                    {
                        TableMessageEvent.SetMessageDelayTime(0.25f);
                    }
                    GAPokerManager.instance.jCountVar = 0;
                }

                switch (jiaoFenSite)
                {
                    // Kind 0 makes the seat the dizhu. A value of 3 plays sound "03", shows the
                    // tianyao speak effect and turns on the special background effect. Otherwise,
                    // the local seat plays "04". The local seat with value 0 also gets the
                    // `chuai[0]` label.
                    case 0:
                        ddzproxyVar.NDizhuSiteVar = siteInfo;
                        if (jiaoFenType == 3)
                        {
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "03", HeroAction.Jiaofen);
                        }
                        else if (siteInfo == 0)
                        {
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "04", HeroAction.Jiaofen);
                        }
                        SendNotification("JzdMenuMediatorshowusertalkeffect", new SpeakEffectInfo(siteInfo, SpakeEffectType.TIANYAO, jiaoFenType == 3));
                        SendNotification("JzdSettlementMediatorshowspecialbgeffect", jiaoFenType == 3);
                        if (siteInfo == 0 && jiaoFenType == 0)
                        {
                            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(0, TextInfo.chuai[0]));
                        }
                        break;
                    // Kind 2 is a score call. For example, seat 1 with value 3 stops that seat's
                    // clock, plays sound "03" and shows `jiaofen[3]`.
                    case 2:
                        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(siteInfo, 0f, false));
                        GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "0" + jiaoFenType, HeroAction.Jiaofen);
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(siteInfo, TextInfo.jiaofen[jiaoFenType]));
                        break;
                    // Kinds 1 and 3 show `chuai[value]`. A value of 1 with a known dizhu adds the
                    // chuai icon, plays the animation from this seat to the dizhu and records this
                    // seat as `NChuaiSiteVar`. Any other value plays the `Meishi` sound.
                    case 1:
                    case 3:

                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(siteInfo, TextInfo.chuai[jiaoFenType]));
                        if (jiaoFenType == 1)
                        {
                            if (ddzproxyVar.NDizhuSiteVar != -1)
                            {
                                SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(siteInfo, EventIcon.Chuai));
                                SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(siteInfo, ddzproxyVar.NDizhuSiteVar));
                                ddzproxyVar.NChuaiSiteVar = siteInfo;
                            }
                        }
                        if (jiaoFenType == 1)
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "07", HeroAction.Chuai);
                        else
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "04", HeroAction.Meishi);
                        break;
                    // Kind 4 is fanchuai. A value of 1 with a known chuai seat adds the fanchuai
                    // icon and plays the animation from the dizhu to the chuai seat. Kinds above 4
                    // match no case, so they only do the clock, button and counter steps above.
                    case 4:
                        SendNotification("JzdMenuMediatorhide jiaofen button");
                        SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(siteInfo, TextInfo.fanchuai[jiaoFenType]));
                        if (jiaoFenType == 1)
                        {
                            if (ddzproxyVar.NChuaiSiteVar != -1)
                            {
                                SendNotification("JzdDeskMediatorshoweventicons", new GADeskInfo(siteInfo, EventIcon.FanChuai));
                                SendNotification("JzdDeskMediatorplaychuaianmition", new HeroInfo(ddzproxyVar.NDizhuSiteVar, ddzproxyVar.NChuaiSiteVar));
                            }
                        }
                        if (jiaoFenType == 1)
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "08", HeroAction.Fanchuai);
                        else
                            GAJzdSoundHelper.instance.Func_PlayHeroSoundEffect(siteInfo, "04", HeroAction.Meishi);
                        break;
                }
            }            

        }
        /// <summary>
        /// `cmd` is comma-split. Field 0 is the dizhu seat and field 1 the difen to display. When
        /// there are more than three fields, field 5 sets `TianYaoVar` and fields 3 and 4 are shown
        /// swapped as the top info.
        /// </summary>
        public override void Func_GetCard(string cmd)
        {
            DelegateBridge __Hotfix0_Func_GetCard_hotfix = __Hotfix0_Func_GetCard;
            if(null != __Hotfix0_Func_GetCard_hotfix)
            {
                __Hotfix0_Func_GetCard_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                string[] jiaofenArr = cmd.Split(',');
                SendNotification("JzdMenuMediatorupdatedifen", jiaofenArr[1]);
                ddzproxyVar.NDizhuSiteVar = Convert.ToInt32(jiaofenArr[0]);
                // The change effect plays once per hand. The counter is set back to 0 only in
                // `Func_DealCards` (new hand) and `Func_DelayExcueCommandL` (settlement).
                if (ddzproxyVar._nSetHeroHeadCountVar == 0)
                {
                    SendNotification("JzdDeskMediatorshowchangeeffect", ddzproxyVar.NDizhuSiteVar);
                    ddzproxyVar._nSetHeroHeadCountVar++;
                }

                if (jiaofenArr.Length > 3)
                {
                    GAPokerManager.instance.jCountVar = 0;
                    ddzproxyVar.TianYaoVar = Convert.ToInt32(jiaofenArr[5]);
                    // Fields from index 6 onward fill `TianChuaiValueVar` in seat order. Field 6
                    // goes to seat 0, field 7 to seat 1, and so on.
                    for (int i = 6; i < jiaofenArr.Length; i++)
                    {
                        ddzproxyVar.TianChuaiValueVar[(i - 6)] = jiaofenArr[i];
                    }
                    SendNotification("JzdMenuMediatorupdatetopinfo", jiaofenArr[4] + "," + jiaofenArr[3]);
                }
            }            

        }
        /// <summary>
        /// The single digit in `cmd[0]` is the seat that gave up. When that seat is 0, the local
        /// give-up buttons are hidden.
        /// </summary>
        public override void Func_DealCommandAtK(string cmd)
        {
            DelegateBridge __Hotfix0_Func_DealCommandAtK_hotfix = __Hotfix0_Func_DealCommandAtK;
            if(null != __Hotfix0_Func_DealCommandAtK_hotfix)
            {
                __Hotfix0_Func_DealCommandAtK_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                //指令格式：锁定:K + 座位:1(1主动认输)
                ddzproxyVar.GiveUpSiteVar = cmd[0] - '0';
                GAPokerManager.instance.jCountVar = 0;
                if (ddzproxyVar.GiveUpSiteVar == 0)
                {
                    SendNotification("JzdMenuMediatorshowgiveupbuttons", false);
                }
            }            

        }
        /// <summary>
        /// Starts the settlement. `cmd` is turned into a string and split two ways. The full comma
        /// split goes to the settlement display. The split taken after dropping the first character
        /// gives one score per seat.
        /// </summary>
        public override void Func_DelayExcueCommandL(object cmd)
        {
            DelegateBridge __Hotfix0_Func_DelayExcueCommandL_hotfix = __Hotfix0_Func_DelayExcueCommandL;
            if(null != __Hotfix0_Func_DelayExcueCommandL_hotfix)
            {
               __Hotfix0_Func_DelayExcueCommandL_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                GAPokerManager.instance.jCountVar = 0;
                SendNotification("JzdSettlementMediatorshowspecialbgeffect", false);
                ddzproxyVar._nSetHeroHeadCountVar = 0;
                GAPokerManager.instance.jCountVar = 0;
                string[] settlementArr = (cmd.ToString()).Split(',');
                // Example: "X10,-5,-5,0" gives the scores 10, -5, -5 and 0. Seat 0 plays
                // `shengli`. Seats 1 and 2 play `shibai` unless one of them is the dizhu. Seat 3
                // plays no result animation.
                string[] scoreArr = cmd.ToString().Substring(1).Split(',');
                Main.instance.StartCoroutine(Func_PlayLook(-1));
                for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                {
                    int value = Convert.ToInt32(scoreArr[i]);
                    if (value > 0)
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shengli));
                    else if (value < 0 && ddzproxyVar.NDizhuSiteVar != i)
                        SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(i, AnmiName.shibai));
                    SendNotification("JzdDeskMediatorshowbaojingdeng", new GADeskInfo(i, false));
                }
                SendNotification("JzdSettlementMediatorshowsettlementscore", settlementArr);
                // Dipai display and tuoguan are turned off and the difen is blanked, so nothing
                // from this hand carries into the next one.
                ddzproxyVar.IsShowDipaiVar = false;
                ddzproxyVar.IsTuoGuanIngVar = false;
                SendNotification("JzdMenuMediatorupdatedifen", string.Empty);
            }            

        }
        /// <summary>
        /// Field 1 of the comma-split `cmd` is the new difen. It is stored as an int in
        /// `CurDifenVar` and shown as the raw string.
        /// </summary>
        public override void Func_DealCommandsY(string cmd)
        {
            DelegateBridge __Hotfix0_Func_DealCommandsY_hotfix = __Hotfix0_Func_DealCommandsY;
            if(null != __Hotfix0_Func_DealCommandsY_hotfix)
            {
                __Hotfix0_Func_DealCommandsY_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                string value = cmd;
                string[] jiaofenArr = value.Split(',');
                ddzproxyVar.CurDifenVar = int.Parse(jiaofenArr[1]);
                SendNotification("JzdMenuMediatorupdatedifen", jiaofenArr[1]);
            }            

        }
        /// <summary>
        /// Sets whose turn it is. `cmd[0]` is the send type, `cmd[1]` the acting seat, and the rest
        /// is a timer string. The give-up buttons are hidden first; the last block shows them again
        /// only when its conditions hold.
        /// </summary>
        public override void Func_CardEvent(string cmd)
        {
            DelegateBridge __Hotfix0_Func_CardEvent_hotfix = __Hotfix0_Func_CardEvent;
            if(null != __Hotfix0_Func_CardEvent_hotfix)
            {
                __Hotfix0_Func_CardEvent_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                GAPokerManager.instance.jCountVar = 0;
                SendNotification("JzdMenuMediatorshowgiveupbuttons", false);
                string value = cmd;
                int sendType = value[0] - '0';
                int loginSite = value[1] - '0';
                SendNotification("JzdMenuMediatorshowwaitting", string.Empty);

                // The first turn after the call phase (`_isJiaofenOver`), or a send type of 1,
                // clears the call labels of every seat that still holds cards. `_isJiaofenOver` is
                // then set to false.
                if (_isJiaofenOver || sendType == 1)
                {
                    _isJiaofenOver = false;
                    for (int i = 0; i < ddzproxyVar.SiteCountVar; i++)
                    {
                        if (ddzproxyVar.cardNum[i] > 0)
                        {
                            //清空玩家叫牌字样
                            SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(i, string.Empty));
                        }
                        SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
                    }
                }
                Func_ClearText(loginSite);

                ddzproxyVar.NWhichtalkVar = loginSite;
                // A send type of 5 or more marks yaobuqi, and 5 is subtracted. For example, "71…"
                // gives yaobuqi with send type 2 and seat 1.
                if (sendType >= 5)	//要不起
                {
                    ddzproxyVar.IsYaobuqiVar = true;
                    sendType -= 5;
                }
                else
                    ddzproxyVar.IsYaobuqiVar = false;
                SendNotification("JzdPokerMediatorclearsendpokerbysite", loginSite);
                SendNotification("JzdMenuMediatorshowchuaiorfanchuailabel", -1);
                string semsg = value.Substring(2);
                // The local clock length is the current play time multiplied by 0.2. Other seats
                // take their clock length from the timer string, parsed as a float.
                float timestep = RenvoVio.BaseCom.GameClient.GetCurrentPlayTime() *
                    0.2f;
                SendNotification("JzdMenuMediatorshowusercalltextlabel", new TextInfo(loginSite, string.Empty));
                if (ddzproxyVar.cardNum[loginSite] > 0)
                {
                    SendNotification("JzdDeskMediatorplayherpanmition", new GADeskInfo(loginSite, AnmiName.daiji));
                }
                if (loginSite == 0)
                {
                    // For the local seat, a timer string containing "-" starts the clock with its
                    // flag off. Otherwise, the flag is on unless tuoguan is active.
                    if (semsg.Contains("-"))
                    {
                        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(loginSite, timestep, false));
                    }
                    else
                        SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(loginSite, timestep, !ddzproxyVar.IsTuoGuanIngVar));
                }
                else
                {
                    SendNotification("JzdMenuMediatorshowtimeclock", new TimeInfo(loginSite, float.Parse(semsg), true));
                }

                SendNotification("JzdDeskMediatorshowshineanmition", new GADeskInfo(loginSite, true));
                Main.instance.StartCoroutine(Func_PlayLook(loginSite));
                // Only the local seat gets buttons, and not while tuoguan is active: the yaobuqi
                // button when it cannot play, or the play buttons otherwise. `sendType == 1` is
                // tested after the yaobuqi subtraction. For other seats these buttons are hidden.
                if (ddzproxyVar.IsYaobuqiVar)
                {
                    if (loginSite == 0)
                    {
                        if (!ddzproxyVar.IsTuoGuanIngVar)
                            SendNotification("JzdMenuMediatorshowyapbuqibtn");
                    }
                    else
                        SendNotification("JzdMenuMediatorHIDEYAOBUQIBTN");
                }
                else
                {
                    if (loginSite == 0)
                    {
                        if (!ddzproxyVar.IsTuoGuanIngVar)
                            SendNotification("JzdMenuMediatorshowchupaibuttons", sendType == 1);
                    }
                    else
                        SendNotification("JzdMenuMediatorhidechupaibuttons");
                }

                // Give-up is offered only when the local player is dizhu, tianyao is on and the
                // local hand still holds 15 cards.
                if (ddzproxyVar.NDizhuSiteVar == 0)
                {
                    if (ddzproxyVar.TianYaoVar > 0)
                    {
                        if (ddzproxyVar.cardNum[0] == 15)
                            SendNotification("JzdMenuMediatorshowgiveupbuttons", true);
                    }
                }
            }            

        }
        /// <summary>
        /// In stages "1" and "2", a first field with at most 4 cards is padded to 13 and reversed.
        /// Every later ';' field is replaced by the literal 13. In all other cases, `cmd` goes to
        /// the base method unchanged.
        /// </summary>
        public override void Func_UpdateCards(string cmd)
        {
            DelegateBridge __Hotfix0_Func_UpdateCards_hotfix = __Hotfix0_Func_UpdateCards;
            if(null != __Hotfix0_Func_UpdateCards_hotfix)
            {
                __Hotfix0_Func_UpdateCards_hotfix.__Gen_Delegate_Imp17(this, cmd);
            }            
            else
            {
                string cmdvalue = cmd;
                if (ddzproxyVar.JiaoFenStageVar == "1" || ddzproxyVar.JiaoFenStageVar == "2")
                {
                    string newcmd = string.Empty;
                    string[] msgarr = cmd.Split(';');
                    string[] playerHPokers = msgarr[0].Split(',');
                    // Example: "a,b,c;x;y" is padded to "a,b,c,55,…,64", reversed, and then sent
                    // on as "64,…,55,c,b,a;13;13".
                    if (playerHPokers.Length <= 4)
                    {
                        string[] judPokers = new string[13];
                        int count = 0;
                        for (int i = 0; i < judPokers.Length; i++)
                        {
                            if (i < playerHPokers.Length)
                                judPokers[i] = playerHPokers[i];
                            else
                                judPokers[i] = (55 + count++).ToString();
                        }
                        judPokers = arrSort(judPokers);
                        for (int k = 0; k < judPokers.Length; k++)
                        {
                            newcmd += judPokers[k];
                            if (k < judPokers.Length - 1)
                                newcmd += ",";
                        }
                        newcmd += ";";
                        for (int k = 1; k < msgarr.Length; k++)
                        {
                            newcmd += 13;
                            if (k < msgarr.Length - 1)
                                newcmd += ";";
                        }
                        cmdvalue = newcmd;
                    }

                }
                // The base handler always runs last, with either the rewritten command or the
                // original one.
                base.Func_UpdateCards(cmdvalue);
            }            

        }
    }
}
