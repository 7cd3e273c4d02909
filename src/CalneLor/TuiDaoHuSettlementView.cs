/*
 * Drives the end-of-round settlement panel. It locates its child objects once, and on each show it
 * fills four seat rows with result markers, avatars and score breakdowns. The constructor only
 * finds and hides the root, and InitView must then cache the transforms and proxies before
 * anything else runs. The outcome is derived from the proxy's win and lose seats and the scores
 * from per-seat strings. In a friend room, a round then either waits before reporting the next
 * step or triggers the lucky box. Clicks and the timed end reach the owner through the three
 * Action fields, and a per-frame handler on Main.updateEvent keeps the give-up label counting.
 */
using RenvoVio.BaseCom;
using MsgProto;
using System;
using UnityEngine;
using PelleVex;


namespace CalneLor
{
    public class TuiDaoHuSettlementView
    {
        /// <summary>
        /// Callbacks set by the owner; each one is null-checked before it is invoked, so an
        /// unassigned callback is simply skipped.
        /// </summary>
        public Action clickReady;
        public Action clickGiveUp;
        public Action next;

        protected GAMahjongGameProxy gProxy;
        protected Common.GAGameProxy proxy;
        protected GameObject _view;
        private Transform panel_settlement;
        protected GameObject fgiveup;

        /// <summary>
        /// Captured from seat 0's avatar in InitView before any web image has been loaded, so
        /// ShowUI can reset every seat to it.
        /// </summary>
        protected Texture _defaulticon;

        protected UILabel _lbGiveUp;
        protected Transform _panelLiu;

        /// <summary>
        /// The four seat roots, found by the child names "0" to "3".
        /// </summary>
        private Transform[] posObjects = new Transform[4];

        protected RenvoVio.BaseCom.GameRoom gRoom;  


        /// <summary>
        /// Only locates and hides the root; InitView must run before the other methods, which
        /// depend on the transforms it caches.
        /// </summary>
        public TuiDaoHuSettlementView(Transform root)
        {
            _view = root.Find("settlement").gameObject;
            _view.SetActive(false);
        }

        public virtual void InitView()
        {
            gProxy = PelleVex.GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            proxy = PelleVex.GameFacade.Instance.RetrieveProxy("GameProxy") as Common.GAGameProxy;

            panel_settlement = _view.transform.Find("Panel_jiesuan");
            _panelLiu = _view.transform.Find("Panel_liu");

            for (int i = 0; i < posObjects.Length;i++)
            {
                posObjects[i] = panel_settlement.Find(i.ToString());
            }

            fgiveup = panel_settlement.Find("Container_friend/btn_giveup").gameObject;
            EffectButtonEvent.SetButtonCallBack(fgiveup, false, ClickGiveUp, false);

            GameObject fready = panel_settlement.Find("Container_friend/btn_ready").gameObject;
            EffectButtonEvent.SetButtonCallBack(fready, false, ClickReady, false);

            _lbGiveUp = fgiveup.transform.Find("Label").GetComponent<UILabel>();

            _defaulticon = panel_settlement.transform.Find("0/Headicon/Texture").GetComponent<UITexture>().mainTexture;

        }

