/*
 * Replays a recorded hand of a four-seat card game. It switches the shared playback layout to its
 * four-seat variant, binds per-seat UI slots, and redraws each seat's event icons and A-card
 * markers as the replay moves between steps. Recorded data is looked up in FrdGameRecList by the
 * proxy's record ID and video code. InitPlayerEvent seeds the seat fields from the hand's init
 * data, and UpdatePlayerEvent refreshes them from each step before SetEventIcons redraws the
 * icons. The king-position fields are shared by the icon path and the marker path, so both read
 * the same values for a step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelneRel;
using RenvoVio;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class FourPokerPlayeBackView : PokerPlayeBackView
    {
        /// <summary>
        /// Each per-seat array gets four slots, one per seat. Func_InitView fills them by seat
        /// index.
        /// </summary>
        public FourPokerPlayeBackView(UIAsset asset) : base(asset)
        {
            userInfoVar = new Transform[4];
            handCardParentVar = new Transform[4];
            sendCardParentVar = new Transform[4];
            usertalkLabelVar = new Transform[4];
            minciLableVar = new Transform[4];
            eventiconVar = new Transform[4];
            delaySendVar = new Transform[4];
            show_A = new Transform[4];

        }

        #region 版型与UI

		protected override void Func_InitView()
		{
            base.Func_InitView();

            // Only the four-seat variants of the seat, hand, send and menu containers are shown;
            // the three- and five-seat ones are hidden so only one layout is visible.
            peoplerightTopVar.gameObject.SetActive(false);
            peopleleftTopVar.gameObject.SetActive(false);
            peopleCenterVar.gameObject.SetActive(false);
            peopleCenter_fourVar.gameObject.SetActive(true);
            peoplerightBottomVar.gameObject.SetActive(false);
            peopleleftBottomVar.gameObject.SetActive(false);
            peopleTop_midVar.gameObject.SetActive(true);
            peoplerightBottom_fourVar.gameObject.SetActive(true);
            peopleleftBottom_fourVar.gameObject.SetActive(true);
            handpokerFourPeopleVar.gameObject.SetActive(true);
            handpokerFivePeopleVar.gameObject.SetActive(false);
            handpokerThreePeopleVar.gameObject.SetActive(false);
            menuFivePeopleVar.gameObject.SetActive(false);
            menuThreePeopleVar.gameObject.SetActive(false);
            menuFourPeopleVar.gameObject.SetActive(true);
            sendPokerFourPeopleVar.gameObject.SetActive(true);
            sendPokerFivePeopleVar.gameObject.SetActive(false);
            sendPokerThreePeopleVar.gameObject.SetActive(false);

            // Index i in every per-seat array refers to the same seat: 0 center, 1 right-bottom, 2
            // top-middle, 3 left-bottom. Transform.Find returns null for a missing path, and later
            // use of that slot would then fail.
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

            show_A[0] = peopleCenter_fourVar.Find("show_A");
            show_A[1] = peoplerightBottom_fourVar.Find("show_A");
            show_A[2] = peopleTop_midVar.Find("show_A");
            show_A[3] = peopleleftBottom_fourVar.Find("show_A");

            // Lists seat indices 0 to 3, which covers every seat in this layout.
            clearTextArrayVar = new int[]{0,1,2,3};

            // The step count is read here and the cursor is reset, so playback starts at step 0.
            playBackProxyVar.totalStep = GetTotalSteps();
            playBackProxyVar.curStepIndex = 0;

            curGameIdVar = "jzdfour";
          
            // Starts with no event icon on any seat; the loop runs over all four slots.
            for (int i = 0; i < eventiconVar.Length; i++)
            {
                SetEventIconActive(new GADeskInfo(i,EventIcon.Empty));

            }
        
        }

        public override void InitTableInfo()
        {
            menuTopVar.Find("roomInfo/3people").gameObject.SetActive(false);
            // If the record, part or video can't be found, the room label is left as it was.
            FrdGameRecObj recObj = FrdGameRecList.GetFrdGameRecObj(playBackProxyVar.iRecordID);
            if(recObj != null)
            {
                FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
                if(part != null)
                {
                    FrdGamePartVideo video = part.part_video;
                    if(video != null)
                    {
                        // The label shows the bracketed game name, the room number, the video's
                        // game_time as a day string from DateConvert, and its hour and minute in
                        // 24-hour HH:mm form. The four-seat layout writes this text into the
                        // 5people node.
                        menuTopVar.Find("roomInfo/5people/Label").GetComponent<UILabel>().text
                            = "【"+recObj.gamename+"】房号:"+recObj.roomnum+" "+DateConvert.ConvertDateToDayString(Convert.ToDateTime(video.game_time))
                            +" "+Convert.ToDateTime(video.game_time).ToString("HH:mm");
                        
                        menuTopVar.Find("roomInfo/5people").gameObject.SetActive(true);
                    }
                }
            }

        }

        public override void InitUserInfo()
        {
            base.InitUserInfo();

        }

        public override void InitSpeInfo()
        {
            FrdGameRecObj recObj = FrdGameRecList.GetFrdGameRecObj(playBackProxyVar.iRecordID);
            if(recObj != null)
            {
                List<int> speItems = recObj.spePlayWaysItem;
                // Each entry of spePlayWaysItem is a position in this five-entry table of text
                // IDs, and positions of 5 or more are skipped. Example: items [0, 3] give two
                // bracketed texts, for the IDs at positions 0 and 3, in that order. An empty list
                // leaves the label empty.
                string[] stringArray = new string[]{"310012","310013","310014","310027","310028"};
                string spe = String.Empty;
                for(int i = 0;i < speItems.Count;i++)
                {
                    int index = speItems[i];
                    if(index < stringArray.Length)
                        spe += "["+GATextManager.Instance.GetByID(stringArray[index])+"]";
                }

                peopleCenter_fourVar.Find("speTips/Label").GetComponent<UILabel>().text = spe;

            }

        }

        public override void InitPlayerEvent()
        {
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if(part != null)
            {
                FrdGamePartVideo video = part.part_video;
                if(video != null)
                {
                    int[] game_init_data = video.game_init_data;
                    // Positions 6 to 19 are read, so at least 20 entries are needed. Null or
                    // shorter data leaves all seat fields and icons as they were.
                    if(game_init_data != null && game_init_data.Length >= 20)
                    {
                        ifitstKingPosiVar = game_init_data[6];
                        isecondKingPosiVar = game_init_data[7];
                        inianLiuSiteVar = game_init_data[8];
                        iCallFriendSiteVar = game_init_data[9];
                        iCallSiteVar = game_init_data[10];
                        imingpaiSiteVar = game_init_data[11];
                        iLiangWangSiteVar = game_init_data[12];
                        iJiuWangSiteVar = game_init_data[13];
                        iChuaiSiteVar = game_init_data[14];
                        iFanChuaiSiteVar = game_init_data[15];
                        ibase_scoreVar = game_init_data[16];
                        icallBase_scoreVar = game_init_data[17];
                        iFriendCardVar = game_init_data[18];
                        iRed_AVar = game_init_data[19];
                        // Hand cards are built only when the friend card value lies between 1 and
                        // 54.
                        if(iFriendCardVar > 0 && iFriendCardVar < 55)
                        {
                            InitHandCard();
                        }

                        // Only entries 7 to 14 are checked. If all of them are -1, every seat's
                        // icon is cleared, even when entry 6 (the first king position) is set.
                        // Example: data with entry 6 = 2 and entries 7 to 14 = -1 clears all four
                        // icons.
                        bool bEnd = true;
                        for(int i = 7;i < 15;i++)
                        {
                            if(game_init_data[i] != -1)
                            {
                                bEnd=false;
                                break;
                            }
                        }
                        if(bEnd)
                        {
                            for(int i = 0;i < 4;i++)
                                SetEventIconActive(new GADeskInfo(i,EventIcon.Empty));
                        }
                        else
                        {
                            SetEventIcons();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// A negative seat field clears its icon type; any other value puts the icon on the seat it
        /// names. Order matters here. Either king branch clears Liu, and Liu is decided last, so it
        /// shows only when both king positions and inianLiuSiteVar name the same seat.
        /// </summary>
        private void SetEventIcons()
        {
            if(ifitstKingPosiVar < 0)
            {
                ClearEventIconByType(EventIcon.RedA);
            }
            else
            {
                ClearEventIconByType(EventIcon.Liu);
                SetEventIconActive(new GADeskInfo(ifitstKingPosiVar,EventIcon.RedA));
            }
            if(isecondKingPosiVar < 0)
            {
                ClearEventIconByType(EventIcon.RedA_x);
            }
            else
            {
                ClearEventIconByType(EventIcon.Liu);
                SetEventIconActive(new GADeskInfo(isecondKingPosiVar,EventIcon.RedA_x));
            }
            if(inianLiuSiteVar < 0)
            {
                ClearEventIconByType(EventIcon.Liu);
            }
            else
            {
                // Example: first king 2, second king 2 and inianLiuSiteVar 2 put Liu on seat 2. If
                // any of the three differs, Liu is cleared.
                if(ifitstKingPosiVar == isecondKingPosiVar && ifitstKingPosiVar == inianLiuSiteVar)
                    SetEventIconActive(new GADeskInfo(inianLiuSiteVar,EventIcon.Liu));
                else
                    ClearEventIconByType(EventIcon.Liu);

            }
            if(iCallSiteVar < 0)
            {
                ClearEventIconByType(EventIcon.Call);
            }
            else
            {
                SetEventIconActive(new GADeskInfo(iCallSiteVar,EventIcon.Call));
            }
			if(imingpaiSiteVar < 0)
			{
				ClearEventIconByType(EventIcon.Ming);
			}
			else
			{
				SetEventIconActive(new GADeskInfo(imingpaiSiteVar,EventIcon.Ming));
			}
			if(iLiangWangSiteVar < 0)
			{
				ClearEventIconByType(EventIcon.Liang);
			}
			else
			{
				SetEventIconActive(new GADeskInfo(iLiangWangSiteVar,EventIcon.Liang));
			}
			if(iJiuWangSiteVar < 0)
			{
				ClearEventIconByType(EventIcon.Jiu);
			}
			else
			{
				SetEventIconActive(new GADeskInfo(iJiuWangSiteVar,EventIcon.Jiu));
			}
            if(iChuaiSiteVar < 0)
            {
                ClearEventIconByType(EventIcon.Chuai);
            }
            else
            {
                SetEventIconActive(new GADeskInfo(iChuaiSiteVar,EventIcon.Chuai));
            }
            if(iFanChuaiSiteVar < 0)
            {
                ClearEventIconByType(EventIcon.FanChuai);
            }
            else
            {
                SetEventIconActive(new GADeskInfo(iFanChuaiSiteVar,EventIcon.FanChuai));
            }
			
        }

        public override void InitHandCard()
        {
            base.InitHandCard();

        }

        /// <summary>
        /// The A-marker redraw runs after the base hand update, so the markers match the same step.
        /// </summary>
        public override void UpdateHandCard(int step)
        {
            base.UpdateHandCard(step);
            Updata_show_A(step);
        }

        public override void UpdateSendCard(int step)
        {
            base.UpdateSendCard(step);


        }

        public override void ShowUserTurnlabel(TextInfo info, Transform[] par, bool isCurSite)
        {
            base.ShowUserTurnlabel(info,par,isCurSite);
           
        }

        public override void ShowEndMingCi(int step)
        {
            base.ShowEndMingCi(step);
        }

        public override void SetEventIconActive(GADeskInfo dinfo)
        {
            base.SetEventIconActive(dinfo);
        }

        /// <summary>
        /// Steps past the end do nothing. A negative step rebuilds the starting state from the init
        /// data through InitPlayerEvent.
        /// </summary>
        public override void UpdatePlayerEvent(int step)
        {
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if(part != null)
            {
                FrdGamePartVideo video = part.part_video;
                if(video != null)
                {
                    List<FrdGamePartVideoStep> stepList = video.step_list;
                    if(stepList != null && stepList.Count > 0)
                    {
                        if(step >= 0 && step < stepList.Count)
                        {
                            FrdGamePartVideoStep toStep = stepList[step];
                            if(toStep != null)
                            {
                                // The first three entries of wang_show_site are read, so this path
                                // expects at least three values. A null or empty array leaves the
                                // step's hand, sent cards and icons unrefreshed.
                                int[]  send_wang = toStep.wang_show_site;
                                if(send_wang != null && send_wang.Length > 0)
                                {
                                    ifitstKingPosiVar = send_wang[0];
                                    isecondKingPosiVar = send_wang[1];
                                    iCallFriendSiteVar = send_wang[2];
                                    // Hand and sent cards are redrawn before SetEventIcons. The
                                    // icons therefore use the positions just read, which
                                    // Updata_show_A also sets from the same array.
                                    UpdateHandCard(step);
                                    UpdateSendCard(step);
                                    SetEventIcons();
                                }
                            }
                        }
                        else if(step < 0)
                        {
                            InitPlayerEvent();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the A markers for one step. Every seat's marker children are destroyed first,
        /// so markers from earlier steps don't pile up. Each seat then gets markers according to
        /// anA_show_count, with the final step handled differently from earlier ones.
        /// </summary>
        public void Updata_show_A(int step)
        {
            FrdGameRecPartItem part = FrdGameRecList.GetFrdGamePartItem(playBackProxyVar.video_code);
            if(part != null)
            {
                FrdGamePartVideo video = part.part_video;
                if(video != null)
                {
                    List<FrdGamePartVideoStep> stepList = video.step_list;
                    if(stepList != null && stepList.Count > 0)
                    {
                        if(step >= 0 && step < stepList.Count)
                        {
                            FrdGamePartVideoStep toStep = stepList[step];
                            if(toStep != null)
                            {
                                for(int i = 0;i < show_A.Length;i++)
                                {
                                    NGUITools.DestroyChildren(show_A[i]);
                                }

                                int[] wang = toStep.wang_show_site;
                                if(wang != null && wang.Length > 0)
                                {
                                    ifitstKingPosiVar = wang[0];
                                    isecondKingPosiVar = wang[1];

                                }
                                int[] an_count = toStep.anA_show_count;
                                // bLast is true only for the final step; for example, step 9 of a
                                // 10-step list.
                                bool bLast = false;
                                if(step == stepList.Count -1)
                                    bLast = true;
                                // Entry i of anA_show_count is the marker count passed for seat i.
                                for(int i = 0;i < an_count.Length;i++)
                                {
                                    Create_show_A(i,ifitstKingPosiVar,isecondKingPosiVar,an_count[i],bLast);
                                }
                            }
                        }
                        else if(step < 0)
                        {
                            // A negative step leaves every seat without markers.
                            for(int i = 0;i < show_A.Length;i++)
                            {
                                NGUITools.DestroyChildren(show_A[i]);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Does nothing when iRed_AVar is zero or negative.
        /// </summary>
        private void Create_show_A(int site,int ifitstKingPosi,int isecondKingPosi,int an_count,bool bLast)
        {
            if(iRed_AVar <= 0)
                return;

            int showCount = 0;
            bool bPreRight=false;
            bool bPreLeft = false;

            // On the last step, a seat gets at most one pokerPrefeb_A_hongVar marker (if it is the
            // first king seat) and one pokerPrefeb_A_fangVar marker (if it is the second king
            // seat). Each bPre flag blocks a repeat, and the remaining iterations add nothing. On
            // earlier steps, every iteration adds one pokerPrefeb_A_anVar marker. Example: on the
            // last step, with seat 1 as both king seats and an_count 2, j=0 adds hong and j=1 adds
            // fang.
            for(int j = 0;j < an_count;j++)
            {
                // When both king positions and inianLiuSiteVar name the same seat, no marker is
                // added for any seat.
                if(ifitstKingPosi != -1 && ifitstKingPosi == isecondKingPosi && ifitstKingPosi == inianLiuSiteVar)
                {
                    continue;
                }
                if(ifitstKingPosi == site && showCount <= j && !bPreRight && bLast){
                    GameObject pokerCtrl = NGUITools.AddChild(show_A[site].gameObject,pokerPrefeb_A_hongVar.gameObject);
                    // Every marker is shown at 0.3 scale.
                    pokerCtrl.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
                    pokerCtrl.SetActive(true);
                    showCount ++;
                    bPreRight = true;
                }
                else if(site == isecondKingPosi && showCount <= j && !bPreLeft && bLast){
                    GameObject pokerCtrl = NGUITools.AddChild(show_A[site].gameObject,pokerPrefeb_A_fangVar.gameObject);
                    pokerCtrl.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
                    pokerCtrl.SetActive(true);
                    showCount ++;
                    bPreLeft= true;
                }
                else{
                    if(bLast)
                        continue;
                    GameObject pokerCtrl = NGUITools.AddChild(show_A[site].gameObject,pokerPrefeb_A_anVar.gameObject);
                    pokerCtrl.transform.localScale = new Vector3(0.3f,0.3f,0.3f);
                    pokerCtrl.SetActive(true);
                }

            }

            // Asks the seat's UIGrid to lay out the new children on its next update. The show_A
            // object must carry a UIGrid component.
            show_A[site].gameObject.GetComponent<UIGrid>().repositionNow = true;

        }



        #endregion

    }
}
