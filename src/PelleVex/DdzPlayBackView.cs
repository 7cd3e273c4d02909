/*
 * Drives a replay of a three-seat card game (game id "ddz") on top of the shared poker playback
 * view. Func_InitView switches the table to its three-seat layout and fills eight per-seat
 * Transform arrays, where index 0 is the center seat, 1 the right-top seat and 2 the left-top
 * seat. The Init* and Update* overrides then read the recorded game from FrdGameRecList, using
 * playBackProxyVar.iRecordID and video_code, to set the landlord icon, event icons, special-rule
 * tips and the room, base score and multiplier labels. Every override first checks its static XLua
 * DelegateBridge. When one is installed, the replacement runs instead of the C# body, and the
 * public Base* wrappers give that replacement a way to call the inherited behaviour.
 */
namespace PelleVex
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using VelneRel;
    using RenvoVio.BaseCom;
    using UnityEngine;
    using XLua;

    /// <summary>
    /// Keeps the per-seat arrays and step handling of PokerPlayeBackView, with seat-specific logic
    /// only for the table header, player events and special-rule tips.
    /// </summary>
    public class DdzPlayBackView : PokerPlayeBackView
    {
        /// <summary>
        /// Each bridge is null unless XLua installs a replacement for the matching member. When it
        /// is non-null, the member calls it and returns, so none of the C# code below the check
        /// runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Func_InitView;
        private static DelegateBridge __Hotfix0_InitTableInfo;
        private static DelegateBridge __Hotfix0_UpdateTableInfo;
        private static DelegateBridge __Hotfix0_InitUserInfo;
        private static DelegateBridge __Hotfix0_InitSpeInfo;
        private static DelegateBridge __Hotfix0_InitPlayerEvent;
        private static DelegateBridge __Hotfix0_InitHandCard;
        private static DelegateBridge __Hotfix0_UpdateHandCard;
        private static DelegateBridge __Hotfix0_UpdateSendCard;
        private static DelegateBridge __Hotfix0_ShowUserTurnlabel;
        private static DelegateBridge __Hotfix0_ShowEndMingCi;
        private static DelegateBridge __Hotfix0_UpdatePlayerEvent;

        public DdzPlayBackView(UIAsset asset) : base(asset)
        {
            // The eight arrays are sized to three seats before the hotfix runs, so a constructor
            // replacement receives an object whose arrays already exist. Func_InitView fills them
            // later.
            this.userInfoVar = new Transform[3];
            this.handCardParentVar = new Transform[3];
            this.sendCardParentVar = new Transform[3];
            this.usertalkLabelVar = new Transform[3];
            this.minciLableVar = new Transform[3];
            this.dizhuIconVar = new Transform[3];
            this.eventiconVar = new Transform[3];
            this.delaySendVar = new Transform[3];
            DelegateBridge hotfix = _c__Hotfix0_ctor;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp17(this, asset);
            }
        }

        protected override void Func_InitView()
        {
            DelegateBridge hotfix = __Hotfix0_Func_InitView;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            // The base setup runs first because every Find below is called on seat and layout
            // transforms such as peopleCenterVar and menuThreePeopleVar.
            base.Func_InitView();
            // Hides the bottom seats and the five-player containers and shows the three-player
            // ones, so only three seats are visible during the replay.
            this.peoplerightBottomVar.gameObject.SetActive(false);
            this.peopleleftBottomVar.gameObject.SetActive(false);
            this.handpokerFivePeopleVar.gameObject.SetActive(false);
            this.menuFivePeopleVar.gameObject.SetActive(false);
            this.sendPokerFivePeopleVar.gameObject.SetActive(false);
            this.handpokerThreePeopleVar.gameObject.SetActive(true);
            this.menuThreePeopleVar.gameObject.SetActive(true);
            this.sendPokerThreePeopleVar.gameObject.SetActive(true);
            // These Find calls fix the seat order used by every array that follows: center is 0,
            // right-top is 1 and left-top is 2. Hand-card containers use lowercase
            // "righttop"/"lefttop" names while the send-card and menu containers use
            // "rightTop"/"leftTop", so both spellings matter when editing the paths.
            this.userInfoVar[0] = this.peopleCenterVar.Find("userinfo");
            this.userInfoVar[1] = this.peoplerightTopVar.Find("userinfo");
            this.userInfoVar[2] = this.peopleleftTopVar.Find("userinfo");
            this.handCardParentVar[0] = this.handpokerThreePeopleVar.Find("center/handpoker");
            this.handCardParentVar[1] = this.handpokerThreePeopleVar.Find("righttop/handpoker");
            this.handCardParentVar[2] = this.handpokerThreePeopleVar.Find("lefttop/handpoker");
            this.sendCardParentVar[0] = this.sendPokerThreePeopleVar.Find("center/card/gird");
            this.sendCardParentVar[1] = this.sendPokerThreePeopleVar.Find("rightTop/card/gird");
            this.sendCardParentVar[2] = this.sendPokerThreePeopleVar.Find("leftTop/card/gird");
            this.usertalkLabelVar[0] = this.menuThreePeopleVar.Find("center/text/textlist");
            this.usertalkLabelVar[1] = this.menuThreePeopleVar.Find("rightTop/text/textlist");
            this.usertalkLabelVar[2] = this.menuThreePeopleVar.Find("leftTop/text/textlist");
            this.minciLableVar[0] = this.menuThreePeopleVar.Find("center/text/textmingci");
            this.minciLableVar[1] = this.menuThreePeopleVar.Find("rightTop/text/textmingci");
            this.minciLableVar[2] = this.menuThreePeopleVar.Find("leftTop/text/textmingci");
            this.dizhuIconVar[0] = this.peopleCenterVar.Find("dizhupan/dizhu");
            this.dizhuIconVar[1] = this.peoplerightTopVar.Find("dizhupan/dizhu");
            this.dizhuIconVar[2] = this.peopleleftTopVar.Find("dizhupan/dizhu");
            this.eventiconVar[0] = this.peopleCenterVar.Find("eventIcon");
            this.eventiconVar[1] = this.peoplerightTopVar.Find("eventIcon");
            this.eventiconVar[2] = this.peopleleftTopVar.Find("eventIcon");
            this.delaySendVar[0] = this.menuThreePeopleVar.Find("center/delay");
            this.delaySendVar[1] = this.menuThreePeopleVar.Find("rightTop/delay");
            this.delaySendVar[2] = this.menuThreePeopleVar.Find("leftTop/delay");
            // Holds all three seat indices in the same 0 to 2 order as the arrays above.
            this.clearTextArrayVar = new int[] { 0, 1, 2 };
            // Moves the two side hands toward the middle by 2% of the anchor's relative space,
            // left-top by +0.02 and right-top by -0.02.
            this.handpokerThreePeopleVar.Find("lefttop").GetComponent<UIAnchor>().relativeOffset = new Vector2(0.02f, 0f);
            this.handpokerThreePeopleVar.Find("righttop").GetComponent<UIAnchor>().relativeOffset = new Vector2(-0.02f, 0f);
            // Resets the playback range each time the view is initialised: the total step count
            // comes from GetTotalSteps and the cursor goes back to the first step.
            this.playBackProxyVar.totalStep = this.GetTotalSteps();
            this.playBackProxyVar.curStepIndex = 0;
            this.curGameIdVar = "ddz";
            // Starts each seat with an empty event icon, so nothing from an earlier replay stays
            // visible before InitPlayerEvent marks the Chuai seats.
            for (int i = 0; i < this.eventiconVar.Length; i++)
            {
                this.SetEventIconActive(new GADeskInfo(i, EventIcon.Empty));
            }
        }

        public override void InitHandCard()
        {
            DelegateBridge hotfix = __Hotfix0_InitHandCard;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            base.InitHandCard();
        }

        public override void InitPlayerEvent()
        {
            DelegateBridge hotfix = __Hotfix0_InitPlayerEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            // Does nothing when the record, its video or game_init_data is missing or has fewer
            // than 8 entries. In that case the landlord icon, the scores and the Chuai seats keep
            // whatever values they held before.
            FrdGameRecPartItem frdGamePartItem = FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
            if (frdGamePartItem != null)
            {
                FrdGamePartVideo part_video = frdGamePartItem.part_video;
                if (part_video != null)
                {
                    int[] game_init_data = part_video.game_init_data;
                    if ((game_init_data != null) && (game_init_data.Length >= 8))
                    {
                        // Entry 0 is the seat that shows the dizhu icon, entries 5 and 6 are the
                        // two factors of the displayed base score, and entries 2 to 4 hold one
                        // code per seat.
                        this.ifitstKingPosiVar = game_init_data[0];
                        this.ibase_scoreVar = game_init_data[5];
                        this.icallBase_scoreVar = game_init_data[6];
                        int num = 0;
                        // Maps entry i to seat i - 2. A code of 1 marks the Chuai seat and a code
                        // of 5 marks the FanChuai seat. For example, entries 2..4 = {0, 1, 5} give
                        // iChuaiSiteVar = 1 and iFanChuaiSiteVar = 2. If a code appears twice, the
                        // later seat wins. If a code is absent, its field keeps its previous
                        // value, which is still passed to SetEventIconActive below.
                        for (int i = 2; i < 5; i++)
                        {
                            if (game_init_data[i] == 1)
                            {
                                this.iChuaiSiteVar = num;
                            }
                            if (game_init_data[i] == 5)
                            {
                                this.iFanChuaiSiteVar = num;
                            }
                            num++;
                        }
                        for (int j = 0; j < this.dizhuIconVar.Length; j++)
                        {
                            // Only the seat equal to entry 0 shows its icon. A value outside 0 to
                            // 2 hides all three icons.
                            this.dizhuIconVar[j].gameObject.SetActive(j == this.ifitstKingPosiVar);
                        }
                        // FanChuai is marked first and Chuai second, using the seats found in the
                        // loop above.
                        this.SetEventIconActive(new GADeskInfo(this.iFanChuaiSiteVar, EventIcon.FanChuai));
                        this.SetEventIconActive(new GADeskInfo(this.iChuaiSiteVar, EventIcon.Chuai));
                    }
                }
            }
        }

        public override void InitSpeInfo()
        {
            DelegateBridge hotfix = __Hotfix0_InitSpeInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            // Builds the special-rule tip for the center seat from the record's list of rule
            // indices. Each index selects one of six text IDs and is resolved through
            // GATextManager, then wrapped in brackets.
            FrdGameRecObj frdGameRecObj = FrdGameRecList.GetFrdGameRecObj(this.playBackProxyVar.iRecordID);
            if (frdGameRecObj != null)
            {
                List<int> spePlayWaysItem = frdGameRecObj.spePlayWaysItem;
                string[] strArray = new string[] { "340006", "340007", "340008", "340029", "340022", "340023" };
                string str = string.Empty;
                for (int i = 0; i < spePlayWaysItem.Count; i++)
                {
                    int num2 = spePlayWaysItem[i];
                    // Indices of 6 or more are skipped. For example, the list {0, 2, 9} yields the
                    // texts for "340006" and "340008" in that order, and index 9 adds nothing. An
                    // empty list writes an empty string, which clears the label.
                    if (num2 < strArray.Length)
                    {
                        str = str + "[" + GATextManager.Instance.GetByID(strArray[num2]) + "]";
                    }
                }
                this.peopleCenterVar.Find("speTips/Label").GetComponent<UILabel>().text = str;
            }
        }

        public override void InitTableInfo()
        {
            DelegateBridge hotfix = __Hotfix0_InitTableInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            FrdGameRecObj frdGameRecObj = FrdGameRecList.GetFrdGameRecObj(this.playBackProxyVar.iRecordID);
            if (frdGameRecObj != null)
            {
                FrdGameRecPartItem frdGamePartItem = FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
                if (frdGamePartItem != null)
                {
                    FrdGamePartVideo part_video = frdGamePartItem.part_video;
                    if (part_video != null)
                    {
                        // The room line joins the game name, room number, day string and HH:mm
                        // time. It is written only once the record, the part item and its video
                        // have all been found, and it does not depend on step_list.
                        this.menuTopVar.Find("roomInfo/3people/roominfo").GetComponent<UILabel>().text = "【" + frdGameRecObj.gamename + "】房号:" + frdGameRecObj.roomnum + " " + DateConvert.ConvertDateToDayString(Convert.ToDateTime(part_video.game_time)) + Convert.ToDateTime(part_video.game_time).ToString("HH:mm");
                        List<FrdGamePartVideoStep> step_list = part_video.step_list;
                        if (step_list != null)
                        {
                            // The multiplier comes from the first recorded step. With no steps,
                            // ibase_beishuVar keeps its earlier value.
                            FrdGamePartVideoStep step = (step_list.Count > 0) ? step_list[0] : null;
                            if (step != null)
                            {
                                this.ibase_beishuVar = step.cur_beishu;
                            }
                            if ((part_video.game_init_data != null) && (part_video.game_init_data.Length >= 8))
                            {
                                this.ibase_scoreVar = part_video.game_init_data[5];
                                this.icallBase_scoreVar = part_video.game_init_data[6];
                            }
                            // The displayed base score is the product of init entries 5 and 6. For
                            // example, 2 and 3 show 底分:6. The 3-people header is shown only when
                            // step_list is non-null.
                            this.menuTopVar.Find("roomInfo/3people/difen").GetComponent<UILabel>().text = "底分:" + (this.ibase_scoreVar * this.icallBase_scoreVar) + "   倍数:" + this.ibase_beishuVar;
                            this.menuTopVar.Find("roomInfo/3people").gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        public override void InitUserInfo()
        {
            DelegateBridge hotfix = __Hotfix0_InitUserInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp6(this);
                return;
            }
            base.InitUserInfo();
        }

        /// <summary>
        /// These Base* methods only forward to the inherited implementation. They let a hotfix
        /// replacement reach base behaviour, which it cannot call directly from outside the class.
        /// </summary>
        public void BaseFunc_InitView()
        {
            base.Func_InitView();
        }

        public void BaseInitTableInfo()
        {
            base.InitTableInfo();
        }

        public void BaseUpdateTableInfo(int step)
        {
            base.UpdateTableInfo(step);
        }

        public void BaseInitUserInfo()
        {
            base.InitUserInfo();
        }

        public void BaseInitSpeInfo()
        {
            base.InitSpeInfo();
        }

        public void BaseInitPlayerEvent()
        {
            base.InitPlayerEvent();
        }

        public void BaseInitHandCard()
        {
            base.InitHandCard();
        }

        public void BaseUpdateHandCard(int step)
        {
            base.UpdateHandCard(step);
        }

        public void BaseUpdateSendCard(int step)
        {
            base.UpdateSendCard(step);
        }

        public void BaseShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            base.ShowUserTurnlabel(info, par, isCurSite);
        }

        public void BaseShowEndMingCi(int step)
        {
            base.ShowEndMingCi(step);
        }

        public void BaseUpdatePlayerEvent(int step)
        {
            base.UpdatePlayerEvent(step);
        }

        /// <summary>
        /// With no hotfix installed, this method is a no-op. The inherited ranking display runs
        /// only if a replacement calls BaseShowEndMingCi.
        /// </summary>
        public override void ShowEndMingCi(int step)
        {
            DelegateBridge hotfix = __Hotfix0_ShowEndMingCi;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp27(this, step);
                return;
            }
        }

        public override void ShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            DelegateBridge hotfix = __Hotfix0_ShowUserTurnlabel;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp426(this, info, par, isCurSite);
                return;
            }
            base.ShowUserTurnlabel(info, par, isCurSite);
        }

        public override void UpdateHandCard(int step)
        {
            DelegateBridge hotfix = __Hotfix0_UpdateHandCard;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp27(this, step);
                return;
            }
            base.UpdateHandCard(step);
        }

        /// <summary>
        /// With no hotfix installed, this method is a no-op, so per-step event icons stay as
        /// InitPlayerEvent set them. The inherited version runs only through BaseUpdatePlayerEvent.
        /// </summary>
        public override void UpdatePlayerEvent(int step)
        {
            DelegateBridge hotfix = __Hotfix0_UpdatePlayerEvent;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp27(this, step);
                return;
            }
        }

        public override void UpdateSendCard(int step)
        {
            DelegateBridge hotfix = __Hotfix0_UpdateSendCard;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp27(this, step);
                return;
            }
            base.UpdateSendCard(step);
        }

        public override void UpdateTableInfo(int step)
        {
            DelegateBridge hotfix = __Hotfix0_UpdateTableInfo;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp27(this, step);
                return;
            }
            // Nothing happens when the record, the video or its step list is missing or empty. A
            // step at or past the end of the list is ignored as well.
            FrdGameRecPartItem frdGamePartItem = FrdGameRecList.GetFrdGamePartItem(this.playBackProxyVar.video_code);
            if (frdGamePartItem != null)
            {
                FrdGamePartVideo part_video = frdGamePartItem.part_video;
                if (part_video != null)
                {
                    List<FrdGamePartVideoStep> step_list = part_video.step_list;
                    if ((step_list != null) && (step_list.Count > 0))
                    {
                        // For a valid step, the multiplier is read from that step and the base
                        // score is recomputed in the same way as in InitTableInfo. For example, if
                        // step 4 has cur_beishu 8, the header shows 倍数:8.
                        if ((step >= 0) && (step < step_list.Count))
                        {
                            FrdGamePartVideoStep step2 = step_list[step];
                            if (step2 != null)
                            {
                                this.ibase_beishuVar = step2.cur_beishu;
                            }
                            if ((part_video.game_init_data != null) && (part_video.game_init_data.Length >= 8))
                            {
                                this.ibase_scoreVar = part_video.game_init_data[5];
                                this.icallBase_scoreVar = part_video.game_init_data[6];
                            }
                            this.menuTopVar.Find("roomInfo/3people/difen").GetComponent<UILabel>().text = "底分:" + (this.ibase_scoreVar * this.icallBase_scoreVar) + "   倍数:" + this.ibase_beishuVar;
                            this.menuTopVar.Find("roomInfo/3people").gameObject.SetActive(true);
                        }
                        else if (step < 0)
                        {
                            this.InitPlayerEvent();
                            this.InitTableInfo();
                        }
                    }
                }
            }
        }
    }
}
