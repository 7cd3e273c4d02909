/*
 * Runs the end-of-round settlement screen for friend-room games by overriding steps of the
 * GASettlementView flow. Func_ShowUI hides every panel and then takes one of three paths: the end
 * state when CurInfo is not initialised, a scores-only view when there is neither a winner nor a
 * discarder, or a full fan panel with names, fan items, cards and per-seat scores. The countDown
 * value is given both to the progress bar's CountdownEffect and to the CoroutineManager timer
 * started in Func_FinishFan. When either one finishes, or the break button is clicked,
 * Func_PlayFanFirst toggles the share or save containers and then hands on to Func_WaitForSecond.
 */
using System;
using UnityEngine;
using PelleVex;
using RenvoVio.BaseCom;

namespace CalneLor
{
    /// <summary>
    /// 结算界面友谊场
    /// </summary>
    public class GASettlementFriendView : GASettlementView
    {
        /// <summary>
        /// 牌背景
        /// </summary>
        private GameObject panelFanBg;

        private GameObject btnBreak;
        private GameObject progress;
        /// <summary>
        /// Starts at 5. Func_InitUI replaces it with the text entry parsed as an integer, falling
        /// back to 5 if parsing fails.
        /// </summary>
        private int countDown;

        public GASettlementFriendView(Transform root) : base(root)
        {
            // Default that holds until Func_InitUI has read the configured value.
            this.countDown = 5;
        }

        public override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// Caches the panels under "simpleSettlement" and wires up the break button. This must run
        /// before Func_ShowUI, which uses every reference set here.
        /// </summary>
        protected override void Func_InitUI()
        {
            this._panelfan = this._view.transform.Find("simpleSettlement/Panel_fan");
            this._panelfen = this._view.transform.Find("simpleSettlement/Panel_fen");
            this._panelCard = this._view.transform.Find("simpleSettlement/Panel_card");

            this.btnBreak = _panelfan.Find("btn_Break").gameObject;
            this.progress = btnBreak.transform.Find("progress").gameObject;

            // Clicking the break button goes to FanBgClick, which skips the rest of the countdown.
            EffectButtonEvent.SetButtonCallBack(this.btnBreak, true, FanBgClick);
            // The button and its progress bar stay hidden until Func_ShowUI has a winner to
            // display.
            this.btnBreak.SetActive(false);
            this.progress.SetActive(false);
            this.panelFanBg = this._panelfan.Find("background").gameObject;
            string countDownStr = GATextManager.Instance.GetByID("260043");
            // On failure TryParse writes 0 into the field, so the reset is needed. For example,
            // "abc" becomes 0, which is then reset to 5.
            if (!int.TryParse(countDownStr, out this.countDown))
            {
                this.countDown = 5;
            }
        }

        /// <summary>
        /// Only looks up the fen panel again and does none of the base setup.
        /// </summary>
        protected override void Func_InitFen()
        {
            this._panelfen = this._view.transform.Find("simpleSettlement/Panel_fen");
        }

        /// <summary>
        /// Left empty so that no animation events are registered for this view.
        /// </summary>
        protected override void InitAnimationEvent()
        {
        }

        private void FanBgClick(GameObject g)
        {
            // Stops the CoroutineManager before moving on, so the timer from Func_FinishFan is not
            // left to call Func_PlayFanFirst later.
            CoroutineManager.Instance.Stop();
            Func_PlayFanFirst();
        }

        /// <summary>
        /// Adapter with no parameters for CountdownEffect.finish. It passes null because FanBgClick
        /// never reads its argument.
        /// </summary>
        private void FanClick()
        {
            this.FanBgClick(null);
        }

