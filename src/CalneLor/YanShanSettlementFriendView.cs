/*
 * Drives the settlement screen for rooms of type 5, the type for which YanShanSettlementMediator
 * builds this view. It fills a fan panel with the winner, the discarder, the fan items and their
 * total, shows the result card and each seat's score, and then moves on to the score panel.
 * Func_ShowUI is the entry point: for a hand with a winner it calls Func_InitFans before
 * Func_FinishFan, so _allFan is set before Func_PlayFanFirst reads it to pick share or save
 * buttons. The wait before moving on is held in two places, a CoroutineManager timer and a
 * CountdownEffect on the break button. A click on the button, or the effect running out, stops the
 * timer and advances at once.
 */
using PelleVex;
using System;
using UnityEngine;

namespace CalneLor
{
    public class YanShanSettlementFriendView : YanShanSettlementView
    {
        private GameObject panelFanBg;
        private GameObject btnBreak;
        private GameObject progress;
        /// <summary>
        /// Fetched once, when the view is built. Its IsZiMoFanDi flag decides whether a hand with a
        /// winner but no discarder has its fan total doubled and shows the zimo_2 marker.
        /// </summary>
        private YanShanMajongProxy ysProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as YanShanMajongProxy;
        /// <summary>
        /// Seconds given to both the timer and the break-button countdown. Func_InitUI replaces it
        /// with text ID 260049 when that text parses as an integer.
        /// </summary>
        private int countDown = 8;

        public YanShanSettlementFriendView(Transform root) : base(root)
        {
        }

        public override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// Looks up the panels by path without calling the base version. It wires the break button
        /// to FanBgClick and hides the button and its progress ring until Func_ShowUI finds a
        /// winner.
        /// </summary>
        protected override void Func_InitUI()
        {
            this._panelfan = this._view.transform.Find("simpleSettlement/Panel_fan");
            this._panelfen = this._view.transform.Find("simpleSettlement/Panel_fen");
            this._panelCard = this._view.transform.Find("simpleSettlement/Panel_card");
            this.btnBreak = this._panelfan.Find("btn_Break").gameObject;
            this.progress = this.btnBreak.transform.Find("progress").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnBreak, true, this.FanBgClick, false);
            this.btnBreak.SetActive(false);
            this.progress.SetActive(false);
            this.panelFanBg = this._panelfan.Find("background").gameObject;
            // Only the vertical position is forced; x and z keep their scene values.
            btnBreak.transform.localPosition = new Vector3(btnBreak.transform.localPosition.x, -255, btnBreak.transform.localPosition.z);
            var temp = GATextManager.Instance.GetByID("260049");
            // TryParse writes 0 into countDown when it fails, so the default of 8 has to be
            // restored here.
            if (!int.TryParse(temp, out countDown))
            {
                countDown = 8;
            }
        }

        protected override void Func_InitFen()
        {
            this._panelfen = this._view.transform.Find("simpleSettlement/Panel_fen");
        }

        protected override void InitAnimationEvent()
        {
        }

        /// <summary>
        /// Stops the CoroutineManager, which holds the timer started in Func_FinishFan, and then
        /// advances to Func_PlayFanFirst directly.
        /// </summary>
        void FanBgClick(GameObject g)
        {
            CoroutineManager.Instance.Stop();
            Func_PlayFanFirst();
        }

        /// <summary>
        /// Parameterless wrapper, so the CountdownEffect finish callback can reuse the click path.
        /// </summary>
        void FanClick()
        {
            FanBgClick(null);
        }

