/*
 * Drives a match lobby screen with several parts: a list of upcoming championship matches, a
 * sign-up page for one match with its reward table, a ticket entry popup, a details popup and a
 * timed advertisement. Match data come from the current MatchRoom on XDataMessage.m_GameClient and
 * are turned into DefaultResource row arrays that UITableData binds to NGUI grids. Clicks either
 * call MatchRoom directly or go to the mediator, which Func_SetMediator must supply before any
 * such button is pressed. Two handlers hook Main.updateEvent: the header clock from Func_InitView
 * until Func_DectroyUpdateEvent, and the start countdown from Func_ShowSignUp until the match
 * starts or Func_HideUI runs. The sign-up button's mode is stored only as its label text, and the
 * click handlers compare that text to choose what to do.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// View half of the match lobby; it finds its child objects in Func_InitView, so every
    /// Func_Show method assumes that has already run.
    /// </summary>
    public class GATopPriceMatchView : GAViewBase
    {
        /// <summary>
        /// Set only through Func_SetMediator; the details, sign-up, recharge and description
        /// handlers dereference it without a null check.
        /// </summary>
        private GATopPriceMatchMediator topPriceMatchMediator;
        /// <summary>
        /// Optional hook raised first when the list page's back button is pressed, before the match
        /// room is closed.
        /// </summary>
        public Action Exit;
        /// <summary>
        /// Optional hook that Func_Retire invokes with the match id when the player confirms
        /// leaving a match.
        /// </summary>
        public Action<int> RetrieCallBack;
        /// <summary>
        /// Root of the match list page; the sign-up page below is shown in its place for a single
        /// match.
        /// </summary>
        private GameObject signUpList;
        private GameObject signUp;
        private GameObject advertisement;
        private GameObject details;
        private GameObject inputMatchTickets;
        private GameObject background;
        private UIGrid signUpListTable;
        private UIGrid signUpRankingListTable;
        private GameObject elementSignUpList;
        private GameObject elementSignUpRankingList;
        /// <summary>
        /// Wraps the list grid and its row template so that BindData can fill one row per
        /// DefaultResource array.
        /// </summary>
        private UITableData signUpListTableData;
        private UITableData signUpRankingTableData;
        private UIInput uiInputTickets;
        private GameObject startTimeNode;
        private UILabel startTime;
        private UILabel signUpCount;
        /// <summary>
        /// The match object shown on the sign-up page; Func_RefreshTime reads its live countdown
        /// and user count every frame.
        /// </summary>
        private ChampMatchObj currentMatch;
        /// <summary>
        /// Id of the match on the sign-up page; sign-up, retire, ticket and description actions
        /// look the match up again by this id.
        /// </summary>
        private int currentMatchId;
        /// <summary>
        /// Index 0 is the sprite for the sign-up and enter modes, index 1 the sprite for the retire
        /// mode; Func_SetBtnSignUpState chooses between them.
        /// </summary>
        private string[] btnSignUpSpriteNames;
        /// <summary>
        /// Index 0 is the row button sprite for detail and enter rows, index 1 the sprite for rows
        /// the player has already signed up for.
        /// </summary>
        private string[] btnDetailSpriteNames;
        /// <summary>
        /// Seconds the advertisement stays up, taken from the first part of a match's
        /// adbann_setting.
        /// </summary>
        private int adTime;
        private string adPicType;
        private string adPicVersion;

        /// <summary>
        /// Only fills the sprite name tables and clears the advertisement strings; no scene objects
        /// exist until Func_InitView runs.
        /// </summary>
        public GATopPriceMatchView(UIAsset asset) : base(asset)
        {
            this.btnSignUpSpriteNames = new string[] { "公用-主要操作按钮-绿色-正常", "退-赛" };
            this.btnDetailSpriteNames = new string[] { "详-情", "已报名" };
            this.adPicType = string.Empty;
            this.adPicVersion = string.Empty;
        }

        /// <summary>
        /// Finds each panel under the view root by path and builds the two table wrappers from each
        /// panel's grid and hidden row template.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.signUpList = this._view.transform.Find("signUpList").gameObject;
            this.signUpListTable = this.signUpList.transform.Find("list/panel/table").GetComponent<UIGrid>();
            this.elementSignUpList = this.signUpList.transform.Find("list/element").gameObject;
            this.signUpListTableData = new UITableData(this.signUpListTable, this.elementSignUpList, this.signUpListTable.transform);
            this.signUp = this._view.transform.Find("signUp").gameObject;
            this.signUpRankingListTable = this.signUp.transform.Find("list/panel/table").GetComponent<UIGrid>();
            this.elementSignUpRankingList = this.signUp.transform.Find("list/element").gameObject;
            this.signUpRankingTableData = new UITableData(this.signUpRankingListTable, this.elementSignUpRankingList, this.signUpRankingListTable.transform);
            this.advertisement = this._view.transform.Find("Advertisement").gameObject;
            this.details = this._view.transform.Find("Details").gameObject;
            this.inputMatchTickets = this._view.transform.Find("InputMatchTickets").gameObject;
            this.uiInputTickets = this.inputMatchTickets.transform.Find("Input").GetComponent<UIInput>();
            this.background = this._view.transform.Find("background").gameObject;
            // Removing the countdown handler first means no countdown from an earlier sign-up page
            // survives reinitialisation.
            Main.updateEvent -= new Action(this.Func_RefreshTime);
            // The clock handler stays subscribed until Func_DectroyUpdateEvent removes it;
            // Func_HideUI leaves it in place.
            Main.updateEvent += new Action(this.Func_RefreshDateTime);
        }

        /// <summary>
        /// Runs every frame and writes the local time as 24-hour HH:mm into the header clock of
        /// both the sign-up page and the list page.
        /// </summary>
        public void Func_RefreshDateTime()
        {
            DateTime now = DateTime.Now;
            this.signUp.transform.Find("background_head/time/lb_tip").GetComponent<UILabel>().text = now.ToString("HH:mm");
            this.signUpList.transform.Find("background_head/time/lb_tip").GetComponent<UILabel>().text = now.ToString("HH:mm");
        }

        public void Func_SetMediator(GATopPriceMatchMediator mediator)
        {
            this.topPriceMatchMediator = mediator;
        }

        /// <summary>
        /// Rebuilds the match list page from scratch: it hides every panel, shows the list, sets
        /// the title sprite for the current game, wires the header buttons, then binds one row per
        /// match that has not yet started. Nothing happens when there is no current match room.
        /// </summary>
        public void Func_ShowSignUpList()
        {
            this.Func_HideUI();
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                List<ChampMatchObj> champMatchList = curMatchRoom.GetChampMatchList();
                this._view.SetActive(true);
                this.signUpList.SetActive(true);
                this.background.SetActive(true);
                string namePicResFromGameId = string.Empty;
                // The title sprite depends on the game family; Animal and WangSan leave the sprite
                // name empty, and any unlisted type falls back to the same sprite as MJ.
                switch (GlobalVar.GetGameIdType(curMatchRoom.GetCurGameId()))
                {
                    case GameId_Type.MJ:
                    case GameId_Type.MJ2:
                        namePicResFromGameId = "麻将";
                        break;

                    case GameId_Type.HZMJ:
                    case GameId_Type.HZMJ2:
                        namePicResFromGameId = "红中";
                        break;

                    case GameId_Type.DDZ:
                        namePicResFromGameId = "斗地主";
                        break;

                    case GameId_Type.JZD:
                        namePicResFromGameId = "尖子顶";
                        break;

                    case GameId_Type.Animal:
                    case GameId_Type.WangSan:
                        break;

                    default:
                        namePicResFromGameId = "麻将";
                        break;
                }
                GameObject g = this.signUpList.transform.Find("background_head/leftTop/Btnback").gameObject;
                // Back and recharge are rewired on every call, so showing the list again keeps one
                // callback per button, not a growing chain.
                EffectButtonEvent.SetButtonCallBack(g, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnBack_CallBack), false);
                UISprite component = this.signUpList.transform.Find("background_head/title").GetComponent<UISprite>();
                component.spriteName = namePicResFromGameId;
                component.MakePixelPerfect();
                GameObject obj4 = this.signUpList.transform.Find("background_head/rightTop/gold/BtnRecharge").gameObject;
                EffectButtonEvent.SetButtonCallBack(obj4, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnRecharge_CallBack), true);
                // Gold label shows the player's bean count from PlayerProxy at build time;
                // Func_RefreshGold updates it later.
                this.signUpList.transform.Find("background_head/rightTop/gold/Label").GetComponent<UILabel>().text = ((PlayerProxy) GameFacade.Instance.RetrieveProxy("PlayerProxy")).MyInfo.MyBeanVar.ToString();
                // Registers the back button with InputMng as well, pointing at the same handler as
                // a click.
                InputMng.instance.Add(g, new Action<GameObject>(this.Func_BtnBack_CallBack));
                GameObject gameObject = this.signUpList.transform.Find("list/lb_tip").gameObject;
                gameObject.SetActive(false);
                if ((champMatchList == null) && (champMatchList.Count == 0))
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                List<DefaultResource[]> items = new List<DefaultResource[]>();
                // Every match with a negative GetStartLeaveTime is skipped, so only matches that
                // have not started get a row.
                for (int i = 0; i < champMatchList.Count; i++)
                {
                    ChampMatchObj obj5 = champMatchList[i];
                    if (obj5.GetStartLeaveTime() >= 0)
                    {
                        // Eight slots per row: title, award text, countdown cell, entry cost,
                        // action button, id label, background and cost icon. Slot 4 stays null
                        // when bm_state is neither 0 nor 1.
                        DefaultResource[] item = new DefaultResource[8];
                        LabelResource resource = new LabelResource();
                        resource.uiName = "lb_title";
                        resource.val = obj5.match_name;
                        resource.active = true;
                        item[0] = resource;
                        resource = new LabelResource();
                        resource.uiName = "lb_description";
                        // Award text is wrapped in NGUI colour tags and the bracket characters
                        // around it.
                        resource.val = "[e81f1e]【" + obj5.award_desc + "】[-]";
                        resource.active = true;
                        item[1] = resource;
                        // The time cell gets Func_Time_event as its row event, and that method
                        // receives this match as its object argument, so each row runs its own
                        // countdown.
                        item[2] = new EventResource { uiName = "time", rowEvent = new EventResource.RowEventDelegate(this.Func_Time_event), parameter = obj5, active = true };
                        // Only cost types 2 and 3 show a number; for 15000 the label reads "1.5"
                        // plus the unit suffix from Func_ConvertUnits. Other types get an
                        // inactive, empty label.
                        if ((obj5.bm_type == 3) || (obj5.bm_type == 2))
                        {
                            resource = new LabelResource();
                            resource.uiName = "signUpMode/lb_count";
                            resource.val = "[312e1c]" + this.Func_ConvertUnits(obj5.bm_value) + "[-]";
                            resource.active = true;
                            item[3] = resource;
                        }
                        else
                        {
                            resource = new LabelResource();
                            resource.uiName = "signUpMode/lb_count";
                            resource.val = string.Empty;
                            resource.active = false;
                            item[3] = resource;
                        }
                        item[7] = new SpriteResource { uiName = "signUpMode/icon", val = this.Func_GetSignUpModeIcon(obj5.bm_type), isPixelPerfect = true, active = true };
                        // A positive set_to_top selects the alternate row background, marking
                        // pinned matches.
                        if (obj5.set_to_top > 0)
                        {
                            item[6] = new SpriteResource { uiName = "bg", val = "条目-底1", active = true };
                        }
                        else
                        {
                            item[6] = new SpriteResource { uiName = "bg", val = "条目-底", active = true };
                        }
                        // bm_state 0 gives a details button; bm_state 1 gives either an enter
                        // button or a signed-up button. Func_BtnDetails_CallBack later reads the
                        // button label text to tell the enter case apart.
                        if (obj5.bm_state == 0)
                        {
                            item[4] = new ButtonResource { 
                                uiName = "BtnDetails", 
                                defaultButton = false, 
                                isHuXi = true, 
                                btnSpriteUiName = "BtnDetails", 
                                btnSpriteValue = this.btnDetailSpriteNames[0], 
                                btnTextUiName = "Label", 
                                btnTextValue = "详情", 
                                callBack = new ButtonResource.VoidDelegate(this.Func_BtnDetails_CallBack), 
                                active = true
                             };
                        }
                        else if (obj5.bm_state == 1)
                        {
                            if (obj5.GetStartLeaveTime() < 0)
                            {
                                item[4] = new ButtonResource { 
                                    uiName = "BtnDetails", 
                                    defaultButton = false, 
                                    isHuXi = true, 
                                    btnSpriteUiName = "BtnDetails", 
                                    btnSpriteValue = this.btnDetailSpriteNames[0], 
                                    btnTextUiName = "Label", 
                                    btnTextValue = "进入", 
                                    callBack = new ButtonResource.VoidDelegate(this.Func_BtnDetails_CallBack), 
                                    active = true
                                 };
                            }
                            else
                            {
                                item[4] = new ButtonResource { 
                                    uiName = "BtnDetails", 
                                    defaultButton = false, 
                                    isHuXi = true, 
                                    btnSpriteUiName = "BtnDetails", 
                                    btnSpriteValue = this.btnDetailSpriteNames[1], 
                                    btnTextUiName = "Label", 
                                    btnTextValue = "已报名", 
                                    callBack = new ButtonResource.VoidDelegate(this.Func_BtnDetails_CallBack), 
                                    active = true
                                 };
                            }
                        }
                        // The match id is written into a label that is never activated;
                        // Func_BtnDetails_CallBack reads it back through the button's parent to
                        // know which match was clicked.
                        item[5] = new LabelResource { uiName = "lb_id", val = obj5.match_id.ToString() };
                        items.Add(item);
                    }
                }
                // The empty tip ends up shown exactly when no row was built, whatever the earlier
                // check set.
                if (items.Count == 0)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                this.signUpListTableData.BindData(items);
            }
        }

        /// <summary>
        /// Maps a cost type to its icon sprite name: 0 to 3 each have a sprite, with 3 read from
        /// the text table, and any other value gives an empty name.
        /// </summary>
        private string Func_GetSignUpModeIcon(int state)
        {
            string str = string.Empty;
            switch (state)
            {
                case 0:
                    return "免费";

                case 1:
                    return "门票";

                case 2:
                    return "快乐豆";

                case 3:
                    return GATextManager.Instance.GetByID("260009");
            }
            return str;
        }

        /// <summary>
        /// Builds the cost line for the sign-up page: types 0 and 1 are fixed texts, types 2 and 3
        /// insert the amount after Func_ConvertUnits, and any other type gives an empty string.
        /// </summary>
        private string Func_GetSignUpMode(int state, int count)
        {
            string str = string.Empty;
            switch (state)
            {
                case 0:
                    return GATextManager.Instance.GetByID("250098");

                case 1:
                    return GATextManager.Instance.GetByID("250106");

                case 2:
                    str = str + GATextManager.Instance.GetByID("250099", this.Func_ConvertUnits(count));
                    break;

                case 3:
                    str = str + GATextManager.Instance.GetByID("250100", this.Func_ConvertUnits(count));
                    break;
            }
            return str;
        }

        /// <summary>
        /// Row event for a list row's time cell. It starts a TopPriceCountDown on that cell with a
        /// length read from the text table, plus the formatted start time, and calls back when the
        /// countdown finishes.
        /// </summary>
        private void Func_Time_event(GameObject g, object obj)
        {
            // The countdown length comes from a text resource parsed as an integer, so that
            // resource must hold digits.
            int timeLeave = Convert.ToInt32(GATextManager.Instance.GetByID("250047"));
            ChampMatchObj obj3 = obj as ChampMatchObj;
            string convertString = string.Empty;
            DateTime time1 = DateTime.Now;
            // If match_start_time cannot be parsed, the exception is swallowed and the countdown
            // gets only empty colour tags as its start text.
            try
            {
                time1 = Convert.ToDateTime(obj3.match_start_time);
                convertString = this.Func_ConvertDate(time1);
            }
            catch
            {
            }
            TopPriceCountDown.Get(g).StartTimer(obj3, timeLeave, "[3fbb2f]" + convertString + "[-]", new TopPriceCountDown.Complete(this.Func_CountDownCompleteCallBack));
        }

        /// <summary>
        /// Called when a row countdown ends; the whole list is rebuilt unless the player is signed
        /// up to that match (bm_state 1). The rebuild drops matches whose start time has now
        /// passed.
        /// </summary>
        private void Func_CountDownCompleteCallBack(int matchid)
        {
            ChampMatchObj matchObj = XDataMessage.m_GameClient.curMatchRoom.GetMatchObj(matchid);
            if (matchObj.bm_state != 1)
            {
                this.Func_ShowSignUpList();
            }
        }

        /// <summary>
        /// Appends a space and the 24-hour time to the day label from DateConvert, e.g. the day
        /// label followed by " 20:30"; every branch ends with the same format.
        /// </summary>
        public string Func_ConvertDate(DateTime dt)
        {
            string str = DateConvert.ConvertDateToString(dt);
            if ((str == "今天") || (str == "明天"))
            {
                str = str + " " + dt.ToString("HH:mm");
                return str;
            }
            if (str.Contains("本周") || str.Contains("下周"))
            {
                str = str + " " + dt.ToString("HH:mm");
                return str;
            }
            str = str + " " + dt.ToString("HH:mm");
            return str;
        }

        /// <summary>
        /// Values of 10000 and up are divided by 10000 as floats and given the unit suffix: 15000
        /// gives "1.5", 12345 gives "1.2345", 9999 stays "9999".
        /// </summary>
        public string Func_ConvertUnits(int number)
        {
            if (number >= 10000)
            {
                return ((number * 1f) / 10000f) + "万";
            }
            return number.ToString();
        }

        /// <summary>
        /// Handles a list row button. An enter label starts the match through the mediator. Any
        /// other label opens the details: it asks the match room to view the match, may first show
        /// an advertisement, and shows a loading spinner and a mask under one key.
        /// </summary>
        private void Func_BtnDetails_CallBack(GameObject g)
        {
            UILabel component = g.transform.Find("Label").GetComponent<UILabel>();
            UILabel label2 = g.transform.parent.Find("lb_id").GetComponent<UILabel>();
            // This text must match the one written into the row's button for a signed-up match
            // whose start time has passed.
            if (component.text == "进入")
            {
                // The id comes from the row's hidden lb_id label, so it must be numeric or
                // Convert.ToInt32 throws.
                this.topPriceMatchMediator.Func_StartMatch(Convert.ToInt32(label2.text));
            }
            else
            {
                MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
                int matchid = Convert.ToInt32(label2.text);
                if (curMatchRoom != null)
                {
                    curMatchRoom.ViewChampMatch(matchid);
                }
                ChampMatchObj obj2 = this.Func_GetChampMatch(matchid);
                // An advertisement is shown only when the match has an adbann_setting and its
                // GetStartLeaveTime value is above 60.
                if (((obj2 != null) && !string.IsNullOrEmpty(obj2.adbann_setting)) && (obj2.GetStartLeaveTime() > 60))
                {
                    // The setting is read as time, picture type and version separated by
                    // underscores; e.g. "5_1_3" gives 5 seconds, type "1" (png) and version 3. A
                    // setting with no underscore is ignored.
                    string[] strArray = obj2.adbann_setting.Split(new char[] { '_' });
                    if (strArray.Length != 1)
                    {
                        this.adTime = Convert.ToInt32(strArray[0]);
                        this.adPicType = strArray[1];
                        this.adPicVersion = strArray[2];
                        this.Func_DownDescriptionPic(this.adPicType, label2.text, this.adPicVersion);
                        // Input is stopped while the picture loads; Func_ShowAdvertisement and
                        // Func_DelayHideAdvertisement start it again on every exit path.
                        InputMng.instance.Stop();
                    }
                }
                GAUILoading.InstanceVar.Func_Show("TopPriceMatchMediatorshow sign up");
                GAUIMask.InstanceVar.Func_Lock("TopPriceMatchMediatorshow sign up", 99);
            }
        }

        private void Func_BtnRecharge_CallBack(GameObject g)
        {
            this.topPriceMatchMediator.Func_ShowRecharge();
        }

        /// <summary>
        /// Leaving the list raises Exit, closes the match room on the client, then tells the lobby
        /// through a notification.
        /// </summary>
        private void Func_BtnBack_CallBack(GameObject g)
        {
            if (this.Exit != null)
            {
                this.Exit();
            }
            XDataMessage.m_GameClient.CloseChampMatchRoom();
            GameFacade.Instance.SendNotification("LobbyMediatorSetBtnStartHide");
        }

        /// <summary>
        /// Linear search of the current room's match list by id; returns null when no room exists
        /// or no match has the id.
        /// </summary>
        private ChampMatchObj Func_GetChampMatch(int matchid)
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            if (curMatchRoom != null)
            {
                List<ChampMatchObj> champMatchList = curMatchRoom.GetChampMatchList();
                for (int i = 0; i < champMatchList.Count; i++)
                {
                    if (champMatchList[i].match_id == matchid)
                    {
                        return champMatchList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Downloads the advertisement picture into the Texture child while showing a spinner and
        /// mask under the "DownDescriptionPic" key, which Func_ShowAdvertisement releases. Type "0"
        /// adds .jpg, "1" adds .png, and any other type adds no extension to the path.
        /// </summary>
        public void Func_DownDescriptionPic(string type, string iconid, string version)
        {
            GAUILoading.InstanceVar.Func_Show("DownDescriptionPic");
            GAUIMask.InstanceVar.Func_Lock("DownDescriptionPic", 99);
            string str = string.Empty;
            switch (type)
            {
                case "0":
                    str = ".jpg";
                    break;

                case "1":
                    str = ".png";
                    break;
            }
            UITexture component = this.advertisement.transform.Find("Texture").GetComponent<UITexture>();
            // The path is the icon root plus the match folder plus the match id and extension;
            // version goes through int.Parse, so a non-numeric version throws before the load
            // starts.
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(component.gameObject, GAEntry.getIconPath + "/hall_img/champ_match/" + iconid + str, int.Parse(version), new Action<int>(this.Func_ShowAdvertisement));
        }

        /// <summary>
        /// Load callback: first releases the spinner and mask from Func_DownDescriptionPic, then
        /// either shows the advertisement with its countdown (success code 1) or hides it and
        /// restores input.
        /// </summary>
        public void Func_ShowAdvertisement(int sucess)
        {
            GAUILoading.InstanceVar.Func_Hide("DownDescriptionPic");
            GAUIMask.InstanceVar.Func_UnLock("DownDescriptionPic");
            if (sucess == 1)
            {
                this.advertisement.SetActive(true);
                this.advertisement.transform.Find("lb_count").GetComponent<UILabel>().text = this.adTime.ToString();
                // The countdown coroutine runs on Main.instance, so it keeps going even while this
                // view is hidden.
                Main.instance.StartCoroutine(this.Func_DelayHideAdvertisement(this.adTime));
            }
            else
            {
                InputMng.instance.Start();
                this.advertisement.SetActive(false);
            }
        }

        /// <summary>
        /// Counts the label down once per second and hides the advertisement at the end. With 3
        /// seconds the label reads 3 (set before the coroutine starts), then 2, 1 and 0, and the
        /// panel closes after about three seconds. A second of 0 or less hides it at once.
        /// </summary>
        private IEnumerator Func_DelayHideAdvertisement(int second)
        {
            for (int i = 0; i < second; i++)
            {
                // Unity's null check is also true for destroyed objects, so a destroyed view ends
                // the coroutine while still restoring input.
                if (this.advertisement == null)
                {
                    InputMng.instance.Start();
                    yield break;
                }
                UILabel component = this.advertisement.transform.Find("lb_count").GetComponent<UILabel>();
                component.text = (second - (i + 1)).ToString();
                yield return new WaitForSeconds(1f);
            }
            if (this.advertisement != null)
            {
                InputMng.instance.Start();
                this.advertisement.SetActive(false);
            }
        }

        /// <summary>
        /// True only while the sign-up page is visible and the match stored as its sign-up button's
        /// parameter in Func_ShowSignUp has the given id.
        /// </summary>
        public bool Func_IsCurrentMatch(int matchid)
        {
            if (this.signUp.activeSelf)
            {
                GameObject g = this.signUp.transform.Find("right/BtnSignUp").gameObject;
                object parameter = EffectButtonEvent.Get(g).parameter;
                if (parameter != null)
                {
                    ChampMatchObj obj3 = parameter as ChampMatchObj;
                    if (obj3.match_id == matchid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the sign-up page for one match. A user_mstate of 7 or more only shows an alert
        /// whose callback refreshes the list. Otherwise it stores the match, swaps the list page
        /// for the sign-up page, wires the header and sign-up buttons, fills the info labels and
        /// binds the reward table. The match id is stored even when no page is shown.
        /// </summary>
        public void Func_ShowSignUp(int matchid)
        {
            this.currentMatchId = matchid;
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            // Assumes a current match room exists; a match id the room does not know leaves the
            // page unchanged.
            ChampMatchObj matchObj = curMatchRoom.GetMatchObj(matchid);
            if (matchObj != null)
            {
                if ((int) matchObj.user_mstate >= 7)
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("250096"), GATextManager.Instance.GetByID("250092"), GATextManager.Instance.GetByID("250097"), new Action(this.Func_AlertMatchLoginFail_CallBack)));
                }
                else
                {
                    this.currentMatch = matchObj;
                    this.signUpList.SetActive(false);
                    this.background.SetActive(true);
                    this.signUp.SetActive(true);
                    GameObject g = this.signUp.transform.Find("background_head/leftTop/Btnback").gameObject;
                    EffectButtonEvent.SetButtonCallBack(g, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnBackSignUp_CallBack), false);
                    this.signUp.transform.Find("background_head/title").GetComponent<UILabel>().text = matchObj.match_name;
                    GameObject obj4 = this.signUp.transform.Find("background_head/rightTop/gold/BtnRecharge").gameObject;
                    EffectButtonEvent.SetButtonCallBack(obj4, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnRecharge_CallBack), true);
                    this.signUp.transform.Find("background_head/rightTop/gold/Label").GetComponent<UILabel>().text = ((PlayerProxy) GameFacade.Instance.RetrieveProxy("PlayerProxy")).MyInfo.MyBeanVar.ToString();
                    GameObject obj5 = this.signUp.transform.Find("background_head/leftTop/BtnDescription").gameObject;
                    EffectButtonEvent.SetButtonCallBack(obj5, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnDescription_CallBack), true);
                    GameObject obj6 = this.signUp.transform.Find("right/BtnSignUp").gameObject;
                    // The match object is attached to the sign-up button as its parameter, which
                    // Func_IsCurrentMatch reads back.
                    EffectButtonEvent.SetButtonCallBack(obj6, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnSignUp_CallBack), true);
                    EffectButtonEvent.Get(obj6).parameter = matchObj;
                    // bm_state 0 gives sign-up mode, bm_state 1 gives enter mode once the start
                    // time has passed and retire mode before it; other states leave the button as
                    // it was.
                    if (matchObj.bm_state == 0)
                    {
                        this.Func_SetBtnSignUpState(0);
                    }
                    else if (matchObj.bm_state == 1)
                    {
                        if (matchObj.GetStartLeaveTime() < 0)
                        {
                            this.Func_SetBtnSignUpState(2);
                        }
                        else
                        {
                            this.Func_SetBtnSignUpState(1);
                        }
                    }
                    InputMng.instance.Add(g, new Action<GameObject>(this.Func_BtnBackSignUp_CallBack));
                    this.signUp.transform.Find("right/MatchTime/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250008");
                    this.signUp.transform.Find("right/MatchTimeLength/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250009");
                    this.signUp.transform.Find("right/SignUpCount/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250010");
                    this.signUp.transform.Find("right/SignUpFree/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250011");
                    this.signUp.transform.Find("right/StartTime/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250012");
                    UILabel label = this.signUp.transform.Find("right/MatchTime/Label_time").GetComponent<UILabel>();
                    string convertString = string.Empty;
                    DateTime time1 = DateTime.Now;
                    try
                    {
                        time1 = Convert.ToDateTime(matchObj.match_start_time);
                        convertString = this.Func_ConvertDate(time1);
                    }
                    catch (Exception)
                    {
                    }
                    // If the start time does not parse, the time text is built with an empty
                    // string as its argument.
                    label.text = GATextManager.Instance.GetByID("250105", convertString);
                    UILabel label2 = this.signUp.transform.Find("right/MatchTimeLength/Label_time").GetComponent<UILabel>();
                    label2.text = GATextManager.Instance.GetByID("250104", matchObj.GetMatchTimeLong().ToString());
                    this.signUpCount = this.signUp.transform.Find("right/SignUpCount/Label_count").GetComponent<UILabel>();
                    this.signUpCount.text = GATextManager.Instance.GetByID("250103", matchObj.bm_user_count.ToString());
                    this.signUp.transform.Find("right/SignUpFree/Label_free").GetComponent<UILabel>().text = this.Func_GetSignUpMode(matchObj.bm_type, matchObj.bm_value);
                    this.startTimeNode = this.signUp.transform.Find("right/StartTime").gameObject;
                    this.startTimeNode.SetActive(true);
                    this.signUp.transform.Find("right/StartTime").gameObject.SetActive(true);
                    this.startTime = this.signUp.transform.Find("right/StartTime/lb_time").GetComponent<UILabel>();
                    int timeMinute = matchObj.GetStartLeaveTime();
                    this.startTime.text = DateConvert.DateDiff(timeMinute);
                    // Removing before adding keeps at most one countdown subscription, however
                    // often the page is reopened.
                    Main.updateEvent -= new Action(this.Func_RefreshTime);
                    Main.updateEvent += new Action(this.Func_RefreshTime);
                    List<Match_Award_Item> awarditemList = matchObj.awarditemList;
                    List<DefaultResource[]> items = new List<DefaultResource[]>();
                    // One row per award entry, with six slots: rank text, reward text, rank icon,
                    // two divider lines and a background.
                    for (int i = 0; i < awarditemList.Count; i++)
                    {
                        Match_Award_Item item = awarditemList[i];
                        DefaultResource[] itemArray = new DefaultResource[6];
                        string spriteName = string.Empty;
                        string val = string.Empty;
                        // Ranks 1 to 3 show a medal sprite and no text; from 4 on, the text shows
                        // the range, e.g. "4~10". A start rank of 0 or less leaves both the icon
                        // and the text inactive.
                        if (item.mc_start < 4)
                        {
                            spriteName = this.Func_GetRankingIconName(item.mc_start);
                        }
                        else
                        {
                            val = item.mc_start + "~" + item.mc_end;
                        }
                        itemArray[0] = new LabelResource { uiName = "lb_ranking", val = val, active = val != string.Empty };
                        itemArray[1] = new LabelResource { uiName = "lb_reward", val = this.Func_GetAwardDescription(item.aw_type, item.aw_value, item.aw_desc), active = true };
                        itemArray[2] = new SpriteResource { uiName = "icon", val = spriteName, active = spriteName != string.Empty };
                        bool flag = false;
                        // Rows at even indexes (0, 2, 4, …) turn on the lines and background,
                        // giving alternating stripes.
                        if ((i % 2) == 0)
                        {
                            flag = true;
                        }
                        itemArray[3] = new ObjectResource { uiName = "topLine", active = flag };
                        itemArray[4] = new ObjectResource { uiName = "bottomLine", active = flag };
                        itemArray[5] = new ObjectResource { uiName = "bg", active = flag };
                        items.Add(itemArray);
                    }
                    this.signUpRankingTableData.BindData(items);
                }
            }
        }

        private void Func_AlertMatchLoginFail_CallBack()
        {
            this.Func_BtnBackSignUp_CallBack(null);
        }

        /// <summary>
        /// Sprite name for ranks 1, 2 and 3; any other rank gives an empty name, which hides the
        /// icon.
        /// </summary>
        private string Func_GetRankingIconName(int ranking)
        {
            if (ranking == 1)
            {
                return "第-1-名";
            }
            if (ranking == 2)
            {
                return "第-2-名";
            }
            if (ranking == 3)
            {
                return "第-3-名";
            }
            return string.Empty;
        }

        /// <summary>
        /// Type 0 uses the server's description text; types 1 and 2 format the value with
        /// Func_ConvertUnits and add a fixed suffix; any other type gives an empty string.
        /// </summary>
        private string Func_GetAwardDescription(int type, int val, string description)
        {
            if (type == 0)
            {
                return description;
            }
            if (type == 1)
            {
                return this.Func_ConvertUnits(val) + " 快乐豆";
            }
            if (type == 2)
            {
                return this.Func_ConvertUnits(val) + " 螃蟹";
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the match room to refresh its match list and covers the screen with a spinner and
        /// mask under the "toppricematch" key.
        /// </summary>
        public void Func_UpdateMatchList()
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            curMatchRoom.UpdateChampMatchList();
            GAUILoading.InstanceVar.Func_Show("toppricematch");
            GAUIMask.InstanceVar.Func_Lock("toppricematch", 99);
        }

        /// <summary>
        /// Back from the sign-up page does not switch panels here; it only requests a new list, and
        /// only while the view exists and is active.
        /// </summary>
        public void Func_BtnBackSignUp_CallBack(GameObject g)
        {
            if ((this._view != null) && this._view.activeSelf)
            {
                this.Func_UpdateMatchList();
            }
        }

        /// <summary>
        /// Chooses the action from the button label that Func_SetBtnSignUpState wrote: sign-up,
        /// retire or enter. Any other text does nothing.
        /// </summary>
        private void Func_BtnSignUp_CallBack(GameObject g)
        {
            UILabel component = g.transform.Find("Label").GetComponent<UILabel>();
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj matchObj = curMatchRoom.GetMatchObj(this.currentMatchId);
            if (component.text == "报名")
            {
                // A value of 0 means sign-up is open now. A positive value means it has not opened
                // yet and shows the wait alert. A negative value means it has closed, and the
                // alert's callback returns to the list.
                int signUpLeaveTime = matchObj.GetSignUpLeaveTime();
                if (signUpLeaveTime == 0)
                {
                    // Cost type 1 needs a ticket code, so the ticket popup opens; every other cost
                    // type signs up at once with no ticket.
                    if (matchObj.bm_type == 1)
                    {
                        this.Func_ShowInputMatchTickets();
                    }
                    else
                    {
                        this.Func_SignUp(null);
                    }
                }
                else if (signUpLeaveTime > 0)
                {
                    this.Func_AlertNotSignUpTime();
                }
                else
                {
                    GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250024"), GATextManager.Instance.GetByID("250088"), new Action(this.Func_AlertSignUpLate_CallBack)));
                }
            }
            else if (component.text == "退赛")
            {
                // The retire confirmation gets Func_ClickRight and Func_ClickLept as its two
                // button actions; only Func_ClickLept does anything.
                GameFacade.Instance.SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("250109"), GATextManager.Instance.GetByID("250110"), GATextManager.Instance.GetByID("250112"), GATextManager.Instance.GetByID("250111"), new Action(this.Func_ClickRight), new Action(this.Func_ClickLept), BtnColor.red, BtnColor.green, false));
            }
            else if (component.text == "进入")
            {
                this.topPriceMatchMediator.Func_StartMatch(this.currentMatchId);
            }
        }

        private void Func_ClickLept()
        {
            this.Func_Retire(this.currentMatchId);
        }

        private void Func_ClickRight()
        {
        }

        /// <summary>
        /// Sends the sign-up for the current match with the ticket code, which is null for matches
        /// without tickets, then lets the mediator lock the screen.
        /// </summary>
        public void Func_SignUp(string tickets)
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            curMatchRoom.ClickMatchSignUp(this.currentMatchId, tickets);
            this.topPriceMatchMediator.Func_SignUpLock();
        }

        /// <summary>
        /// Does nothing when no RetrieCallBack has been assigned.
        /// </summary>
        public void Func_Retire(int matchid)
        {
            if (this.RetrieCallBack != null)
            {
                this.RetrieCallBack(matchid);
            }
        }

        /// <summary>
        /// Looks up the match by currentMatchId and, only for cost type 2, opens a message box that
        /// includes the required amount.
        /// </summary>
        public void Func_ShowRecharge(int matchid)
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj matchObj = curMatchRoom.GetMatchObj(this.currentMatchId);
            if (matchObj.bm_type == 2)
            {
                int num = matchObj.bm_value;
                XDataMessage.clientMsgEvent.On_MessageBox(7, 0, "快乐豆不足", GATextManager.Instance.GetByID("250046", num.ToString()), "2", "10000");
            }
        }

        /// <summary>
        /// State 0 gives sign-up, state 1 gives retire with the second sprite and no breathing
        /// effect, state 2 gives enter; other values leave the button untouched. The label texts
        /// written here must match the ones Func_BtnSignUp_CallBack compares.
        /// </summary>
        public void Func_SetBtnSignUpState(int state)
        {
            UISprite component = this.signUp.transform.Find("right/BtnSignUp").GetComponent<UISprite>();
            UILabel label = this.signUp.transform.Find("right/BtnSignUp/Label").GetComponent<UILabel>();
            if (state == 0)
            {
                component.spriteName = this.btnSignUpSpriteNames[0];
                EffectButtonEvent.Get(component.gameObject).ToggleHuXiEffect(true);
                label.text = "报名";
            }
            else if (state == 1)
            {
                component.spriteName = this.btnSignUpSpriteNames[1];
                EffectButtonEvent.Get(component.gameObject).ToggleHuXiEffect(false);
                label.text = "退赛";
            }
            else if (state == 2)
            {
                component.spriteName = this.btnSignUpSpriteNames[0];
                EffectButtonEvent.Get(component.gameObject).ToggleHuXiEffect(true);
                label.text = "进入";
            }
        }

        public void Func_AlertNotSignUpTime()
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj matchObj = curMatchRoom.GetMatchObj(this.currentMatchId);
            // The alert text includes the time until sign-up opens, formatted by Func_MinuteToHour
            // from GetStartSignUpTime.
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("250023", this.Func_MinuteToHour(matchObj.GetStartSignUpTime())), GATextManager.Instance.GetByID("250088"), new Action(this.Func_AlertConfirm_CallBack)));
        }

        /// <summary>
        /// Above 60 minutes the value is shown in hours as a float, e.g. 90 gives "1.5" plus the
        /// hour suffix; 60 or less stays in minutes, e.g. "60" plus the minute suffix.
        /// </summary>
        private string Func_MinuteToHour(int minutes)
        {
            if (minutes > 60)
            {
                return ((minutes * 1f) / 60f) + "小时";
            }
            return (minutes + "分钟");
        }

        private void Func_AlertConfirm_CallBack()
        {
        }

        public void Func_AlertSignUpLate_CallBack()
        {
            this.Func_BtnBackSignUp_CallBack(null);
        }

        private void Func_BtnDescription_CallBack(GameObject g)
        {
            this.topPriceMatchMediator.Func_ShowMatchDescription(this.currentMatchId.ToString());
        }

        /// <summary>
        /// Per-frame countdown for the sign-up page: it rewrites the start countdown and the
        /// coloured sign-up count, and once the start time has passed it hides the StartTime row
        /// and unsubscribes itself.
        /// </summary>
        private void Func_RefreshTime()
        {
            // Both fields are set only by Func_ShowSignUp, so nothing runs before a sign-up page
            // has been opened.
            if ((this.startTime != null) && (this.currentMatch != null))
            {
                int timeMinute = this.currentMatch.GetStartLeaveTime();
                this.startTime.text = DateConvert.DateDiff(timeMinute);
                this.signUpCount.text = this.Func_StringToColor(this.currentMatch.bm_user_count.ToString());
                if (timeMinute < 0)
                {
                    this.signUp.transform.Find("right/StartTime").gameObject.SetActive(false);
                    Main.updateEvent -= new Action(this.Func_RefreshTime);
                }
            }
        }

        /// <summary>
        /// Wraps the text in NGUI colour tags, e.g. "12" becomes "[3a9a2c]12[-]".
        /// </summary>
        private string Func_StringToColor(string str)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("[3a9a2c]");
            builder.Append(str);
            builder.Append("[-]");
            return builder.ToString();
        }

        /// <summary>
        /// Splits the message on commas and shows only the second part, e.g. "x,text" shows "text"
        /// and "a,b,c" shows "b"; the message must contain at least one comma.
        /// </summary>
        public void Func_ShowDescription(string msg)
        {
            string[] strArray = msg.Split(new char[] { ',' });
            this.details.SetActive(true);
            GameObject g = this.details.transform.Find("BtnClose").gameObject;
            EffectButtonEvent.SetButtonCallBack(g, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnCloseDescription_CallBack), false);
            UILabel component = this.details.transform.Find("Lb_message").GetComponent<UILabel>();
            InputMng.instance.Add(g, new Action<GameObject>(this.Func_BtnCloseDescription_CallBack));
            component.gameObject.SetActive(true);
            component.text = strArray[1];
        }

        private void Func_BtnCloseDescription_CallBack(GameObject g)
        {
            this.details.SetActive(false);
        }

        /// <summary>
        /// Opens the ticket popup for the current match: it shows the match's notice only when
        /// there is one, hides any old error, wires close and submit, clears the error when the
        /// input field gains focus, and empties the input.
        /// </summary>
        public void Func_ShowInputMatchTickets()
        {
            this.inputMatchTickets.SetActive(true);
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            ChampMatchObj matchObj = curMatchRoom.GetMatchObj(this.currentMatchId);
            GameObject obj2 = this.inputMatchTickets.transform.Find("lb_tip").gameObject;
            this.inputMatchTickets.transform.Find("lb_inputTip").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("250014");
            UILabel component = obj2.GetComponent<UILabel>();
            if (string.IsNullOrEmpty(matchObj.bm_notify))
            {
                obj2.SetActive(false);
            }
            else
            {
                obj2.SetActive(true);
                component.text = matchObj.bm_notify;
            }
            this.inputMatchTickets.transform.Find("lb_errorTip").gameObject.SetActive(false);
            GameObject g = this.inputMatchTickets.transform.Find("BtnClose").gameObject;
            InputMng.instance.Add(g, new Action<GameObject>(this.Func_HideInputTickets));
            EffectButtonEvent.SetButtonCallBack(g, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_HideInputTickets), true);
            GameObject obj4 = this.inputMatchTickets.transform.Find("BtnSubmit").gameObject;
            EffectButtonEvent.SetButtonCallBack(obj4, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnSubmit_CallBack), true);
            UIEventListener.Get(this.uiInputTickets.gameObject).onSelect = new UIEventListener.BoolDelegate(this.Func_InputTicketsSelect);
            this.uiInputTickets.value = string.Empty;
        }

        private void Func_BtnSubmit_CallBack(GameObject g)
        {
            MatchRoom curMatchRoom = XDataMessage.m_GameClient.curMatchRoom;
            GameObject obj2 = this.inputMatchTickets.transform.Find("lb_errorTip").gameObject;
            UILabel component = obj2.GetComponent<UILabel>();
            // After trimming, the code must be exactly six characters: " 123456 " is sent as
            // "123456", while "12345" or blanks only show the error text.
            if ((this.uiInputTickets.value.Trim() == string.Empty) || (this.uiInputTickets.value.Trim().Length != 6))
            {
                obj2.SetActive(true);
                component.text = GATextManager.Instance.GetByID("250017");
            }
            else
            {
                this.Func_SignUp(this.uiInputTickets.value.Trim());
            }
        }

        private void Func_InputTicketsSelect(GameObject g, bool state)
        {
            if (state)
            {
                UILabel component = this.inputMatchTickets.transform.Find("lb_errorTip").GetComponent<UILabel>();
                component.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reopens the ticket popup if needed and shows the given error message under the input.
        /// </summary>
        public void Func_ShowInputTicketsError(string msg)
        {
            this.inputMatchTickets.SetActive(true);
            UILabel component = this.inputMatchTickets.transform.Find("lb_errorTip").GetComponent<UILabel>();
            component.gameObject.SetActive(true);
            component.text = msg;
        }

        public void Func_HideInputTickets(GameObject g)
        {
            this.inputMatchTickets.SetActive(false);
        }

        /// <summary>
        /// Writes the current bean count into both page headers, whether or not they are visible.
        /// </summary>
        public void Func_RefreshGold()
        {
            PlayerProxy proxy = (PlayerProxy) GameFacade.Instance.RetrieveProxy("PlayerProxy");
            UILabel component = this.signUp.transform.Find("background_head/rightTop/gold/Label").GetComponent<UILabel>();
            UILabel label2 = this.signUpList.transform.Find("background_head/rightTop/gold/Label").GetComponent<UILabel>();
            UnityEngine.Debug.Log("RefreshGold" + proxy.MyInfo.MyBeanVar);
            component.text = proxy.MyInfo.MyBeanVar.ToString();
            label2.text = proxy.MyInfo.MyBeanVar.ToString();
        }

        /// <summary>
        /// Removes the countdown handler, then deactivates every direct child and the view root;
        /// the clock handler stays subscribed.
        /// </summary>
        public void Func_HideUI()
        {
            Main.updateEvent -= new Action(this.Func_RefreshTime);
            if (this._view != null)
            {
                int index = 0;
                while (index < this._view.transform.childCount)
                {
                    this._view.transform.GetChild(index).gameObject.SetActive(false);
                    index++;
                }
                this._view.SetActive(false);
            }
        }

        /// <summary>
        /// The only place in this class that removes the clock handler added in Func_InitView.
        /// </summary>
        public void Func_DectroyUpdateEvent()
        {
            Main.updateEvent -= new Action(this.Func_RefreshDateTime);
        }
    }
}
