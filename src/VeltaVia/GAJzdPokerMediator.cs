/*
 * Routes PureMVC notifications for the card area to a view chosen by game type, and turns the
 * view's events back into notifications or play actions sent to the game client. Func_Init builds
 * one of four view classes from the same UI asset, attaches five view callbacks and starts the
 * view hidden; OnRemove detaches the same five. HandleNotification defers notifications while the
 * base class reports waiting, and builds the view when LOAD arrives in that state. Otherwise it
 * casts each body to the type the matching view method expects. Card choices from the view become
 * "I1"-prefixed play actions, and one path sends its action on a coroutine with a one-second wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VelneRel;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using UnityEngine;

namespace VeltaVia
{
    public class GAJzdPokerMediator : GAMediatorBase
    {
        /// <summary>
        /// NAME prefixes every notification constant below, so LOAD becomes "JzdPokerMediatorload";
        /// changing it renames all of them, and the new modifier hides the base class's NAME.
        /// </summary>
        public new const string NAME = "JzdPokerMediator";

        /// <summary>
        /// Each constant declared here must also appear in ListNotificationInterests and have a
        /// case in HandleNotification, or this mediator never acts on it.
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";
        public event Action loadFinish;

        public const string SHOWSENDPOKERS = NAME + "showsendpokers";

        public const string CLEARSENDPOKERBYSITE = NAME + "clearsendpokerbysite";
        public const string CLEARDIPAI = NAME + "cleardipai";
        public const string UPDATEDIPAI = NAME + "updatedipai";
        public const string UPDATEDIPAIWITHOUTANMITION = NAME + "updatedipaiwithoutanmition";
        public const string SHOWLASTCARDS = NAME + "showlastcards";
        public const string SETTOPDIPAIACTIVE = NAME + "settopdipaiactive";
        public const string PLAYZHADANANMITION = NAME + "playzhadananmition";
        public const string PLAYFEIJIANMITION = NAME + "playfeijianmition";
        public const string SHOWDIPAIBACK = NAME + "showdipaiback";
        public const string PLAYGETBOMBPOKERANMITION = NAME + "playgetbombpokeranmition";
        public const string SHOWMINGPAI = NAME + "showmingpai";
        public const string SHOWSELTFRIENDCARDUI = NAME + "showseltfriendcardui";
        /// <summary>
        /// This suffix is upper-case, unlike its neighbours; name matching in the switch is
        /// case-sensitive, so senders must use the constant rather than retyping the text.
        /// </summary>
        public const string SHOWSELTFRIENDCARD = NAME + "SHOWSELTFRIENDCARD";

        public const string SHOWFRIENDCARDINTOP = NAME + "showfriendcardintop";//显示朋友牌到顶部
        public const string SHOWHEITAO4ANIMITION = NAME + "showheitao4animition";//显示黑4动画
        public const string SHOWFRIENDCARDANIMITION = NAME + "showfriendcardanimition";//显示朋友牌动画

        public const string CANCERSELTFRIENDCARD = NAME + "cancerseltfriendcard";
        public const string CLEARBOMBCLONEOBJ = NAME + "clearbombcloneobj";

        public const string SHOW_SMALL_BACK_A = NAME + "show_small_back_a";
        /// <summary>
        /// 显示小王大王没有动画
        /// </summary>
        public const string SHOW_SMALL_BACK_A_NOANMIATION = NAME + "show_small_back_a_noanmiation";
        public const string HIDE_SMALLBACK_A = NAME + "hide_smallback_a";


        public const string SHOW_RED_A_ANIMATION = NAME + "show_red_a_animation";
        public const string SHOW_RED_A_NOANIMATION = NAME + "show_red_a_noanimation";
        public const string HIDE_RED_A = NAME + "hide_red_a";


        private static Dictionary<string, int> _serializeFieldToIndex;

        /// <summary>
        /// The getter casts the base m_viewComponent field, so a stored object that is not a
        /// GAJzdPokerBaseView throws InvalidCastException on every access; a stored null comes back
        /// as null.
        /// </summary>
        public new GAJzdPokerBaseView ViewComponent
        {
            get { return (GAJzdPokerBaseView)m_viewComponent; }
            set { m_viewComponent = value; }
        }


        /// <summary>
        /// base(NAME) registers the mediator under the same name that prefixes its notification
        /// constants.
        /// </summary>
        public GAJzdPokerMediator()
            : base(NAME)
        {

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            RenvoVio.BaseCom.GameRoom curGameRoom = RenvoVio.BaseCom.GameClient.GetCurGameRoom();
            var asset = GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzPoker);
            // Each branch builds its view from the asset fetched above, and the subscriptions
            // below attach to whichever view was built.
            if (gameIdType == GameId_Type.Zwanfang)
            {
                ViewComponent = new GAJzdPokerView(asset);
            }
            else if (gameIdType == GameId_Type.Swufive)
            {
                ViewComponent = new GAJzdFivePokerView(asset);
            }
            else if (gameIdType == GameId_Type.Sjzfour)
            {
                ViewComponent = new JzdFourPokerView(asset);
            }
            else if (gameIdType == GameId_Type.Mseat3)
            {
                ViewComponent = new YsWangSanPokerView(asset);
            }



            // These five subscriptions must stay paired with the five removals in OnRemove, or the
            // view keeps calling into a removed mediator.
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.refreshPokerNumVar += RefreshPokerNum;
            ViewComponent.showDipaiFinishVar += Func_ShowDipaiFinish;
            ViewComponent.seltTimeOverVar += SeltTimeOver;
            ViewComponent.onSeltCardIdVar += OnSeltCardId;

            // base.Func_Init runs only after the view exists and its callbacks are attached; the
            // view then stays hidden until a SHOW notification arrives.
            base.Func_Init();
            ViewComponent.Func_Show(false);
        }


        /// <summary>
        /// 显示底牌到顶部之后 隐藏顶部信息
        /// </summary>
        private void Func_ShowDipaiFinish()
        {
            // Attached to the view's showDipaiFinishVar in Func_Init; the false body goes to the
            // menu mediator's SETTOPINFOACTIVE handler.
            SendNotification(GAJzdMenuMediator.SETTOPINFOACTIVE, false);
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.refreshPokerNumVar -= RefreshPokerNum;
            ViewComponent.showDipaiFinishVar -= Func_ShowDipaiFinish;
            ViewComponent.seltTimeOverVar -= SeltTimeOver;
            ViewComponent.onSeltCardIdVar -= OnSeltCardId;
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            // Lists every notification constant declared above; PureMVC passes a notification to
            // HandleNotification only if its name is in this list.
            return new List<string>
			{
				SHOW,
				LOAD,
				CLOSE,
				HIDE,
				DESTROY,

                SHOWSENDPOKERS,
                CLEARSENDPOKERBYSITE,
                CLEARDIPAI,
                UPDATEDIPAI,
                SHOWLASTCARDS,
                SETTOPDIPAIACTIVE,
                PLAYZHADANANMITION,
                PLAYFEIJIANMITION,
                SHOWDIPAIBACK,
                UPDATEDIPAIWITHOUTANMITION,
                PLAYGETBOMBPOKERANMITION,
                SHOWMINGPAI,
                SHOWSELTFRIENDCARDUI,
                SHOWSELTFRIENDCARD,
                SHOWHEITAO4ANIMITION,
                SHOWFRIENDCARDANIMITION,
                SHOWFRIENDCARDINTOP,
                CANCERSELTFRIENDCARD,
                CLEARBOMBCLONEOBJ,
                SHOW_SMALL_BACK_A,
                SHOW_SMALL_BACK_A_NOANMIATION, 
                HIDE_SMALLBACK_A, 
                SHOW_RED_A_ANIMATION, 
                HIDE_RED_A,
                SHOW_RED_A_NOANIMATION
			};
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, no case below runs. LOAD also triggers Func_Init to build the view,
            // and every notification, LOAD included, goes to Func_Enqueue instead of the switch.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    // Outside the waiting state LOAD only hides the existing view; it does not
                    // rebuild it.
                    ViewComponent.Func_Show(false);

                    break;
                case SHOW:
                    ViewComponent.Func_Show(true);
                    break;
                // CLOSE is accepted but does nothing.
                case CLOSE:
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case DESTROY:
                    // Exit clears the view reference, so the cases below that test ViewComponent
                    // for null skip their work from then on.
                    Exit();
                    break;

                case SHOWSENDPOKERS:
                    // Bodies are cast directly, so a notification with the wrong body type throws
                    // InvalidCastException here; for example, UPDATEDIPAI needs a string[] and
                    // CLEARSENDPOKERBYSITE a boxed int.
                    ViewComponent.Func_ShowCard((PokerInfo)notification.Body);
                    break;
                case UPDATEDIPAI:
                    ViewComponent.Func_UpdateDipai((string[])notification.Body);
                    break;
                case CLEARSENDPOKERBYSITE:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ClearPokerBySite((int)notification.Body);
                    }
                    break;
                case CLEARDIPAI:
                    ViewComponent.Func_ClearDipai();
                    break;
                case SHOWLASTCARDS:
                    // The body is turned into a string with ToString, so any non-null body type is
                    // accepted here and in the other string-taking cases.
                    ViewComponent.Func_ShowLastCards(notification.Body.ToString());
                    break;
                case SETTOPDIPAIACTIVE:
                    ViewComponent.Func_SetTopDiPaiActive((bool)notification.Body);
                    break;
                case PLAYZHADANANMITION:
                    ViewComponent.Func_PlayZhaDanAnimition((AnmitionInfo)notification.Body);
                    break;
                case PLAYFEIJIANMITION:
                    ViewComponent.Func_PlayFeijiAnmition();
                    break;
                case SHOWDIPAIBACK:
                    ViewComponent.Func_ShowDipai();
                    break;
                case UPDATEDIPAIWITHOUTANMITION:
                    ViewComponent.Func_UpdateDipaiWithOutAnmition((string[])notification.Body);
                    break;
                case PLAYGETBOMBPOKERANMITION:
                    ViewComponent.Func_PlayGetBombPokerAnmition(notification.Body.ToString());
                    break;
                case SHOWMINGPAI:
                    // A null body is passed on as null instead of being cast.
                    if (notification.Body != null)
                    {
                        ViewComponent.Func_ShowMingPai((PokerInfo)notification.Body);
                    }
                    else
                    {
                        ViewComponent.Func_ShowMingPai(null);
                    }
                    break;
                case SHOWSELTFRIENDCARDUI:
                    ViewComponent.Func_ShowSeltFriendCardUI((string[])notification.Body);
                    break;
                case SHOWHEITAO4ANIMITION:
                    ViewComponent.Func_ShowHeiTao4Animition((int)notification.Body);
                    break;
                case SHOWFRIENDCARDANIMITION:
                    ViewComponent.Func_ShowFriendCardAnimition((GADeskInfo)notification.Body);
                    break;
                case SHOWSELTFRIENDCARD:
                    ViewComponent.Func_ShowSeltFriendCard((GADeskInfo)notification.Body);
                    break;
                case SHOWFRIENDCARDINTOP:
                    ViewComponent.Func_ShowSeltFriendCardInTop((GADeskInfo)notification.Body);
                    break;
                case CANCERSELTFRIENDCARD:
                    if (ViewComponent != null)
                    {
                        // A missing body becomes -1 before the call; an int body such as 2 is
                        // passed unchanged.
                        int id = -1;
                        if (notification.Body != null)
                        {
                            id = (int)notification.Body;
                        }
                        ViewComponent.Func_CancerSeltFriendCard(id);
                    }
                    break;
                case CLEARBOMBCLONEOBJ:
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_ClearBombCloneObj();
                    }
                    break;

                case SHOW_SMALL_BACK_A:
                    if (ViewComponent != null)
                    {
                        // notification.Type supplies the second argument for this call and the
                        // later back-A and red-A calls, alongside the body.
                        ViewComponent.Func_ShowSmallBackAanimation((string[])notification.Body, notification.Type);
                    }
                    break;
                case SHOW_SMALL_BACK_A_NOANMIATION:
                     if (ViewComponent != null)
                    {
                        ViewComponent.Func_ShowSmallBackANoanimation((string[])notification.Body, notification.Type);
                    }
                    break;
                case HIDE_SMALLBACK_A:
                        if (ViewComponent != null)
                        {
                        ViewComponent.Func_ClearBackA((int)notification.Body);
                        }
                       break;
                   case SHOW_RED_A_ANIMATION:
                         if (ViewComponent != null)
                         {
                        ViewComponent.Func_ShowRedAAnimation(notification.Body.ToString(), notification.Type);
                        }
                         break;
                         case HIDE_RED_A:
                        if (ViewComponent != null)
                        {
                        ViewComponent.Func_ClearRedA(notification.Body.ToString());
                        }
                         break;
                         case SHOW_RED_A_NOANIMATION:
                        if (ViewComponent != null)
                        {
                        ViewComponent.Func_ShowRedANoAnimation(notification.Body.ToString(), notification.Type);
                        }
                    break;
                default:
            break;
            }
        }

        /// <summary>
        /// The null check makes a second DESTROY a no-op, because the first one clears the
        /// reference after calling Func_Destroy.
        /// </summary>
        private void Exit()
        {
            if (ViewComponent != null)
            {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
        }

        /// <summary>
        /// 刷新牌张数
        /// </summary>
        /// <param name="n"></param>
        private void RefreshPokerNum(int n)
        {
            // The same count n is sent twice, once with 0 and once with 1 as the first GADeskInfo
            // argument, so both messages carry the same number.
            SendNotification(GAJzdDeskMediator.SETPOKERNUMNER, new GADeskInfo(0, n));
            SendNotification(GAJzdDeskMediator.SETPOKERNUMNER, new GADeskInfo(1, n));
        }
        /// <summary>
        /// 用户选项时间到时
        /// 1是大王 0是小王 23456 4个2
        /// </summary>
        /// <param name="id"></param>
        private void SeltTimeOver(string id)
        {
            //服务器端传过去0当做不留
            if (id == "0")
            {
                // "0" becomes "I10", which is the same text as "I1" + "0"; "-1" sends nothing; any
                // other id such as "3" sends "I13". In every case, "-1" included, the selection UI
                // is closed afterwards.
                RenvoVio.GameHall.GameClient.sendPlayAction("I10");//不要
            }
            else if (id != "-1")
            {
                RenvoVio.GameHall.GameClient.sendPlayAction("I1" + id); //加留
            }
            ViewComponent.Func_CloseSletCardUI();

        }
        /// <summary>
        /// 用户选项
        /// </summary>
        /// <param name="id"></param>
        private void OnSeltCardId(string id)
        {
            // "-1" and "0" are ignored here and leave the selection UI open; only SeltTimeOver
            // acts on those values.
            if (id != "-1" && id != "0")
            {
                //强制发牌时用户选择了牌 每次只接一张
                ViewComponent.Func_PlaySeltCard(id);

                // The send and the UI close run in a coroutine on Main.instance, so the selection
                // animation started above has time to play before the UI closes.
                Main.instance.StartCoroutine(DelaySendSeltMessage(id));
            }
        }

        /// <summary>
        /// 增加发送强制发牌牌消息时的延迟 解决动画闪一下的问题
        /// </summary>
        /// <param name="id"></param>
        IEnumerator DelaySendSeltMessage(string id)
        {
            // The message delay is set to 1 before the action is sent, and the one-second
            // WaitForSeconds below matches it before the UI is closed.
            TableMessageEvent.SetMessageDelayTime(1);
            RenvoVio.GameHall.GameClient.sendPlayAction("I1" + id);
            yield return new WaitForSeconds(1);
            ViewComponent.Func_CloseSletCardUI();
    }
    }
}
