/*
 * Drives the settlement screen for friend rooms. Func_ShowUI hides every panel and then does one
 * of three things: it goes to the end view when there is no round info, shows a score-only panel
 * when neither seat is set, or fills the winner labels, fan list, hand cards and per-seat scores.
 * Func_InitFans sums the fan entries into _allFan, which Func_FinishDown prints and
 * Func_PlayFanFirst checks against the share limit. Func_FinishFan schedules Func_PlayFanFirst
 * after countDown seconds. The break button and the countdown effect's finish callback stop that
 * pending call and reach the same method sooner.
 */
using System;
using System.Collections.Generic;
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;

namespace CalneLor
{
    public class MengCunSettlementFriendView : MengCunSettlementView
    {
        private GameObject panelFanBg;
        private GameObject btnBreak;
        private GameObject progress;
        /// <summary>
        /// Set in Func_InitView. Its fan count picks the item layout, and its IsZiMoFanDi flag
        /// decides whether self-draw totals are doubled.
        /// </summary>
        private MengCunMahjongGameProxy mcProxy;
        /// <summary>
        /// Seconds before the fan panel moves on. Func_InitUI reads it from a text entry and falls
        /// back to 5 when the entry does not parse as an integer.
        /// </summary>
        private int countDown = 5;
        /// <summary>
        /// Fan item objects spawned by the latest Func_InitFans run; the list is cleared at the
        /// start of each run.
        /// </summary>
        private List<GameObject> listTemp;

        public MengCunSettlementFriendView(Transform root)
            : base(root)
        {
            listTemp = new List<GameObject>();
        }

        public override void Func_InitView()
        {
            base.Func_InitView();
            // _panelCard must already be assigned when this runs, because the lookup goes through
            // it.
            _zaCard = _panelCard.Find("zacard").gameObject;
            mcProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as MengCunMahjongGameProxy;
        }

        protected override void Func_InitUI()
        {
            _panelfan = _view.transform.Find("simpleSettlement/Panel_fan");
            _panelfen = _view.transform.Find("simpleSettlement/Panel_fen");
            _panelCard = _view.transform.Find("simpleSettlement/Panel_card");

            btnBreak = _panelfan.Find("btn_Break").gameObject;
            progress = btnBreak.transform.Find("progress").gameObject;
            // Pressing the break button skips the remaining countdown through FanBgClick.
            EffectButtonEvent.SetButtonCallBack(btnBreak, true, new ButtonEvent.VoidDelegatePressFinish(FanBgClick), false);
            // Button and progress stay hidden until Func_ShowUI shows a hand that has a winner.
            btnBreak.SetActive(false);
            progress.SetActive(false);
            panelFanBg = _panelfan.Find("background").gameObject;
            string timeStr = GATextManager.Instance.GetByID("260043");
            // TryParse writes 0 into countDown on failure, so the fallback has to be restored
            // explicitly.
            if (!Int32.TryParse(timeStr, out countDown))
            {
                countDown = 5;
            }
        }

        protected override void Func_InitFen()
        {
            _panelfen = _view.transform.Find("simpleSettlement/Panel_fen");
        }

        protected override void InitAnimationEvent()
        {
        }

        private void FanBgClick(GameObject g)
        {
            // Stops the call queued by Func_FinishFan before running it at once, so
            // Func_PlayFanFirst is not reached a second time when the timer ends.
            CoroutineManager.Instance.Stop();
            Func_PlayFanFirst();
        }
        private void FanClick()
        {
            // Parameterless adapter, because CountdownEffect.finish is assigned a method that
            // takes no arguments.
            FanBgClick(null);
        }

