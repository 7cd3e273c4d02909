/*
 * Drives the settlement screen. Func_InitView finds the three-player layout under the loaded view,
 * caches its seat anchors, score panels and bankruptcy markers, and wires the desk-background
 * objects so that a click raises functionVar with the object's name. Func_ShowSettleMent takes the
 * score array and either shows the scores at once or passes them to GADdzSettmentScript for the
 * chuntian animation. Func_ShowScore chooses a success or fail effect for each seat, sets the
 * markers, plays a sound for seat 0 and starts the script's win and lucky-box checks.
 * Func_SeltDeskBg picks the desk background from the room grade.
 */
using UnityEngine;
using PelleVex;
using System;
using RenvoVio.BaseCom;
namespace VelneRel
{
    /// <summary>
    /// 结算界面（三人，四人，五人）
    /// </summary>
    public class GADdzSettlementView : GAViewLocalBase
    {
        /// <summary>
        /// 3人结算界面父节点
        /// </summary>
        public Transform threePeopleVar;
        /// <summary>
        /// 4人结算界面父节点
        /// </summary>
        public Transform fouPeopleVar;
        /// <summary>
        /// 4人结算界面父节点
        /// </summary>
        public Transform fourPeople_WSVar;
        /// <summary>
        /// 5人结算界面父节点
        /// </summary>
        public Transform fivePeopleVar;
        /// <summary>
        /// 父节点：当前游戏结算界面的父节点
        /// </summary>
        public Transform baseParentVar;
        /// <summary>
        /// 父节点：公共节点
        /// </summary>
        public Transform commonVar;

        /// <summary>
        /// Only the btm, rt and lt anchors are assigned in Func_InitView. They hold seats 0, 1 and
        /// 2, the order that every per-seat array below uses.
        /// </summary>
        public Transform _anchorltVar;
        public Transform _anchorrtVar;
        public Transform _anchorcenterVar;
        public Transform _anchorrbVar;
        public Transform _anchorlbVar;
        public Transform _anchorbtmVar;
        /// <summary>
        /// Per-seat score panels and bankruptcy markers, each indexed 0 to 2 by seat.
        /// _pochanlogo1Var sits under the fail panel and _pochanlogo2Var under the success panel.
        /// </summary>
        public GameObject[] _failInfoVar;
        public GameObject[] _sucessInfoVar;
        public GameObject[] _pochanlogo1Var;
        public GameObject[] _pochanlogo2Var;

        public GameObject _chuntianAnmitionVar;

        public GameObject _chuntianVar;

        public GameObject _fanchuntianVar;


        /// <summary>
        /// 赢这局背景ui
        /// </summary>
        public GameObject _bgVar;

        /// <summary>
        /// 结算ui
        /// </summary>
        public GameObject _settlementVar;

        /// <summary>
        /// 桌面背景父物体
        /// </summary>
        public GameObject _deskBgsVar;

        /// <summary>
        /// 初级，中级，高级 
        /// </summary>
        public GameObject[] _deskBgVar;

        /// <summary>
        /// 房卡 房号
        /// </summary>
        public GameObject roomidVar;

        /// <summary>
        /// 结算界面父节点
        /// </summary>
        public GameObject settlementParentVar;
        /// <summary>
        /// 房卡结算界面父节点
        /// </summary>
        public GameObject settlementfTableVar;
        /// <summary>
        /// 奖状
        /// </summary>
        public GameObject _youWinanmitionVar;

        public GameObject _youwinParVar;

        /// <summary>
        /// Raised by Func_OnClick with the clicked desk-background object's name. The mediator
        /// subscribes to it in its Func_Init.
        /// </summary>
        public event Action<string> functionVar;

