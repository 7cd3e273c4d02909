/*
 * Drives a four-seat settlement screen. Func_InitUI looks up the prefab's child objects under
 * fourPeople_WSVar, hides them, and hands the view to the GAJzdSettmentScript singleton when it
 * exists. A round result enters through Func_ShowSettleMent, which places the effect layer and
 * passes the per-seat score strings to Func_ShowScore. Func_ShowScore shows a win or loss label
 * for each seat and starts the singleton's effects. A draw goes through Func_ShowPingju instead.
 * Seat index i maps to the center, rb, rt and lt anchors in that order, and Func_InitUI has to run
 * before any show method because they all use the objects it finds.
 */
using VelneRel;
using PelleVex;
using UnityEngine;

namespace VeltaVia
{
    //萬三的結算界面
    public class YsWangSanSettlementView : GAJzdSettlementBaseView
    {
        /// <summary>
        /// Both arrays hold four slots, one per seat anchor, and Func_InitUI fills them. Every seat
        /// index used by the show methods must therefore stay in 0..3.
        /// </summary>
        public YsWangSanSettlementView(UIAsset asset) : base(asset)
        {
            _failInfoVar = new GameObject[4];
            _sucessInfoVar = new GameObject[4];
        }
        /// <summary>
        /// 初始化View
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        /// <summary>
        /// 初始化UI界面
        /// </summary>
        public override void Func_InitUI()
        {
            // Every lookup below uses Transform.Find with fixed child paths, so a renamed or
            // absent child in the prefab makes the following .gameObject access throw.
            baseParentVar = fourPeople_WSVar;
            _settlementVar = baseParentVar.transform.Find("settlement").gameObject;
            settlementfTableVar = baseParentVar.transform.Find("settlemen_fTable").gameObject;
            settlementParentVar = _settlementVar;
            _anchorcenterVar = _settlementVar.transform.Find("anchorcenter");
            _anchorrbVar = _settlementVar.transform.Find("anchorrb");
            _anchorrtVar = _settlementVar.transform.Find("anchorrt");
            _anchorltVar = _settlementVar.transform.Find("anchorlt");
            //Y0:Anchor/center/score/scorefail
            _failInfoVar[0] = _anchorcenterVar.Find("scorefail").gameObject;
            _failInfoVar[1] = _anchorrbVar.Find("scorefail").gameObject;
            _failInfoVar[2] = _anchorrtVar.Find("scorefail").gameObject;
            _failInfoVar[3] = _anchorltVar.Find("scorefail").gameObject;
            //Y0: Anchor/center/score/scoresucess
            _sucessInfoVar[0] = _anchorcenterVar.Find("scoresucess").gameObject;
            _sucessInfoVar[1] = _anchorrbVar.Find("scoresucess").gameObject;
            _sucessInfoVar[2] = _anchorrtVar.Find("scoresucess").gameObject;
            _sucessInfoVar[3] = _anchorltVar.Find("scoresucess").gameObject;
            // The win, draw and background objects start hidden and are turned on later by the
            // show methods.
            _youwinParVar = _anchorcenterVar.Find("effect/youwin").gameObject;
            _youwinParVar.SetActive(false);
            _youWinanmitionVar = _anchorcenterVar.Find("effect/youwin/niyingle").gameObject;
            _youWinanmitionVar.SetActive(false);
            _pingjuAnmitationVar = _anchorcenterVar.Find("effect/pingpai/pingju").gameObject;
            _pingjuAnmitationVar.SetActive(false);

            //Y0:settlement/background/deskbg
            _bgVar = _settlementVar.transform.Find("background/deskbg").gameObject;
            _bgVar.SetActive(false);

            pingjuParVar = _anchorcenterVar.Find("effect/pingpai").gameObject;
            pingjuParVar.SetActive(false);
            _pingjuBgVar = _anchorcenterVar.Find("effect/pingpai/deskbg_pinju").gameObject;
            _pingjuBgVar.SetActive(false);

            //Y0:settlement/chuntiananmition/chuntian
            _chuntianAnmitionVar = _settlementVar.transform.Find("chuntiananmition/chuntian").gameObject;
            _chuntianVar = _chuntianAnmitionVar.transform.Find("chuantian").gameObject;
            _fanchuntianVar = _chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;
            //Y0:commonPop/deskbgpanel
            _deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
            _deskBgsVar.SetActive(true);

            _deskBgVar[0] = _deskBgsVar.transform.Find("xinshoubg").gameObject;
            _deskBgVar[1] = _deskBgsVar.transform.Find("chujibg").gameObject;
            _deskBgVar[2] = _deskBgsVar.transform.Find("zhongjibg").gameObject;
            _deskBgVar[3] = _deskBgsVar.transform.Find("gaojibg").gameObject;
            _deskBgVar[4] = _deskBgsVar.transform.Find("champinshigamebg").gameObject;
            _deskBgVar[5] = _deskBgsVar.transform.Find("fivepeople").gameObject;
            // Removing the handler before adding it keeps exactly one Func_OnClick subscription
            // per background, even if Func_InitUI runs more than once.
            for (int i = 0; i < _deskBgVar.Length; i++)
            {
                _deskBgVar[i].SetActive(false);
                UIEventListener.Get(_deskBgVar[i]).onClick -= Func_OnClick;
                UIEventListener.Get(_deskBgVar[i]).onClick += Func_OnClick;
            }

            //Y0: fourPeople_WS/fTablebuttons
            settlementBtnsVar = baseParentVar.transform.Find("fTablebuttons");
            btnCancerRoomVar = settlementBtnsVar.Find("btnCancerRoom");
            btnContinueVar = settlementBtnsVar.Find("btnContinue");

            settlementBtnsVar.gameObject.SetActive(false);

            // Called here so the chosen background is already showing before the settlement is
            // first displayed.
            Func_SeltDeskBg();
            //房间号显示理
            roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
            // Both room labels are cleared so no text from an earlier room stays on screen.
            roomidVar.GetComponent<UILabel>().text = string.Empty;
            roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;
            _settlementVar.SetActive(false);
            settlementfTableVar.SetActive(false);
            baseParentVar.gameObject.SetActive(true);

            settlmentEffectVar = _anchorcenterVar.Find("effect").gameObject;
            // When the settlement script is absent, InitUI still completes, but the later effect,
            // lucky box and draw animation calls are skipped.
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.SetPrarm(this);
            }
        }
        //Y0:设置背景
        public override void Func_SeltDeskBg()
        {
            // Only the last entry is turned on. With six backgrounds, indices 0 to 4 are hidden
            // and index 5 is shown. The two notifications are sent with an argument of 0 after
            // that choice is made.
            for (int i = 0; i < _deskBgVar.Length; i++)
            {
                if (i < _deskBgVar.Length - 1)
                {
                    _deskBgVar[i].SetActive(false);
                }
                else
                {
                    _deskBgVar[i].SetActive(true);
                }
            }
            PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", 0);

            PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", 0);//设置背景
        }
        //Y0:显示结算
        public override void Func_ShowSettleMent(string[] score)
        {
            // Returns without showing anything when _view is null, so Func_ShowScore is not
            // reached either.
            if (_view == null)
            {
                return;
            }
            settlementParentVar.SetActive(true);
            _bgVar.SetActive(false);
            // The effect layer is hidden here, and Func_ShowPingju is where it is turned on again.
            settlmentEffectVar.SetActive(false);

            // The effect's vertical position depends on how many cards the two tracked lists hold.
            // If both counts are below 7, the effect sits at y 25; otherwise it sits at -58. For
            // example, counts of 5 and 8 fail the test and give -58. In both cases x is kept and z
            // is set to 0.
            int count0 = GAPokerManager.instance.lpokerp1sendVar.Count;
            int count3 = GAPokerManager.instance.lpokerp3sendVar.Count;
            if (count0 < 7 && count3 < 7)
            {
                settlmentEffectVar.transform.localPosition = new Vector3(settlmentEffectVar.transform.localPosition.x, 25, 0);
            }
            else
            {
                settlmentEffectVar.transform.localPosition = new Vector3(settlmentEffectVar.transform.localPosition.x, -58, 0);
            }
            Func_ShowScore(score);
        }
        //Y0:显示得分
        public override void Func_ShowScore(string[] score)
        {
            // Resetting tweenFactor to 0 before PlayForward restarts the fade from fully
            // transparent each time, rather than resuming from where an earlier play ended.
            _bgVar.SetActive(true);
            _bgVar.GetComponent<TweenAlpha>().enabled = true;
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();//透明度由0-->1
            GAJzdDeskProxy proxyVar = GameFacade.Instance.RetrieveProxy("JzdDeskProxy") as GAJzdDeskProxy;


            RenvoVio.BaseCom.GameRoom gameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            // The cap label is shown only when the room has a nonzero max_lose_win. With no
            // current room, the label keeps whatever state it already had.
            if (gameRoom != null)
            {
                _bgVar.transform.Find("fengdingLabel").GetComponent<UILabel>().text = "本房封顶：" + gameRoom.max_lose_win;
                _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(gameRoom.max_lose_win != 0);
            }

            // score needs at least SiteCountVar entries, each parseable as an integer, or
            // int.Parse or the index throws. SiteCountVar above 4 would also run past the
            // four-slot arrays. Both labels of a seat are hidden first, so a score of exactly 0
            // leaves that seat with no label.
            for (int i = 0; i < proxyVar.SiteCountVar; i++)
            {
                int intScore = int.Parse(score[i]);
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);
                // Only seat 0 picks the sound: a positive score plays "04", and zero or a negative
                // score plays "05".
                if (i == 0)
                {
                    if (intScore > 0)
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("04");
                    }
                    else
                    {
                        GAJzdSoundHelper.instance.Func_PlayEffectSound("05");
                    }
                }
                if (intScore > 0)
                {
                    Func_SucessEffect(i, intScore);
                }
                else if (intScore < 0)
                {
                    Func_FailEffect(i, intScore);
                }
            }

            // The script receives the raw score strings and then starts its lucky box check after
            // the effects call.
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_PlayJzdFourSettleMentEffect(score);
                GAJzdSettmentScript.Instance.Func_StartCheckLuckyBox();
            }
        }

        /// <summary>
        /// 显示输家信息
        /// </summary>
        public override void Func_FailEffect(int i, int nscore)
        {
            _failInfoVar[i].SetActive(true);
            // Func_ShowScore sends only negative scores here, so strLabel becomes empty and the
            // number keeps its own sign: -30 shows as "-30". The "-" prefix would apply only when
            // nscore is 0.
            string strLabel = "-";
            if (nscore != 0)
            {
                strLabel = string.Empty;
            }
            _failInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = strLabel + nscore.ToString();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = strLabel + nscore.ToString();

            // All six tweens on the two labels are rewound to 0 before any of them plays, so Label
            // and Labelbg animate from the start together.
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;

            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;

            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();

            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
            // The extra marker shows when the proxy's entry for this seat equals "1". jProxyVar
            // and its array must hold an entry for index i.
            _failInfoVar[i].transform.Find("tianchuai_fail").gameObject.SetActive(jProxyVar.TianChuaiValueVar[i] == "1");
        }
        /// <summary>
        /// 显示赢家信息
        /// </summary>
        public override void Func_SucessEffect(int i, int nscore)
        {
            _sucessInfoVar[i].SetActive(true);
            // Scores arrive here positive, so "+" plus 25 gives "+25" on both the label and its
            // background copy.
            _sucessInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = "+" + nscore.ToString();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = "+" + nscore.ToString();

            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0;

            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0;

            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();

            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
            // Applies the same per-seat "1" check as the loss display, using the success marker
            // child.
            _sucessInfoVar[i].transform.Find("tianchuai_sucess").gameObject.SetActive(jProxyVar.TianChuaiValueVar[i] == "1");
        }
        /// <summary>
        /// 显示平局
        /// </summary>
        public override void Func_ShowPingju()
        {
            // Unlike Func_ShowSettleMent, the draw path turns the effect layer on. It also keeps
            // the draw background hidden while the main background fades in.
            _anchorcenterVar.Find("effect").gameObject.SetActive(true);
            _pingjuBgVar.SetActive(false);
            _bgVar.SetActive(true);
            _bgVar.GetComponent<TweenAlpha>().enabled = true;
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();

            pingjuParVar.SetActive(true);
            // The loop clears all four seats regardless of SiteCountVar, so no score label from an
            // earlier round remains over the draw.
            for (int i = 0; i < 4; i++)
            {
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);
            }
            if (GAJzdSettmentScript.Instance != null)
            {
                GAJzdSettmentScript.Instance.Func_StartPlayPingjuAnmition();
            }
        }

        /// <summary>
        /// 显示最后桌子特殊效果
        /// </summary>
        public override void Func_ShowSpecialBgEffect(bool flag)
        {
            // Index 5 is the background that Func_SeltDeskBg leaves active. Passing false hides
            // its effect without touching the music.
            _deskBgVar[5].transform.Find("effect").gameObject.SetActive(flag);
            if (flag)
            {
                GAJzdSoundHelper.instance.Func_PlayBgMusic(true);
            }
        }
    }
}