        /// <summary>
        /// Every panel is hidden first, so each branch below only switches on what it needs.
        /// Without CurInfo.IsInit the screen goes straight to Func_ShowEnd.
        /// </summary>
        public override void Func_ShowUI()
        {
            Func_SetGiveUpButtonState(false);
            this._panelfan.gameObject.SetActive(false);
            this._panelfen.gameObject.SetActive(false);
            this._panelNormal.gameObject.SetActive(false);
            this._panelShare.gameObject.SetActive(false);
            this._panelLiu.gameObject.SetActive(false);
            this._panelCard.gameObject.SetActive(false);
            this._view.SetActive(true);

            if (!this.gProxy.CurInfo.IsInit)
            {
                this.Func_ShowEnd();
                return;
            }
            // With neither a winner nor a discarder, only the score panel is prepared. No fan
            // panel, card or countdown is shown.
            if (this.gProxy.CurInfo.WinSite == -1 && gProxy.CurInfo.LoseSite == -1)
            {
                btnBreak.SetActive(false);
                progress.SetActive(false);
                Func_ToggleFenBg(false);
                this.Func_InitScore();
                this._panelfan.gameObject.SetActive(false);
                this._panelCard.gameObject.SetActive(false);
                this.Func_WaitForEffect();
            }
            else
            {
                UILabel uilabel = this._panelfan.Find("Label_win").GetComponent<UILabel>();
                if (this.gProxy.CurInfo.WinSite != -1)
                {
                    GAPlayerSite site = (GAPlayerSite)gProxy.CurInfo.WinSite;
                    string text = this.gProxy.Players[site].username;
                    uilabel.text = "胡牌者：" + text;
                }
                UILabel uilabel2 = this._panelfan.Find("Label_lose").GetComponent<UILabel>();
                if (this.gProxy.CurInfo.LoseSite != -1)
                {
                    GAPlayerSite site2 = (GAPlayerSite)gProxy.CurInfo.LoseSite;
                    string text2 = this.gProxy.Players[site2].username;
                    uilabel2.text = "放炮者：" + text2;
                }
                else
                {
                    // No discarder means the winner drew the card. The lose label is cleared, and
                    // the win label set above is overwritten with the self-draw prefix.
                    uilabel2.text = string.Empty;
                    GAPlayerSite site3 = (GAPlayerSite)gProxy.CurInfo.WinSite;
                    string text3 = this.gProxy.Players[site3].username;
                    uilabel.text = "自摸者：" + text3;
                }

                // Func_InitFans sets _allFan, which Func_PlayFanFirst reads once the timer from
                // Func_FinishFan fires, so this call has to come first.
                Func_InitFans();
                Func_InitCards();
                btnBreak.SetActive(true);
                progress.SetActive(true);
                // The ring starts from countDown and, when it finishes, calls FanClick, the same
                // path as a click on the break button.
                CountdownEffect countdown = progress.transform.Find("force").GetComponent<CountdownEffect>();
                countdown.start = countDown;
                countdown.finish = FanClick;
                this.Func_InitScore();
                this.Func_FinishScore();
                this.Func_MoveFinish();
                this._panelfan.gameObject.SetActive(true);
                this._panelfen.gameObject.SetActive(false);
                this._panelfen.Find("Container_friend").gameObject.SetActive(false);
                this._panelfan.Find("Label_win").gameObject.SetActive(true);
                this._panelfan.Find("Label_lose").gameObject.SetActive(true);

                // The local seat's current money goes into the Label_gold label of _myInfo.
                var label = this._myInfo.Find("Label_gold").GetComponent<UILabel>();
                label.text = this.gProxy.Players[GAPlayerSite.MySite].getCurMoney().ToString();

                // Starts the timer last, after all labels and panels are in place.
                Func_FinishFan();
            }
        }

