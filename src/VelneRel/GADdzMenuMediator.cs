/*
 * Connects the menu panel of a card-table screen to notification traffic and to the game server.
 * The constructor fetches the shared desk proxy, Func_Init builds the view, subscribes to its
 * button events and keeps it hidden, and OnRemove unsubscribes the same handlers. Button clicks
 * become action strings sent with GameClient.sendPlayAction, most of them after a 0.25 second
 * message delay is set. Incoming notifications are queued while the base class reports waiting;
 * otherwise each is dispatched to one view method, casting the body to the type that method takes.
 * DESTROY stops the view's timers, destroys it, removes the mediator and clears the view
 * reference.
 */
using PelleVex;
using RenvoVio.GameHall;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace VelneRel
{
    public class GADdzMenuMediator : GAMediatorBase
    {
        /// <summary>
        /// The new modifier hides the base NAME; this value is both the registration name passed to
        /// the base and the prefix of every notification name below, so LOAD is
        /// "DdzMenuMediatorload", and changing it renames all of them.
        /// </summary>
        public new const string NAME = "DdzMenuMediator";

        public const string LOAD = NAME + "load";             //Mediator下的菜单面板加载并显示

        public const string SHOW = NAME + "show";             //Mediator下的菜单面板显示

        public const string CLOSE = NAME + "close";           //Mediator下的菜单面板关闭

        public const string HIDE = NAME + "hide";             //Mediator下的菜单面板隐藏

        public const string DESTROY = NAME + "destroy";       //Mediator下的菜单面板整体关闭

        public const string UPDATEDIFEN = NAME + "updatedifen";//更新底分UI

        public const string UPDATEBEISHU = NAME + "updatebeishu";//更新倍数UI

        public const string SHOWJIAOFENBUTTON = NAME + "show jiaofen button";//显示叫分按钮

        public const string HIDEJIAOFENBUTTON = NAME + "hide jiaofen button";//隐藏叫分按钮

        public const string SHOWCHUAIBUTTON = NAME + "show chuai button"; //显示踹按钮

        public const string HIDECHUAIBUTTON = NAME + "hide chuai button"; //隐藏踹按钮

        public const string SHOWFANCHUAIBUTTON = NAME + "show fan chuai button"; //显示反踹按钮

        public const string HIDEFANCHUAIBUTTON = NAME + "hide fan chuai button";//隐藏反踹按钮

        public const string SHOWUSERCALLTEXTLABEL = NAME + "showusercalltextlabel"; //显示该谁出牌了状态文本

        public const string SHOWCHUPAIBUTTONS = NAME + "showchupaibuttons";    //显示出牌管理者按钮

        public const string HIDECHUPAIBUTTONS = NAME + "hidechupaibuttons";    //隐藏出牌管理者按钮

        public const string SHOWYAPBUQIBTN = NAME + "showyapbuqibtn";       //显示要不起按钮

        /// <summary>
        /// Unlike its neighbours this suffix is upper case; the switch compares names exactly, so
        /// senders must use this constant rather than a lower-case spelling.
        /// </summary>
        public const string HIDEYAOBUQIBTN = NAME + "HIDEYAOBUQIBTN";   //隐藏要不起按钮

        public const string SHOWCHUAIORFANCHUAILABEL = NAME + "showchuaiorfanchuailabel";//显示踹或反踹文字

        public const string SHOWTIMECLOCK = NAME + "showtimeclock";       //显示时间闹钟

        public const string SETBUTTONEXITTOGGLEACTIVE = NAME + "setbuttonexittoggleactive";//显示退出按钮

        public const string SHOWORHIDECANCERTUOGUAN = NAME + "showorhidecancertuoguan";//显示或隐藏取消托管

        public const string SHOWWAITTING = NAME + "showwaitting";//显示等待匹配文字

        public const string SETBTNTOGGLEEXITSTATE = NAME + "setbtntoggleexitstate";//显示退出状态

        public const string SETTOPINFOACTIVE = NAME + "settopinfoactive"; //设置明牌地主牌bg开关

        public const string SHOWINTERTINGLABEL = NAME + "showintertinglabel"; //显示插入正在对话文本

        /// <summary>
        /// The string suffix does not follow the constant's name; only the string value is compared
        /// when notifications are matched.
        /// </summary>
        public const string SHOWGETAWARDTIPSBYOPENBOX = NAME + "showgetcrabtips"; //显示获取开箱奖励Tips

        public const string SETBTNCHUPAIALPHA = NAME + "setbtnchupaialpha"; //置出牌alpha

        public const string UPDATEBATTERY = NAME + "updatebattery"; //刷新电池

        public const string SHOWEMPTYDESKMENS = NAME + "showemptydeskmens"; //显示或右下角的开始游戏按钮

        public const string SENDPOKERS = NAME + "SendPokers"; //自己出牌



        /// <summary>
        /// Fetched once in the constructor and shared with other code through its IsSelecteExit,
        /// IsClickBgTop and IsShowDipai flags; if no proxy is registered under "DdzDeskProxy" at
        /// construction time, the as cast leaves this null and the toggle handlers throw.
        /// </summary>
        private GADdzDeskProxy ddzproxy;

        public GADdzMenuMediator()
           : base(NAME)
        {
            // Passed to TableMessageEvent.SetMessageDelayTime before most player actions are sent.
            delaytime = 0.25f;
            ddzproxy = Facade.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;

        }

        /// <summary>
        ///紧跟在ViewMediator后的onRegister函数
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// 初始化，绑定事件
        /// </summary>
        public override void Func_Init()
        {
            Func_InitViewComponent();
            // Each handler added here has a matching removal in OnRemove; a new event hookup needs
            // both lines.
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.functionVar += Func_Function;
            ViewComponent.btnbacktolobbyVar += Func_BtnBackToLobby;
            ViewComponent.btnstartgameVar += Func_BtnStartGame;

            ViewComponent.functionnomalVar += Func_Functionnomal;
            ViewComponent.functionTuoguanVar += Func_FunctionTuoguan;

            // Subclass hooks run before the base initialisation, and the panel then stays hidden
            // until a SHOW notification arrives.
            Func_InitExtend();
            base.Func_Init();
            ViewComponent.Func_Show(false);

        }

        /// <summary>
        /// 初始化UI界面
        /// </summary>
        public override void Func_InitViewComponent()
        {
            ViewComponent = new GADdzMenuView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Ddzmenu));
        }

        /// <summary>
        /// 移除前的回调
        /// </summary>
        public override void OnRemove()
        {
            // Relies on ViewComponent still being set, which is why Func_Exit clears it only after
            // RemoveMediator has run.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= Func_Function;
            ViewComponent.btnbacktolobbyVar -= Func_BtnBackToLobby;
            ViewComponent.btnstartgameVar -= Func_BtnStartGame;
            ViewComponent.functionnomalVar -= Func_Functionnomal;
            ViewComponent.functionTuoguanVar -= Func_FunctionTuoguan;
            Func_OnRemoveExtend();
            base.OnRemove();
        }

        /// <summary>
        /// 是否托管点击
        /// </summary>
        private void Func_FunctionTuoguan()
        {
            // Sends the action immediately, without setting a message delay and without changing
            // any local state.
            GameClient.sendPlayAction("Q");
        }

        /// <summary>
        /// 有动画的切换按钮回调
        /// </summary>
        /// <param name="name">名称</param>
        private void Func_Functionnomal(string name, bool isprsss)
        {
            // Only press events act; the release call of the same toggle is ignored.
            if (isprsss)
            {
                switch (name)
                {
                    case "btnexittogol":
                        // Flips the proxy flag, then mirrors the new value to the toggle's look
                        // and to GameClient, so all three stay in step.
                        if (ddzproxy.IsSelecteExit)
                        {
                            ddzproxy.IsSelecteExit = false;
                        }
                        else
                        {
                            ddzproxy.IsSelecteExit = true;
                        }
                        ViewComponent.Func_SetBtnToogleExitState(ddzproxy.IsSelecteExit);
                        GameClient.SetExitAfterPartEnd(ddzproxy.IsSelecteExit);
                        // The prompt appears only when exit is being selected and more than 3
                        // seconds of game time have passed since the last one: a prompt at t=10
                        // blocks toggles at 11 and 12, and one at 14 shows again. Deselecting
                        // never resets the timer, and because currentTime starts at 0 no prompt
                        // shows during the first 3 seconds.
                        if (ddzproxy.IsSelecteExit && Time.time-currentTime >3)
                        {
                            currentTime = UnityEngine.Time.time;
                            string promptMessage = GATextManager.Instance.GetByID("240005");
                            SendNotification("deal auto tween alert", new GAAlertTweenInfo(promptMessage, 2f, MsgType.Nomal));
                        }
                        break;
                    case "bg":
                        // The top info panel gets the new flag and the poker mediator's
                        // bottom-cards panel gets its opposite, so exactly one of the two is
                        // shown.
                        ddzproxy.IsClickBgTop = !ddzproxy.IsClickBgTop;
                        SendNotification(SETTOPINFOACTIVE, ddzproxy.IsClickBgTop);
                        SendNotification("DdzPokerMediatorsettopdipaiactive", !(ddzproxy.IsClickBgTop));
                        // When the bottom cards are not to be shown, a second pair of
                        // notifications follows, forcing top info on and the bottom-cards panel
                        // off whatever the flag says.
                        if (!ddzproxy.IsShowDipai)
                        {
                            SendNotification(SETTOPINFOACTIVE, true);
                            SendNotification("DdzPokerMediatorsettopdipaiactive", false);
                        }

                        break;

                }

            }

        } 
        /// <summary>
        /// 返回大厅，发送通知运动切换界面
        /// </summary>
        private void Func_BtnBackToLobby()
        {
            SendNotification("back lobby");
        }

        /// <summary>
        /// 开始匹配游戏
        /// </summary>
        private void Func_BtnStartGame()
        {
            //这里发送桌子布局中自动选位的消息
            XDataMessage.click_site_down();
            // Both notifications go through this mediator's own HandleNotification, so they are
            // queued like any other if it is still waiting.
            SendNotification(SHOWWAITTING, "  新桌匹配中...");
            SendNotification(SETBUTTONEXITTOGGLEACTIVE, true);
        }


        /// <summary>
        /// 回调统一处理
        /// </summary>
        /// <param name="name">名称</param>
        private void Func_Function(string name)
        {
            // Maps view button names to action codes: btnone to btnthree send I01 to I03 and
            // btnnocall sends I00. Names not listed fall to default and send nothing.
            switch (name)
            {


                case "btnone":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I01");
                    break;
                case "btntwo":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I02");
                    break;
                case "btnthree":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I03");
                    break;
                case "btnnocall":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I00");
                    break;
                // Sends the same "K" code as btnyaobuqi below.
                case "btnbuchu":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("K");
                    break;
                // The only action here sent without first setting the message delay.
                case "btntishi":
                    GameClient.sendPlayAction("P");
                    break;
                // Unlike the other cases, this may send nothing at all, since Func_SendPoker gives
                // up when no cards are selected.
                case "btnchupai":
                    Func_SendPoker();
                    break;
                case "btnyaobuqi":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("K");
                    break;
                case "btnchuai":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I11");
                    break;
                case "btncmeishi":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I10");
                    break;
                case "btnfanchuai":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I21");
                    break;
                case "btnfmeishi":
                    TableMessageEvent.SetMessageDelayTime(delaytime);
                    GameClient.sendPlayAction("I20");
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// 监听信息
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            // Every name added here needs a matching case in HandleNotification, or it is received
            // and dropped by the default branch; the extension hook returns the final list that is
            // registered.
            var list = new List<string>();
            list.Add(SHOW);
            list.Add(LOAD);
            list.Add(CLOSE);
            list.Add(DESTROY);
            list.Add(HIDE);
            list.Add(UPDATEDIFEN);
            list.Add(UPDATEBEISHU);
            list.Add(SHOWJIAOFENBUTTON);
            list.Add(HIDEJIAOFENBUTTON);
            list.Add(SHOWCHUAIBUTTON);
            list.Add(HIDECHUAIBUTTON);
            list.Add(SHOWFANCHUAIBUTTON);
            list.Add(HIDEFANCHUAIBUTTON);
            list.Add(SHOWUSERCALLTEXTLABEL);
            list.Add(SHOWCHUPAIBUTTONS);
            list.Add(SETBTNCHUPAIALPHA);
            list.Add(HIDECHUPAIBUTTONS);
            list.Add(SHOWYAPBUQIBTN);
            list.Add(HIDEYAOBUQIBTN);
            list.Add(SHOWCHUAIORFANCHUAILABEL);
            list.Add(SHOWTIMECLOCK);
            list.Add(SETBUTTONEXITTOGGLEACTIVE);
            list.Add(SHOWORHIDECANCERTUOGUAN);
            list.Add(SHOWWAITTING);
            list.Add(SETBTNTOGGLEEXITSTATE);
            list.Add(SETTOPINFOACTIVE);
            list.Add(SHOWINTERTINGLABEL);
            list.Add(SHOWGETAWARDTIPSBYOPENBOX);
            list.Add(UPDATEBATTERY);
            list.Add(SHOWEMPTYDESKMENS);
            list.Add(SENDPOKERS);
            return Func_ListNotificationInterestsExtend(list);
        }


        /// <summary>
        /// 消息处理
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is queued. LOAD first runs Func_Init so the view
            // gets built, and is queued too, so when it reaches the switch later it only hides the
            // view.
            if (waiting)
            {
                //Load不能等待Loaded
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
            }
            else
            {
                // The body casts are unboxing or reference casts and need the exact type: an
                // UPDATEBATTERY body boxed as double, or a SHOWCHUPAIBUTTONS body left null,
                // throws InvalidCastException or NullReferenceException.
                switch (notification.Name)
                {
                    case LOAD:
                        ViewComponent.Func_Show(false);
                        break;
                    case SHOW:
                        ViewComponent.Func_Show(true);
                        break;
                    // CLOSE is accepted but does nothing; DESTROY is the name that tears the panel
                    // down.
                    case CLOSE:
                        break;
                    case HIDE:
                        ViewComponent.Func_Hide();
                        break;
                    case DESTROY:
                        Func_Exit();
                        break;
                    case UPDATEDIFEN:
                        // ToString is called on the body, so a null body throws here; numbers
                        // arrive as their default string form.
                        ViewComponent.Func_UpdateDifen(notification.Body.ToString());
                        break;
                    case UPDATEBEISHU:
                        ViewComponent.Func_Updatebeishu(notification.Body.ToString());
                        break;

                    case SHOWJIAOFENBUTTON:
                        ViewComponent.Func_ShowJiaofenButton(notification.Body.ToString());
                        break;
                    case HIDEJIAOFENBUTTON:
                        ViewComponent.Func_SetJiaofenButtonHide();
                        break;
                    case SHOWCHUAIBUTTON:
                        ViewComponent.Func_ShowchuaiButton();
                        break;
                    case HIDECHUAIBUTTON:
                        ViewComponent.Func_SetChuaiButtonHide();
                        break;
                    case SHOWFANCHUAIBUTTON:
                        ViewComponent.Func_ShowFanchuaiButton();
                        break;
                    case HIDEFANCHUAIBUTTON:
                        ViewComponent.Func_SetFanChuaiButtonHide();
                        break;
                    case SHOWUSERCALLTEXTLABEL:
                        ViewComponent.Func_ShowUserTurnlabel((TextInfo)notification.Body);
                        break;
                    case SHOWCHUPAIBUTTONS:
                        ViewComponent.Func_ShowChupaiButton((bool)notification.Body);
                        break;
                    case HIDECHUPAIBUTTONS:
                        ViewComponent.Func_SetChupaiButtonHide();
                        break;
                    case SHOWYAPBUQIBTN:
                        ViewComponent.Func_ShowYaobuqiBtn();
                        break;
                    case HIDEYAOBUQIBTN:
                        ViewComponent.Func_SetYaoBuQiBtnHide();
                        break;
                    case SHOWCHUAIORFANCHUAILABEL:
                        ViewComponent.Func_SetChuaiOrFanchuailabel((int)notification.Body);
                        break;
                    case SHOWTIMECLOCK:
                        ViewComponent.Func_ShowTimeBySite((TimeInfo)notification.Body);
                        break;
                    case SETBUTTONEXITTOGGLEACTIVE:
                        ViewComponent.Func_ShowExitToggleButton((bool)notification.Body);
                        break;
                    case SHOWORHIDECANCERTUOGUAN:
                        ViewComponent.Func_ShowOrHideTuoGuan((bool)notification.Body);
                        break;
                    case SHOWWAITTING:
                        ViewComponent.Func_ShowWaiting(notification.Body.ToString());
                        break;
                    case SETBTNTOGGLEEXITSTATE:
                        ViewComponent.Func_SetBtnToogleExitState((bool)notification.Body);
                        break;
                    case SETTOPINFOACTIVE:
                        ViewComponent.Func_SetTopInfoActive((bool)notification.Body);
                        break;
                    case SHOWINTERTINGLABEL:
                        ViewComponent.Func_ShowInstertingTalk((HeroInfo)notification.Body);
                        break;
                    case SHOWGETAWARDTIPSBYOPENBOX:
                        ViewComponent.Func_ShowGetAwardTips();
                        break;
                    case SETBTNCHUPAIALPHA:
                        ViewComponent.Func_SetBtnChupaiState((bool)notification.Body);
                        break;
                    case UPDATEBATTERY:
                        ViewComponent.Func_UpdateBatterty((float)notification.Body);
                        break;
                    case SHOWEMPTYDESKMENS:
                        ViewComponent.Func_ShowEmptyDeskBtn((bool)notification.Body);
                        break;
                    // Takes the same path as the chupai button, so both send the selected cards in
                    // the same format.
                    case SENDPOKERS:
                        Func_SendPoker();
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// 界面
        /// </summary>
        public new GADdzMenuView ViewComponent
        {
            get
            {
                return (GADdzMenuView)this.m_viewComponent;
            }
            set
            {
                this.m_viewComponent = value;
            }
        }

        /// <summary>
        /// Teardown order matters: timers stop before the view is destroyed, and RemoveMediator
        /// runs OnRemove while ViewComponent is still set so the events can be unsubscribed. A
        /// second call finds the view null and does nothing.
        /// </summary>
        private void Func_Exit()
        {
            if (ViewComponent != null)
            {
                this.ViewComponent.Func_StopUpdateTime();
                this.ViewComponent.Func_StopUpdateClock();
                ViewComponent.Func_StopTimeBankClock();
                ViewComponent.Func_Destroy();
                Facade.RemoveMediator(NAME);
                ViewComponent = null;
            }
        }

        private int index;
        /// <summary>
        /// Time.time of the last exit prompt, used for the 3 second throttle.
        /// </summary>
        private float currentTime;

        private float delaytime;

        /// <summary>
        /// Builds "K" followed by the selected cards joined with commas, so cards "x1" and "x2"
        /// give "Kx1,x2". The first card gets no comma because the builder holds only the prefix,
        /// length 1. An empty first entry leaves the length at 1, so the next card is also added
        /// without a comma. A null or empty list sends nothing and sets no delay, so a bare "K"
        /// (the pass code sent by btnbuchu) never goes out from here. The capacity of 80 is only
        /// the starting size.
        /// </summary>
        private void Func_SendPoker()
        {
            StringBuilder stringBuilder = new StringBuilder(80);
            stringBuilder.Append('K');
            List<string> list = GAPokerManager.instance.Func_GetSendPokes();
            if (list != null && list.Count > 0)
            {
                foreach (string var in list)
                {
                    if (stringBuilder.Length > 1)
                    {
                        stringBuilder.Append(',');
                    }
                    stringBuilder.Append(var);
                }
            }

            if (stringBuilder.Length > 1)
            {
                TableMessageEvent.SetMessageDelayTime(delaytime);
                GameClient.sendPlayAction(stringBuilder.ToString());
            }
        }


    }
}
