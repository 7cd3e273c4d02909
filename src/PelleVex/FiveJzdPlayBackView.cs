/*
 * Drives a five-seat replay screen on top of the PokerPlayeBackView base class. The constructor
 * sizes seven per-seat Transform arrays to five. Func_InitView then fills them from named child
 * nodes in one fixed seat order, switches the layout from three-seat nodes to five-seat nodes, and
 * resets the step counter. The table header and special-rule labels come from the record found by
 * iRecordID. Seat events come from the part video found by video_code: InitPlayerEvent reads the
 * starting events from game_init_data, and UpdatePlayerEvent refreshes the king and friend seats
 * from each step's wang_show_site before redrawing cards and icons through SetEventIcons.
 */
using VelneRel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    /// <summary>
    /// 五人玩法录像view
    /// </summary>
    public class FiveJzdPlayBackView : PokerPlayeBackView
    {
        /// <summary>
        /// Every per-seat array gets exactly five slots here, because Func_InitView later writes
        /// indexes 0 to 4 into each of them and would fail on unallocated arrays.
        /// </summary>
        public FiveJzdPlayBackView(UIAsset asset) : base(asset)
        {
            userInfoVar = new Transform[5];
            handCardParentVar = new Transform[5];
            sendCardParentVar = new Transform[5];
            usertalkLabelVar = new Transform[5];
            minciLableVar = new Transform[5];
            eventiconVar = new Transform[5];
            delaySendVar = new Transform[5];
        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            //打牌界面的节点状态
            peoplerightBottomVar.gameObject.SetActive(true);
            peopleleftBottomVar.gameObject.SetActive(true);
            handpokerFivePeopleVar.gameObject.SetActive(true);
            menuFivePeopleVar.gameObject.SetActive(true);
            sendPokerFivePeopleVar.gameObject.SetActive(true);
            //默认隐藏的节点
            menuThreePeopleVar.gameObject.SetActive(false);
            sendPokerThreePeopleVar.gameObject.SetActive(false);
            //获取用户信息节点
            userInfoVar[0] = peopleCenterVar.Find("userinfo");
            userInfoVar[1] = peoplerightBottomVar.Find("userinfo");
            userInfoVar[2] = peoplerightTopVar.Find("userinfo");
            userInfoVar[3] = peopleleftTopVar.Find("userinfo");
            userInfoVar[4] = peopleleftBottomVar.Find("userinfo");
            //获取手牌
            handCardParentVar[0] = handpokerFivePeopleVar.Find("center/handpoker");
            handCardParentVar[1] = handpokerFivePeopleVar.Find("rightbottom/handpoker");
            handCardParentVar[2] = handpokerFivePeopleVar.Find("righttop/handpoker");
            handCardParentVar[3] = handpokerFivePeopleVar.Find("lefttop/handpoker");
            handCardParentVar[4] = handpokerFivePeopleVar.Find("leftbottom/handpoker");
            //获取出牌牌堆
            sendCardParentVar[0] = sendPokerFivePeopleVar.Find("center/card/gird");
            sendCardParentVar[1] = sendPokerFivePeopleVar.Find("rightBottom/card/gird");
            sendCardParentVar[2] = sendPokerFivePeopleVar.Find("rightTop/card/gird");
            sendCardParentVar[3] = sendPokerFivePeopleVar.Find("leftTop/card/gird");
            sendCardParentVar[4] = sendPokerFivePeopleVar.Find("leftBottom/card/gird");
            //获取玩家语音或者出牌提示的
            usertalkLabelVar[0] = menuFivePeopleVar.Find("center/text/textlist");
            usertalkLabelVar[1] = menuFivePeopleVar.Find("rightBottom/text/textlist");
            usertalkLabelVar[2] = menuFivePeopleVar.Find("rightTop/text/textlist");
            usertalkLabelVar[3] = menuFivePeopleVar.Find("leftTop/text/textlist");
            usertalkLabelVar[4] = menuFivePeopleVar.Find("leftBottom/text/textlist");
            //获取玩家明次的
            minciLableVar[0] = menuFivePeopleVar.Find("center/text/textmingci");
            minciLableVar[1] = menuFivePeopleVar.Find("rightBottom/text/textmingci");
            minciLableVar[2] = menuFivePeopleVar.Find("rightTop/text/textmingci");
            minciLableVar[3] = menuFivePeopleVar.Find("leftTop/text/textmingci");
            minciLableVar[4] = menuFivePeopleVar.Find("leftBottom/text/textmingci");
            //玩家事件节点
            eventiconVar[0] = peopleCenterVar.Find("eventIcon");
            eventiconVar[1] = peoplerightBottomVar.Find("eventIcon");
            eventiconVar[2] = peoplerightTopVar.Find("eventIcon");
            eventiconVar[3] = peopleleftTopVar.Find("eventIcon");
            eventiconVar[4] = peopleleftBottomVar.Find("eventIcon");
            //玩家延长出牌
            delaySendVar[0] = menuFivePeopleVar.Find("center/delay");
            delaySendVar[1] = menuFivePeopleVar.Find("rightBottom/delay");
            delaySendVar[2] = menuFivePeopleVar.Find("rightTop/delay");
            delaySendVar[3] = menuFivePeopleVar.Find("leftTop/delay");
            delaySendVar[4] = menuFivePeopleVar.Find("leftBottom/delay");

            //清除数据数组
            this.clearTextArrayVar = new int[] { 0, 1, 2, 3, 4 };
            // The total step count is fixed once at init from GetTotalSteps, and the replay cursor
            // starts at step 0.
            this.playBackProxyVar.totalStep = this.GetTotalSteps();
            this.playBackProxyVar.curStepIndex = 0;
            // Sets the game id for this view to "jzdfive".
            this.curGameIdVar = "jzdfive";

            //设置事件图片
            for (int i = 0; i < this.eventiconVar.Length; i++)
            {
                // Loops over eventiconVar.Length, which is 5, so every seat starts with an empty
                // event icon.
                this.SetEventIconActive(new GADeskInfo(i, EventIcon.Empty));
            }
        }

        /// <summary>
        /// 初始化桌子信息
        /// </summary>
        public override void InitTableInfo()
        {
            //隐藏3人的桌子状态信息
            menuTopVar.Find("roomInfo/3people").gameObject.SetActive(false);
            // The three-seat header is hidden unconditionally. The five-seat header is only filled
            // and shown when the record, the part item and its part_video are all found; if any is
            // null, the five-seat header is left as it was.
            RenvoVio.BaseCom.FrdGameRecObj recobj = RenvoVio.BaseCom.FrdGameRecList.GetFrdGameRecObj(this.playBackProxyVar.iRecordID);
            if (recobj != null)
            {
                //获取录像数据
                RenvoVio.BaseCom.FrdGameRecPartItem partitem = RenvoVio.BaseCom.FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
                if (partitem != null)
                {
                    RenvoVio.BaseCom.FrdGamePartVideo partvideo = partitem.part_video;
                    if (partvideo != null)
                    {
                        // Builds "【name】房号:room " followed by the day string and the HH:mm time,
                        // with no space between them. For example, room 123456 at 14:05 gives
                        // "【name】房号:123456 " + day + "14:05". game_time is parsed twice with
                        // Convert.ToDateTime, which throws on text it cannot parse.
                        menuTopVar.Find("roomInfo/5people/Label").GetComponent<UILabel>().text = "【" + recobj.gamename + "】房号:" + recobj.roomnum + " " + DateConvert.ConvertDateToDayString(Convert.ToDateTime(partvideo.game_time)) + Convert.ToDateTime(partvideo.game_time).ToString("HH:mm");
                        menuTopVar.Find("roomInfo/5people").gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化player头像信息和事件按钮
        /// </summary>
        public override void InitUserInfo()
        {
            base.InitUserInfo();
        }

        /// <summary>
        /// 特殊玩法
        /// </summary>
        public override void InitSpeInfo()
        {
            RenvoVio.BaseCom.FrdGameRecObj recobj = RenvoVio.BaseCom.FrdGameRecList.GetFrdGameRecObj(this.playBackProxyVar.iRecordID);
            if (recobj != null)
            {
                List<int> ways = recobj.spePlayWaysItem;
                // Each value in spePlayWaysItem is used as an index into this table of text ids.
                // For example, ways {0, 2} produces "[text for 310012][text for 310014]".
                string[] waystravel = { "310012", "310013", "310014" };
                string waystravelshow = string.Empty;
                for (int i = 0; i < ways.Count; i++)
                {
                    int temp = ways[i];
                    // Values of 3 or more have no entry in the table and are skipped without
                    // output.
                    if (temp < waystravel.Length)
                    {
                        waystravelshow += "[" + GATextManager.Instance.GetByID(waystravel[temp]) + "]";
                    }
                }
                // The label is overwritten even when no value matched, so it ends up as an empty
                // string rather than keeping older text. Nothing is written when the record is not
                // found.
                peopleCenterVar.Find("speTips/Label").GetComponent<UILabel>().text = waystravelshow;
            }
        }

        /// <summary>
        /// 初始化玩家事件
        /// </summary>
        public override void InitPlayerEvent()
        {
            //获取录像数据
            RenvoVio.BaseCom.FrdGameRecPartItem partitem = RenvoVio.BaseCom.FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
            if (partitem != null)
            {
                RenvoVio.BaseCom.FrdGamePartVideo partvideo = partitem.part_video;
                if (partvideo != null)
                {
                    //发牌期间的玩家事件座位号以及分数
                    int[] initdata = partvideo.game_init_data;
                    // Indexes 7 to 19 are read below, so at least 20 entries are required. A null
                    // or shorter array leaves every field and icon unchanged.
                    if (initdata != null && initdata.Length >= 20)
                    {
                        //第一个大王的位置
                        ifitstKingPosiVar = initdata[7];
                        //第二个大王的位置
                        isecondKingPosiVar = initdata[8];
                        //捏六
                        inianLiuSiteVar = initdata[9];
                        //叫朋友的座位
                        iCallFriendSiteVar = initdata[10];
                        //叫的座位
                        iCallSiteVar = initdata[11];
                        //明牌的座位
                        imingpaiSiteVar = initdata[12];
                        //亮二王的座位
                        iLiangWangSiteVar = initdata[13];
                        //揪二王的座位
                        iJiuWangSiteVar = initdata[14];
                        //搋的座位
                        iChuaiSiteVar = initdata[15];
                        //反揣的座位
                        iFanChuaiSiteVar = initdata[16];
                        //基础分数
                        ibase_scoreVar = initdata[17];
                        //叫分
                        icallBase_scoreVar = initdata[18];
                        //朋友牌
                        iFriendCardVar = initdata[19];
                        //朋友牌显示---老的录像没有该字段数据，只取大于0小于55
                        if (iFriendCardVar > 0 && iFriendCardVar < 55)
                        {
                            // Only friend card values from 1 to 54 trigger the hand card setup.
                            // Any other value, including 0 or -1, skips it.
                            InitHandCard();
                        }
                        //循环判断是否全-1
                        bool isAllNull = true;
                        // Only indexes 7 to 16, the seat fields, are checked. The base score, call
                        // score and friend card at 17 to 19 do not count, so a record whose seats
                        // are all -1 is treated as having no events even when scores are present.
                        for (int i = 7; i < 17; i++)
                        {
                            if (initdata[i] != -1)
                            {
                                isAllNull = false;
                                break;
                            }
                        }
                        //全为-1的时候不进行刷新
                        if (isAllNull)
                        {
                            // Clears all five seats and returns before SetEventIcons, so the
                            // per-type clearing and setting logic never runs on an all -1 record.
                            for (int i = 0; i < 5; i++)
                            {
                                this.SetEventIconActive(new GADeskInfo(i, EventIcon.Empty));
                            }
                            return;
                        }
                        //设置事件
                        this.SetEventIcons();
                    }
                }
            }
        }

        /// <summary>
        /// 设置玩家事件
        /// </summary>
        private void SetEventIcons()
        {
            //大王
            if (this.ifitstKingPosiVar < 0)
            {
                //清除玩家身上的
                this.ClearEventIconByType(EventIcon.Dawang);
            }
            else
            {
                // Whenever a king seat is known, Liu is cleared first. The nian liu block further
                // down then decides whether Liu appears again, which is why it must run after the
                // two king blocks.
                this.ClearEventIconByType(EventIcon.Liu);
                // A negative seat means the event did not happen. Any value of 0 or more is passed
                // straight on as the seat that shows the icon.
                this.SetEventIconActive(new GADeskInfo(this.ifitstKingPosiVar, EventIcon.Dawang));
            }
            //小王
            if (this.isecondKingPosiVar < 0)
            {
                //清除玩家身上的
                this.ClearEventIconByType(EventIcon.Xiaowang);
            }
            else
            {
                // Clears Liu for the same reason as the first king, so a Liu shown on an earlier
                // step cannot survive a change in the king seats.
                this.ClearEventIconByType(EventIcon.Liu);
                this.SetEventIconActive(new GADeskInfo(this.isecondKingPosiVar, EventIcon.Xiaowang));
            }
            //捏六
            if (this.inianLiuSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Liu);
            }
            else
            {
                //判断是否都是相同的信息
                if (ifitstKingPosiVar == isecondKingPosiVar && ifitstKingPosiVar == inianLiuSiteVar)
                {
                    this.SetEventIconActive(new GADeskInfo(this.inianLiuSiteVar, EventIcon.Liu));
                }
                else
                {
                    this.ClearEventIconByType(EventIcon.Liu);
                }
            }

            //叫的时候
            if (this.iCallSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Call);
            }
            else
            {
                // The call, ming, liang, jiu, chuai and fan chuai events below all follow the same
                // rule. A negative seat clears every icon of that type; otherwise the icon is set
                // on that seat.
                this.SetEventIconActive(new GADeskInfo(this.iCallSiteVar, EventIcon.Call));
            }
            //明牌
            if (this.imingpaiSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Ming);
            }
            else
            {
                this.SetEventIconActive(new GADeskInfo(this.imingpaiSiteVar, EventIcon.Ming));
            }
            //亮王
            if (this.iLiangWangSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Liang);
            }
            else
            {
                this.SetEventIconActive(new GADeskInfo(this.iLiangWangSiteVar, EventIcon.Liang));
            }
            //揪王
            if (this.iJiuWangSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Jiu);
            }
            else
            {
                this.SetEventIconActive(new GADeskInfo(this.iJiuWangSiteVar, EventIcon.Jiu));
            }
            //揣
            if (this.iChuaiSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.Chuai);
            }
            else
            {
                this.SetEventIconActive(new GADeskInfo(this.iChuaiSiteVar, EventIcon.Chuai));
            }
            //反揣
            if (this.iFanChuaiSiteVar < 0)
            {
                this.ClearEventIconByType(EventIcon.FanChuai);
            }
            else
            {
                this.SetEventIconActive(new GADeskInfo(this.iFanChuaiSiteVar, EventIcon.FanChuai));
            }
        }

        /// <summary>
        /// 用户手牌
        /// </summary>
        public override void InitHandCard()
        {
            // Reached from InitPlayerEvent when the friend card value is between 1 and 54, and
            // otherwise handled only by the base class.
            base.InitHandCard();
        }

        /// <summary>
        /// 更新手牌数据
        /// </summary>
        /// <param name="step"></param>
        public override void UpdateHandCard(int step)
        {
            // UpdatePlayerEvent calls this with the step index after it has stored new king seats
            // from that step.
            base.UpdateHandCard(step);
        }

        /// <summary>
        /// 出牌
        /// </summary>
        /// <param name="step"></param>
        public override void UpdateSendCard(int step)
        {
            // Called by UpdatePlayerEvent right after UpdateHandCard for the same step, so hand
            // cards refresh before played cards.
            base.UpdateSendCard(step);
        }

        /// <summary>
        /// 玩家出牌的时候提示文字
        /// </summary>
        /// <param name="info">id和文字类型</param>
        /// <param name="par">显示节点</param>
        /// <param name="isCurSite">是否是当前用户这时候的视图显示有点区别</param>
        public override void ShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            // Forwards unchanged to the base class; the par array carries the per-seat text nodes
            // chosen by the caller.
            base.ShowUserTurnlabel(info, par, isCurSite);
        }

        /// <summary>
        /// 展示明次
        /// </summary>
        /// <param name="step"></param>
        public override void ShowEndMingCi(int step)
        {
            // Forwards the step to the base class unchanged; this view adds nothing for placings.
            base.ShowEndMingCi(step);
        }

        /// <summary>
        /// 某个事件如果出现，更新对应icon
        /// </summary>
        /// <param name="dinfo"></param>
        public override void SetEventIconActive(GADeskInfo dinfo)
        {
            // Func_InitView, InitPlayerEvent and SetEventIcons all change event icons through this
            // method. An override added here would therefore affect every icon change in this
            // view.
            base.SetEventIconActive(dinfo);
        }

        /// <summary>
        /// 更新玩家事件 为了适应游戏过程中屏幕上显示的事件变化
        /// </summary>
        public override void UpdatePlayerEvent(int step)
        {
            //获取录像数据
            RenvoVio.BaseCom.FrdGameRecPartItem partitem = RenvoVio.BaseCom.FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
            if (partitem != null)
            {
                RenvoVio.BaseCom.FrdGamePartVideo partvideo = partitem.part_video;
                if (partvideo != null)
                {
                    List<RenvoVio.BaseCom.FrdGamePartVideoStep> itemlist = partvideo.step_list;
                    if (itemlist != null && itemlist.Count > 0)
                    {
                        // The step is only acted on when the step list is non-empty. A step below
                        // 0, such as after swiping back past the start, rebuilds the starting
                        // events through InitPlayerEvent. A step at or beyond Count does nothing.
                        if (step >= 0 && step < itemlist.Count)
                        {
                            RenvoVio.BaseCom.FrdGamePartVideoStep currentitem = itemlist[step];
                            if (currentitem != null)
                            {
                                //王牌坐标
                                int[] temparray = currentitem.wang_show_site;
                                // A null or empty wang_show_site leaves the stored seats, the
                                // cards and the icons unchanged for this step.
                                if (temparray != null && temparray.Length > 0)
                                {
                                    // Entries 0 and 1 replace both king seats and entry 2 replaces
                                    // the call-friend seat. They must be stored before
                                    // SetEventIcons runs, because that method reads these fields
                                    // to decide the Dawang, Xiaowang and Liu icons.
                                    ifitstKingPosiVar = temparray[0];
                                    isecondKingPosiVar = temparray[1];
                                    //叫朋友的座位
                                    iCallFriendSiteVar = temparray[2];
                                    //刷新手牌
                                    UpdateHandCard(step);
                                    //刷新出牌
                                    UpdateSendCard(step);
                                    //设置事件
                                    this.SetEventIcons();
                                }
                            }
                        }
                        else if (step < 0)
                        {
                            //左滑之后还原到初始化位置
                            InitPlayerEvent();
                        }
                    }
                }
            }
        }
    }
}