        public Transform settlementBtnsVar;
        /// <summary>
        /// 退出房间按钮
        /// </summary>
        public Transform btnCancerRoomVar;
        /// <summary>
        /// 继续游戏按钮
        /// </summary>
        public Transform btnContinueVar;
        /// <summary>
        /// Sizes the per-seat arrays at three entries and the desk-background array at six. Their
        /// slots stay null until Func_InitView fills them.
        /// </summary>
        public GADdzSettlementView(UIAsset asset)
            : base(asset)
        {

            _failInfoVar = new GameObject[3];
            _sucessInfoVar = new GameObject[3];
            _deskBgVar = new GameObject[6];
            _pochanlogo1Var = new GameObject[3];
            _pochanlogo2Var = new GameObject[3];
        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
            threePeopleVar = _view.transform.Find("ThreePeople");
            fivePeopleVar = _view.transform.Find("FivePeople");
            fouPeopleVar = _view.transform.Find("FourPeople");
            fourPeople_WSVar = _view.transform.Find("FourPeople_WS");
            commonVar = _view.transform.Find("common");
            // All four layout parents are hidden first, then only the three-person layout is
            // turned back on as baseParentVar, so every lookup below resolves inside it.
            threePeopleVar.gameObject.SetActive(false);
            fouPeopleVar.gameObject.SetActive(false);
            fivePeopleVar.gameObject.SetActive(false);
            fourPeople_WSVar.gameObject.SetActive(false);
            baseParentVar = threePeopleVar;

            baseParentVar.gameObject.SetActive(true);
            baseParentVar.Find("fTablebuttons").gameObject.SetActive(false);
            _settlementVar = baseParentVar.transform.Find("settlement").gameObject;
            settlementfTableVar = baseParentVar.transform.Find("settlemen_fTable").gameObject;
            // settlementParentVar and _settlementVar refer to the same object, so showing one and
            // hiding the other act on the same panel.
            settlementParentVar = _settlementVar;
            _anchorltVar = baseParentVar.transform.Find("settlement/anchorlt");
            _anchorrtVar = baseParentVar.transform.Find("settlement/anchorrt");
            _anchorcenterVar = baseParentVar.transform.Find("settlement/anchorcenter");
            _anchorbtmVar = baseParentVar.transform.Find("settlement/anchorbtm");

            _failInfoVar[0] = _anchorbtmVar.Find("scorefail").gameObject;
            _failInfoVar[1] = _anchorrtVar.Find("scorefail").gameObject;
            _failInfoVar[2] = _anchorltVar.Find("scorefail").gameObject;
            _sucessInfoVar[0] = _anchorbtmVar.Find("scoresucess").gameObject;
            _sucessInfoVar[1] = _anchorrtVar.Find("scoresucess").gameObject;
            _sucessInfoVar[2] = _anchorltVar.Find("scoresucess").gameObject;
            _pochanlogo1Var[0] = _anchorbtmVar.FindChild("scorefail").FindChild("pochan").gameObject;
            _pochanlogo1Var[1] = _anchorrtVar.FindChild("scorefail").FindChild("pochan").gameObject;
            _pochanlogo1Var[2] = _anchorltVar.FindChild("scorefail").FindChild("pochan").gameObject;
            _pochanlogo2Var[0] = _anchorbtmVar.FindChild("scoresucess").FindChild("pochan").gameObject;
            _pochanlogo2Var[1] = _anchorrtVar.FindChild("scoresucess").FindChild("pochan").gameObject;
            _pochanlogo2Var[2] = _anchorltVar.FindChild("scoresucess").FindChild("pochan").gameObject;
            // The markers start hidden. Func_ShowScore turns them on per seat from score[5..7].
            for (int i = 0; i < _pochanlogo1Var.Length; i++)
            {
                _pochanlogo1Var[i].SetActive(false);
                _pochanlogo2Var[i].SetActive(false);
            }
            _youwinParVar = _anchorcenterVar.Find("youwin").gameObject;
            _youwinParVar.SetActive(false);
            _youWinanmitionVar = _anchorcenterVar.Find("youwin/niyingle").gameObject;
            _youWinanmitionVar.SetActive(false);

            _bgVar = baseParentVar.transform.Find("settlement/background/deskbg").gameObject;
            _chuntianAnmitionVar = baseParentVar.transform.Find("settlement/chuntiananmition/chuntian").gameObject;
            _chuntianVar = _chuntianAnmitionVar.transform.Find("chuantian").gameObject;
            _fanchuntianVar = _chuntianAnmitionVar.transform.Find("fanchuntian").gameObject;

            _settlementVar.SetActive(false);
            _deskBgsVar = commonVar.Find("deskbgpanel").gameObject;
            _deskBgsVar.SetActive(true);
            _deskBgVar[0] = _deskBgsVar.transform.Find("xinshoubg").gameObject;
            _deskBgVar[1] = _deskBgsVar.transform.Find("chujibg").gameObject;
            _deskBgVar[2] = _deskBgsVar.transform.Find("zhongjibg").gameObject;
            _deskBgVar[3] = _deskBgsVar.transform.Find("gaojibg").gameObject;
            _deskBgVar[4] = _deskBgsVar.transform.Find("champinshigamebg").gameObject; ;
            _deskBgVar[5] = _deskBgsVar.transform.Find("fivepeople").gameObject;
            foreach (var item in _deskBgVar)
            {
                item.SetActive(false);
                // Removing the handler before adding it keeps a single subscription per object
                // even if Func_InitView runs again.
                UIEventListener.Get(item).onClick -= Func_OnClick;
                UIEventListener.Get(item).onClick += Func_OnClick;
            }
            roomidVar = commonVar.transform.Find("Tips/Roomid").gameObject;
            roomidVar.GetComponent<UILabel>().text = string.Empty;
            roomidVar.transform.Find("specialLabel").GetComponent<UILabel>().text = string.Empty;

            // The desk background is chosen and GADdzSettmentScript is given this view first. The
            // settlement panel is then hidden again after those calls.
            Func_SeltDeskBg();
            if (GADdzSettmentScript.Instance != null)
            {
                GADdzSettmentScript.Instance.Func_SetPrarm(this);
            }
            _settlementVar.SetActive(false);

            settlementfTableVar.SetActive(false);
        }

