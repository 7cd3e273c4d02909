/*
 * Replays a recorded mahjong round as a series of numbered steps on an NGUI view. Setup runs in
 * this order. Func_InitView finds the widgets and prefab templates and hooks Update to
 * Main.updateEvent. InitPBPlayerManager builds four seats, InitPBSettlement creates the settlement
 * panel, InitRoomInfo works out totalStep and deals the opening hands, and InitPlayerInfo fills
 * the seat labels and players. After that, currentStep is the shared cursor: Update, the slider
 * and the Pre, Next and Play handlers move it, and PlayGame redraws the table for it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    /// <summary>
    /// Extends GAViewBase. The constructor only passes the asset to the base, and all widget setup
    /// happens in Func_InitView.
    /// </summary>
    public class MahjongPlayBackView : GAViewBase
    {
		/// <summary>
		/// Every button registered in Func_InitView forwards here through Function; while this is
		/// null, presses do nothing.
		/// </summary>
		public Action<GameObject> function;
        public GameObject btnPlay;
        public GameObject btnStop;
        public GameObject btnPre;
        public GameObject btnNext;
        public UILabel lbGameInfo;
        public UILabel lbZuoPao;
        public UILabel lbDianPao;
        public UILabel lbDiFen;
        /// <summary>
        /// Six label slots, matched to playmode/lb_play_mode_0 to 5 in Func_InitView; play ways
        /// past the sixth are not shown.
        /// </summary>
        public UILabel[] lbPlay_mode = new UILabel[6];
        public UISlider slider;
        public UILabel sliderLabel;
        public GameObject step;
        public UILabel lbStep;
        public GameObject settlement;
        public GameObject guide;

        public UILabel[] lbPositionWhite;
        public GameObject[] positionIcon;

        /// <summary>
        /// Templates looked up under desk/prefab in Func_InitView. Because they are static, all
        /// instances share them, and the most recently initialised view overwrites them.
        /// </summary>
        public static GameObject handCardItem;
        public static GameObject playcarddownItem;
        public static GameObject playcardItem;
        public static GameObject pengItem;
        public static GameObject zaItem;
        public static GameObject gangItem;
        public static GameObject angangItem;
        public static GameObject gangzaItem;
        public static GameObject angangzaItem;
        public static GameObject bianItem;
        public static GameObject zuanItem;
        public static GameObject playerItem;
        public static GameObject Player2Item;
        public static GameObject bian_mc_Item;
        public static GameObject zuan_mc_Item;
        public static GameObject gang_mc_Item;
        public static GameObject angan_mc_gItem;
        public static GameObject za_mc_gItem;
        public static GameObject bian_ys_gItem;
        public static GameObject zuan_ys_gItem;
        public static GameObject mofu_shunzi_ys_gItem;
        public static GameObject mofu_ankan_ys_gItem;
        public static GameObject angang_ys_gItem;

        /// <summary>
        /// Builds a new Color32 (100, 255, 255, 255) on every read.
        /// </summary>
        public static Color32 KouCardSgCoLor
        {
            get
            {
                return new Color32(100, 255, 255, 255);
            }
        }

        /// <summary>
        /// While true, Update advances one step every speed seconds.
        /// </summary>
        public bool autoPlay = false;
        public float playInterval = 1f;
        /// <summary>
        /// Time.realtimeSinceStartup of the last automatic step; when more than speed seconds have
        /// passed since it, the next tick steps at once.
        /// </summary>
        public float currentPlayTime;

        public int startStep;
        /// <summary>
        /// Cursor shared by every playback path, running from 0 (the opening deal) to totalStep - 1
        /// (the end view).
        /// </summary>
        public int currentStep;
        /// <summary>
        /// Replaced in InitRoomInfo by the step_list count plus 2, or plus 1 when isLiuJu is set.
        /// </summary>
        public int totalStep = 100;
        /// <summary>
        /// Seconds between automatic steps, parsed from text entry 260044 in Func_InitView.
        /// </summary>
        public float speed = 1f;
        /// <summary>
        /// Set in InitRoomInfo when the first two game_end_data entries are both -1; it removes the
        /// separate hu step from the step count.
        /// </summary>
        public bool isLiuJu = false;

        public PBPlayerManager playerManager;
        public PBSettlement settlementManager;
        public FrdGameRecObj _frdGameRedObj = null;
        public FrdGameRecPartItem _gameRecordPart = null;
        /// <summary>
        /// Taken with _downcards from the last step_list entry in InitRoomInfo and handed to the
        /// settlement panel.
        /// </summary>
        public List<string>[] _handcards = null;
        public List<MjVideoShowHand>[] _downcards = null;
        /// <summary>
        /// Last entry of step_list, kept for the settlement; PlayGame declares a local of the same
        /// name that hides it.
        /// </summary>
        private FrdGamePartVideoStep lastStep = null;
        public string[] wayNames;
        public MahjongPlayBackView(UIAsset asset):base(asset) { }
        /// <summary>
        /// Resolves each widget by its hierarchy path. If a node is renamed in the view asset, Find
        /// returns null and the chained GetComponent or gameObject access throws.
        /// </summary>
        protected override void Func_InitView()
        {
            int i;
            GameObject closeButton, shareButton, temp_fast;
            string tempStr;
            base.Func_InitView();
            lbGameInfo = _view.transform.Find("roominfo/title/description/Label").GetComponent<UILabel>();
            for (i = 0; i < 6; i++)
            {
                lbPlay_mode[i] = _view.transform.Find("playmode/lb_play_mode_" + i).GetComponent<UILabel>();
            }
            lbDiFen = _view.transform.Find("playmode/lbdifen").GetComponent<UILabel>();

            closeButton = _view.transform.Find("righttop/btn/btnExit").gameObject;
            // Close, share and the four playback buttons all use the same Function callback, so
            // telling them apart is left to whoever assigns function.
            EffectButtonEvent.SetButtonCallBack(closeButton, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);

            shareButton = _view.transform.Find("righttop/btn/btnShare").gameObject;
            EffectButtonEvent.SetButtonCallBack(shareButton, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);
            // The share button is wired up but hidden.
            shareButton.SetActive(false);

            step = _view.transform.Find("center/step").gameObject;
            lbStep = step.transform.Find("Label").GetComponent<UILabel>();
            slider = _view.transform.Find("bottom/root/Slider").GetComponent<UISlider>();
            slider.value = 0;
            // SliderChange only updates currentStep and its labels; the table is redrawn when the
            // thumb is released, through OnPress.
            EventDelegate.Add(slider.onChange, new EventDelegate.Callback(SliderChange));

            sliderLabel = _view.transform.Find("bottom/root/Slider/Thumb/Label").GetComponent<UILabel>();

            temp_fast = _view.transform.Find("bottom/root/Slider/Thumb").gameObject;
            // Pressing the thumb pauses autoplay while dragging, and releasing it renders the
            // chosen step.
            UIEventListener.Get(temp_fast).onPress = OnPress;

            btnPlay = _view.transform.Find("bottom/root/btnPlay").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnPlay, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);

            btnStop = _view.transform.Find("bottom/root/btnStop").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnStop, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);

            btnPre = _view.transform.Find("bottom/root/btnPre").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnPre, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);

            btnNext = _view.transform.Find("bottom/root/btnNext").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnNext, false, new ButtonEvent.VoidDelegatePressFinish(Function), true);

            handCardItem = _view.transform.Find("desk/prefab/handcardPre").gameObject;
            playcarddownItem = _view.transform.Find("desk/prefab/playcarddownPre").gameObject;
            playcardItem = _view.transform.Find("desk/prefab/playcardPre").gameObject;
            pengItem = _view.transform.Find("desk/prefab/peng").gameObject;
            zaItem = _view.transform.Find("desk/prefab/za").gameObject;
            gangItem = _view.transform.Find("desk/prefab/gang").gameObject;
            angangItem = _view.transform.Find("desk/prefab/angang").gameObject;
            gangzaItem = _view.transform.Find("desk/prefab/gangza").gameObject;
            angangzaItem = _view.transform.Find("desk/prefab/angangza").gameObject;
            bianItem = _view.transform.Find("desk/prefab/bian").gameObject;
            zuanItem = _view.transform.Find("desk/prefab/zuan").gameObject;
            playerItem = _view.transform.Find("desk/prefab/PlayerPre").gameObject;
            Player2Item = _view.transform.Find("desk/prefab/Player2Pre").gameObject;
            bian_mc_Item = _view.transform.Find("desk/prefab/bian_mc").gameObject;
            zuan_mc_Item = _view.transform.Find("desk/prefab/zuan_mc").gameObject;
            gang_mc_Item = _view.transform.Find("desk/prefab/ming_gang_mc").gameObject;
            angan_mc_gItem = _view.transform.Find("desk/prefab/angang_mc").gameObject;
            za_mc_gItem = _view.transform.Find("desk/prefab/za_mc").gameObject;
            bian_ys_gItem = _view.transform.Find("desk/prefab/bian_ys").gameObject;
            zuan_ys_gItem = _view.transform.Find("desk/prefab/zuan_ys").gameObject;
            mofu_shunzi_ys_gItem = _view.transform.Find("desk/prefab/mofu_shunzi_ys").gameObject;
            mofu_ankan_ys_gItem = _view.transform.Find("desk/prefab/mofu_ankan_ys").gameObject;
            angang_ys_gItem = _view.transform.Find("desk/prefab/angang_ys").gameObject;

            settlement = _view.transform.Find("settlement").gameObject;

            guide = _view.transform.Find("guide").gameObject;

            tempStr = GATextManager.Instance.GetByID("260044");
            // Falls back to one second per step when the text entry is not a number.
            if(!float.TryParse(tempStr, out speed))
            {
                speed = 1f;
            }

            // From here on Update is called on each Main.updateEvent until CancleUpdate removes
            // it; it returns early unless autoPlay is set.
            Main.updateEvent += Update;
            wayNames = CalneLor.GAGameMenuMediator.wayNames;
        }
        /// <summary>
        /// Builds four seats, their direction labels and their turn icons. These must exist before
        /// InitRoomInfo and InitPlayerInfo, which index them per seat.
        /// </summary>
        public virtual void InitPBPlayerManager()
        {
            Transform position;
            int i;
            playerManager = new PBPlayerManager();
            lbPositionWhite = new UILabel[4];
            positionIcon = new GameObject[4];
            position = _view.transform.Find("desk/center/position");
            for (i = 0; i < 4; i++)
            {
                positionIcon[i] = position.Find(i + "/icon").gameObject;
                lbPositionWhite[i] = position.Find(i + "/white").GetComponent<UILabel>();
                playerManager.AddPlayer(i, _view.transform.Find("desk/seats/" + i).gameObject);
            }
        }
        /// <summary>
        /// Must run before InitRoomInfo, which calls settlementManager.SetSettlement on this
        /// manager.
        /// </summary>
        public virtual void InitPBSettlement(FrdGameRecObj gameRecord)
        {
            settlementManager = new PBSettlement(settlement, gameRecord.gameid);
            settlementManager.InitUi();
            CheckModi(gameRecord);
        }
        /// <summary>
        /// Switches the settlement panel to its modi mode when any play way in spePlayWaysItem
        /// equals 12; the loop stops at the first match.
        /// </summary>
        void CheckModi(FrdGameRecObj gameRecord)
        {
            List<int> playWaysItem;
            int i;
            playWaysItem = gameRecord.spePlayWaysItem;
            if (playWaysItem != null && playWaysItem.Count > 0 && lbPlay_mode != null && wayNames != null)
            {
                for (i = 0; i < playWaysItem.Count; i++)
                {
                    if (playWaysItem[i] == 12)
                    {
                        settlementManager.SetModi(true);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the record, works out the step count, fills the labels, passes the end data to
        /// the settlement panel, then deals the opening hands.
        /// </summary>
        public virtual void InitRoomInfo(FrdGameRecObj gameRecord, FrdGameRecPartItem gameRecordPart)
        {
            int ssrait, sswait, i;
            List<int> playWaysItem;
            DateTime dt;

            _frdGameRedObj = gameRecord;
            _gameRecordPart = gameRecordPart;
            if (_gameRecordPart.part_video.game_end_data != null && _gameRecordPart.part_video.game_end_data.Length > 0)
            {
                ssrait = _gameRecordPart.part_video.game_end_data[0];
                sswait = _gameRecordPart.part_video.game_end_data[1];
                if (ssrait == -1 && sswait == -1)
                {
                    isLiuJu = true;
                }
            }
            // Worked count with 10 step_list entries: a normal round gets totalStep 12, meaning
            // steps 0 to 11, the hu view at 10 and the settlement at 11. A liu ju round gets 11,
            // with its end view at 10.
            if (isLiuJu)
            {
                totalStep = gameRecordPart.part_video.step_list.Count + 1;
            }
            else
            {
                totalStep = gameRecordPart.part_video.step_list.Count + 2;
            }

            playWaysItem = gameRecord.spePlayWaysItem;
            if (playWaysItem != null && playWaysItem.Count > 0 && lbPlay_mode != null && wayNames != null)
            {
                for (i = 0; i < playWaysItem.Count; i++)
                {
                    if (i < lbPlay_mode.Length)
                    {
                        // Each play way id indexes wayNames to get a text id; an id past the end
                        // of wayNames gives an empty id.
                        lbPlay_mode[i].text = GATextManager.Instance.GetByID(GetWays(wayNames, playWaysItem[i]));
                        lbPlay_mode[i].gameObject.SetActive(true);
                    }
                }
            }
            if (gameRecordPart.part_video.game_init_data != null && gameRecordPart.part_video.game_init_data.Length > 3)
            {
                // game_init_data also carries the banker seat at index 0 and per-seat values from
                // index 4 onward, which InitPlayerInfo reads.
                lbDiFen.text = gameRecordPart.part_video.game_init_data[3] + "底分";
            }

            // Convert.ToDateTime parses game_time with the current culture; the label then shows
            // the converted day string and an HH:mm time.
            dt = Convert.ToDateTime(gameRecordPart.part_video.game_time);
            lbGameInfo.text = "[61746f]【" + gameRecord.gamename + "】   房号  :  [2f662f]" + gameRecord.roomnum + "[-]     " + DateConvert.ConvertDateToDayString(dt) + "  " + dt.ToString("HH:mm");

            if (gameRecordPart.part_video.step_list != null && gameRecordPart.part_video.step_list.Count > 0)
            {
                // The final entry holds the end-of-round hands, which feed the settlement panel
                // rather than the step view.
                lastStep = gameRecordPart.part_video.step_list[gameRecordPart.part_video.step_list.Count - 1];

                if (lastStep != null)
                {
                    _handcards = lastStep.hand_cards;
                    _downcards = lastStep.showhand_cards;
                }
            }

            settlementManager.SetSettlement(_gameRecordPart.part_video.game_end_data, _gameRecordPart.part_video.game_end_exdata, _frdGameRedObj.view_player_uname, _handcards, _downcards, _gameRecordPart.part_video.kou_cards, lastStep);

            // Deals the opening hands so the table already shows step 0 before playback starts.
            InitHandCard();
        }
        /// <summary>
        /// Labels each seat relative to the banker and fills in each player's name, id, image and
        /// scores.
        /// </summary>
        public virtual void InitPlayerInfo(FrdGameRecObj gameRecord, FrdGameRecPartItem gameRecordPart)
        {
            string[] positionDesc;
            int bankerSeat, i, index;
            int[] info;
            int scoreIndex;
            bool isRoomOwner;

            positionDesc = new string[] { "东", "南", "西", "北" };
            bankerSeat = gameRecordPart.part_video.game_init_data[0];
            info = gameRecordPart.part_video.game_init_data;
            scoreIndex = 0;
            for (i = 0; i < gameRecord.site_count; i++)
            {
                lbPositionWhite[i].text = string.Empty;
                if(i == bankerSeat)
                {
                    lbPositionWhite[i].text = "庄";
                    lbPositionWhite[i].gameObject.SetActive(true);
                }
                else
                {
                    // Worked example with banker seat 2: seat 3 gives 1, and seat 0 gives -2 + 4 =
                    // 2. Seats after the banker therefore get indices 1, 2 and 3 in turn, wrapping
                    // past seat 3.
                    index = i - bankerSeat > 0 ? i - bankerSeat : i - bankerSeat + 4;
                    lbPositionWhite[i].text = positionDesc[index];
                    lbPositionWhite[i].gameObject.SetActive(true);
                }

                // Each seat owns two consecutive entries of game_init_data starting at index 4;
                // for example, seat 1 reads indices 6 and 7.
                scoreIndex = 4 + i * 2;
                isRoomOwner = false;
                if(i == gameRecord.GetRoomOwnerDSite())
                {
                    isRoomOwner = true;
                }
                playerManager.ShowPlayer(i, gameRecord.view_player_uname[i], gameRecord.view_play_userid[i], gameRecord.view_player_image[i], gameRecordPart.view_part_score[i], info[scoreIndex], info[scoreIndex + 1], isRoomOwner);
            }
        }
        /// <summary>
        /// Shows the guide and plays its animation; a click on the mask hides the whole guide
        /// through GuideEnd.
        /// </summary>
        public virtual void ShowGuide()
        {
            GameObject guide1, panelObj;
            Animation anim;
            guide.SetActive(true);
            guide1 = guide.transform.Find("Panel/guide").gameObject;
            panelObj = guide.transform.Find("Panel/mask").gameObject;
            UIEventListener.Get(panelObj).onClick = GuideEnd;
            guide1.SetActive(true);
            anim = guide1.GetComponent<Animation>();
            anim.Play();
        }
        void GuideEnd(GameObject g)
        {
            guide.SetActive(false);
        }
        /// <summary>
        /// For each seat, deals site_cards plus any kou_cards string and resets that seat's score
        /// display.
        /// </summary>
        private void InitHandCard()
        {
            int i, cardCount;
            string handcard, kouCard;
            for (i = 0; i < _frdGameRedObj.site_count; i++)
            {
                handcard = _gameRecordPart.part_video.site_cards[i];
                kouCard = string.Empty;

                if (_gameRecordPart.part_video.kou_cards != null)
                {
                    kouCard = _gameRecordPart.part_video.kou_cards[i];
                }

                playerManager.InitHandCard(i, handcard, kouCard);
                playerManager.Init_score_thd(i);
                cardCount = handcard.Length;
                // Kou cards are added to the count only when their string length is even; with an
                // odd length, only the hand is counted.
                if (kouCard != string.Empty)
                {
                    if (kouCard.Length % 2 == 0)
                    {
                        cardCount += kouCard.Length;
                    }
                }
                // A seat whose combined length is exactly 28 is marked as current. If several
                // seats match, the last one stays marked, because SetPositionIcon clears the
                // others.
                if (cardCount == 28)
                {
                    SetPositionIcon(i);
                }
            }
        }
        private void ClearTable()
        {
            int i;
            for (i = 0; i < _frdGameRedObj.site_count; i++)
            {
                playerManager.ClearCard();
            }
        }
        /// <summary>
        /// Returns the entry at index, or an empty string when ways is null or index is past the
        /// end.
        /// </summary>
        private string  GetWays(string[] ways,int index)
		{
			if(ways != null && index < ways.Length)
			{
				return ways[index];
			}
			return string.Empty;
		}
        /// <summary>
        /// Only swaps the buttons and sets the flag; Update does the actual stepping.
        /// </summary>
        public void StartAutoPlay()
        {
            btnPlay.SetActive(false);
            btnStop.SetActive(true);
            autoPlay = true;
        }
        public virtual void StopAutoPlay()
        {
            btnPlay.SetActive(true);
            btnStop.SetActive(false);
            autoPlay = false;
        }
        /// <summary>
        /// Detaches Update from Main.updateEvent, undoing the hookup in Func_InitView; until this
        /// is called, Main keeps calling Update on this view.
        /// </summary>
        public virtual void CancleUpdate()
        {
            autoPlay = false;
            Main.updateEvent -= Update;
        }
        public virtual void Update()
        {
            if (!autoPlay)
            {
                return;
            }
            // With speed 1, a step is taken once more than a second of real time has passed since
            // the last one; realtimeSinceStartup ignores Time.timeScale.
            if (Time.realtimeSinceStartup - currentPlayTime > speed)
            {
                currentPlayTime = Time.realtimeSinceStartup;
                currentStep++;
                // Clamps at the end view and stops autoplay, but still renders that final step
                // below.
                if (currentStep >= totalStep-1)
                {
                    currentStep = totalStep-1;
                    StopAutoPlay();
                }
                // Keeps the slider in sync; for example, totalStep 12 and step 5 give 5/11.
                // Setting the value fires onChange, and SliderChange rounds 11 x 5/11 back to 5.
                slider.value = currentStep * 1f / (totalStep-1);
                PlayGame();
            }
        }
        /// <summary>
        /// Redraws the table for currentStep from the recorded data alone, so any step can be
        /// reached directly without replaying the ones before it.
        /// </summary>
        public virtual void PlayGame()
        {
            int ssrait, sswait, valueType, i;
            FrdGamePartVideoStep step, lastStep;
            // Step 0 restores the opening deal and hides the settlement panel.
            if (currentStep == 0)
            {
                ClearTable();
                InitHandCard();
                settlementManager.Hide();
            }
            else if (currentStep == totalStep-1)
            {
                // On the final step, end entries of -1 and -1, or no end data at all, show the
                // last hands with the liu ju display; any other end data shows the settlement
                // panel.
                ClearTable();
                if (_gameRecordPart.part_video.game_end_data != null && _gameRecordPart.part_video.game_end_data.Length > 0)
                {
                    ssrait = _gameRecordPart.part_video.game_end_data[0];
                    sswait = _gameRecordPart.part_video.game_end_data[1];
                    if (ssrait == -1 && sswait == -1)
                    {
                        ShowLastCard();
                        playerManager.ShowLiuJu();
                    }
                    else
                    {
                        settlementManager.Show();
                    }
                }
                else
                {
                    ShowLastCard();
                    playerManager.ShowLiuJu();
                }
            }
            else
            {
                settlementManager.Hide();
                // In a normal round, the step before the end shows the final hands and the hu. If
                // the second entry is not -1, it also highlights the card played in the
                // second-to-last step_list entry.
                if (!isLiuJu && currentStep == totalStep-2 )
                {
                    if (_gameRecordPart.part_video.game_end_data != null && _gameRecordPart.part_video.game_end_data.Length > 0)
                    {
                        ssrait = _gameRecordPart.part_video.game_end_data[0];
                        sswait = _gameRecordPart.part_video.game_end_data[1];
                        valueType = 0;
                        if (sswait == -1)
                        {
                            valueType = 7;//自摸
                        }
                        ShowLastCard();
                        playerManager.ShowHu(ssrait, valueType);
                        if (valueType == 0)
                        {
                            lastStep = _gameRecordPart.part_video.step_list[_gameRecordPart.part_video.step_list.Count - 2];
                            playerManager.ShowLastPlayCard(lastStep);
                        }
                    }
                }
                else
                {
                    // Ordinary step n shows step_list[n - 1] for every seat and marks that entry's
                    // cur_play_site as the current seat.
                    ClearTable();
                    for (i = 0; i < _frdGameRedObj.site_count; i++)
                    {
                        if (currentStep <= totalStep-2)
                        {
                            step = _gameRecordPart.part_video.step_list[currentStep-1];
                            playerManager.RefreshHandCard(i, step);
                            if (step != null)
                            {
                                SetPositionIcon(step.cur_play_site);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the last step_list entry for every seat; both the liu ju end and the hu step use
        /// it.
        /// </summary>
        void ShowLastCard()
        {
            int stepCount, i;
            FrdGamePartVideoStep step;
            stepCount = _gameRecordPart.part_video.step_list.Count;
            for (i = 0; i < _frdGameRedObj.site_count; i++)
            {
                step = _gameRecordPart.part_video.step_list[stepCount - 1];
                playerManager.RefreshHandCard(i, step);
            }
        }
        /// <summary>
        /// Shows the icon of the given seat and tints its label #ffb642, while the other seats get
        /// #b3b3b3; a seat outside 0 to 3 leaves all four dimmed.
        /// </summary>
        private void SetPositionIcon(int seat)
        {
            int i;
            Color color;
            for (i = 0; i < positionIcon.Length; i++)
            {
                if (seat == i)
                {
                    positionIcon[i].SetActive(true);
                    ColorUtility.TryParseHtmlString("#ffb642", out color);
                    lbPositionWhite[i].color = color;
                }
                else
                {
                    positionIcon[i].SetActive(false);
                    ColorUtility.TryParseHtmlString("#b3b3b3", out color);
                    lbPositionWhite[i].color = color;
                }
            }
        }
        /// <summary>
        /// At the end view, resets to -1 so that the first Update tick increments to 0 and the
        /// replay restarts from the deal.
        /// </summary>
        public virtual void Play(GameObject go)
        {
            if (currentStep == totalStep - 1)
            {
                currentStep = -1;
            }
            StartAutoPlay();
        }

        public virtual void Stop(GameObject go)
        {
            StopAutoPlay();
        }

        /// <summary>
        /// Moves back one step, no lower than 0, syncs the slider and redraws, then stops autoplay
        /// so the next tick does not move away from the chosen step.
        /// </summary>
        public virtual void Pre(GameObject go)
        {
            currentStep--;
            if (currentStep < 0)
            {
                currentStep = 0;
            }
            slider.value = currentStep * 1f / (totalStep - 1);
            PlayGame();
            StopAutoPlay();
        }

        /// <summary>
        /// Moves forward one step, clamped to totalStep - 1, then redraws and stops autoplay in the
        /// same way as Pre.
        /// </summary>
        public virtual void Next(GameObject go)
        {
            currentStep++;
            if (currentStep >= totalStep)
            {
                currentStep = totalStep-1;
            }
            slider.value = currentStep * 1f / (totalStep-1);
            PlayGame();
            StopAutoPlay();
        }

        /// <summary>
        /// While the thumb is held, shows the step label fully opaque and pauses autoplay. On
        /// release, restarts the label's TweenAlpha from its start and renders the step chosen by
        /// dragging.
        /// </summary>
        void OnPress(GameObject g, bool isPress)
        {
            TweenAlpha tween;
            if (isPress)
            {
                step.SetActive(true);
                step.GetComponent<UISprite>().alpha = 1.0f;
                StopAutoPlay();
            }
            else
            {
                tween = step.GetComponent<TweenAlpha>();
                tween.tweenFactor = 0;
                tween.PlayForward();
                PlayGame();
            }
        }

        void SliderChange()
        {
            // Maps the slider value back to a step. Convert.ToInt32 rounds halves to even, so
            // totalStep 12 with value 0.5 gives 5.5, which becomes 6.
            currentStep = Convert.ToInt32((totalStep - 1) * slider.value);
            if (currentStep == totalStep)
            {
                currentStep = totalStep-1;
            }
            // Both labels show the raw step number, which is 0 for the opening deal.
            sliderLabel.text = currentStep.ToString();
            lbStep.text = "第" + currentStep + "步";
        }
		/// <summary>
		/// Forwards a button press to the assigned function delegate, or ignores it when none is
		/// set.
		/// </summary>
		private void Function(GameObject go)
		{
            if (null != function)
            {
                function(go);
            }
        }
		
		/// <summary>
		/// Runs only the base view setup, without the widget lookups or the Update registration
		/// done in Func_InitView.
		/// </summary>
		public void fcf()
		{
            base.Func_InitView();
        }
        
    }
}