        //好友房结算面板
        public override void Func_ShowUI()
        {
            // Every panel starts hidden so that each branch below only turns on what it needs.
            Func_SetGiveUpButtonState(false);
            _panelfan.gameObject.SetActive(false);
            _panelfen.gameObject.SetActive(false);
            _panelNormal.gameObject.SetActive(false);
            _panelShare.gameObject.SetActive(false);
            _panelLiu.gameObject.SetActive(false);
            _panelCard.gameObject.SetActive(false);
            _view.SetActive(true);

            // Without round info none of the labels can be filled, so the end view replaces the
            // settlement.
            if (!gProxy.CurInfo.IsInit)
            {
                Func_ShowEnd();
                return;
            }

            //流局
            if (gProxy.CurInfo.WinSite == -1
                && gProxy.CurInfo.LoseSite == -1)
            {
                // With both seats at -1 there is no winner or fan list, so only the score panel is
                // prepared before Func_WaitForEffect.
                btnBreak.SetActive(false);
                progress.SetActive(false);
                Func_ToggleFenBg(false);
                Func_InitScore();
                _panelfan.gameObject.SetActive(false);
                _panelCard.gameObject.SetActive(false);
                Func_WaitForEffect();

                return;
            }

            var winLab = _panelfan.Find("Label_win").GetComponent<UILabel>();
            // On the winner path, WinSite and LoseSite are not both -1 here because that case
            // returned above.
            if (gProxy.CurInfo.WinSite != -1)
            {
                var site = (GAPlayerSite)gProxy.CurInfo.WinSite;
                var winname = gProxy.Players[site].username;
                winLab.text = "胡牌者：" + winname;
            }

            var paolab = _panelfan.Find("Label_lose").GetComponent<UILabel>();
            if (gProxy.CurInfo.LoseSite != -1)
            {
                var site = (GAPlayerSite)gProxy.CurInfo.LoseSite;
                var loseName = gProxy.Players[site].username;
                paolab.text = "放炮者：" + loseName;
            }
            else
            {
                // With no discarder the hand was self-drawn, so the lose label is blanked and the
                // win label is rewritten. WinSite is a real seat here because the both -1 case
                // returned earlier.
                paolab.text = string.Empty;
                var site = (GAPlayerSite)gProxy.CurInfo.WinSite;
                var winName = gProxy.Players[site].username;
                winLab.text = "自摸者：" + winName;
            }

            // Func_InitFans sets _allFan, which later steps (share checks in Func_PlayFanFirst)
            // depend on, so it runs before them.
            Func_InitFans();
            Func_InitCards();

            btnBreak.SetActive(true);
            progress.SetActive(true);
            CountdownEffect effect = progress.transform.Find("force").GetComponent<CountdownEffect>();
            effect.start = countDown;
            // When the on-screen countdown ends, FanClick runs the same path as pressing the
            // button.
            effect.finish = FanClick;

            Func_InitScore();

            // Score labels and win/lose/self-draw markers are filled while _panelfen is still
            // hidden.
            Func_FinishScore();
            Func_MoveFinish();

            _panelfan.gameObject.SetActive(true);
            _panelfen.gameObject.SetActive(false);
            _panelfen.Find("Container_friend").gameObject.SetActive(false);
            _panelfan.Find("Label_win").gameObject.SetActive(true);
            _panelfan.Find("Label_lose").gameObject.SetActive(true);

            UILabel goldLab = _myInfo.Find("Label_gold").GetComponent<UILabel>();
            // Only the local seat's current money is written into the gold label.
            goldLab.text = gProxy.Players[GAPlayerSite.MySite].getCurMoney().ToString();

            // Starts the countdown timer last, after every panel it leads into is filled.
            Func_FinishFan();
        }

        protected override void Func_InitCards()
        {
            base.Func_InitCards();
            // Slot "14" is filled with the round's current card, and its parent is shown after the
            // base cards are laid out.
            _cards["14"].spriteName = gProxy.CurInfo.CurCard;
            _panelCard.gameObject.SetActive(true);
            _cards["14"].transform.parent.gameObject.SetActive(true);
        }