        /// <summary>
        /// Forwards only the clicked object's name; the mediator decides what that name means.
        /// </summary>
        void Func_OnClick(GameObject go)
        {
            if (go != null)
            {
                functionVar(go.name);
            }
        }
        /// <summary>
        /// Expects at least eight entries: score[0] is a flag compared with 1, score[1..3] are the
        /// seat scores, score[4] is a multiple where "0" means no chuntian animation, and
        /// score[5..7] are marker codes per seat. A non-zero multiple hands the whole array to
        /// GADdzSettmentScript and draws no scores here.
        /// </summary>
        public virtual void Func_ShowSettleMent(string[] score)
        {
            if (_view == null) return;
            settlementParentVar.SetActive(true);
            _bgVar.SetActive(false);
            if (score[4].Equals("0"))
            {
                Func_ShowScore(score);
            }
            else
            {
                // The "0" test is a string comparison, so "00" takes this branch and parses to 0.
                // int.Parse throws on text that is not an integer.
                int multiple = int.Parse(score[4]);
                if (GADdzSettmentScript.Instance != null)
                {
                    GADdzSettmentScript.Instance.Func_StartPlayChuntianAnmition(new GADdzSettmentInfo(multiple, score));
                }

            }

        }



        public virtual void Func_ShowScore(string[] score)
        {
            settlementParentVar.SetActive(true);
            _bgVar.SetActive(true);
            // Setting tweenFactor back to 0 before PlayForward restarts the fade from the
            // beginning each time scores are shown.
            _bgVar.GetComponent<TweenAlpha>().tweenFactor = 0f;
            _bgVar.GetComponent<TweenAlpha>().PlayForward();
            int dizhuflag = Convert.ToInt32(score[0]);
            // deskProxy is read only for seats with a zero score, to find which seat is
            // NDizhuSite.
            GADdzDeskProxy deskProxy = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;




            var roomGame = GameClient.GetCurGameRoom();
            if (roomGame != null)
            {
                // The cap label shows the room's max_lose_win and is visible only when that value
                // is non-zero. With no current room, the label keeps its earlier state.
                _bgVar.transform.Find("fengdingLabel").GetComponent<UILabel>().text = "本房封顶：" + roomGame.max_lose_win;
                _bgVar.transform.Find("fengdingLabel").gameObject.SetActive(roomGame.max_lose_win != 0);

            }

            bool zhudizhengzhifalg = false;
            string[] scorestr = new string[3] { score[1], score[2], score[3] };
            string[] logoifhave = new string[3] { score[5], score[6], score[7] };

            for (int i = 0; i < scorestr.Length; i++)
            {
                // Both panels for the seat are hidden first, so only the effect chosen below stays
                // visible.
                _sucessInfoVar[i].SetActive(false);
                _failInfoVar[i].SetActive(false);

                int vasascore = int.Parse(scorestr[i]);
                if (vasascore > 0)
                {

                    Func_SucessEffect(i, vasascore);

                }
                else if (vasascore == 0)
                {

                    // A zero score is settled by side. With dizhuflag 1, the NDizhuSite seat shows
                    // success and the other seats show fail; with any other flag the result is
                    // reversed. Example: dizhuflag 1 and NDizhuSite 0, so seat 2 scoring 0 shows
                    // "-0" on its fail panel.
                    if (i != deskProxy.NDizhuSite)
                    {

                        if (dizhuflag == 1)
                        {
                            Func_FailEffect(i, vasascore);
                        }
                        else
                        {
                            Func_SucessEffect(i, vasascore);
                        }
                    }
                    else
                    {
                        if (dizhuflag == 1)
                        {
                            Func_SucessEffect(i, vasascore);
                        }
                        else
                        {
                            Func_FailEffect(i, vasascore);

                        }
                    }
                }
                else
                {

                    Func_FailEffect(i, vasascore);
                }
                // Only seat 0 sets zhudizhengzhifalg and picks the sound: "04" for a positive
                // score, "05" otherwise. A zero score therefore plays "05" even when seat 0 is
                // shown as a success.
                if (i == 0)
                {
                    if (vasascore > 0)
                    {
                        GADdzSoundHelper.instance.Func_PlayEffectSound("04");
                        zhudizhengzhifalg = true;
                    }
                    else
                    {
                        GADdzSoundHelper.instance.Func_PlayEffectSound("05");
                        zhudizhengzhifalg = false;
                    }

                }

                // Code "1" turns on the fail-panel marker, "2" turns on the success-panel marker,
                // and any other code clears both. Codes "1" and "2" leave the other marker
                // untouched.
                if (logoifhave[i] == "1")
                {
                    _pochanlogo1Var[i].SetActive(true);
                }
                else if (logoifhave[i] == "2")
                {
                    _pochanlogo2Var[i].SetActive(true);
                }
                else
                {
                    _pochanlogo2Var[i].SetActive(false);
                    _pochanlogo1Var[i].SetActive(false);
                }
            }

            // Sent after every seat is drawn. Seat 0's result then goes to Func_StartCheckIsWin,
            // and the lucky-box check follows.
            GameFacade.Instance.SendNotification("DdzDeskMediatorupdatemybean");
            if (GADdzSettmentScript.Instance != null)
            {
                GADdzSettmentScript.Instance.Func_StartCheckIsWin(zhudizhengzhifalg);


                GADdzSettmentScript.Instance.Func_StartCheckLuckyBox();

            }
        }