        public override void Func_ShowUI()
        {
            // Every panel is hidden first, so each of the three paths below starts from the same
            // blank state.
            Func_SetGiveUpButtonState(false);
            this._panelfan.gameObject.SetActive(false);
            this._panelfen.gameObject.SetActive(false);
            this._panelNormal.gameObject.SetActive(false);
            this._panelShare.gameObject.SetActive(false);
            this._panelLiu.gameObject.SetActive(false);
            this._panelCard.gameObject.SetActive(false);
            this._view.SetActive(true);

            // Without initialised round info, only Func_ShowEnd runs.
            if (!this.gProxy.CurInfo.IsInit)
            {
                Func_ShowEnd();
                return;
            }
            // When both seats are -1, only the score panel is prepared and Func_WaitForEffect
            // takes over. No fan panel, card panel or countdown is shown.
            if (this.gProxy.CurInfo.WinSite == -1 && this.gProxy.CurInfo.LoseSite == -1)
            {
                this.btnBreak.SetActive(false);
                this.progress.SetActive(false);

                Func_ToggleFenBg(false);
                Func_InitScore();
                this._panelfan.gameObject.SetActive(false);
                this._panelCard.gameObject.SetActive(false);
                Func_WaitForEffect();
                return;
            }

            // Set here for a win off a discard. In the self-draw branch below, the label is
            // overwritten with a different prefix.
            var labelWinTmp = this._panelfan.Find("Label_win").GetComponent<UILabel>();
            if (this.gProxy.CurInfo.WinSite != -1)
            {
                GAPlayerSite winSite = (GAPlayerSite)this.gProxy.CurInfo.WinSite;
                string winName = this.gProxy.Players[winSite].username;
                labelWinTmp.text = "胡牌者：" + winName;
            }

            var labelLose = this._panelfan.Find("Label_lose").GetComponent<UILabel>();
            // Both seats being -1 has already returned, so LoseSite -1 here means a self-draw by
            // WinSite. The lose label is emptied and the win label is rewritten.
            if (this.gProxy.CurInfo.LoseSite != -1)
            {
                GAPlayerSite loseSite = (GAPlayerSite)this.gProxy.CurInfo.LoseSite;
                string loseName = this.gProxy.Players[loseSite].username;
                labelLose.text = "放炮者：" + loseName;
            }
            else
            {
                labelLose.text = string.Empty;
                // The seat number is cast to GAPlayerSite and used as a key into Players, so
                // WinSite must be a seat that Players contains.
                GAPlayerSite winSite = (GAPlayerSite)this.gProxy.CurInfo.WinSite;
                string winName = this.gProxy.Players[winSite].username;
                labelWinTmp.text = "自摸者：" + winName;
            }

            // Func_InitFans sets _allFan, which Func_FinishDown and Func_PlayFanFirst read later.
            Func_InitFans();
            Func_InitCards();

            this.btnBreak.SetActive(true);
            this.progress.SetActive(true);

            // The CountdownEffect receives the same count as the coroutine timer, and its finish
            // callback goes through FanClick.
            CountdownEffect countDown = this.progress.transform.Find("force").GetComponent<CountdownEffect>();
            countDown.start = this.countDown;
            countDown.finish = this.FanClick;

            // Scores, score signs and the win, lose and self-draw markers are all set right away,
            // before the fan panel is shown.
            Func_InitScore();
            Func_FinishScore();
            Func_MoveFinish();

            this._panelfan.gameObject.SetActive(true);
            this._panelfen.gameObject.SetActive(false);
            // The friend container stays hidden; Func_PlayFen decides later whether to show it.
            this._panelfen.Find("Container_friend").gameObject.SetActive(false);
            this._panelfan.Find("Label_win").gameObject.SetActive(true);
            this._panelfan.Find("Label_lose").gameObject.SetActive(true);

            UILabel label = this._myInfo.Find("Label_gold").GetComponent<UILabel>();
            // The label under _myInfo shows the current money of MySite.
            label.text = this.gProxy.Players[GAPlayerSite.MySite].getCurMoney().ToString();

            // Starts the timer that later calls Func_PlayFanFirst.
            Func_FinishFan();
        }

        /// <summary>
        /// After the base fills the card slots, slot "14" is given CurInfo.CurCard, and both it and
        /// the card panel are made visible.
        /// </summary>
        protected override void Func_InitCards()
        {
            base.Func_InitCards();

            this._cards["14"].spriteName = this.gProxy.CurInfo.CurCard;
            this._panelCard.gameObject.SetActive(true);
            this._cards["14"].transform.parent.gameObject.SetActive(true);
        }

