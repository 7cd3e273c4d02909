/*
 * Builds the end-of-round settlement screen for a mahjong table and the share panels shown after
 * it. Func_InitView runs once to look up proxies, cache panels, card slots and per-seat score
 * rows, and wire buttons and animation listeners. Func_ShowUI then runs for each settlement: it
 * fills the winner titles, fan list, hand layout and scores, or goes straight to scores and
 * Func_WaitForEffect when nobody won. Func_InitFans stores the total fan count in _allFan and the
 * room in gRoom, and it can call Func_InitShareNormal or Func_InitShareMatch, which read those
 * fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelleVex;
using Common;
using RenvoVio.BaseCom;

namespace CalneLor
{
    public class MengCunSettlementView : GASettlementBaseView
    {
        /// <summary>
        /// The game proxy cast to the MengCun subclass; Func_InitFans uses only its Fans count to
        /// choose a layout, while the fan entries themselves are read through gProxy.
        /// </summary>
        protected MengCunMahjongGameProxy cxg;
        /// <summary>
        /// 栓牌
        /// </summary>
        protected GameObject _zaCard;

        /// <summary>
        /// The constructor only passes root to the base view; all lookups and wiring happen later
        /// in Func_InitView.
        /// </summary>
        public MengCunSettlementView(Transform root)
            : base(root)
        {
        }

        public override void Func_ShowUI()
        {
            // Every panel is hidden first so nothing from the previous settlement stays visible,
            // and the branches below switch on only what they need.
            this.Func_SetGiveUpButtonState(false);

            _panelfan.gameObject.SetActive(false);
            _panelfen.gameObject.SetActive(false);
            _panelNormal.gameObject.SetActive(false);
            _panelShare.gameObject.SetActive(false);
            _panelLiu.gameObject.SetActive(false);
            _panelCard.gameObject.SetActive(false);
            _view.SetActive(true);


            // A settlement that is not initialised skips straight to the end screen, and nothing
            // below runs.
            if (gProxy.CurInfo.IsInit == false)
            {
                Func_ShowEnd();
                return;
            }

            // With neither a winner nor a discarder the round has no winning hand, so only the
            // score panel is prepared. Func_InitScore then hides every seat row, because each row
            // needs WinSite != -1.
            if (gProxy.CurInfo.WinSite == -1 && gProxy.CurInfo.LoseSite == -1)
            {
                Func_ToggleFenBg(false);
                Func_InitScore();

                _panelfan.gameObject.SetActive(false);
                _panelCard.gameObject.SetActive(false);

                Func_WaitForEffect();
                return;
            }

            #region 标题显示

            // Seat values are cast straight to GAPlayerSite to index Players, so WinSite and
            // LoseSite have to be valid seat numbers whenever they are not -1.
            UILabel t1_1 = _panelfan.Find("Label_win").GetComponent<UILabel>();

            if (gProxy.CurInfo.WinSite != -1)
            {
                GAPlayerSite tsite = (GAPlayerSite)gProxy.CurInfo.WinSite;
                string name = this.gProxy.Players[tsite].username;
                t1_1.text = "胡牌者：" + name;
            }

            // With a discarder the win label keeps the prefix set above. Without one the lose
            // label is cleared and the win label gets a different prefix. WinSite is safe to use
            // in the else branch because the early return above ruled out both sites being -1.
            UILabel t1_2 = _panelfan.Find("Label_lose").GetComponent<UILabel>();
            if (gProxy.CurInfo.LoseSite != -1)
            {
                GAPlayerSite tsite = (GAPlayerSite)gProxy.CurInfo.LoseSite;
                string name = this.gProxy.Players[tsite].username;
                t1_2.text = "放炮者：" + name;
            }
            else
            {
                t1_2.text = string.Empty;
                GAPlayerSite tsite = (GAPlayerSite)gProxy.CurInfo.WinSite;
                string name = this.gProxy.Players[tsite].username;
                t1_1.text = "自摸者：" + name;
            }
            #endregion

            // Fans are built before the cards and scores. Func_InitFans stores _allFan and gRoom,
            // and it may open a share panel.
            Func_InitFans();

            Func_InitCards();

            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.SettlementTitleCardShape);

            Func_InitScore();

            // The fan panel is shown and the score panel stays hidden; the score panel's friend
            // container is also switched off here.
            _panelfan.gameObject.SetActive(true);
            _panelfen.gameObject.SetActive(false);
            _panelfen.Find("Container_friend").gameObject.SetActive(false);
        }



        /// <summary>
        /// 初始化视图
        /// </summary>
        public override void Func_InitView()
        {
            // Proxies are fetched by their registered names. cxg and gProxy both come from
            // "MahjongGameProxy" but are held as two different types.
            cxg = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as MengCunMahjongGameProxy;

            // 分数
            _tScore = new Dictionary<GAPlayerSite, Transform>();
            // Both dictionaries are refilled further down, one entry per GAPlayerSite value, from
            // the score panel children.
            _tPosition = new Dictionary<GAPlayerSite, Vector3>();
            pProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            proxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            // Func_InitUI runs before any lookup below; _panelfen, _panelfan, _panelCard and _view
            // are read from here on but never assigned in this method.
            Func_InitUI();

            // 流局
            _panelLiu = _view.transform.Find("Panel_liu");

            //顶牌、放炮、自摸分享界面
            _panelNormal = _view.transform.Find("Panel_share_normal");

            // 排名分享界面
            _panelShare = _view.transform.Find("Panel_share");

            // 分结算
            _panelfen.Find("0/Label_gold").GetComponent<UILabel>().text = string.Empty;
            #region 按钮
            // 继续按钮
            GameObject goon = _panelfen.Find("btn_goon").gameObject;
            // The label is anchored to its own button, so it follows the button's size and
            // position.
            UILabel goonLabel = goon.transform.Find("Label").GetComponent<UILabel>();
            goonLabel.SetAnchor(goon.transform);

            // Each button's tween callback goes to Func_Continue or Func_BackHall. Both buttons
            // start inactive.
            EffectButtonEvent eGoon = EffectButtonEvent.Get(goon);
            eGoon.IsPressTruePlaySound = false;
            eGoon.SetTarget(goon, goon);
            eGoon.SetPlayTweenFinishCallBackWithObj(Func_Continue);
            goon.SetActive(false);

            // 返回游戏大厅
            GameObject returnBtn = _panelfen.Find("btn_return").gameObject;
            UILabel returnLbl = returnBtn.transform.Find("Label").GetComponent<UILabel>();
            returnLbl.SetAnchor(returnBtn.transform);

            EffectButtonEvent eReturn = EffectButtonEvent.Get(returnBtn);
            eReturn.IsPressTruePlaySound = false;
            eReturn.SetTarget(returnBtn, returnBtn);
            eReturn.SetPlayTweenFinishCallBackWithObj(Func_BackHall);
            returnBtn.gameObject.SetActive(false);
            #endregion

            #region 玩家牌

            // Hand slots are keyed by the child names under "card". The card code indexes them as
            // "1" to "14", with "14" holding the winning tile, and each value is the sprite on the
            // slot's first child.
            _cards = new Dictionary<string, UISprite>();
            foreach (Transform child in this._panelCard.Find("card"))
            {
                _cards.Add(child.name, child.GetChild(0).GetComponent<UISprite>());
            }
            // These are prefabs. Meld groups are cloned from them under "down": the three-tile one
            // by default and the four-tile one when a meld has four tiles.
            _downGroup = this._panelCard.Find("down").gameObject;
            _threeCard = this._panelCard.Find("3card").gameObject;
            _fourCard = this._panelCard.Find("4card-1").gameObject;
            #endregion

            // Only the first "background" child that has children is used; its inner background
            // sprite is anchored to fill the whole fan panel.
            foreach (Transform child in _panelfan)
            {
                if (child.name.Equals("background") && child.childCount != 0)
                {
                    child.Find("background").GetComponent<UISprite>().SetAnchor(_panelfan.gameObject, 0,0,0,0);
                    break;
                }
            }

            #region 番结算
            // The four center containers hold 12, 15, 18 or 21 fan slots. Func_InitFans picks one
            // by fan count, so all of them start hidden, with _center12 as the default.
            _itemZm = _panelfan.Find("item_zimo").gameObject;
            _center12 = _panelfan.Find("center12");
            _center15 = _panelfan.Find("center15");
            _center18 = _panelfan.Find("center18");
            _center21 = _panelfan.Find("center21");

            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);
            _center = _center12;

            // Each seat's score row is the score-panel child named by the seat's integer value,
            // for example "0" for the seat whose enum value is 0. Its starting local position is
            // also stored.
            foreach (GAPlayerSite seId in Enum.GetValues(typeof(GAPlayerSite)))
            {
                Transform t = _panelfen.Find((int)seId + "");
                _tScore.Add(seId, t);
                _tPosition.Add(seId, t.localPosition);
            }

            // Animation events can be hooked only after _panelfan and _panelCard are resolved,
            // because the listeners are looked up under them.
            InitAnimationEvent();
            #endregion

            // The score background's bg sprite is anchored with zero margins so it fills the score
            // panel.
            _panelfenBg = _panelfen.transform.Find("background");
            _panelfenBg.Find("bg").GetComponent<UISprite>().SetAnchor(_panelfen.gameObject, 0, 0, 0, 0);

            #region 分享按钮
            // The fan panel's share buttons go to Func_NormalShare, and the ranking share panel's
            // buttons go to ClickShare.
            GameObject btnwx = _panelfan.Find("Container_share/btn_wx").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnwx, true, Func_NormalShare);

            GameObject btnpyq = _panelfan.Find("Container_share/btn_pyq").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnpyq, true, Func_NormalShare);

            GameObject btnwx1 = _panelShare.Find("Container_share/btn_wx").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnwx1, true, ClickShare);

            GameObject btnpyq1 = _panelShare.Find("Container_share/btn_pyq").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnpyq1, true, ClickShare);

            GameObject btnsave = _panelShare.Find("Container_share/btn_save").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnsave, true, ClickShare);

            GameObject btnsavepc = _panelShare.Find("Container_share/btn_savepc").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnsavepc, true, ClickShare);

            GameObject btnexit = _panelShare.Find("Container_share/btn_exit").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnexit, true, ClickShare);

            // The save buttons on the fan panel go through Func_NormalShare, like the share
            // buttons.
            GameObject btnsave1 = _panelfan.Find("Container_save/btn_save").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnsave1, true, Func_NormalShare);

            GameObject btnsavepc1 = _panelfan.Find("Container_save/btn_savepc").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnsavepc1, true, Func_NormalShare);
            #endregion
            
            #region 我的结算界面显示
            // The personal summary row starts hidden; Func_InitScore shows it only when GameType
            // is 0.
            _myInfo = _panelfen.Find("Container_normal");
            _myInfo.gameObject.SetActive(false);
            _myInfo.Find("icon_huafei").GetComponent<UITexture>().mainTexture =
                     GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");

            //封顶标牌
            _panelfen.Find("Label_fengding").gameObject.SetActive(false);
            #endregion

            // 设置二维码
            this._code = Main.instance.Texture2dQrCode(GAAssetsManager.Instance.SvrConfig[GASvrConfigKey.dl_app_link].url);

            // 放弃
            fgiveup = _panelfen.Find("Container_friend/btn_giveup").gameObject;
            // Give-up and ready buttons in the friend container use the false form of
            // SetButtonCallBack, while the share buttons above pass true.
            EffectButtonEvent.SetButtonCallBack(fgiveup, false, Func_ClickGiveUp);

            //再来一局
            GameObject goReady = _panelfen.Find("Container_friend/btn_ready").gameObject;
            EffectButtonEvent.SetButtonCallBack(goReady, false, ClickReady);


            // The give-up label and the default icon are cached for later use; GameType 5 rows
            // show _defaulticon until their web image loads.
            _lbGiveUp = fgiveup.transform.Find("Label").GetComponent<UILabel>();

            _defaulticon = _view.transform.Find("default_icon").GetComponent<UITexture>().mainTexture;

            // The share and save button positions are fixed after all wiring, so they overwrite
            // whatever the layout had.
            ShareBtnPosition();
        }

        /// <summary>
        /// 动画事件
        /// </summary>
        protected override void InitAnimationEvent()
        {
            // 标题
            AnimationEventListener.Get(_panelfan.Find("title").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_top").gameObject).callBack -= Func_FinishTop;
            AnimationEventListener.Get(_panelfan.Find("guoguang").gameObject).callBack -= Func_Finish; //标题特效
            AnimationEventListener.Get(_panelCard.Find("card").gameObject).callBack -= Func_Finish;//已获得的牌逐渐显示
            AnimationEventListener.Get(_panelfan.Find("bg_cebter").gameObject).callBack -= Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_down").gameObject).callBack -= Func_FinishDown;
            AnimationEventListener.Get(_panelfan.Find("zimo_2/zimo_2").gameObject).finish -= Func_FinishFan;
            AnimationEventListener.Get(_panelfen.gameObject).finish -= Func_MoveFinish;

            // The removals above make these additions leave exactly one subscription per handler,
            // even if this method runs more than once; removing a handler that is not attached
            // does nothing.
            AnimationEventListener.Get(_panelfan.Find("title").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_top").gameObject).callBack += Func_FinishTop;
            AnimationEventListener.Get(_panelfan.Find("guoguang").gameObject).callBack += Func_Finish; //标题特效
            AnimationEventListener.Get(_panelCard.Find("card").gameObject).callBack += Func_Finish;//已获得的牌逐渐显示
            AnimationEventListener.Get(_panelfan.Find("bg_cebter").gameObject).callBack += Func_Finish;
            AnimationEventListener.Get(_panelfan.Find("bg_down").gameObject).callBack += Func_FinishDown;
            AnimationEventListener.Get(_panelfan.Find("zimo_2/zimo_2").gameObject).finish += Func_FinishFan;
            AnimationEventListener.Get(_panelfen.gameObject).finish += Func_MoveFinish;

        }

        private void ShareBtnPosition()
        {
            // These are fixed NGUI local coordinates. The WeChat and Moments buttons sit mirrored
            // at ±354 on the same row, and btn_save and btn_savepc share the same spot.
            _panelfan.Find("Container_share/btn_wx").localPosition = new Vector3(-354, -260);
            _panelfan.Find("Container_share/btn_pyq").localPosition = new Vector3(354, -260);
            _panelfan.Find("Container_share/progress").localPosition = new Vector3(200, -256);
            _panelfan.Find("Container_share/Sprite").localPosition = new Vector3(269, -184);

            _panelfan.Find("Container_save/btn_save").localPosition = new Vector3(354, -260);
            _panelfan.Find("Container_save/btn_savepc").localPosition = new Vector3(354, -260);
            _panelfan.Find("Container_save/progress").localPosition = new Vector3(200, -256);
        }

        public override void Func_InitScore()
        {
            // flag is true only for GameType 0, and it decides whether the cap label shows for a
            // winning round.
            bool flag = this.proxy.GameType == 0;
            Func_ToggleFenBg(true);
            UIFont goldWinFont = _panelfen.Find("Label_win").GetComponent<UILabel>().bitmapFont;
            UIFont goldLoseFont = _panelfen.Find("Label_lose").GetComponent<UILabel>().bitmapFont;

            UILabel fengding = _panelfen.Find("Label_fengding").GetComponent<UILabel>();

            // limit stays 0 unless score_para has more than 12 entries; then index 12 is the cap
            // shown in the label, and a cap of 0 or less clears the label.
            _isRoll = false;
            int limit = 0;
            if (GameClient.score_para != null && GameClient.score_para.Length > 12)
            {
                limit = GameClient.score_para[12];
            }

            GABankerProxy bProxy = GameFacade.Instance.RetrieveProxy("BankerProxy") as GABankerProxy;

            if (gProxy.CurInfo.WinSite != -1)
            {
                fengding.gameObject.SetActive(flag);

                if (limit > 0)
                {
                    fengding.text = "[888890]本房封顶:" + limit + "[-]";
                }
                else
                {
                    fengding.text = string.Empty;
                }

                // Panel_effect holds one child per seat, named by seat number. Only the winner's
                // child stays active, and only when the winner's score is above zero. For a
                // two-seat room its R_D and L_D parts are also hidden.
                Transform winAll = _panelfen.Find("Panel_effect");
                if (winAll != null)
                {
                    winAll.gameObject.SetActive(false);
                    // Scores are strings and are converted here, so each entry has to be a valid
                    // integer or Convert.ToInt32 throws.
                    int scoreTemp = System.Convert.ToInt32(this.gProxy.Scores[this.gProxy.CurInfo.WinSite]);
                    foreach (Transform win in winAll)
                    {
                        if (win.name.Equals(string.Empty + this.gProxy.CurInfo.WinSite) && scoreTemp > 0)
                        {
                            win.gameObject.SetActive(true);

                            GameRoom gRoom = GameClient.GetCurGameRoom();
                            if (gRoom != null && gRoom.site_count == 2)
                            {
                                //隐藏特效显示左右克拉多
                                win.Find("R_D").gameObject.SetActive(false);
                                win.Find("L_D").gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            win.gameObject.SetActive(false);
                        }
                    }
                }
            }

            /*分计算*/
            foreach (GAPlayerSite seId in Enum.GetValues(typeof(GAPlayerSite)))
            {
                // Each row starts fully reset: status markers and win, lose and zimo parts are
                // hidden, then bgWin or bgNor is chosen by comparing the seat with WinSite.
                _tScore[seId].gameObject.SetActive(true);

                Transform trWin = _tScore[seId].Find("win");
                Transform trLose = _tScore[seId].Find("lose");
                Transform trZiMo = _tScore[seId].Find("zimo");
                GameObject bankruptcyGo = _tScore[seId].Find("bankruptcy").gameObject;
                GameObject unbankruptcyGo = _tScore[seId].Find("unbankruptcy").gameObject;

                bankruptcyGo.SetActive(false);
                unbankruptcyGo.SetActive(false);

                trWin.gameObject.SetActive(false);
                trLose.gameObject.SetActive(false);
                trZiMo.gameObject.SetActive(false);

                //显示赢家
                _tScore[seId].Find("bgWin").gameObject.SetActive((int)seId == gProxy.CurInfo.WinSite);
                //显示非赢家
                _tScore[seId].Find("bgNor").gameObject.SetActive((int)seId != gProxy.CurInfo.WinSite);

                //设置分数及逐级滚动.

                if (this.gProxy.Players.ContainsKey(seId) && gProxy.CurInfo.WinSite != -1)
                {
                    // A row is filled only when the seat has a player and there is a winner;
                    // otherwise the whole row is hidden in the else branch below.
                    int scoreTemp = System.Convert.ToInt32(this.gProxy.Scores[(int)seId]);

                    UILabel pName = _tScore[seId].Find("Label_name").GetComponent<UILabel>();
                    pName.text = this.gProxy.Players[seId].username;
                    UILabel pLV = _tScore[seId].Find("Label_lv").GetComponent<UILabel>();
                    pLV.text = string.Empty;

                    UILabel pAllGold = _tScore[seId].Find("Label_gold").GetComponent<UILabel>();
                    pAllGold.gameObject.SetActive(false);
                    // Shows the balance before this round: current money minus this round's score.
                    // For example, money 5000 and score -300 give 5300. The label is hidden just
                    // above, so the value is only staged here.
                    pAllGold.text = (this.gProxy.Players[seId].getCurMoney() - scoreTemp).ToString();
                    UILabel pGold = _tScore[seId].Find("Label_+-").GetComponent<UILabel>();
                    pGold.text = "0";
                    pGold.gameObject.SetActive(true);
                    // The change label starts at "0" in a fixed position, which leaves the real
                    // number for a later step.
                    pGold.transform.localPosition = new Vector3(54, 45, 0);
                    UILabel pDownLab = _tScore[seId].Find("Label_down").GetComponent<UILabel>();
                    int score = System.Convert.ToInt32(this.gProxy.Scores[(int)seId]);
                    // Font choice: any score string with a minus sign uses the lose font, a
                    // positive score uses the win font, and zero also falls through to the lose
                    // font.
                    if (this.gProxy.Scores[(int)seId].Contains("-"))
                    {
                        pGold.bitmapFont = goldLoseFont;
                    }
                    else if (score > 0)
                    {
                        pGold.bitmapFont = goldWinFont;
                    }
                    else
                    {
                        pGold.bitmapFont = goldLoseFont;
                    }
                    string banker = string.Empty;
                    // When GameType is not 4, the banker proxy builds the seat's banker text. For
                    // GameType 4 the two friend money labels are hidden instead and banker stays
                    // empty.
                    if (proxy.GameType != 4)
                    {
                        banker = bProxy.Func_GetString(seId, seId == gProxy.BankerPositiion);
                    }
                    else
                    {
                        UILabel money0 = _tScore[seId].Find("Label_friend_green").GetComponent<UILabel>();
                        money0.gameObject.SetActive(false);

                        UILabel money1 = _tScore[seId].Find("Label_friend_red").GetComponent<UILabel>();
                        money1.gameObject.SetActive(false);
                    }

                    if (gProxy.CurInfo.WinSite != -1)
                    {
                        string tab1 = "\n";
                        // A newline between the banker text and the kong counts is added only when
                        // both the banker text and the MingGang list are non-empty.
                        if (banker.Equals(string.Empty) || gProxy.MingGang.Count == 0)
                        {
                            tab1 = string.Empty;
                        }
                        string strGang = string.Empty;
                        int seIdInt = (int)seId;
                        // Kong counts are read only when the list is long enough for this seat,
                        // and zero counts produce no text. If a seat has 2 exposed and 1 concealed
                        // kong, the two parts are joined by four spaces, each with its count in
                        // the 9f8345 NGUI colour tag.
                        if (gProxy.MingGang.Count > seIdInt)
                        {
                            strGang = gProxy.MingGang[seIdInt] == 0 ? string.Empty : "明杠[9f8345] X " + gProxy.MingGang[seIdInt] + "[-]";
                        }

                        string gangAn = string.Empty;
                        if (gProxy.AnGang.Count > seIdInt)
                        {
                            gangAn = gProxy.AnGang[seIdInt] == 0 ? string.Empty : (!strGang.Equals(string.Empty) ? "    " : string.Empty) + "暗杠[9f8345] X " + gProxy.AnGang[seIdInt] + "[-]";
                        }
                        // The whole line is wrapped in an NGUI colour tag, and the closing [-]
                        // ends it.
                        pDownLab.text = "[888890]" + banker + tab1 + strGang + gangAn + "[-]";

                    }
                    else
                    {
                        pDownLab.text = "[888890]" + banker + "[-]";
                    }

                    //  破产没钱的
                    if (this.gProxy.CurInfo.BankruptcyInfo != null &&
                        this.gProxy.CurInfo.BankruptcyInfo.Count > 0)
                    {
                        // Bankruptcy codes per seat: 1 shows the bankrupt marker, 2 shows the
                        // other marker, and 0 or any other value leaves both hidden. The list must
                        // have an entry for every seat index that reaches here.
                        switch (this.gProxy.CurInfo.BankruptcyInfo[(int)seId])
                        {
                            case 0:
                                {
                                    break;
                                }
                            case 1:
                                {
                                    bankruptcyGo.SetActive(true);
                                    break;
                                }
                            case 2:
                                {
                                    unbankruptcyGo.SetActive(true);
                                    break;
                                }
                        }
                    }

                    // A head_img of "0" means no portrait id, so a default id is chosen by sex,
                    // with 1 for one sex and 0 otherwise. Both paths left-pad the id to nine
                    // digits, for example "123" becomes "000000123", before the texture lookup.
                    string strHeadIcon = gProxy.Players[seId].head_img.ToString();
                    if (strHeadIcon.Equals("0"))
                    {
                        strHeadIcon = Func_SetHeadIcon(gProxy.Players[seId].userSex == 1 ? 1 : 0);
                        strHeadIcon = strHeadIcon.PadLeft(9, '0');

                        Texture2D curT2d = GAHeadPortraitView.Func_FindHeadIconToID(strHeadIcon);
                        _tScore[seId].Find("icon").GetComponent<UITexture>().mainTexture = curT2d;
                    }
                    else
                    {
                        strHeadIcon = strHeadIcon.PadLeft(9, '0');
                        _tScore[seId].Find("icon").GetComponent<UITexture>().mainTexture =
                           GAHeadPortraitView.Func_FindHeadIconToID(strHeadIcon);
                    }

                    //话费
                    if (this.proxy.GameType == 5)
                    {
                        // For GameType 5 the normal icon is hidden and iconfriend shows the
                        // default texture. A web image is loaded only when wx_userimg is neither
                        // empty nor "-".
                        _tScore[seId].Find("icon").gameObject.SetActive(false);
                        UITexture face = _tScore[seId].Find("iconfriend").GetComponent<UITexture>();
                        face.mainTexture = _defaulticon;
                        string img = gProxy.Players[seId].wx_userimg;
                        if (!string.IsNullOrEmpty(img) && !img.Equals("-"))
                        {
                            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(face.gameObject, img);
                        }
                    }
                }
                else
                {
                    // Seats with no player, and every seat when nobody won, have their row hidden.
                    _tScore[seId].gameObject.SetActive(false);
                }

            }

            _myInfo.gameObject.SetActive(false);
            // The personal summary reuses the balance-before-round rule for MySite and shows
            // settlementFontCarb in the huafei label.
            if (proxy.GameType == 0)
            {
                _myInfo.gameObject.SetActive(true);
                UILabel myMoney = _myInfo.Find("Label_gold").GetComponent<UILabel>();

                var score = System.Convert.ToInt32(this.gProxy.Scores[(int)GAPlayerSite.MySite]);
                myMoney.text = (this.gProxy.Players[GAPlayerSite.MySite].getCurMoney() - score).ToString();
                UILabel huafei = _myInfo.Find("Label_huafei").GetComponent<UILabel>();
                huafei.text = gProxy.settlementFontCarb.ToString();
            }
        }

        /// <summary>
        ///  刷新番数
        /// </summary>
        protected override void Func_InitFans()
        {
            // The old fan items and panel children are cleared first, because new items are cloned
            // into the same slots each time.
            Func_ResetFan();

            Vector3 spaceV = _panelfan.Find("space").localPosition;
            GameObject itemLeast = null;
            _allFan = 0;

            GameObject item12 = _panelfan.Find("item12").gameObject;
            GameObject item15 = _panelfan.Find("item15").gameObject;
            GameObject item18 = _panelfan.Find("item18").gameObject;
            GameObject item21 = _panelfan.Find("item21").gameObject;

            GameObject item = item12;
            // Chooses a container by fan count: up to 12 uses center12, 13 to 15 uses center15, 16
            // to 18 uses center18, and more than 18 uses center21. For example, 14 fans pick
            // _center15 and the item15 prefab.
            int count = cxg.Fans.Count;
            if (count < 13)
            {
                _center = _center12;
                item = item12;
            }
            else if (count > 12 && count < 16)
            {
                _center = _center15;
                item = item15;
            }
            else if (count > 15 && count < 19)
            {
                _center = _center18;
                item = item18;
            }
            else
            {
                _center = _center21;
                item = item21;
            }

            // index counts the filled slots, and pAe holds the listener of the previous item so
            // the next one can be chained to it.
            int index = 0;
            AnimationEventListener pAe = null;

            // The handler is removed before being added, so each showing keeps a single
            // subscription to Func_FinishArrow.
            AnimationEventListener.Get(_panelfan.Find("arrow").gameObject).callBack -= Func_FinishArrow;
            // Removing before adding keeps the arrow's handler single across repeated settlements.
            AnimationEventListener.Get(_panelfan.Find("arrow").gameObject).callBack += Func_FinishArrow;
            foreach (var fansKey in this.gProxy.Fans.Keys)
            {
                // When there are more fans than slots the method returns here, which also skips
                // the bg_down hookup, the total, the sound and the share checks below.
                if (index > (_center.childCount - 1))
                {
                    return;
                }
                _center.gameObject.SetActive(true);
                // Each fan is a clone of the chosen prefab placed under slot "item<index>", and
                // the clone is named by its fan key.
                GameObject item_fan = NGUITools.AddChild(_center.Find("item" + index).gameObject, item);
                item_fan.name = fansKey;

                AnimationEventListener ae = item_fan.transform.Find("fan_effect").GetComponent<AnimationEventListener>();
                AnimationEventListener.Get(ae.gameObject).callBack -= Func_Finish;
                AnimationEventListener.Get(ae.gameObject).callBack += Func_Finish;
                ae.gameObject.SetActive(true);
                item_fan.transform.parent.gameObject.SetActive(true);
                // Builds a chain of animation lists. bg_cebter's list gets the first item and the
                // container, each earlier item's fan_effect list gets the next item, and after the
                // loop the last one gets bg_down. With three fans the order is bg_cebter, item0,
                // item1, item2, bg_down.
                if (pAe == null) //开始播番放事动画
                {
                    pAe = ae;
                    AnimationEventListener ae_bg = _panelfan.Find("bg_cebter").GetComponent<AnimationEventListener>();
                    ae_bg.list.Clear();
                    ae_bg.list.Add(item_fan);
                    ae_bg.list.Add(_center.gameObject);
                }
                else
                {
                    pAe.list.Clear();
                    pAe.list.Add(item_fan);
                    pAe = ae;
                }


                string cName = this.gProxy.Fans[fansKey];

                //名牌
                string[] nameFans = fansKey.Split(" ".ToCharArray());
                // Fan keys are split on spaces: the first part is the name and the second, if
                // there is one, is the count label. A key with no space leaves the count label
                // empty.
                UILabel pName = item_fan.transform.Find("item/Label_name").GetComponent<UILabel>();
                pName.text = nameFans[0];

                UILabel pFan = item_fan.transform.Find("item/Label_count").GetComponent<UILabel>();
                pFan.text = nameFans.Length > 1 ? nameFans[1] : string.Empty;

                UILabel pFanValue = item_fan.transform.Find("item/Label_fan").GetComponent<UILabel>();
                // The display text comes from text id 240013 with the fan value as its argument.
                pFanValue.text = GATextManager.Instance.GetByID("240013", cName);

                //番数
                int fan = System.Convert.ToInt32(this.gProxy.Fans[fansKey]);
                _allFan += fan;

                itemLeast = item_fan;

                // Each item is left inactive after it is set up; the listener lists above decide
                // the order it follows.
                item_fan.SetActive(false);
                index++;
            }
            // pAe is null only when there are no fans, and then bg_down is not added to any list.
            if (pAe != null)
            {
                pAe.list.Clear();
                pAe.list.Add(_panelfan.Find("bg_down").gameObject);
            }

            // The total label's scale tween is rewound and re-enabled so it plays again for each
            // settlement.
            UILabel labelTotle = _panelfan.Find("Label_totle").GetComponent<UILabel>();
            TweenScale totleZoomUI = labelTotle.GetComponent<TweenScale>();
            totleZoomUI.ResetToBeginning();
            totleZoomUI.enabled = true;


            // Without a discarder the total is doubled. For example, fans of 2 and 3 give 5, or 10
            // when there is no discarder.
            if (gProxy.CurInfo.LoseSite == -1)
            {
                _allFan *= 2;
            }
            Main.instance.StartCoroutine(Func_PlayFamsSound(0.3f));

            // gRoom is stored in a field here, and the two share builders read it afterwards.
            gRoom = GameClient.GetCurGameRoom();

            // With no current room, or room_Type 5, no share panel is prepared.
            if (gRoom == null || gRoom.room_Type == 5)
            {
                return;
            }


            if (!gRoom.IsMatchRoom())
            {
                // Outside match rooms the normal share opens only when the local seat won and the
                // doubled total reaches MahjongShareLimit.
                if (_allFan >= gProxy.MahjongShareLimit
                    && gProxy.CurInfo.WinSite == (int)GAPlayerSite.MySite)
                {

                    Func_InitShareNormal();
                }
            }
            else
            {
                // 比赛
                if (gRoom.room_Type != (int)GAGameRoomType.INVITEGAME)
                {
                    // In non-invite match rooms the match share opens only when the match has
                    // ended and the first entry of last_paiming is 1.
                    MatchInfo minfo = GameClient.GetCurMatchInfo();
                    if (minfo.IsEnd && minfo.last_paiming[0] == 1)
                    {
                        Func_InitShareMatch();
                    }
                }
            }
        }


        protected override void Func_ResetFan()
        {
            // HideChild destroys the cloned fan items under every slot of all four containers, so
            // the next run starts from empty slots.
            this.HideChild(_center12);
            this.HideChild(_center15);
            this.HideChild(_center18);
            this.HideChild(_center21);

            //清除之前显示的番
            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);

            // The fan panel is turned off, and then all its children except title, background and
            // space are deactivated. Those three stay active so they are ready when the panel is
            // shown again.
            _panelfan.gameObject.SetActive(false);

            foreach (Transform child in _panelfan)
            {
                if (child.name.Equals("title") || child.name.Equals("background") || child.name.Equals("space"))
                {
                    child.gameObject.SetActive(true);
                    continue;
                }
                child.gameObject.SetActive(false);
            }

            // The card panel and the winning tile slot "14" are hidden until the settlement
            // animation reaches them.
            this._panelCard.gameObject.SetActive(false);
            this._panelCard.Find("card/14").gameObject.SetActive(false);
        }


        /// <summary>
        /// 刷新玩家牌
        /// </summary>
        protected override void Func_InitCards()
        {
            // Layout constants in NGUI units: melds start at x = 62, y = 126, and each is 130
            // wide. gap1 is the normal spacing, and a four-tile meld adds gap on each side.
            int offset = 62;
            int top = 126;
            int itemW = 130;
            int itemW2 = 130;
            int gap = 15;
            int gap1 = 5;
            int curW = 0;
            Vector3 sc = _threeCard.transform.localScale;
            float scale = sc.x;
            if (this.gProxy.CurInfo.WinSite != -1)
            {
                // Cards is split on "_" into groups. Each group before the last is a meld written
                // as a type code followed by tile sprite names, separated by commas; the last
                // group is the hand, sprite names only.
                string[] cards = this.gProxy.CurInfo.Cards.Split("_".ToCharArray());
                int startShowUi = 0;
                // Old meld clones are destroyed first. Unity's Destroy is deferred to the end of
                // the frame, so childCount stays stable while this loop runs.
                for (int i = 0; i < this._downGroup.transform.childCount; i++)
                {
                    GameObject.Destroy(this._downGroup.transform.GetChild(i).gameObject);
                }
                // Every hand slot is turned back on before melds hide some of them again.
                foreach (var tempspr in this._cards.Values)
                {
                    tempspr.transform.parent.gameObject.SetActive(true);
                }
                for (int i = 0; i < cards.Length; i++)
                {
                    string[] ss = cards[i].Split(",".ToCharArray());

                    //最后一组牌是14张
                    string[] spriteNames = null;

                    string cardType = string.Empty;
                    if (i == cards.Length - 1)
                    {
                        spriteNames = ss;
                    }
                    else
                    {
                        // The type code at index 0 is dropped. For example, "2,a,b,c" gives type
                        // "2" and sprites a, b and c.
                        spriteNames = new string[ss.Length - 1];

                        int ssI = 0;
                        for (int ssSub = 1; ssSub < ss.Length; ssSub++)
                        {
                            spriteNames[ssI] = ss[ssSub];
                            ssI++;
                        }

                        cardType = ss[0];
                    }

                    if (i != (cards.Length - 1))
                    {
                        // Each meld hides three hand slots from the front. The first meld hides 1
                        // to 3 and the second hides 4 to 6, and a four-tile meld still hides only
                        // three.
                        for (int x = startShowUi + 1; x < (startShowUi + 4); x++)
                        {
                            this._cards[Convert.ToString(x)].transform.parent.gameObject.SetActive(false);
                        }
                        startShowUi = startShowUi + 3;

                        itemW2 = itemW;
                        GameObject target = _threeCard;
                        // A four-tile meld uses the four-tile prefab, and type "1" switches to
                        // _zaCard with a 90 unit width, whatever the tile count.
                        if (spriteNames.Length == 4)
                        {
                            target = _fourCard;
                            itemW2 = 130;
                        }

                        if (cardType == "1")
                        {
                            target = _zaCard;
                            itemW2 = 90;
                        }

                        //添加进牌对象池
                        GameObject newItemCard = this.Func_CreateCard(target, spriteNames, this._downGroup.transform, cardType);
                        // The clone takes the prefab's scale.
                        newItemCard.transform.localScale = target.transform.localScale;

                        // Positions run left to right. For three-tile, four-tile and three-tile
                        // melds in that order: the first goes at 62 with curW 192, the second at
                        // 192+5+15 = 212 with curW 192+5+130+30 = 357, and the third at 362 with
                        // curW 492.
                        if (curW == 0)
                        {
                            newItemCard.transform.localPosition = new Vector3(offset, top);
                            if (spriteNames.Length == 4) { curW = offset + itemW2 + gap; }
                            else { curW = offset + itemW2; }

                        }
                        else
                        {
                            if (spriteNames.Length == 4)
                            {
                                newItemCard.transform.localPosition = new Vector3(curW + gap1 + gap, top);
                                curW = curW + gap1 + itemW2 + gap * 2;
                            }
                            else
                            {
                                newItemCard.transform.localPosition = new Vector3(curW + gap1, top);
                                curW = curW + gap1 + itemW2;
                            }

                        }


                    }
                    else   //最后一组牌是14张
                    {
                        // The hand group has the winning tile removed once; List.Remove takes only
                        // the first match. The rest fill the slots after the hidden ones. For
                        // example, with two melds, slots 7 onward get the remaining tiles.
                        List<string> card14Temp = new List<string>();
                        card14Temp.AddRange(spriteNames);
                        card14Temp.Remove(this.gProxy.CurInfo.CurCard);

                        for (int x = 1; x <= card14Temp.Count; x++)
                        {
                            this._cards[Convert.ToString((startShowUi + x))].spriteName = card14Temp[x - 1];
                        }
                    }

                }
                // Slot "14" always shows CurCard. The panel and that slot are left inactive here,
                // for the card animation listener set in InitAnimationEvent to handle.
                this._cards["14"].spriteName = this.gProxy.CurInfo.CurCard;
                _panelCard.gameObject.SetActive(false);
                _cards["14"].transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clones the meld prefab under parent and fills each child "1/Sprite", "2/Sprite" and so
        /// on, in order, from spriteNames. The prefab's child count sets how many names are read.
        /// </summary>
        protected override GameObject Func_CreateCard(GameObject target, string[] spriteNames, Transform parent, string cardType)
        {
            GameObject obj = GameObject.Instantiate<GameObject>(target);
            obj.transform.parent = parent;
            obj.SetActive(true);
            int tempCount = obj.transform.childCount;
            for (int i = 0; i < tempCount; i++)
            {
                Transform tTemp = obj.transform.Find((i + 1) + "/Sprite");
                UISprite tsTmp = tTemp.GetComponent<UISprite>();
                // For type "3", every tile except the last has its face sprite disabled and its
                // frame switched to the back-face sprite, so only the final tile shows its face.
                if (cardType == "3" && i != tempCount - 1)
                {
                    tsTmp.enabled = false;
                    tsTmp.transform.parent.GetComponent<UISprite>().spriteName = "背面";
                }
                else tsTmp.spriteName = spriteNames[i];

            }

            return obj;
        }

        /// <summary>
        /// 等待动画播放完成后执行其他
        /// </summary>
        protected override void Func_WaitForEffect()
        {
            // Clears every fan slot and container without destroying the clones; Func_ResetFan
            // destroys them on the next run.
            _panelLiu.gameObject.SetActive(false);

            //清除之前显示的番
            int count = _center12.childCount;

            for (int i = 0; i < count; i++)
            {
                _center12.GetChild(i).gameObject.SetActive(false);
            }
            count = _center15.childCount;

            for (int i = 0; i < count; i++)
            {
                _center15.GetChild(i).gameObject.SetActive(false);
            }
            count = _center18.childCount;

            for (int i = 0; i < count; i++)
            {
                _center18.GetChild(i).gameObject.SetActive(false);
            }
            count = _center21.childCount;

            for (int i = 0; i < count; i++)
            {
                _center21.GetChild(i).gameObject.SetActive(false);
            }

            _center12.gameObject.SetActive(false);
            _center15.gameObject.SetActive(false);
            _center18.gameObject.SetActive(false);
            _center21.gameObject.SetActive(false);

            // Marks the settlement as no longer playing before handing control on.
            this.gProxy.SettlementPlaying = false;

            gRoom = GameClient.GetCurGameRoom();
            // room_Type 5 rooms go to Func_ShowFriendLiuJu and never call next.
            if (gRoom != null && gRoom.room_Type == 5)
            {
                // 话费
                this.Func_ShowFriendLiuJu();
                return;
            }

            // next is an optional continuation; when it is null the flow simply stops here.
            if (this.next != null)
            {
                this.next();
            }
        }

        /// <summary>
        /// 顶牌、放炮、自摸分享
        /// </summary>
        protected override void Func_InitShareNormal()
        {
            // 设置界面层级
            UIPanel panel = _panelNormal.GetComponent<UIPanel>();
            // Depth 12 puts the share panel above the settlement panels.
            panel.depth = 12;

            // 分享
            bool isInvite = MyTableInfo.IsFirstWxShare();
            // The reward text and icon show only while IsFirstWxShare is true. hall_userinfo[9]
            // equal to 1 clears them in every case.
            UILabel shareLabel = _panelfan.Find("Container_share/Label").GetComponent<UILabel>();
            shareLabel.text = "分享 +1000";
            if (!isInvite)
            {
                shareLabel.text = string.Empty;
                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);
            }
            else
            {

                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(true);
            }

            if (GameClient.hall_userinfo[9] == 1)
            {
                shareLabel.text = string.Empty;
                _panelfan.Find("Container_share/Sprite").gameObject.SetActive(false);

            }

            // The four-seat logo shows unless the game is two-player.
            bool isZJH = !this.gProxy.isTwoPeople;

            GameObject labelset4 = _panelNormal.Find("logo/4").gameObject;
            GameObject labelset2 = _panelNormal.Find("logo/2").gameObject;
            labelset4.SetActive(isZJH);
            labelset2.SetActive(!isZJH);
            UILabel roomInfoLab = _panelNormal.Find("logo/Label").GetComponent<UILabel>();
            string strZHFRoom = string.Empty;
            // The challenge text is added to the grade label only for TIAOZHAN rooms. The grade
            // switch reads the gRoom field stored by Func_InitFans, and grades outside 0 to 4
            // leave the label empty.
            GameRoom g_Room = GameClient.GetCurGameRoom();
            if (g_Room != null && g_Room.room_Type == (int)GAGameRoomType.TIAOZHAN)
            {
                strZHFRoom = "挑战";
            }
            switch (gRoom.room_grade)
            {
                case 0:
                    {
                        roomInfoLab.text = "（新手" + strZHFRoom + "场）";
                        break;
                    }
                case 1:
                    {
                        roomInfoLab.text = "（初级" + strZHFRoom + "场）";
                        break;
                    }
                case 2:
                    {
                        roomInfoLab.text = "（中级" + strZHFRoom + "场）";
                        break;
                    }
                case 3:
                    {
                        roomInfoLab.text = "（高级" + strZHFRoom + "场）";
                        break;
                    }
                case 4:
                    {
                        roomInfoLab.text = "（大师" + strZHFRoom + "场）";
                        break;
                    }
                default:
                    {
                        roomInfoLab.text = string.Empty;
                        break;
                    }
            }

            // Shows the total stored by Func_InitFans, including the doubling when there is no
            // discarder.
            UILabel _fanNum = _panelNormal.Find("label_rank").GetComponent<UILabel>();
            _fanNum.text = _allFan.ToString() + "番";
            // 牌排
            Transform cards = _panelNormal.Find("card/card");
            Transform downCards = _panelNormal.Find("card/down");
            // A local slot map for this panel, separate from the _cards field. Its keys are child
            // names and its values are each child's "Sprite".
            Dictionary<string, UISprite> _cards = new Dictionary<string, UISprite>();
            foreach (Transform child in cards)
            {
                _cards.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());
            }
            // The zimo marker shows only when there is a winner and no discarder.
            if (gProxy.CurInfo.WinSite != -1 &&
                gProxy.CurInfo.LoseSite == -1)
            {
                _panelNormal.Find("zimo").gameObject.SetActive(true);
            }
            else
            {
                _panelNormal.Find("zimo").gameObject.SetActive(false);
            }

            // 牌规
            int offset = 62;
            int top = 126;
            int itemW = 130;
            int itemW2 = 130;
            int gap = 15;
            int gap1 = 5;
            int curW = 0;
            Vector3 sc = _threeCard.transform.localScale;
            float scale = sc.x;
            // The hand is laid out with the same parsing, slot hiding and x-advance rules as
            // Func_InitCards, using this panel's own card containers.
            string[] cards1 = this.gProxy.CurInfo.Cards.Split("_".ToCharArray());
            int startShowUi = 0;
            // Old clones here are also removed with deferred Destroy, so the loop count does not
            // change mid-loop.
            for (int i = 0; i < downCards.childCount; i++)
            {
                GameObject.Destroy(downCards.GetChild(i).gameObject);
            }
            foreach (var tempspr in _cards.Values)
            {
                tempspr.transform.parent.gameObject.SetActive(true);
            }
            for (int i = 0; i < cards1.Length; i++)
            {
                string[] ss = cards1[i].Split(",".ToCharArray());

                //最后一组牌是14张
                string[] spriteNames = null;

                string cardType = string.Empty;
                if (i == cards1.Length - 1)
                {
                    spriteNames = ss;
                }
                else
                {
                    spriteNames = new string[ss.Length - 1];

                    int ssI = 0;
                    for (int ssSub = 1; ssSub < ss.Length; ssSub++)
                    {
                        spriteNames[ssI] = ss[ssSub];
                        ssI++;
                    }

                    cardType = ss[0];
                }

                if (i != (cards1.Length - 1))
                {
                    for (int x = startShowUi + 1; x < (startShowUi + 4); x++)
                    {
                        _cards[Convert.ToString(x)].transform.parent.gameObject.SetActive(false);
                    }
                    startShowUi = startShowUi + 3;

                    itemW2 = itemW;
                    GameObject target = _threeCard;
                    // This copy has no type "1" branch, so such melds use the three-tile or
                    // four-tile prefab by tile count.
                    if (spriteNames.Length == 4)
                    {
                        target = _fourCard;
                        itemW2 = 130;
                    }

                    //添加进牌对象池
                    GameObject newItemCard = this.Func_CreateCard(target, spriteNames, downCards, cardType);
                    newItemCard.transform.localScale = target.transform.localScale;

                    if (curW == 0)
                    {
                        newItemCard.transform.localPosition = new Vector3(offset, top);
                        if (spriteNames.Length == 4) { curW = offset + itemW2 + gap; }
                        else { curW = offset + itemW2; }

                    }
                    else
                    {
                        if (spriteNames.Length == 4)
                        {
                            newItemCard.transform.localPosition = new Vector3(curW + gap1 + gap, top);
                            curW = curW + gap1 + itemW2 + gap * 2;
                        }
                        else
                        {
                            newItemCard.transform.localPosition = new Vector3(curW + gap1, top);
                            curW = curW + gap1 + itemW2;
                        }

                    }


                }
                else   //最后一组牌是14张
                {
                    // The winning tile is removed once from the hand, and the remaining tiles fill
                    // the slots after the melds.
                    List<string> card14Temp = new List<string>();
                    card14Temp.AddRange(spriteNames);
                    card14Temp.Remove(this.gProxy.CurInfo.CurCard);

                    for (int x = 1; x <= card14Temp.Count; x++)
                    {
                        _cards[Convert.ToString((startShowUi + x))].spriteName = card14Temp[x - 1];
                    }
                }

            }
            _cards["14"].spriteName = this.gProxy.CurInfo.CurCard;

            // 钱
            UILabel _gold = _panelNormal.Find("bg_right/Label").GetComponent<UILabel>();
            // The right label shows "kld  " plus score entry 0 and is then hidden. SetShareFanData
            // copies its font and repeats the text in the chosen grid.
            _gold.text = "kld  " + gProxy.Scores[0];
            _panelNormal.Find("bg_left").gameObject.SetActive(false);
            _panelNormal.Find("bg_right").gameObject.SetActive(false);
            _panelNormal.Find("Grid").gameObject.SetActive(false);

            // Grid choice by fan count: 1 to 3 uses Grid3, 4 to 6 uses Grid6, 7 to 9 uses Grid9,
            // 10 to 12 uses Grid12, and 13 to 15 uses Grid15. Zero, or 16 and above, falls to
            // Grid20. For example, 8 fans use Grid9 with the item9 prefab.
            int count = this.gProxy.Fans.Count;
            // 番数
            GameObject tgird3 = _panelNormal.Find("Grid3").gameObject;
            GameObject tgird6 = _panelNormal.Find("Grid6").gameObject;
            GameObject tgird9 = _panelNormal.Find("Grid9").gameObject;
            GameObject tgird12 = _panelNormal.Find("Grid12").gameObject;
            GameObject tgird15 = _panelNormal.Find("Grid15").gameObject;
            GameObject tgird20 = _panelNormal.Find("Grid20").gameObject;
            tgird3.SetActive(false);
            tgird6.SetActive(false);
            tgird9.SetActive(false);
            tgird12.SetActive(false);
            tgird15.SetActive(false);
            tgird20.SetActive(false);

            GameObject item3_6 = _panelNormal.Find("item3_6").gameObject;
            GameObject item9 = _panelNormal.Find("item9").gameObject;
            GameObject item12 = _panelNormal.Find("item12").gameObject;
            GameObject item15 = _panelNormal.Find("item15").gameObject;
            GameObject item20 = _panelNormal.Find("item20").gameObject;
            item3_6.SetActive(false);
            item9.SetActive(false);
            item12.SetActive(false);
            item15.SetActive(false);
            item20.SetActive(false);
            if (count > 0 && count < 4)
            {
                SetShareFanData(tgird3, item3_6);
            }
            else if (count > 3 && count < 7)
            {
                SetShareFanData(tgird6, item3_6);
            }
            else if (count > 6 && count < 10)
            {
                SetShareFanData(tgird9, item9);
            }
            else if (count > 9 && count < 13)
            {
                SetShareFanData(tgird12, item12);
            }
            else if (count > 12 && count < 16)
            {
                SetShareFanData(tgird15, item15);
            }
            else
            {
                SetShareFanData(tgird20, item20);
            }

            // Player photos are filled from the panel's Container_photo child last.
            Func_InitRoleInfo(_panelNormal.Find("Container_photo"));
        }


        /// <summary>
        /// 设置分享番数据
        /// </summary>
        /// <param name="tgird"></param>
        /// <param name="gItem"></param>
        private void SetShareFanData(GameObject tgird, GameObject gItem)
        {
            // The grid's slots are cleared before cloning, and fans beyond the slot count are
            // dropped by the return below.
            HideChild(tgird.transform.Find("item"));
            int index = 0;
            _panelNormal.Find("item").gameObject.SetActive(false);
            foreach (var fansKey in gProxy.Fans.Keys)
            {
                // Returning when slots run out also skips copying the money label and activating
                // the grid.
                if (index > (tgird.transform.Find("item").childCount - 1))
                {
                    return;
                }
                GameObject item_fan = NGUITools.AddChild(tgird.transform.Find("item").
                    Find("item" + index).gameObject, gItem);

                string[] nameFans = fansKey.Split(" ".ToCharArray());
                item_fan.transform.Find("Label_name").GetComponent<UILabel>().text = nameFans[0];
                // The fan value goes through text id 160047. Unlike the settlement list, these
                // clones are activated at once.
                item_fan.transform.Find("Label_fan").GetComponent<UILabel>().
                    text = GATextManager.Instance.GetByID("160047", gProxy.Fans[fansKey]);

                item_fan.gameObject.SetActive(true);
                index++;
            }

            // The grid's own money label takes the panel label's font and the same "kld  " score
            // text.
            UILabel label1 = _panelNormal.Find("bg_right/Label").GetComponent<UILabel>();
            UILabel label2 = tgird.transform.Find("bg/bg_right/Label").GetComponent<UILabel>();
            label2.bitmapFont = label1.bitmapFont;
            label2.text = "kld  " + gProxy.Scores[0];

            tgird.SetActive(true);
        }

        /// <summary>
        /// Destroys the grandchildren of par: the clones that sit inside each slot. The slot
        /// objects themselves are kept.
        /// </summary>
        private void HideChild(Transform par)
        {
            int count = par.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform tf = par.GetChild(i);
                for (int j = 0; j < tf.childCount; j++)
                {
                    // DestroyImmediate removes the clones at once, so they are gone before new
                    // items are added under the same slots in the same frame.
                    NGUITools.DestroyImmediate(tf.GetChild(j).gameObject);
                }
            }
        }

        protected override void Func_InitShareMatch()
        {
            // Without a room stored by Func_InitFans there is nothing to show.
            if (gRoom == null)
            {

                return;
            }

            // 设置界面层级
            UIPanel panel = this._panelShare.GetComponent<UIPanel>();
            panel.depth = 12;

            // Share values are refreshed before the panel text is filled.
            Func_UpdateShareValue();

            GAGameRoomType roomType = GAGameRoomType.Normal;
            UILabel roomInfoLab = _panelShare.transform.Find("logo/Label").GetComponent<UILabel>();

            // champion_windata holds three values: index 0 is the fan count, index 1 is the
            // winning tile, and index 2 is the packed tile string decoded below.
            roomType = (GAGameRoomType)gRoom.room_Type;
            MatchInfo matchInfo = GameClient.GetCurMatchInfo();

            UILabel _fanNum = _panelShare.Find("Label_fan").GetComponent<UILabel>();
            _fanNum.text = matchInfo.champion_windata[0] + "番";

            UILabel _ad = _panelShare.Find("Label_alert").GetComponent<UILabel>();
            UILabel _jj = _panelShare.Find("bg_down/Label_title").GetComponent<UILabel>();
            UILabel _jjN = _panelShare.Find("bg_down/Label").GetComponent<UILabel>();
            GameObject _icon = _panelShare.Find("bg_down/icon").gameObject;
            // Invite games show the friend logo, clear and shift the room label, and list the
            // local player as beating the Right, Opposite and Left seats.
            if (roomType == GAGameRoomType.INVITEGAME)
            {
                _panelShare.transform.Find("logo/friend").gameObject.SetActive(true);
                roomInfoLab.text = string.Empty;
                roomInfoLab.transform.localPosition = new Vector3(163f, -1, 0);

                _jj.text = "赢得话费  :";
                _jjN.text = "hf" + matchInfo.cur_game_room.match_award_desc;

                _ad.text = "【"
                    + gProxy.Players[GAPlayerSite.MySite].username + "】称霸 [F3A603]话费邀请赛[-]，打败了 "
                    + gProxy.Players[GAPlayerSite.Right].username + "、"
                    + gProxy.Players[GAPlayerSite.Opposite].username + "、"
                    + gProxy.Players[GAPlayerSite.Left].username + "，赢得比赛！";

            }
            else if (roomType == GAGameRoomType.ZLS)
            {
                // ZLS rooms show the award amount with the "N0" format, which groups thousands
                // with no decimals under the current culture.
                _panelShare.transform.Find("logo/zls").gameObject.SetActive(true);
                roomInfoLab.text = string.Empty;
                _jj.text = "赢得奖金  :";
                _jjN.text = matchInfo.award_value.ToString("N0");

                UITexture _iconTex = _icon.GetComponent<UITexture>();
                UISprite _iconSpr = _icon.GetComponent<UISprite>();
                _iconTex.enabled = false;
                _iconSpr.enabled = false;

                // Both icon components start disabled. Award type 0 or 2 turns on the sprite with
                // a named image, type 1 turns on the texture, and any other type leaves no icon.
                switch (matchInfo.cur_game_room.match_award_type)
                {
                    case 0:
                        _iconSpr.enabled = true;
                        _iconSpr.spriteName = "快乐豆";
                        _iconSpr.MakePixelPerfect();
                        break;

                    case 2:
                        _iconSpr.enabled = true;
                        _iconSpr.spriteName = "分享界面钻石";
                        _iconSpr.MakePixelPerfect();
                        break;

                    case 1:
                        _iconTex.enabled = true;
                        _iconTex.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_05");
                        break;
                }

                _ad.text = GATextManager.Instance.GetByID("2301121",
                        gProxy.Players[GAPlayerSite.MySite].username,
                        gProxy.Players[GAPlayerSite.Right].username,
                        gProxy.Players[GAPlayerSite.Opposite].username,
                        gProxy.Players[GAPlayerSite.Left].username);
            }

            // 牌排
            Transform cards = _panelShare.Find("card/card");
            // Other room types skip both branches above and keep whatever labels the panel already
            // had.
            Transform downCards = _panelShare.Find("card/down");
            Dictionary<string, UISprite> _cards = new Dictionary<string, UISprite>();
            foreach (Transform child in cards)
            {
                _cards.Add(child.name, child.Find("Sprite").GetComponent<UISprite>());
            }

            // 牌规
            List<string> cards1 = new List<string>(matchInfo.champion_windata[2].Split(','));
            // The first packed entry is the hand, written as two-character codes with no
            // separators. The loop inserts commas from the right: "a1b2c3" becomes "a1b2,c3" and
            // then "a1,b2,c3".
            string cmpCard = cards1[0];

            for (int i = cmpCard.Length / 2 - 1; i > 0; i--)
            {
                cmpCard = cmpCard.Substring(0, i * 2) + "," + cmpCard.Remove(0, i * 2);
            }
            // The remaining entries are melds. Each is a one-character type followed by
            // two-character tiles, and gets commas inserted so it matches the Cards format.
            cards1.RemoveAt(0);
            for (int i = 0; i < cards1.Count; i++)
            {
                var item = cards1[i];
                char c = item[0];
                string t = c.ToString();
                item = item.Substring(1);
                int len = item.Length;

                // An 8-character body has four tiles, so it is split at 6, then 4, then 2.
                // "1AABBCCDD" becomes "1,AA,BB,CC,DD", and a 6-character body such as "1AABBCC"
                // becomes "1,AA,BB,CC".
                if (len == 8)
                {
                    item = item.Substring(0, 6) + "," + item.Remove(0, 6);
                }
                item = item.Substring(0, 4) + "," + item.Remove(0, 4);
                item = item.Substring(0, 2) + "," + item.Remove(0, 2);
                cards1[i] = t + "," + item;
            }
            // The hand is appended last so the layout loop treats it as the final, hand group.
            cards1.Add(cmpCard);

            int offset = 62;
            int top = 126;
            int itemW = 130;
            int itemW2 = 130;
            int gap = 15;
            int gap1 = 5;
            int curW = 0;
            Vector3 sc = _threeCard.transform.localScale;
            float scale = sc.x;

            string[] cardsArr = cards1.ToArray();
            int startShowUi = 0;
            for (int i = 0; i < downCards.childCount; i++)
            {
                GameObject.Destroy(downCards.GetChild(i).gameObject);
            }
            foreach (var tempspr in _cards.Values)
            {
                tempspr.transform.parent.gameObject.SetActive(true);
            }
            for (int i = 0; i < cardsArr.Length; i++)
            {
                // Empty fields are dropped when splitting, so a stray comma from the rebuilding
                // above does not add an empty sprite name.
                string[] ss = cardsArr[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                //最后一组牌是14张
                string[] spriteNames = null;

                string cardType = string.Empty;
                if (i == cardsArr.Length - 1)
                {
                    spriteNames = ss;
                }
                else
                {
                    spriteNames = new string[ss.Length - 1];

                    int ssI = 0;
                    for (int ssSub = 1; ssSub < ss.Length; ssSub++)
                    {
                        spriteNames[ssI] = ss[ssSub];
                        ssI++;
                    }

                    cardType = ss[0];
                }

                if (i != (cardsArr.Length - 1))
                {
                    for (int x = startShowUi + 1; x < (startShowUi + 4); x++)
                    {
                        _cards[Convert.ToString(x)].transform.parent.gameObject.SetActive(false);
                    }
                    startShowUi = startShowUi + 3;

                    itemW2 = itemW;
                    GameObject target = _threeCard;
                    if (spriteNames.Length == 4)
                    {
                        target = _fourCard;
                        itemW2 = 130;
                    }

                    //添加进牌对象池
                    GameObject newItemCard = this.Func_CreateCard(target, spriteNames, downCards, cardType);
                    newItemCard.transform.localScale = target.transform.localScale;

                    if (curW == 0)
                    {
                        newItemCard.transform.localPosition = new Vector3(offset, top);
                        if (spriteNames.Length == 4) { curW = offset + itemW2 + gap; }
                        else { curW = offset + itemW2; }

                    }
                    else
                    {
                        if (spriteNames.Length == 4)
                        {
                            newItemCard.transform.localPosition = new Vector3(curW + gap1 + gap, top);
                            curW = curW + gap1 + itemW2 + gap * 2;
                        }
                        else
                        {
                            newItemCard.transform.localPosition = new Vector3(curW + gap1, top);
                            curW = curW + gap1 + itemW2;
                        }

                    }
                }
                else   //最后一组牌是14张
                {
                    List<string> card14Temp = new List<string>();
                    card14Temp.AddRange(spriteNames);
                    // The winning tile comes from champion_windata[1], not CurInfo, and only its
                    // first match is removed from the hand.
                    card14Temp.Remove(matchInfo.champion_windata[1]);

                    for (int x = 1; x <= card14Temp.Count; x++)
                    {
                        _cards[Convert.ToString((startShowUi + x))].spriteName = card14Temp[x - 1];
                    }
                }
            }
            _cards["14"].spriteName = matchInfo.champion_windata[1];

            GameObject btnwx = _panelShare.Find("Container_share/btn_wx").gameObject;
            GameObject btnpyq = _panelShare.Find("Container_share/btn_pyq").gameObject;
            GameObject btnsave = _panelShare.Find("Container_share/btn_save").gameObject;
            GameObject btnsavepc = _panelShare.Find("Container_share/btn_savepc").gameObject;
            // Only the PC save button is offered here, and the two WeChat buttons appear only when
            // WeChat is installed and supports sending.
            btnsavepc.gameObject.SetActive(true);
            btnsave.gameObject.SetActive(false);
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                btnwx.SetActive(true);
                btnpyq.SetActive(true);
            }
            else
            {
                btnwx.SetActive(false);
                btnpyq.SetActive(false);
            }

            Func_InitRoleInfo(_panelShare.Find("Container_photo"));
        }
    }
}