        // 显示
        public virtual void ShowUI()
        {
            _view.SetActive(true);
            panel_settlement.Find("Container_friend").gameObject.SetActive(true);
            _panelLiu.gameObject.SetActive(false);
            panel_settlement.gameObject.SetActive(true);

            bool isliuju = false;
            bool iszimo = false;
            bool ishu = false;
            // Seat indexes, where -1 means none. Both -1 sets isliuju, both set sets ishu, and
            // exactly one set sets iszimo. For example, WinSite 2 with LoseSite -1 gives iszimo,
            // so seat 2 shows win_zimo and no seat shows lose_pao.
            int winSite = gProxy.CurInfo.WinSite;
            int loseSite = gProxy.CurInfo.LoseSite;

            if (gProxy.CurInfo.WinSite == -1 && gProxy.CurInfo.LoseSite == -1)
            {
                isliuju = true;
            }
            else if (gProxy.CurInfo.WinSite != -1 && gProxy.CurInfo.LoseSite != -1)
            {
                ishu = true;
            }
            else
            {
                iszimo = true;
            }

            SetGiveUpButtonTip(true);

            GameObject liujv = panel_settlement.Find("Spr_liujv").gameObject;
            liujv.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                Transform root = panel_settlement.Find(i.ToString());
                GameObject bganor = root.Find("bgNor").gameObject;
                GameObject bgwin = root.Find("bgWin").gameObject;
                GameObject icon = root.Find("Headicon/Texture").gameObject;
                GameObject win = root.Find("win").gameObject;
                GameObject win_zimo = root.Find("win_zimo").gameObject;
                GameObject lose = root.Find("lose_pao").gameObject;
                GameObject winInfo = root.Find("Data_win").gameObject;
                GameObject loseInfo = root.Find("Data_lose").gameObject;

                // Every marker and background is switched off first so nothing from an earlier
                // round stays visible on the reused panel.
                bganor.SetActive(false);
                bgwin.SetActive(false);

                win.SetActive(false);
                win_zimo.SetActive(false);
                lose.SetActive(false);
                winInfo.SetActive(false);
                loseInfo.SetActive(false);

                GameObject result = null;

                if (isliuju == true)
                {
                    liujv.SetActive(true);
                }

                if (i == winSite)
                {
                    if (iszimo == true)
                    {
                        win_zimo.SetActive(true);

                    }
                    else if (ishu == true)
                    {
                        win.SetActive(true);
                    }
                }
                else if (!iszimo && i == loseSite)
                {
                    lose.SetActive(true);
                }

                UITexture tex = icon.GetComponent<UITexture>();
                // The default texture goes in first, and a web image replaces it only when the
                // seat has a player whose image address is neither empty nor "-".
                tex.mainTexture = _defaulticon;
                if (gProxy.Players != null && gProxy.Players.ContainsKey((PelleVex.GAPlayerSite)i))
                {
                    string wx_img = gProxy.Players[(PelleVex.GAPlayerSite)i].wx_userimg;
                    if (!string.IsNullOrEmpty(wx_img) && !wx_img.Equals("-"))
                    {
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(tex.gameObject, wx_img, -1, null);
                    }
                }

                // Each GangScores entry is a comma-separated "gang,peng,chi" string, and Scores[i]
                // holds the hu score; a seat without an entry keeps both data panels hidden. For
                // example, "3,-1,0" with hu 5 totals 7, so the win panel shows hu +5, gang +3,
                // peng -1, chi 0 and a green +7.
                if (gProxy.GangScores != null && gProxy.GangScores.Count > 0 && gProxy.GangScores[i] != null)
                {
                    string[] score = gProxy.GangScores[i].Split(',');
                    int gang = Convert.ToInt32(score[0]);
                    int peng = Convert.ToInt32(score[1]);
                    int chi = Convert.ToInt32(score[2]);
                    int hu = Convert.ToInt32(gProxy.Scores[i]);
                    int totalscore = gang + peng + chi + hu;
                    // A total of zero counts as a win row and is shown as "0" without a plus sign.
                    if (totalscore >= 0)
                    {
                        result = winInfo;
                        result.SetActive(true);
                    }
                    else
                    {
                        result = loseInfo;
                        result.SetActive(true);
                    }

                    result.transform.Find("hu").GetComponent<UILabel>().text = "胡：" + (hu > 0 ? "+" + hu : hu.ToString());
                    result.transform.Find("gang").GetComponent<UILabel>().text = "杠：" + (gang > 0 ? "+" + gang : gang.ToString());
                    result.transform.Find("peng").GetComponent<UILabel>().text = "碰：" + (peng > 0 ? "+" + peng : peng.ToString());
                    result.transform.Find("chi").GetComponent<UILabel>().text = "吃：" + (chi > 0 ? "+" + chi : chi.ToString());

                    GameObject green_score = result.transform.Find("Label_fen_green").gameObject;
                    GameObject red_score = result.transform.Find("Label_fen_red").gameObject;
                    green_score.SetActive(false);
                    red_score.SetActive(false);

                    if (totalscore >= 0)
                    {
                        bgwin.SetActive(true);
                        green_score.SetActive(true);
                        green_score.GetComponent<UILabel>().text = (totalscore > 0 ? "+" + totalscore : totalscore.ToString());
                    }
                    else
                    {
                        bganor.SetActive(true);
                        red_score.SetActive(true);
                        red_score.GetComponent<UILabel>().text = (totalscore > 0 ? "+" + totalscore : totalscore.ToString());
                    }
                }
            }

            // The tip was turned on above; when no game is in play, this turns the tip back off
            // and starts the give-up countdown.
            SetGiveUpButtonState(true);

            gRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();

            if (gRoom == null)
            {
                return;
            }