        protected override void Func_InitFans()
        {
            this.Func_ResetFan();
            // The localPosition of the "space" node gives the column step in x and the row step in
            // y.
            Vector3 space = this._panelfan.Find("space").localPosition;
            GameObject go = null;

            int localfan = 0;
            this._allFan = 0;
            int num = 0;

            this._panelfan.Find("arrow").gameObject.SetActive(true);
            this._panelfan.Find("bg_cebter").gameObject.SetActive(true);
            this._center.gameObject.SetActive(true);
            this._panelfan.Find("bg_top").gameObject.SetActive(true);
            this._panelfan.Find("bg_down").gameObject.SetActive(true);
            this._panelfan.Find("Label_totle").gameObject.SetActive(true);

            // Each fan entry becomes an item in a grid of four rows per column, with row num % 4
            // and column num / 4 truncated. For example, the fifth entry (num 4) sits at row 0,
            // column 1, and the seventh (num 6) sits at y = -2 * space.y.
            foreach (string str in gProxy.Fans.Keys)
            {
                int num2 = num % 4;
                int num3 = (int)Math.Truncate(num / 4d);
                num++;
                GameObject gameObject = NGUITools.AddChild(this._center.gameObject, this._item);
                gameObject.name = str;
                UILabel component = gameObject.transform.Find("item/Label_name").GetComponent<UILabel>();
                component.text = str;
                UILabel component2 = gameObject.transform.Find("item/Label_fan").GetComponent<UILabel>();
                component2.text = gProxy.Fans[str] + "番";
                // Convert.ToInt32 throws if a fan value is not numeric.
                int num4 = Convert.ToInt32(gProxy.Fans[str]);
                localfan += num4;
                go = gameObject;
                gameObject.SetActive(true);
                gameObject.transform.localPosition = new Vector3(space.x * num3, num2 * space.y * -1f, 0f);
            }

            UILabel label = _panelfan.Find("Label_totle").GetComponent<UILabel>();
            // Restarts the scale tween on the total label so it plays again on each show.
            TweenScale disPlay = label.GetComponent<TweenScale>();
            disPlay.ResetToBeginning();
            disPlay.enabled = true;

            // A self-draw doubles the total unless IsZiMoNotBei is set. The shift by one is a
            // multiply by two; for example, fans 3 + 2 = 5 become 10.
            if (gProxy.CurInfo.LoseSite == -1 && !gProxy.IsZiMoNotBei)
            {
                localfan = localfan << 1;
            }
            this._allFan = localfan;
            // Func_FinishDown writes _allFan into the label, so _allFan has to be assigned first.
            this.Func_FinishDown(label.gameObject);

            // 友谊场都不显示分享
            this.gRoom = GameClient.GetCurGameRoom();
            // A null room or a friend room returns here, so no share panel is set up.
            if (this.gRoom == null || this.gRoom.room_Type == (int)GameRoomType.FriendRoom)
            {
                return;
            }
            if (!this.gRoom.IsMatchRoom())
            {
                // Outside match rooms, the normal share panel appears only when the total reaches
                // MahjongShareLimit and WinSite is 0.
                if (this._allFan >= this.gProxy.MahjongShareLimit && this.gProxy.CurInfo.WinSite == 0)
                {
                    Func_InitShareNormal();
                }
            }
            else
            {
                // In TuoGuanRoom match rooms, no share panel is shown.
                if (this.gRoom.room_Type == (int)GameRoomType.TuoGuanRoom)
                {
                    return;
                }

                MatchInfo curMatch = GameClient.GetCurMatchInfo();
                // The match share panel needs the match to have ended and the first entry of
                // last_paiming to equal 1, so last_paiming must be non-empty.
                if (curMatch.IsEnd && curMatch.last_paiming[0] == 1)
                {
                    Func_InitShareMatch();
                }
            }
        }

        /// <summary>
        /// Writes the fan total. On a self-draw it shows the zimo_2 marker when the total was
        /// doubled, and otherwise hides zimo under _panelNormal.
        /// </summary>
        protected override void Func_FinishDown(GameObject go)
        {
            TweenScale disPlay = _panelfan.Find("Label_totle").GetComponent<TweenScale>();
            go.GetComponent<UILabel>().text = "合计 ：  " + this._allFan.ToString() + "  番";
            if (this.gProxy.CurInfo.WinSite != -1 && this.gProxy.CurInfo.LoseSite == -1)
            {
                if (!this.gProxy.IsZiMoNotBei)
                {
                    _panelfan.Find("zimo_2").gameObject.SetActive(true);
                }
                else
                {
                    _panelNormal.Find("zimo").gameObject.SetActive(false);
                }
            }
        }

        protected override void Func_FinishFan()
        {
            // 第二步 倒计时结束后继续播放
            CoroutineManager.Instance.Play(this.countDown, Func_PlayFanFirst);
        }