        /// <summary>
        /// 显示失败玩家的积分并播放动画
        /// </summary>
        /// <param name="i">第几个玩家的</param>
        /// <param name="nscore">积分</param>
        public virtual void Func_FailEffect(int i, int nscore)
        {
            _failInfoVar[i].SetActive(true);
            // Negative scores already carry a minus from ToString, so "-" is added only for zero:
            // -30 shows "-30" and 0 shows "-0".
            string symbol = "-";
            if (nscore != 0)
            {
                symbol = string.Empty;
            }
            _failInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = symbol + nscore.ToString();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = symbol + nscore.ToString();
            // All six tweens on the two labels are rewound to factor 0 before they play forward,
            // so the animation restarts even if the panel was already showing.
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0f;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0f;
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0f;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0f;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0f;
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0f;

            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _failInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
        }


        /// <summary>
        /// 赢了金币成功执行的方法
        /// </summary>
        /// <param name="i">第几个玩家的</param>
        /// <param name="nscore">积分</param>
        public virtual void Func_SucessEffect(int i, int nscore)
        {
            _sucessInfoVar[i].SetActive(true);
            // Always adds "+", so a zero score routed here shows "+0".
            _sucessInfoVar[i].transform.Find("Label").GetComponent<UILabel>().text = "+" + nscore.ToString();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<UILabel>().text = "+" + nscore.ToString();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().tweenFactor = 0f;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().tweenFactor = 0f;
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().tweenFactor = 0f;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().tweenFactor = 0f;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().tweenFactor = 0f;
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().tweenFactor = 0f;


            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Labelbg").GetComponent<TweenScale>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenAlpha>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenPosition>().PlayForward();
            _sucessInfoVar[i].transform.Find("Label").GetComponent<TweenScale>().PlayForward();
        }


