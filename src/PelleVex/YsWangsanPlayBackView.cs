/*
 * Replays a recorded four-seat "wangsan" card game. Func_InitView switches the shared playback
 * layout to its four-person panels and fills the per-seat Transform arrays in seat order 0 centre,
 * 1 right bottom, 2 top middle, 3 left bottom. Record data is looked up through
 * playBackProxyVar.iRecordID and video_code to fill the room label, the special-rule tips and, in
 * InitPlayerEvent, the dizhu and chuai icons and starting hands. UpdatePlayerEvent drives playback
 * one step at a time and rebuilds the initial state for negative steps, while _bColor_changeVar
 * links InitHandCard to the first UpdateHandCard after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelneRel;
using RenvoVio.BaseCom;
namespace PelleVex
{
    public class YsWangsanPlayBackView : PokerPlayeBackView
    {
        /// <summary>
        /// Set by InitHandCard and cleared by the first UpdateHandCard after it, so the initial
        /// colouring is reverted exactly once per hand setup.
        /// </summary>
        bool _bColor_changeVar;
        #region base override


        public YsWangsanPlayBackView(UIAsset asset)
            : base(asset)
        {
            // Every per-seat array holds exactly four entries indexed by seat 0–3, and
            // Func_InitView fills them all; istianchuaiVar starts at -1 for every seat, meaning no
            // flag recorded.
            Check_ysWangsanVar = true;

            userInfoVar = new UnityEngine.Transform[4];//最多4人
            handCardParentVar = new UnityEngine.Transform[4];//最多4人
            sendCardParentVar = new UnityEngine.Transform[4];//最多4人
            usertalkLabelVar = new UnityEngine.Transform[4];//最多4人
            minciLableVar = new UnityEngine.Transform[4];//最多4人
            eventiconVar = new UnityEngine.Transform[4];//最多4人
            delaySendVar = new UnityEngine.Transform[4];//最多4人
            dizhuIconVar = new UnityEngine.Transform[4];//最多4人
            istianchuaiVar = new int[] { -1, -1, -1, -1 };
        }

        protected override void Func_InitView()
        {

            // The base view is built first; everything after this only switches which layouts are
            // active and picks child nodes from the four-person ones.
            base.Func_InitView();

            //隐藏三人和五人玩家布局
            peoplerightTopVar.gameObject.SetActive(false);
            peopleleftTopVar.gameObject.SetActive(false);
            peopleCenterVar.gameObject.SetActive(false);

            peopleCenter_fourVar.gameObject.SetActive(true);//五人中家
            peoplerightBottomVar.gameObject.SetActive(false);
            peopleleftBottomVar.gameObject.SetActive(false);

            //三人右家布局
            peopleTop_midVar.gameObject.SetActive(true);
            peoplerightBottom_fourVar.gameObject.SetActive(true);//五人右家
            peopleleftBottom_fourVar.gameObject.SetActive(true);//五人左家

            //隐藏五人和三人玩家手牌
            handpokerFourPeopleVar.gameObject.SetActive(true);
            handpokerFivePeopleVar.gameObject.SetActive(false);
            handpokerThreePeopleVar.gameObject.SetActive(false);

            //隐藏五人和三人玩家效果
            menuFivePeopleVar.gameObject.SetActive(false);
            menuThreePeopleVar.gameObject.SetActive(false);
            menuFourPeopleVar.gameObject.SetActive(true);

            //隐藏五人和三人玩家出牌
            sendPokerFourPeopleVar.gameObject.SetActive(true);

            sendPokerFivePeopleVar.gameObject.SetActive(false);
            sendPokerThreePeopleVar.gameObject.SetActive(false);

            // This index order sets the seat numbering for every array below. The child paths mix
            // "rightBottom" and "rightbottom" casing, and Transform.Find needs each to match the
            // asset exactly.
            userInfoVar[0] = peopleCenter_fourVar.Find("userinfo");
            userInfoVar[1] = peoplerightBottom_fourVar.Find("userinfo");
            userInfoVar[2] = peopleTop_midVar.Find("userinfo");
            userInfoVar[3] = peopleleftBottom_fourVar.Find("userinfo");

            handCardParentVar[0] = handpokerFourPeopleVar.Find("center/handpoker");
            handCardParentVar[1] = handpokerFourPeopleVar.Find("rightbottom/handpoker");
            handCardParentVar[2] = handpokerFourPeopleVar.Find("top_mid/handpoker");
            handCardParentVar[3] = handpokerFourPeopleVar.Find("leftbottom/handpoker");

            sendCardParentVar[0] = sendPokerFourPeopleVar.Find("center/card/gird");
            sendCardParentVar[1] = sendPokerFourPeopleVar.Find("rightBottom/card/gird");
            sendCardParentVar[2] = sendPokerFourPeopleVar.Find("top_mid/card/gird");
            sendCardParentVar[3] = sendPokerFourPeopleVar.Find("leftBottom/card/gird");

            usertalkLabelVar[0] = menuFourPeopleVar.Find("center/text/textlist");
            usertalkLabelVar[1] = menuFourPeopleVar.Find("rightBottom/text/textlist");
            usertalkLabelVar[2] = menuFourPeopleVar.Find("top_mid/text/textlist");
            usertalkLabelVar[3] = menuFourPeopleVar.Find("leftBottom/text/textlist");

            minciLableVar[0] = menuFourPeopleVar.Find("center/text/textmingci");
            minciLableVar[1] = menuFourPeopleVar.Find("rightBottom/text/textmingci");
            minciLableVar[2] = menuFourPeopleVar.Find("top_mid/text/textmingci");
            minciLableVar[3] = menuFourPeopleVar.Find("leftBottom/text/textmingci");

            eventiconVar[0] = peopleCenter_fourVar.Find("eventIcon");
            eventiconVar[1] = peoplerightBottom_fourVar.Find("eventIcon");
            eventiconVar[2] = peopleTop_midVar.Find("eventIcon");
            eventiconVar[3] = peopleleftBottom_fourVar.Find("eventIcon");

            delaySendVar[0] = menuFourPeopleVar.Find("center/delay");
            delaySendVar[1] = menuFourPeopleVar.Find("rightBottom/delay");
            delaySendVar[2] = menuFourPeopleVar.Find("top_mid/delay");
            delaySendVar[3] = menuFourPeopleVar.Find("leftBottom/delay");

            dizhuIconVar[0] = peopleCenter_fourVar.Find("dizhupan/dizhu");
            dizhuIconVar[1] = peoplerightBottom_fourVar.Find("dizhupan/dizhu");
            dizhuIconVar[2] = peopleTop_midVar.Find("dizhupan/dizhu");
            dizhuIconVar[3] = peopleleftBottom_fourVar.Find("dizhupan/dizhu");

            clearTextArrayVar = new int[] { 0, 1, 2, 3 };

            // Each time the view is initialised, playback restarts at step 0, with the total taken
            // from GetTotalSteps.
            playBackProxyVar.totalStep = GetTotalSteps();
            playBackProxyVar.curStepIndex = 0;
            curGameIdVar = "wangsan";

            //初始隐藏Event图标
            for (int i = 0; i < eventiconVar.Length; ++i)
            {
                // Every seat's event icon starts as Empty; InitPlayerEvent later sets the recorded
                // ones.
                SetEventIconActive(new GADeskInfo(i, EventIcon.Empty));
            }

        }
        /// <summary>
        /// 界面数据初始化
        /// </summary>
        public override void InitTableInfo()
        {
            // Only the five-person room label is used in this mode. It is filled and shown only
            // when the record, its part item and the part video are all found; otherwise it keeps
            // its prior visibility.
            menuTopVar.Find("roomInfo/3people").gameObject.SetActive(false);

            FrdGameRecObj recObj = FrdGameRecList.GetFrdGameRecObj(playBackProxyVar.iRecordID);
            if (recObj != null)
            {
                FrdGameRecPartItem recPartItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
                if (recPartItem != null)
                {
                    FrdGamePartVideo partVideo = recPartItem.part_video;
                    if (partVideo != null)
                    {
                        // Text is the bracketed game name, the room number, then the DateConvert
                        // day string followed directly by the time as HH:mm; game_time is parsed
                        // twice with Convert.ToDateTime.
                        menuTopVar.Find("roomInfo/5people/Label").GetComponent<UILabel>().text = "【" + recObj.gamename + "】房号:" + recObj.roomnum + " " + DateConvert.ConvertDateToDayString(Convert.ToDateTime(partVideo.game_time))
                                + Convert.ToDateTime(partVideo.game_time).ToString("HH:mm");
                        menuTopVar.Find("roomInfo/5people").gameObject.SetActive(true);
                    }
                }
            }

        }

        /// <summary>
        /// 初始玩家信息
        /// </summary>
        public override void InitUserInfo()
        {
            base.InitUserInfo();
        }

        /// <summary>
        /// 初始化特殊玩法
        /// </summary>
        public override void InitSpeInfo()
        {
            FrdGameRecObj recObj = FrdGameRecList.GetFrdGameRecObj(playBackProxyVar.iRecordID);
            if (recObj != null)
            {
                // Each entry of spePlayWaysItem is an index into arr. Indices up to 4 append the
                // bracketed text for that ID, and larger ones are skipped. For speInfo [0, 2] the
                // label reads "[" + text for 383000 + "][" + text for 383002 + "]"; an empty list
                // sets an empty label.
                List<int> speInfo = recObj.spePlayWaysItem;
                string[] arr = { "383000", "383001", "383002", "383003", "383004" };

                string str = string.Empty;
                for (int i = 0; i < speInfo.Count; ++i)
                {
                    int value = speInfo[i];
                    if (value < arr.Length)
                    {
                        str = str + "[" + GATextManager.Instance.GetByID(arr[value]) + "]";
                    }
                }
                peopleCenter_fourVar.Find("speTips/Label").GetComponent<UILabel>().text = str;
            }
        }

        /// <summary>
        /// 初始化玩家出牌相关信息
        /// </summary>
        public override void InitPlayerEvent()
        {
            FrdGameRecPartItem recPartItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (recPartItem != null)
            {
                FrdGamePartVideo partVideo = recPartItem.part_video;
                if (partVideo != null)
                {
                    int[] initData = partVideo.game_init_data;
                    // At least 14 entries are required, though only 0, 1 and 4–11 are read here: 0
                    // is the dizhu seat, 1 goes to istianyaoVar, 4–7 hold one value per seat and
                    // 8–11 one flag per seat.
                    if (initData != null && initData.Length >= 14)
                    {
                        isdizhuVar = initData[0];
                        istianyaoVar = initData[1];

                        int site = 0;
                        // A value of 1 marks the chuai seat and 5 the fan-chuai seat; if several
                        // seats match, the last one wins, and with no match both fields keep their
                        // previous values. For entries 4–7 = {0, 1, 0, 5}, iChuaiSiteVar becomes 1
                        // and iFanChuaiSiteVar becomes 3.
                        for (int i = 4; i < 8; ++i)//找闯朝的位置
                        {
                            if (initData[i] == 1)
                            {
                                iChuaiSiteVar = site;
                            }
                            if (initData[i] == 5)
                            {
                                iFanChuaiSiteVar = site;
                            }
                            ++site;
                        }

                        // The seat is the offset from index 8. Flags set to 1 here are never reset
                        // to -1 by this method, so they stay set on later calls.
                        for (int i = 8; i < 12; ++i)//找天闯朝的位置
                        {
                            if (initData[i] == 1)
                            {
                                site = i - 8;
                                istianchuaiVar[site] = 1;
                            }
                        }

                        for (int i = 0; i < dizhuIconVar.Length; ++i)
                        {
                            // Only the icon whose seat equals isdizhuVar is shown; a value outside
                            // 0–3 hides all four.
                            dizhuIconVar[i].gameObject.SetActive(i == isdizhuVar);
                        }

                        // Icons are set in the order fan-chuai, then istianchuaiVar seats, then
                        // chuai, so when several apply to one seat the chuai call is made last.
                        if (iFanChuaiSiteVar != -1)
                        {
                            SetEventIconActive(new GADeskInfo(iFanChuaiSiteVar, EventIcon.FanChuai));
                        }

                        for (int i = 0; i < istianchuaiVar.Length; ++i)
                        {
                            if (istianchuaiVar[i] != -1)
                            {
                                SetEventIconActive(new GADeskInfo(i, EventIcon.Chuai));
                            }
                        }

                        if (iChuaiSiteVar != -1)
                        {
                            SetEventIconActive(new GADeskInfo(iChuaiSiteVar, EventIcon.Chuai));
                        }

                        //初始赋值玩家手牌
                        InitHandCard();

                    }
                }
            }

        }

        /// <summary>
        ///赋值玩家手牌
        /// </summary>
        public override void InitHandCard()
        {
            FrdGameRecPartItem recPartItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (recPartItem != null)
            {
                FrdGamePartVideo partVideo = recPartItem.part_video;
                if (partVideo != null)
                {
                    string[] initData = partVideo.site_cards;
                    if (initData != null)
                    {
                        // One card set is created per entry of site_cards, under that seat's hand
                        // node, so site_cards may hold at most four entries.
                        for (int i = 0; i < initData.Length; ++i)
                        {
                            CreateCard(handCardParentVar[i], pokerPrefebVar, i, initData[i], true, false);
                        }
                    }
                }
            }
            // The colour change runs even when no record data was found, and it sets
            // _bColor_changeVar for the next UpdateHandCard.
            InitHandCard_change_color(true);
            _bColor_changeVar = true;
        }

        /// <summary>
        /// 更新玩家手牌
        /// </summary>
        public override void UpdateHandCard(int step)
        {
            base.UpdateHandCard(step);
            if (_bColor_changeVar)
            {
                // Only the first hand update after InitHandCard reverts the initial colouring;
                // later steps skip this.
                InitHandCard_change_color(false);
                _bColor_changeVar = false;
            }
        }

        /// <summary>
        /// 更新发牌
        /// </summary>
        public override void UpdateSendCard(int step)
        {
            base.UpdateSendCard(step);
            // After the base shows the step's played cards, CheckGiveUp is applied to the same
            // step.
            CheckGiveUp(step);
        }

        /// <summary>
        /// 显示玩家说话"不出"，要大的起",不出"，"过",
        /// </summary>
        public override void ShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            base.ShowUserTurnlabel(info, par, isCurSite);

        }

        /// <summary>
        /// 显示明次和防
        /// </summary>
        public override void ShowEndMingCi(int step)
        {
            base.ShowEndMingCi(step);
        }

        /// <summary>
        /// 设置Event图片显示隐藏
        /// </summary>
        public override void SetEventIconActive(GADeskInfo dinfo)
        {
            base.SetEventIconActive(dinfo);
        }

        /// <summary>
        /// 更新玩家出牌信息
        /// </summary>
        public override void UpdatePlayerEvent(int step)
        {
            FrdGameRecPartItem recPartItem = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if (recPartItem != null)
            {
                FrdGamePartVideo partVideo = recPartItem.part_video;
                if (partVideo != null)
                {
                    List<FrdGamePartVideoStep> msgList = partVideo.step_list;
                    // A null or empty step list makes every step a no-op, a negative one included.
                    if (msgList != null && msgList.Count > 0)
                    {
                        // A step in range updates hands before played cards, a negative step
                        // rebuilds the starting state through InitPlayerEvent, and a step at or
                        // past the end does nothing. With 10 recorded steps, step 10 is ignored
                        // and step -1 resets the icons and redraws the starting hands.
                        if (step >= 0 && step < msgList.Count)
                        {
                            FrdGamePartVideoStep msgInfo = msgList[step];
                            if (msgInfo != null)
                            {
                                UpdateHandCard(step);
                                UpdateSendCard(step);
                            }
                        }
                        else if (step < 0)
                        {
                            InitPlayerEvent();
                        }
                    }
                }
            }
        }

        #endregion
        #region 自动生成HotfixFlag调用方法
        /// <summary>
        /// Public wrappers that call the base-class versions directly, skipping this class's
        /// overrides.
        /// </summary>
        public void fke() { base.Func_InitView(); }
        public void fkf() { base.InitTableInfo(); }
        public void fkg() { base.InitUserInfo(); }
        public void fkh() { base.InitSpeInfo(); }
        public void fki() { base.InitPlayerEvent(); }
        public void fkj() { base.InitHandCard(); }
        public void fkk(int P0) { base.UpdateHandCard(P0); }
        public void fkl(int P0) { base.UpdateSendCard(P0); }
        public void fkm(VelneRel.TextInfo P0, UnityEngine.Transform[] P1, bool P2) { base.ShowUserTurnlabel(P0, P1, P2); }
        public void fkn(int P0) { base.ShowEndMingCi(P0); }
        public void fko(VelneRel.GADeskInfo P0) { base.SetEventIconActive(P0); }
        public void fkp(int P0) { base.UpdatePlayerEvent(P0); }
        #endregion
    }

}