        /// <summary>
        /// Swaps the fan panel for the fen panel, clearing the share flag, the fan items, and the
        /// share and normal panels.
        /// </summary>
        public override void Func_PlayFen()
        {
            this._isShare = false;
            this._panelfan.gameObject.SetActive(false);
            this._panelfan.Find("Container_share").gameObject.SetActive(false);
            this.Func_ResetFan();
            this._panelShare.gameObject.SetActive(false);
            this._panelNormal.gameObject.SetActive(false);
            Animator aniMator = this._panelfen.GetComponent<Animator>();
            if (aniMator != null)
            {
                // The Animator is turned back on so the panel's animation plays once the panel is
                // activated.
                aniMator.enabled = true;
            }
            this._panelfen.gameObject.SetActive(true);
            // Runs before the room lookup, so it still happens when there is no current room.
            this.Func_AllFinishFriend();
            this.gRoom = GameClient.GetCurGameRoom();
            if (this.gRoom == null)
            {
                return;
            }
            if (this.gRoom.room_Type == (int)GameRoomType.FriendRoom)
            {
                // In a friend room with no FriendEndScore yet, the friend container is shown and
                // the give-up button and state are enabled.
                FriendEndScore score = FriendTable.GetFriendEndScore();
                if (score == null)
                {
                    this._panelfen.Find("Container_friend").gameObject.SetActive(true);
                    Func_SetGiveUpButtonState(true);
                    Func_SetGiveUpState(true);
                }
            }
        }