            // In a friend room, an existing friend end score hides the buttons and schedules the
            // next step after 3.5 seconds; otherwise only the lucky-box notification is sent after
            // 1.5 seconds.
            if (gRoom.room_Type == BRoomType.RoomTypeFriend)
            {
                FriendEndScore endFriend = FriendTable.GetFriendEndScore();

                if (endFriend != null)
                {
                    panel_settlement.Find("Container_friend").gameObject.SetActive(false);
                    this.AllFinish();
                }
                else
                {
                    this.Func_AllFinishFriend();
                }
            }
        }

        public void Func_AllFinishFriend()
        {
            PelleVex.CoroutineManager.Instance.Play(1.5f, this.Func_FinishCallBack);
        }

        protected void Func_FinishCallBack()
        {
            PelleVex.GameFacade.Instance.SendNotification("openluckybox", PelleVex.LuckyType.ToPlayEffect);
        }

        public void AllFinish()
        {
            PelleVex.CoroutineManager.Instance.Play(3.5f, FinishCallBack);
        }

        protected void FinishCallBack()
        {
            // The settlement-playing flag is cleared before next is called, so the owner already
            // sees it reset.
            gProxy.SettlementPlaying = false;
            if (next != null)
                next();
        }


        public void Hide()
        {
            // Only the root is hidden; the inner panels keep their state until the next show sets
            // them.
            if (_view != null)
            {
                _view.SetActive(false);
            }
        }

        // 显示流局
        public void ShowLiuju()
        {
            // Shows the draw panel and the root without touching panel_settlement, so whatever
            // that panel last showed stays as it was.
            PelleVex.MahjongSoundPlay.Instance.StopBackgroundSound();
            PelleVex.MahjongSoundPlay.Instance.PlayGameEffectSound(PelleVex.MahjongSoundPlay.EffectType.FlowBureau);
            _panelLiu.gameObject.SetActive(true);
            _view.SetActive(true);
        }

        public void SetGiveUpButtonTip(bool state)
        {
            // Both the visibility and the label text are set on every call, with the text looked
            // up by id from the text manager.
            fgiveup.transform.Find("tip").gameObject.SetActive(state);
            fgiveup.transform.Find("tip/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330008");
        }

        public void SetGiveUpButtonState(bool state)
        {
            // While a game is in progress, the button container is hidden and no countdown handler
            // is attached.
            if (GameClient.IsOnPlaying())
            {
                panel_settlement.Find("Container_friend").gameObject.SetActive(false);
                return;
            }

            panel_settlement.Find("Container_friend").gameObject.SetActive(state);
            SetGiveUpButtonTip(false);

            // 更新按钮时间
            if (state)
            {
                // Removing before adding keeps one per-frame subscription however often this is
                // called.
                Main.updateEvent -= UpdateGiveUpLabel;
                Main.updateEvent += UpdateGiveUpLabel;
            }
            else
            {
                StopGiveUpUpdate();
            }
        }

        public void UpdateGiveUpLabel()
        {
            // Runs every frame while subscribed. A value of -1 shows the plain label and stops.
            // Any other value is appended, so 12 gives the label text followed by " 12", and once
            // 0 is shown the updates stop.
            int time = FriendTable.GetPartEndWaitTime();

            if (time == -1)
            {
                _lbGiveUp.text = PelleVex.GATextManager.Instance.GetByID("330009");

                StopGiveUpUpdate();
            }
            else
            {
                _lbGiveUp.text = PelleVex.GATextManager.Instance.GetByID("330009") + " " + time;
                if (time == 0)
                {
                    StopGiveUpUpdate();
                }
            }
        }

        public void StopGiveUpUpdate()
        {
            Main.updateEvent -= UpdateGiveUpLabel;
        }

        protected void ClickReady(GameObject go)
        {
            // The owner's ready callback runs before the panel is hidden, so GetActive still
            // reports true inside it.
            PelleVex.GameFacade.Instance.SendNotification("openluckybox", PelleVex.LuckyType.ToPlayEffect);

            if (clickReady != null) { clickReady(); }

            panel_settlement.gameObject.SetActive(false);
        }

        protected void ClickGiveUp(GameObject go)
        {
            if (clickGiveUp != null) { clickGiveUp(); }
        }

        public bool GetActive()
        {
            bool flag = false;

            // activeInHierarchy is also false while the root is inactive, so this returns false
            // after Hide even though the panel itself stays enabled.
            if (panel_settlement.gameObject.activeInHierarchy)
            {
                flag = true;
            }

            return flag;
        }

    }
}