        /// <summary>
        /// 关闭结算界面
        /// </summary>
        public void Func_Closesettlement()
        {
            // Does nothing before the view is loaded. Otherwise it clears every bankruptcy marker
            // so this round's markers do not carry into the next Func_ShowScore, then hides the
            // panel.
            if (_view != null)
            {
                for (int i = 0; i < _pochanlogo1Var.Length; i++)
                {
                    _pochanlogo1Var[i].SetActive(false);
                    _pochanlogo2Var[i].SetActive(false);
                }

                _settlementVar.SetActive(false);
            }
        }

        /// <summary>
        /// 结算界面按钮显示或者隐藏
        /// </summary>
        /// <param name="flag"></param>
        public virtual void Func_SetFTableButtonsActive(bool flag)
        {
            // Toggles the whole settlement button group at once.
            settlementBtnsVar.gameObject.SetActive(flag);
        }

        /// <summary>
        /// This and the other empty virtual methods below have no effect in this class; subclasses
        /// may override them.
        /// </summary>
        public virtual void Func_UpdateFTableContinueGameButton()
        {
        }

        public virtual void Func_ShowSpecialTips()
        {
        }

        /// <summary>
        /// 切换桌面bg
        /// </summary>
        public virtual void Func_SeltDeskBg()
        {
            // grade is capped at 4, so _deskBgVar[5] ("fivepeople") is never chosen here. For
            // example, room_grade 7 turns on champinshigamebg at index 4, and a negative grade
            // turns on none. This method does not switch off the other backgrounds.
            int grade = 0;
            var roomItem = GameClient.GetCurGameRoom();
            if (roomItem != null)
            {
                grade = roomItem.room_grade;
                if (grade > 4)
                    grade = 4;
                for (int i = 0; i < _deskBgVar.Length; i++)
                {
                    if (i == grade)
                        _deskBgVar[i].SetActive(true);
                }


                // Both desk-mediator notifications carry the same capped grade. Neither is sent
                // when there is no current room.
                GameFacade.Instance.SendNotification("DdzDeskMediatorshowbghuabian", grade);
                GameFacade.Instance.SendNotification("DdzDeskMediatorupdatezuodian", grade);
            }
        }

        public virtual void Func_CloseFTableSettlement()
        {
        }

        public virtual void Func_SetSettmentBtnTipsActive(bool flag)
        {
        }
    }
}