        protected override void Func_PlayFanFirst()
        {
            // Guards against a late call from the countdown or the timer after the view is gone or
            // the round info has been reset.
            if (this._view == null || !this.gProxy.CurInfo.IsInit)
            {
                return;
            }

            // 友谊场都不显示分享
            this.gRoom = GameClient.GetCurGameRoom();
            // Friend rooms and a null room skip all share and save toggling and go straight to
            // Func_WaitForSecond.
            if (this.gRoom != null && this.gRoom.room_Type != (int)GameRoomType.FriendRoom)
            {
                // When WeChat is installed and can receive content, the share container is used.
                // In other non-match rooms, the save container is used instead.
                if (!this.gRoom.IsMatchRoom() && Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
                {
                    if (this._allFan >= this.gProxy.MahjongShareLimit && this.gProxy.CurInfo.WinSite == 0)
                    {
                        // When GetLpRenWu returns null, the share container and its progress bar
                        // are shown. Otherwise only the title is shown.
                        if (GameClient.GetLpRenWu() == null)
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
                else if (!this.gRoom.IsMatchRoom() && this._allFan >= this.gProxy.MahjongShareLimit && this.gProxy.CurInfo.WinSite == 0)
                {
                    if (GameClient.GetLpRenWu() == null)
                    {
                        // Shows btn_savepc, hides btn_save and shows the save progress bar.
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

            // Every path that passes the guard ends here.
            this.Func_WaitForSecond();
        }

        protected override void Func_FinishScore()
        {
            //结算显示玩家积分
            foreach (GAPlayerSite site in this.gProxy.Players.Keys)
            {
                UILabel num = this._tScore[site].Find("Label_+-").GetComponent<UILabel>();
                int sysCount = Convert.ToInt32(this.gProxy.Scores[(int)site]);
                if (sysCount > 0)
                {
                    num.text = "+" + sysCount.ToString();
                }
                else
                {
                    num.text = sysCount.ToString();
                }
            }
        }

        protected override void Func_MoveFinish()
        {
            // 第六步  结束所有的动画显示
            if (this.gProxy.CurInfo.IsInit)
            {
                // Loops over every GAPlayerSite value rather than the keys of Players, so _tScore
                // needs an entry for each enum value.
                foreach (GAPlayerSite site in System.Enum.GetValues(typeof(GAPlayerSite)))
                {
                    var win = this._tScore[site].Find("win");
                    var lose = this._tScore[site].Find("lose");
                    var zimo = this._tScore[site].Find("zimo");
                    win.gameObject.SetActive(false);
                    // The markers are hidden but their Animators are enabled, so whichever marker
                    // is turned on below plays its animation.
                    win.GetComponent<Animator>().enabled = true;
                    lose.gameObject.SetActive(false);
                    lose.GetComponent<Animator>().enabled = true;
                    zimo.gameObject.SetActive(false);
                    zimo.GetComponent<Animator>().enabled = true;

                    // WinSite -1 matches no seat. The winner gets zimo when LoseSite is -1 and
                    // gets win otherwise.
                    if ((int)site == this.gProxy.CurInfo.WinSite)
                    {
                        if (this.gProxy.CurInfo.LoseSite == -1)
                        {
                            zimo.gameObject.SetActive(true);
                        }
                        else
                        {
                            win.gameObject.SetActive(true);
                        }
                    }
                    if ((int)site == this.gProxy.CurInfo.LoseSite)
                    {
                        lose.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a friend-room drawn round. Every seat displays 0 with its name, banker string and
        /// avatar, and the round markers are hidden without animation.
        /// </summary>
        public override void Func_ShowFriendLiuJu()
        {
            if (this._view == null)
            {
                return;
            }

            this._panelfan.gameObject.SetActive(false);
            this.Func_ToggleFenBg(true);
            foreach (GAPlayerSite site in this.gProxy.Players.Keys)
            {
                var win = this._tScore[site].Find("win");
                var lose = this._tScore[site].Find("lose");
                var zimo = this._tScore[site].Find("zimo");
                win.gameObject.SetActive(false);
                // Here the Animators are disabled, the opposite of Func_MoveFinish, so the hidden
                // markers do not play.
                win.GetComponent<Animator>().enabled = false;
                lose.gameObject.SetActive(false);
                lose.GetComponent<Animator>().enabled = false;
                zimo.gameObject.SetActive(false);
                zimo.GetComponent<Animator>().enabled = false;


                this._tScore[site].Find("bgWin").gameObject.SetActive(false);
                this._tScore[site].Find("bgNor").gameObject.SetActive(true);

                UILabel label = this._tScore[site].Find("Label_name").GetComponent<UILabel>();
                label.text = this.gProxy.Players[site].username;

                UILabel level = this._tScore[site].Find("Label_lv").GetComponent<UILabel>();
                level.text = string.Empty;

                var gold = this._tScore[site].Find("Label_gold").GetComponent<UILabel>();
                gold.gameObject.SetActive(false);

                UILabel label_ = this._tScore[site].Find("Label_+-").GetComponent<UILabel>();
                // Takes its bitmap font from the fen panel's Label_lose.
                label_.bitmapFont = this._panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;
                label_.gameObject.SetActive(true);
                label_.text = "0";
                // Fixed local offset used for the "0" score in this view.
                label_.transform.localPosition = new Vector3(54f, 45f, 0f);
                UILabel friendGreen = this._tScore[site].Find("Label_friend_green").GetComponent<UILabel>();
                friendGreen.gameObject.SetActive(false);
                UILabel friendRed = this._tScore[site].Find("Label_friend_red").GetComponent<UILabel>();
                friendRed.gameObject.SetActive(false);
                UILabel diListLabel = this._tScore[site].Find("Label_down").GetComponent<UILabel>();
                string curListStr = string.Empty;
                GABankerProxy banker = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
                // The second argument is true only for the seat at BankerPositiion.
                curListStr = banker.Func_GetString(site, site == this.gProxy.BankerPositiion);
                // Wraps the text in an NGUI colour tag that [-] closes.
                diListLabel.text = "[888890]" + curListStr + "[-]";

                var icon = this._tScore[site].Find("icon").gameObject;
                icon.SetActive(false);
                UITexture icon2 = this._tScore[site].Find("iconfriend").GetComponent<UITexture>();
                // The default icon is set first, so it stays when the URL is empty or "-", and
                // until a download finishes.
                icon2.mainTexture = this._defaulticon;
                string iconUrl = this.gProxy.Players[site].wx_userimg;
                if (!string.IsNullOrEmpty(iconUrl) && !iconUrl.Equals("-"))
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(icon2.gameObject, iconUrl);
                }
                // Moves each seat block back to its stored position in _tPosition.
                this._tScore[site].localPosition = this._tPosition[site];
                this._tScore[site].gameObject.SetActive(true);
            }
            this._panelfen.gameObject.SetActive(true);
            this._panelCard.gameObject.SetActive(false);
            this._panelLiu.gameObject.SetActive(false);
            this._panelNormal.gameObject.SetActive(false);
            this._panelShare.gameObject.SetActive(false);
            this._panelfen.Find("Container_friend").gameObject.SetActive(true);
            FriendEndScore score = FriendTable.GetFriendEndScore();
            // The give-up button and state follow FriendEndScore: both are enabled when it is null
            // and disabled otherwise.
            if (score == null)
            {
                Func_SetGiveUpButtonState(true);
                Func_SetGiveUpState(true);
            }
            else
            {
                Func_SetGiveUpButtonState(false);
                Func_SetGiveUpState(false);
            }
            this.Func_AllFinishFriend();
        }
    }
}