        protected override void Func_InitFans()
        {
            Func_ResetFan();

            // The "space" child's position is read but the loop below never uses it.
            Vector3 spacing = _panelfan.Find("space").localPosition;
            GameObject lastParent = null;

            int total = 0;
            _allFan = 0;

            GameObject fanItem12 = _panelfan.Find("item12").gameObject;
            GameObject fanItem15 = _panelfan.Find("item15").gameObject;
            GameObject fanItem18 = _panelfan.Find("item18").gameObject;
            GameObject fanItem21 = _panelfan.Find("item21").gameObject;

            GameObject fItem = fanItem12;
            int fc = mcProxy.Fans.Count;

            _panelfan.Find("arrow").gameObject.SetActive(true);
            _panelfan.Find("bg_cebter").gameObject.SetActive(true);
            _center.gameObject.SetActive(true);
            _panelfan.Find("bg_top").gameObject.SetActive(true);
            _panelfan.Find("bg_down").gameObject.SetActive(true);
            _panelfan.Find("Label_totle").gameObject.SetActive(true);

            // The number of fans picks one of four layouts. For example, 14 fans fall in 13–15 and
            // use _center15 with item15; 19 or more fall to _center21 with item21.
            if (fc < 13)
            {
                _center = _center12;
                fItem = fanItem12;
            }
            else if (fc > 12 && fc < 16)
            {
                _center = _center15;
                fItem = fanItem15;
            }
            else if (fc > 15 && fc < 19)
            {
                _center = _center18;
                fItem = fanItem18;
            }
            else
            {
                _center = _center21;
                fItem = fanItem21;
            }

            int index = 0;
            listTemp.Clear();
            // Each gProxy.Fans key gets its own slot "item0", "item1", and so on under the chosen
            // _center, while the layout size comes from mcProxy.Fans.Count.
            foreach (string key in gProxy.Fans.Keys)
            {
                // Once the slots run out the method returns at once. In that case the total label,
                // _allFan and the share setup below are not updated for this call.
                if (index > _center.childCount - 1)
                {
                    return;
                }
                _center.gameObject.SetActive(true);

                GameObject curParent = _center.Find("item" + index).gameObject;
                curParent.SetActive(true);

                GameObject go = NGUITools.AddChild(curParent, fItem);
                go.name = key;
                listTemp.Add(go);

                string fenshu = gProxy.Fans[key];

                // A key holds a name and an optional count separated by a space. For example, "A
                // 2" gives name "A" and count "2", while "A" alone leaves the count label empty.
                string[] names = key.Split(' ');
                //名字
                UILabel label = go.transform.Find("item/Label_name").GetComponent<UILabel>();
                label.text = names[0];

                //次数
                UILabel counts = go.transform.Find("item/Label_count").GetComponent<UILabel>();
                counts.text = names.Length > 1 ? names[1] : string.Empty;

                //番数
                UILabel fenshunum = go.transform.Find("item/Label_fan").GetComponent<UILabel>();
                fenshunum.text = GATextManager.Instance.GetByID("240013", fenshu);

                // The fan value is a string and Convert.ToInt32 throws on a non-numeric entry. For
                // example, fans of 2 and 3 give a total of 5.
                int shu = Convert.ToInt32(gProxy.Fans[key]);
                total = total + shu;
                lastParent = go;
                go.SetActive(true);
                index++;
            }

            UILabel totalLab = _panelfan.Find("Label_totle").GetComponent<UILabel>();

            var totalTween = totalLab.GetComponent<TweenScale>();
            totalTween.ResetToBeginning();
            totalTween.enabled = true;

            // For a self-draw without IsZiMoFanDi the sum is doubled, so the 5 from the example
            // above becomes 10.
            if (gProxy.CurInfo.LoseSite == -1 && !mcProxy.IsZiMoFanDi)
            {
                total = 2 * total;
            }
            _allFan = total;

            // Func_FinishDown writes _allFan into the total label, so _allFan must be assigned
            // first.
            Func_FinishDown(totalLab.gameObject);
            Main.instance.StartCoroutine(Func_PlayFamsSound(0.3f));

            gRoom = GameClient.GetCurGameRoom();
            // No share setup is done when there is no room or when the room type is 5.
            if (gRoom == null || gRoom.room_Type == 5)
            {
                return;
            }

            if (!gRoom.IsMatchRoom())//非比赛场
            {
                // In non-match rooms, normal sharing is set up only when the local seat won and
                // the total reaches gProxy.MahjongShareLimit.
                if (_allFan >= gProxy.MahjongShareLimit && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                {
                    Func_InitShareNormal();
                }
            }
            else if (gRoom.room_Type != 4)//比赛场
            {
                var matchInfo = GameClient.GetCurMatchInfo();
                // In match rooms other than type 4, match sharing is set up only when the match
                // has ended and last_paiming[0] is 1.
                if (matchInfo.IsEnd == true
                    && matchInfo.last_paiming[0] == 1)//第一名
                {
                    Func_InitShareMatch();
                }
            }
        }

        protected override void Func_FinishDown(GameObject go)
        {
            TweenScale tween = _panelfan.Find("Label_totle").GetComponent<TweenScale>();
            // Prints _allFan, so the value shown is whatever Func_InitFans last stored, including
            // any self-draw doubling.
            go.GetComponent<UILabel>().text = "合计 ：  " + _allFan.ToString() + "  番";

            // The zimo_2 marker is shown only for a self-draw whose total was doubled, matching
            // the doubling rule in Func_InitFans.
            if (gProxy.CurInfo.WinSite != -1 && gProxy.CurInfo.LoseSite == -1)
            {
                if (!mcProxy.IsZiMoFanDi)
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
            // Schedules Func_PlayFanFirst after countDown seconds. FanBgClick stops this pending
            // call when the user acts first.
            CoroutineManager.Instance.Play(countDown, Func_PlayFanFirst);
        }

        public override void Func_PlayFen()
        {
            base.Func_PlayFen();
            // Func_AllFinishFriend runs for every room, before the room-type checks.
            Func_AllFinishFriend();

            gRoom = GameClient.GetCurGameRoom();
            if (gRoom == null)
            {
                return;
            }

            if (gRoom.room_Type == 5)
            {
                //在线好友房,打完一局显示按钮
                var score = FriendTable.GetFriendEndScore();
                // A null end score means the series is still going on, so the friend container and
                // give-up controls are enabled.
                if (score == null)
                {
                    _panelfen.Find("Container_friend").gameObject.SetActive(true);
                    Func_SetGiveUpButtonState(true);
                    Func_SetGiveUpState(true);
                }
            }
        }

        protected override void Func_PlayFanFirst()
        {
            // Guards allow this to run late from a timer or callback after the view or round info
            // is gone, without touching UI.
            if (_view == null)
            {
                return;
            }

            if (!gProxy.CurInfo.IsInit)
            {
                return;
            }

            gRoom = GameClient.GetCurGameRoom();

            //分享
            if (gRoom != null && gRoom.room_Type != 5)
            {
                // With WeChat installed and able to send, a winning hand at or above
                // Constant.SHARE_LIMIT opens the share container unless GetLpRenWu returns a
                // value. In that case only the title is shown.
                if (!gRoom.IsMatchRoom() //非比赛场
                    && Main.instance.IsInstallWechat()
                    && Main.instance.IsSuportSendToWechat())//有微信
                {
                    if (_allFan >= Constant.SHARE_LIMIT && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                    {
                        if (GameClient.GetLpRenWu() == null)
                        {
                            _panelfan.Find("title").gameObject.SetActive(false);
                            _panelfan.Find("Container_share").gameObject.SetActive(true);
                            _panelfan.Find("Container_share/progress").gameObject.SetActive(true);
                        }
                        else//任务存在
                        {
                            _panelfan.Find("title").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        _panelfan.Find("Container_share").gameObject.SetActive(false);
                        _panelfan.Find("Container_share/progress").gameObject.SetActive(false);
                    }
                }
                else if (!gRoom.IsMatchRoom() //非比赛场
                    && _allFan >= Constant.SHARE_LIMIT && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)//无微信
                {
                    if (GameClient.GetLpRenWu() == null)
                    {
                        _panelfan.Find("title").gameObject.SetActive(false);
                        _panelfan.Find("Container_save").gameObject.SetActive(true);
                        _panelfan.Find("Container_save/btn_savepc").gameObject.SetActive(true);
                        _panelfan.Find("Container_save/btn_save").gameObject.SetActive(false);
                        _panelfan.Find("Container_save/progress").gameObject.SetActive(true);

                    }
                    else//任务存在
                    {
                        _panelfan.Find("title").gameObject.SetActive(true);
                    }
                }
                else
                {
                    _panelfan.Find("Container_share").gameObject.SetActive(false);
                    _panelfan.Find("Container_share/progress").gameObject.SetActive(false);
                }
            }

            // Runs whichever share branch was taken, and also runs when there is no room or the
            // room type is 5.
            Func_WaitForSecond();
        }

        protected override void Func_FinishScore()
        {
            foreach (var i in gProxy.Players.Keys)
            {
                UILabel scoreLab = _tScore[i].Find("Label_+-").GetComponent<UILabel>();

                // Scores are indexed by seat number. Positive scores get a "+" prefix, so 8 shows
                // "+8", while 0 and -8 show as "0" and "-8".
                int scoreNum = Convert.ToInt32(gProxy.Scores[(int)i]);
                if (scoreNum > 0)
                {
                    scoreLab.text = "+" + scoreNum.ToString();
                }
                else
                {
                    scoreLab.text = scoreNum.ToString();
                }
            }
        }

        protected override void Func_MoveFinish()
        {
            if (gProxy.CurInfo.IsInit)
            {
                // Walks every GAPlayerSite value, not just seated players, so _tScore must hold an
                // entry for each enum value.
                foreach (var site in (GAPlayerSite[])Enum.GetValues(typeof(GAPlayerSite)))
                {
                    Transform winfg = _tScore[site].Find("win");
                    Transform losefg = _tScore[site].Find("lose");
                    Transform zimoft = _tScore[site].Find("zimo");

                    // Every marker is hidden and its Animator re-enabled first, undoing
                    // Func_ShowFriendLiuJu, which disables them.
                    winfg.gameObject.SetActive(false);
                    winfg.GetComponent<Animator>().enabled = true;

                    losefg.gameObject.SetActive(false);
                    losefg.GetComponent<Animator>().enabled = true;

                    zimoft.gameObject.SetActive(false);
                    zimoft.GetComponent<Animator>().enabled = true;

                    if ((int)site == gProxy.CurInfo.WinSite)
                    {
                        // The winner gets the self-draw marker when there is no discarder, and the
                        // win marker otherwise.
                        if (gProxy.CurInfo.LoseSite == -1)//自摸
                        {
                            zimoft.gameObject.SetActive(true);
                        }
                        else
                        {
                            winfg.gameObject.SetActive(true);
                        }
                    }

                    if ((int)site == gProxy.CurInfo.LoseSite)
                    {
                        losefg.gameObject.SetActive(true);
                    }
                }
            }
        }

        public override void Func_ShowFriendLiuJu()
        {
            if (_view == null)
            {
                return;
            }

            _panelfan.gameObject.SetActive(false);
            // Shows the score panel instead of the fan panel, with every seat reset to a neutral
            // state.
            Func_ToggleFenBg(true);

            foreach (var i in gProxy.Players.Keys)
            {
                Transform winfg = _tScore[i].Find("win");
                Transform losefg = _tScore[i].Find("lose");
                Transform zimoft = _tScore[i].Find("zimo");

                winfg.gameObject.SetActive(false);
                // Animators are disabled here, and Func_MoveFinish turns them back on for the next
                // hand.
                winfg.GetComponent<Animator>().enabled = false;

                losefg.gameObject.SetActive(false);
                losefg.GetComponent<Animator>().enabled = false;

                zimoft.gameObject.SetActive(false);
                zimoft.GetComponent<Animator>().enabled = false;

                _tScore[i].Find("bgWin").gameObject.SetActive(false);
                _tScore[i].Find("bgNor").gameObject.SetActive(true);

                UILabel iname = _tScore[i].Find("Label_name").GetComponent<UILabel>();
                iname.text = gProxy.Players[i].username;
                UILabel lv = _tScore[i].Find("Label_lv").GetComponent<UILabel>();
                lv.text = string.Empty;

                UILabel igold = _tScore[i].Find("Label_gold").GetComponent<UILabel>();
                igold.gameObject.SetActive(false);
                UILabel score = _tScore[i].Find("Label_+-").GetComponent<UILabel>();

                // Borrows the bitmap font from the fen panel's Label_lose and pins the label at a
                // fixed offset, so every seat shows "0" the same way.
                score.bitmapFont = _panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;
                score.gameObject.SetActive(true);
                score.text = "0";
                score.transform.localPosition = new Vector3(54f, 45f, 0f);

                UILabel fr_green = _tScore[i].Find("Label_friend_green").GetComponent<UILabel>();
                fr_green.gameObject.SetActive(false);
                UILabel fr_red = _tScore[i].Find("Label_friend_red").GetComponent<UILabel>();
                fr_red.gameObject.SetActive(false);

                UILabel down = _tScore[i].Find("Label_down").GetComponent<UILabel>();
                string s = string.Empty;

                var proxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;
                // The banker proxy builds the bottom text for each seat, given whether that seat
                // is the banker.
                s = proxy.Func_GetString(i, i == gProxy.BankerPositiion);
                string kongge = "\n";
                if (s.Equals(string.Empty))
                {
                    kongge = string.Empty;
                }
                down.text = "[888890]" + s + "[-]";

                _tScore[i].Find("icon").gameObject.SetActive(false);
                UITexture headTex = _tScore[i].Find("iconfriend").GetComponent<UITexture>();
                headTex.mainTexture = _defaulticon;

                string iconUr = gProxy.Players[i].wx_userimg;
                // The default icon stays unless the player has an image URL that is neither empty
                // nor "-".
                if (!string.IsNullOrEmpty(iconUr) && !iconUr.Equals("-"))
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(headTex.gameObject, iconUr);
                }
                // Each seat block is moved back to its stored position from _tPosition.
                _tScore[i].localPosition = _tPosition[i];
                _tScore[i].gameObject.SetActive(true);
            }

            _panelfen.gameObject.SetActive(true);
            _panelCard.gameObject.SetActive(false);
            _panelLiu.gameObject.SetActive(false);
            _panelNormal.gameObject.SetActive(false);
            _panelShare.gameObject.SetActive(false);

            _panelfen.Find("Container_friend").gameObject.SetActive(true);

            FriendEndScore friendEnd = FriendTable.GetFriendEndScore();
            // Give-up controls are enabled only while no final friend score exists, and disabled
            // once it does.
            if (friendEnd == null)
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