        protected override void Func_InitCards()
        {
            // The base fills the regular card slots. The extra slot keyed "14" then gets the
            // sprite named by CurInfo.CurCard and is made visible together with its parent and the
            // card panel.
            base.Func_InitCards();

            _cards["14"].spriteName = gProxy.CurInfo.CurCard;
            _panelCard.gameObject.SetActive(true);
            _cards["14"].transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds one item per fan entry in a layout sized to the fan count and sums their values
        /// into _allFan. It then applies self-draw doubling, writes the total and sets up the kou
        /// background and the share views.
        /// </summary>
        protected override void Func_InitFans()
        {
            Func_ResetFan();
            Vector3 vector3 = this._panelfan.Find("space").localPosition;
            GameObject gameObject = null;
            int num = 0;
            this._allFan = 0;
            GameObject goItem12 = _panelfan.Find("item12").gameObject;
            GameObject goItem15 = _panelfan.Find("item15").gameObject;
            GameObject goItem18 = _panelfan.Find("item18").gameObject;
            GameObject goItem21 = _panelfan.Find("item21").gameObject;
            GameObject go = goItem12;
            _panelfan.Find("arrow").gameObject.SetActive(true);
            _panelfan.Find("bg_cebter").gameObject.SetActive(true);
            _center.gameObject.SetActive(true);
            _panelfan.Find("bg_top").gameObject.SetActive(true);
            _panelfan.Find("bg_down").gameObject.SetActive(true);
            _panelfan.Find("Label_totle").gameObject.SetActive(true);
            // The layout follows the count. Up to 12 fans use the 12-slot center and item12, 13 to
            // 15 use 15, 16 to 18 use 18, and anything larger uses 21. For example, 14 fans pick
            // _center15 and goItem15.
            int count = _yanShanProxy.Fans.Count;
            if (count < 13)
            {
                this._center = _center12;
                go = goItem12;
            }
            else if (count > 12 && count < 16)
            {
                this._center = _center15;
                go = goItem15;
            }
            else if (count > 15 && count < 19)
            {
                this._center = _center18;
                go = goItem18;
            }
            else
            {
                this._center = _center21;
                go = goItem21;
            }
            int num2 = 0;
            foreach (string fan in this.gProxy.Fans.Keys)
            {
                // When the fans outnumber the chosen center's children, the method returns here.
                // The total label, kou background and share setup below are then not reached.
                if (num2 > this._center.childCount - 1)
                {
                    return;
                }
                _center.gameObject.SetActive(true);
                GameObject gameObject2 = _center.Find("item" + num2).gameObject;
                gameObject2.SetActive(true);
                GameObject gameObject3 = NGUITools.AddChild(gameObject2, go);
                gameObject3.name = fan;
                gameObject3.transform.parent.gameObject.SetActive(true);
                string text = this.gProxy.Fans[fan];
                // A key such as "name count" is split on a space. The first part becomes the name
                // label and the second part, if present, the count label; the dictionary value is
                // the fan number.
                string[] array = fan.Split(new char[]
                {
                        ' '
                });
                UILabel uilabel = gameObject3.transform.Find("item/Label_name").GetComponent<UILabel>();
                uilabel.text = array[0];
                UILabel uilabel2 = gameObject3.transform.Find("item/Label_count").GetComponent<UILabel>();
                uilabel2.text = ((array.Length <= 1) ? string.Empty : array[1]);
                UILabel uilabel3 = gameObject3.transform.Find("item/Label_fan").GetComponent<UILabel>();
                uilabel3.text = GATextManager.Instance.GetByID("240013", text);
                // Convert.ToInt32 throws on a value that is not a whole number. Values add up:
                // entries of 3 and 2 give 5.
                int num3 = Convert.ToInt32(this.gProxy.Fans[fan]);
                num += num3;
                gameObject = gameObject3;
                gameObject3.SetActive(true);
                num2++;
            }
            UILabel uilabel4 = this._panelfan.Find("Label_totle").GetComponent<UILabel>();
            // Resetting and enabling the tween replays the total label's scale animation each time
            // the panel is filled.
            TweenScale tweenScale = uilabel4.GetComponent<TweenScale>();
            tweenScale.ResetToBeginning();
            tweenScale.enabled = true;

            // With no discarder and IsZiMoFanDi off, the total doubles, so 5 fans become 10.
            // Func_FinishDown checks the same condition to show zimo_2.
            if (gProxy.CurInfo.LoseSite == -1 && !ysProxy.IsZiMoFanDi)
            {
                num *= 2;
            }
            this._allFan = num;

            this.Func_FinishDown(uilabel4.gameObject);

            Transform bg_kou = this._panelfan.Find("bg_kou");
            MeshRenderer bg_kou_3 = bg_kou.Find("3").GetComponent<MeshRenderer>();

            // HuKouCards counts as present when it is non-empty and not "0". The tint alpha is 255
            // when the kou background shows and 1 otherwise; because sharedMaterials is changed,
            // every renderer sharing that material gets the tint.
            if (!string.IsNullOrEmpty(_yanShanProxy.HuKouCards) && _yanShanProxy.HuKouCards.Length > 0
                && !_yanShanProxy.HuKouCards.Equals("0"))
            {
                bg_kou_3.sharedMaterials[0].SetColor("_tintColor", new Color32(255, 255, 255, 255));
                this._panelfan.Find("bg_kou").gameObject.SetActive(true);
                Transform koucard = _panelCard.Find("koucard");
                this.FinishKouCard(koucard.gameObject);
            }
            else
            {
                this._panelfan.Find("bg_kou").gameObject.SetActive(false);
                bg_kou_3.sharedMaterials[0].SetColor("_tintColor", new Color32(255, 255, 255, 1));
            }

            // A missing room, or room type 5, gets no share setup.
            gRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (gRoom == null || gRoom.room_Type == 5)
                return;

            if (!gRoom.IsMatchRoom()) // 非赛事
            {
                // Outside match rooms, the normal share view is prepared only when the total
                // reaches MahjongShareLimit and the winner is the local seat.
                if (_allFan >= gProxy.MahjongShareLimit && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                {
                    this.Func_InitShareNormal();
                }
            }
            else if (gRoom.room_Type != 4)
            {
                // In match rooms other than type 4, the match share view appears when the match
                // has ended and the first entry of last_paiming is 1.
                RenvoVio.BaseCom.MatchInfo info = RenvoVio.BaseCom.GameClient.GetCurMatchInfo();
                if (info.IsEnd && info.last_paiming[0] == 1)
                {
                    Func_InitShareMatch();
                }
            }
        }

        /// <summary>
        /// Writes the total into the given label. For a self-drawn win it shows zimo_2 only when
        /// IsZiMoFanDi is off, matching the doubling in Func_InitFans; otherwise zimo_2 is left as
        /// it was.
        /// </summary>
        protected override void Func_FinishDown(GameObject go)
        {
            var tScale = _panelfan.Find("Label_totle").GetComponent<TweenScale>();

            UILabel uilable = go.GetComponent<UILabel>();
            uilable.text = "合计 ：  " + _allFan + "  番";

            if (gProxy.CurInfo.WinSite != -1 && gProxy.CurInfo.LoseSite == -1)
            {
                if (!ysProxy.IsZiMoFanDi)
                {
                    _panelfan.Find("zimo_2").gameObject.SetActive(true);
                }
                else
                {
                    _panelfan.Find("zimo_2").gameObject.SetActive(false);
                }
            }
        }

        protected override void Func_FinishFan()
        {
            // Hands countDown and Func_PlayFanFirst to the CoroutineManager, the same manager
            // FanBgClick stops.
            CoroutineManager.Instance.Play(countDown, Func_PlayFanFirst);
        }

        /// <summary>
        /// After the base plays the score panel, a room of type 5 with no final friend score also
        /// shows Container_friend and turns the give-up controls on.
        /// </summary>
        public override void Func_PlayFen()
        {
            base.Func_PlayFen();

            Func_AllFinishFriend();

            gRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            if (gRoom == null)
                return;

            if (gRoom.room_Type == 5)
            {
                RenvoVio.BaseCom.FriendEndScore endScore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
                if (endScore == null)
                {
                    this._panelfen.Find("Container_friend").gameObject.SetActive(true);
                    Func_SetGiveUpButtonState(true);
                    Func_SetGiveUpState(true);
                }
            }
        }

        /// <summary>
        /// Picks the share or save controls that go with the fan panel. Unless the view is gone or
        /// the hand is not initialised, it then always hands on to Func_WaitForSecond.
        /// </summary>
        protected override void Func_PlayFanFirst()
        {
            if (this._view == null || !this.gProxy.CurInfo.IsInit)
                return;

            gRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();

            // Uses the same conditions as Func_InitFans: not type 5, not a match, a total of at
            // least MahjongShareLimit and the local seat winning.
            if (gRoom != null && gRoom.room_Type != 5)
            {
                //非好友房 显示分享按钮
                if (!gRoom.IsMatchRoom() && Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat()) // 非赛事
                {
                    // When WeChat is installed and can send, the share container is used. If
                    // GetLpRenWu returns something, only the title is shown instead.
                    if (_allFan >= gProxy.MahjongShareLimit && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                    {
                        if (RenvoVio.BaseCom.GameClient.GetLpRenWu() == null)
                        {
                            this._panelfan.Find("title").gameObject.SetActive(false);
                            this._panelfan.Find("Container_share").gameObject.SetActive(true);
                            this._panelfan.Find("Container_share/progress").gameObject.SetActive(true);
                        }
                        else
                        {
                            this._panelfan.Find("title").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        this._panelfan.Find("Container_share").gameObject.SetActive(false);
                        this._panelfan.Find("Container_share/progress").gameObject.SetActive(false);
                    }
                }
                else if (!gRoom.IsMatchRoom() && _allFan >= gProxy.MahjongShareLimit && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                {
                    // Without WeChat support, the save container with its PC save button takes the
                    // share container's place, under the same fan and winner conditions.
                    if (RenvoVio.BaseCom.GameClient.GetLpRenWu() == null)
                    {
                        this._panelfan.Find("title").gameObject.SetActive(false);
                        this._panelfan.Find("Container_save").gameObject.SetActive(true);
                        this._panelfan.Find("Container_save/btn_savepc").gameObject.SetActive(true);
                        this._panelfan.Find("Container_save/btn_save").gameObject.SetActive(false);
                        this._panelfan.Find("Container_save/progress").gameObject.SetActive(true);
                    }
                    else
                    {
                        this._panelfan.Find("title").gameObject.SetActive(true);
                    }
                }
                else
                {
                    this._panelfan.Find("Container_share").gameObject.SetActive(false);
                    this._panelfan.Find("Container_share/progress").gameObject.SetActive(false);
                }
            }

            // Reached for every room type, including a missing room.
            Func_WaitForSecond();
        }

        /// <summary>
        /// Positive scores get a plus sign; the rest are shown as they are. So 12 shows as "+12", 0
        /// as "0" and -6 as "-6". Scores is indexed by the integer value of each seated player's
        /// site.
        /// </summary>
        protected override void Func_FinishScore()
        {
            foreach (GAPlayerSite gaplayerSite in gProxy.Players.Keys)
            {
                UILabel uilabel = _tScore[gaplayerSite].Find("Label_+-").GetComponent<UILabel>();
                var temp = Convert.ToInt32(gProxy.Scores[(int)gaplayerSite]);

                if (temp > 0)
                {
                    uilabel.text = "+" + temp;
                }
                else
                {
                    uilabel.text = temp.ToString();
                }
            }
        }

        protected override void Func_MoveFinish()
        {
            if (!gProxy.CurInfo.IsInit)
                return;

            // Loops over every GAPlayerSite value, not just seated players, so _tScore needs an
            // entry for each value.
            foreach (GAPlayerSite ss in Enum.GetValues(typeof(GAPlayerSite)))
            {
                var win = _tScore[ss].Find("win");
                var lose = _tScore[ss].Find("lose");
                var zimo = _tScore[ss].Find("zimo");

                win.gameObject.SetActive(false);
                // Animators are re-enabled here; Func_ShowFriendLiuJu disables them.
                win.GetComponent<Animator>().enabled = true;
                lose.gameObject.SetActive(false);
                lose.GetComponent<Animator>().enabled = true;
                zimo.gameObject.SetActive(false);
                zimo.GetComponent<Animator>().enabled = true;

                // The winner shows zimo when there is no discarder and win otherwise; the
                // discarder shows lose.
                if ((int)ss == gProxy.CurInfo.WinSite)
                {
                    if (gProxy.CurInfo.LoseSite == -1)
                    {
                        zimo.gameObject.SetActive(true);
                    }
                    else
                    {
                        win.gameObject.SetActive(true);
                    }
                }

                if ((int)ss == gProxy.CurInfo.LoseSite)
                {
                    lose.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Lays out every seated player with a zero score, an icon and the banker text, then shows
        /// the friend container on the score panel.
        /// </summary>
        public override void Func_ShowFriendLiuJu()
        {
            if (this._view == null)
            {
                return;
            }

            _panelfan.gameObject.SetActive(false);
            Func_ToggleFenBg(true);

            foreach (GAPlayerSite site in gProxy.Players.Keys)
            {
                var win = _tScore[site].Find("win");
                var lose = _tScore[site].Find("lose");
                var zimo = _tScore[site].Find("zimo");
                win.gameObject.SetActive(false);
                win.GetComponent<Animator>().enabled = false;
                lose.gameObject.SetActive(false);
                lose.GetComponent<Animator>().enabled = false;
                zimo.gameObject.SetActive(false);
                zimo.GetComponent<Animator>().enabled = false;
                _tScore[site].Find("bgWin").gameObject.SetActive(false);
                _tScore[site].Find("bgNor").gameObject.SetActive(true);

                //初始化玩家信息
                UILabel labelMyName = _tScore[site].Find("Label_name").GetComponent<UILabel>();
                labelMyName.text = gProxy.Players[site].username;

                UILabel labelMyLv = _tScore[site].Find("Label_lv").GetComponent<UILabel>();
                labelMyLv.text = string.Empty;

                UILabel labelMyGold = _tScore[site].Find("Label_gold").GetComponent<UILabel>();
                labelMyGold.gameObject.SetActive(false);

                //初始化玩家输赢, +-
                UILabel labelMyScore = _tScore[site].Find("Label_+-").GetComponent<UILabel>();
                // Borrows the bitmap font of the panel's Label_lose label for the zero score.
                labelMyScore.bitmapFont = this._panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;
                labelMyScore.gameObject.SetActive(true);
                labelMyScore.text = "0";
                labelMyScore.transform.localPosition = new Vector3(54, 45, 0);

                var friendGreen = _tScore[site].Find("Label_friend_green").GetComponent<UILabel>();
                friendGreen.gameObject.SetActive(false);

                var friendRed = _tScore[site].Find("Label_friend_red").GetComponent<UILabel>();
                friendRed.gameObject.SetActive(false);

                //底分
                UILabel labelDownSideMessage = _tScore[site].Find("Label_down").GetComponent<UILabel>();
                string downSideValue = string.Empty;

                GABankerProxy bankerProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
                // The banker proxy supplies each seat's text, given whether that seat is the
                // banker. The result is wrapped in NGUI colour tags.
                downSideValue = bankerProxy.Func_GetString(site, site == gProxy.BankerPositiion);
                var splitChar = "\n";
                if (downSideValue.Equals(string.Empty))
                {
                    splitChar = string.Empty;
                }
                labelDownSideMessage.text = "[888890]" + downSideValue + "[-]";

                _tScore[site].Find("icon").gameObject.SetActive(false);
                UITexture textureIcon = _tScore[site].Find("iconfriend").GetComponent<UITexture>();
                // The default icon stays unless the player has an image value other than empty or
                // "-". In that case the image is downloaded into the same texture.
                textureIcon.mainTexture = _defaulticon;
                var userIcon = gProxy.Players[site].wx_userimg;
                if (!string.IsNullOrEmpty(userIcon) && !userIcon.Equals("-"))
                {
                    // 下载玩家头像
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(textureIcon.gameObject, userIcon);
                }

                // Puts each seat back at its stored position from _tPosition.
                _tScore[site].localPosition = _tPosition[site];
                _tScore[site].gameObject.SetActive(true);
            }

            this._panelfen.gameObject.SetActive(true);
            this._panelCard.gameObject.SetActive(false);
            this._panelLiu.gameObject.SetActive(false);
            this._panelNormal.gameObject.SetActive(false);
            this._panelShare.gameObject.SetActive(false);
            this._panelfen.Find("Container_friend").gameObject.SetActive(true);

            // The give-up controls stay on only while there is no final friend score.
            RenvoVio.BaseCom.FriendEndScore endScore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
            if (endScore == null)
            {
                Func_SetGiveUpButtonState(true);
                Func_SetGiveUpState(true);
            }
            else
            {
                Func_SetGiveUpButtonState(false);
                Func_SetGiveUpState(false);
            }

            Func_AllFinishFriend();
        }
    }
}
