/*
 * Runs the phone-binding panel. It builds the view, routes the view's user events to handlers that
 * send server requests or notifications, and turns incoming notifications into view updates. While
 * the base class reports waiting, notifications are queued, and SHOW_BINDING or SHOW_UNBINDING
 * also builds the view. Replies to the mobile-setup request come back through
 * Func_SetMobileCallBack. That callback either re-dispatches them as SHOW_STEPS1, SHOW_INSPCETION
 * or SHOW_BINDING_VCODE, or raises an alert. The static CurTimeVar countdown is shared by every
 * instance: a coroutine lowers it once a second and publishes each value as UPDATE_TIME.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;


namespace PelleVex
{
    public class GABindingNumMediator : GAMediatorBase
    {
        public const string NAME = "BindingNumMediator";
        /// <summary>
        /// Each notification name is NAME plus a suffix, so LOAD is "BindingNumMediatorload";
        /// senders must use these exact strings.
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string SHOW_BINDING = NAME + "show binding";
        public const string SHOW_BINDING_VCODE = NAME + "show binding vcode";
        public const string SHOW_UNBINDING = NAME + "show unbinding";
        public const string SHOW_UNBINDING_VCODE = NAME + "show unbinding vcode";
        public const string SHOW_RESULT = NAME + "show result";
        public const string CHANGE_NUM = NAME + "change num";
        public const string UPDATE_TIME = NAME + "update time";
        public const string DESTROY = NAME + "destroy";
        public const string SHOW_INSPCETION = NAME + "show inspcection";
        public const string SHOW_STEPS1 = NAME + "show Steps1";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DEALCALLBACK = NAME + "dealcallback";
        /// <summary>
        /// Invoked by Func_LoadFinish when the view reports it has loaded; unlike m_finish it is
        /// never cleared, so subscribers stay attached across loads.
        /// </summary>
        private Action m_loadFinish;
        private Action<bool> m_finish;                              // 面板关闭回调事件

        //绑定金额默认值
        private int bindingmoneyVar = 100000;
        private PlayerProxy pProxyVar;
        //发送验证码倒计时刷新时间
        public static int CurTimeVar = 0;
        private float _lastSendTimeVar = 0;

        private static Dictionary<string, int> mDcture;

        /// <summary>
        /// Registers under NAME, the same key used to lock and unlock the UI mask throughout this
        /// class.
        /// </summary>
        public GABindingNumMediator() : base(NAME)
        {
        }

        /// <summary>
        /// Explicit accessors expose the private delegates as events, so outside code can subscribe
        /// but only this class can invoke them.
        /// </summary>
        public event Action loadFinish
        {
            add
            {
                m_loadFinish += value;
            }
            remove
            {
                m_loadFinish -= value;
            }
        }

        /// <summary>
        /// m_finish fires at most once per subscription, because Func_Exit sets it to null right
        /// after calling it.
        /// </summary>
        public event Action<bool> finish
        {
            add
            {
                m_finish += value;
            }
            remove
            {
                m_finish -= value;
            }
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// All seven view events are subscribed before Func_Show, so events the view raises while
        /// showing already reach these handlers; OnRemove detaches the same seven.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GABindingNumView(GAAssetsManager.Instance.GetUIAsset(GAUILib.BindingNum));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.exit += Func_Exit;
            ViewComponent.sendCode += Func_SendCode;
            ViewComponent.binding += Func_Binding;
            ViewComponent.sendUnCode += Func_SendUnCode;
            ViewComponent.unbinding += Func_UnBinding;
            ViewComponent.SetMobile += Func_SetMobile;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        /// <summary>
        /// Mirrors Func_Init's subscriptions, so the view no longer calls back into a removed
        /// mediator.
        /// </summary>
        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.exit -= Func_Exit;
            ViewComponent.sendCode -= Func_SendCode;
            ViewComponent.binding -= Func_Binding;
            ViewComponent.sendUnCode -= Func_SendUnCode;
            ViewComponent.unbinding -= Func_UnBinding;
            ViewComponent.SetMobile -= Func_SetMobile;
            base.OnRemove();
        }

        /// <summary>
        /// Outside load listeners run first, then the base class's own load-finish handling.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (m_loadFinish != null)
            {
                m_loadFinish();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// Only names listed here are delivered to HandleNotification; a case without a matching
        /// entry would never run.
        /// </summary>
        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW_BINDING,
                SHOW_BINDING_VCODE,
                SHOW_UNBINDING,
                SHOW_UNBINDING_VCODE,
                SHOW_INSPCETION,
                SHOW_STEPS1,
                SHOW_RESULT,
                CHANGE_NUM,
                LOAD,
                CLOSE,
                HIDE,
                UPDATE_TIME,
                DESTROY,
                DEALCALLBACK
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base class is waiting, the notification is queued for later handling. Only
            // SHOW_BINDING and SHOW_UNBINDING also start building the view, whereas a LOAD
            // received in this state is just queued.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW_BINDING) || notification.Name.Equals(SHOW_UNBINDING))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            // The object cast makes this a reference comparison, so it matches a body passed as
            // the interned literal "P" but not a string built at runtime with the same text.
            if (notification.Body == (object)"P")
            {
                ViewComponent.landscapeorportraitVar = "P";
            }
            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW_BINDING:
                    // The mask lock keyed by NAME is released by DESTROY or Func_Exit.
                    GAUIMask.InstanceVar.Func_Lock(NAME, 20);
                    // A CurTimeVar of 0 means no countdown is running, so the entry page is shown.
                    // Otherwise a code was sent recently, and the code page reopens with the
                    // number stored in GASendBindingCodeCmd.num.
                    if (CurTimeVar == 0)
                    {
                        ViewComponent.Func_ShowUI(true);
                    }
                    else
                    {
                        ViewComponent.Func_ShowBindingVCode(GASendBindingCodeCmd.num);
                    }
                    ViewComponent.Func_RefreshTime((uint)CurTimeVar);
                    break;
                case SHOW_UNBINDING:
                    ViewComponent.Func_ShowUI(true);
                    InputMng.instance.Stop(NAME);
                    ViewComponent.Func_SetPanelShow("_panelUnbundlingHelp");
                    break;
                case SHOW_BINDING_VCODE:
                    {
                        string bindingNum = notification.Body.ToString();
                        // The countdown starts only when idle (0 or -1). Two SHOW_BINDING_VCODE
                        // notifications within 60 seconds therefore start one coroutine, not two
                        // that would each decrement the counter.
                        if (CurTimeVar == -1 || CurTimeVar == 0)
                        {
                            CurTimeVar = 60;
                            Main.instance.StartCoroutine(Func_WaitForSecond());
                        }
                        ViewComponent.Func_ShowBindingVCode(bindingNum);
                    }
                    break;
                case SHOW_UNBINDING_VCODE:
                    {
                        string unbindingNum = notification.Body.ToString();
                        if (CurTimeVar == -1 || CurTimeVar == 0)
                        {
                            CurTimeVar = 60;
                            Main.instance.StartCoroutine(Func_WaitForSecond());
                        }
                        ViewComponent.Func_ShowUnBindingVCode(unbindingNum);
                    }
                    break;
                case SHOW_RESULT:
                    {
                        string result = notification.Body.ToString();
                        ViewComponent.Func_ShowResult(result);
                        // Besides updating the view, the result text is also shown in a public
                        // alert whose title is text "260008".
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), result));
                    }
                    break;
                case CHANGE_NUM:
                    ViewComponent.Func_ChangeNum(notification.Body.ToString());
                    break;
                case SHOW_INSPCETION:
                    ViewComponent.Func_ShowInspcetion(notification.Body.ToString());
                    break;
                case SHOW_STEPS1:
                    ViewComponent.Func_ShowSteps1(notification.Body.ToString());
                    break;
                // CLOSE and HIDE are subscribed but do nothing here.
                case CLOSE:
                    break;
                case HIDE:
                    break;
                case UPDATE_TIME:
                    {
                        // The body must be a boxed int, as sent by Func_WaitForSecond. Writing it
                        // back keeps CurTimeVar equal to what the view displays.
                        int time = (int)notification.Body;
                        CurTimeVar = time;
                        ViewComponent.Func_UpdateTime(time);
                    }
                    break;
                case DESTROY:
                    // The mask is unlocked before the view is checked, and the null check makes a
                    // repeated DESTROY harmless. Unlike Func_Exit, this path does not fire
                    // m_finish.
                    GAUIMask.InstanceVar.Func_UnLock(NAME);
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;
                case DEALCALLBACK:
                    // The as cast yields null for a non-string body, which Func_DealCallBack
                    // ignores.
                    Func_DealCallBack(notification.Body as string);
                    break;
                default:
                    break;
            }
        }

        // 处理绑定手机相关操作的结果
        private void Func_DealCallBack(string msg)
        {
            // The message has the form "status|payload". Status "0" shows the payload as an alert.
            // Status "1" splits the payload on commas, stores field 1 as the player's phone and
            // parses field 4 as a reward. For example, "1|a,p,x,y,500" sets PhoneVar to "p" and
            // shows text "200109" with 500. A zero or negative reward shows text "200042" instead.
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            string[] parts = msg.Split('|');
            if (parts[0] == "0")
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), parts[1]));
            }
            else if (parts[0] == "1")
            {
                string[] info = parts[1].Split(',');
                pProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                pProxyVar.MyInfo.PhoneVar = info[1];
                int reward = int.Parse(info[4]);
                if (reward > 0)
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200109", reward.ToString()), Func_Callback));
                }
                else if (reward == 0)
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200042"), Func_Callback));
                }
                else
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200042"), Func_Callback));
                }
                // Resetting to 0 also ends the countdown coroutine at its next check of
                // CurTimeVar.
                CurTimeVar = 0;
            }
            // Sent for every non-empty message, including unrecognised statuses.
            GameFacade.Instance.SendNotification("update role info");
        }

        /// <summary>
        /// Used as the alert button action after a successful bind, so closing reports success as
        /// true.
        /// </summary>
        private void Func_Callback()
        {
            Func_Exit(true);
        }

        /// <summary>
        /// Tears the view down and sends SHOW_BINDING, which re-shows the binding page.
        /// </summary>
        private void Func_CallbackFail()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            ViewComponent.Func_Destroy();
            ViewComponent = null;
            SendNotification(SHOW_BINDING);
        }



        /// <summary>
        /// Casts the base class's m_viewComponent; the teardown paths set it to null to mark the
        /// view as gone.
        /// </summary>
        public GABindingNumView ViewComponent
        {
            get { return (GABindingNumView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// 刷新倒计时
        /// </summary>
        private void Func_RefreshTime()
        {
            // Computes remain as CurTimeVar + 60 − Time.time and clamps it at zero. When clamped,
            // the method removes itself from Main.updateEvent. Example: CurTimeVar 100 and
            // Time.time 130 give 30.
            float remain = CurTimeVar + 60f - Time.time;
            if (remain < 0f)
            {
                remain = 0f;
                Main.updateEvent -= Func_RefreshTime;
            }
            ViewComponent.Func_RefreshTime((uint)remain);
        }

        /// <summary>
        /// Unlocks the mask, stops the per-frame refresh, fires m_finish once and then destroys the
        /// view. It is reached from the view's exit event and from Func_Callback with true.
        /// </summary>
        private void Func_Exit(bool success)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            Main.updateEvent -= Func_RefreshTime;
            if (m_finish != null)
            {
                m_finish(success);
                m_finish = null;
            }
            if (ViewComponent != null)
            {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        private void Func_Binding(string num, string code)
        {
            // The refresh is stopped before the number and code are sent as a pair in the "binding
            // num" notification.
            Main.updateEvent -= Func_RefreshTime;
            SendNotification("binding num", new KeyValuePair<string, string>(num, code));
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        private void Func_SendCode(string num)
        {
            // Sending a code is step "2" of the mobile-setup request, with an empty code.
            Func_SetMobile("2", num, string.Empty);
        }

        /// <summary>
        /// 绑定步骤【0：获取步骤 1：信息验证 2:发送验证码 3.验证验证码】
        /// </summary>
        private void Func_SetMobile(string steps, string phone, string code)
        {
            // The mask (40) and the loading indicator are keyed by NAME, and
            // Func_SetMobileCallBack releases both. The server reads args in the order step,
            // phone, code.
            GAUIMask.InstanceVar.Func_Lock(NAME, 40);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> args = new List<string>();
            args.Add(steps);
            args.Add(phone);
            args.Add(code);
            SupportConnect.SendToSupportServer(DataCommand.SetMobile, args, new SupportConnCallBack(Func_SetMobileCallBack));
        }

        /// <summary>
        /// 绑定手机号结果回调方法
        /// </summary>
        private void Func_SetMobileCallBack(char ch, string str)
        {
            // After the loading lock is released, the mask is locked again with 20, so the panel
            // stays masked until DESTROY or Func_Exit.
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            GAUIMask.InstanceVar.Func_Lock(NAME, 20);
            // On status '1', the first character selects the step and the rest is the payload. For
            // example, "2abc" resets CurTimeVar to 0 and sends SHOW_BINDING_VCODE with "abc",
            // whose handler then starts a fresh 60-second countdown. Any other first character
            // does nothing.
            if (ch.Equals('1'))
            {
                switch (str.Substring(0, 1))
                {
                    case "0":
                        str = str.Remove(0, 1);
                        SendNotification(SHOW_STEPS1, str);
                        break;
                    case "1":
                        str = str.Remove(0, 1);
                        SendNotification(SHOW_INSPCETION, str);
                        break;
                    case "2":
                        str = str.Remove(0, 1);
                        CurTimeVar = 0;
                        SendNotification(SHOW_BINDING_VCODE, str);
                        break;
                }
            }
            // On status '0', any comma means "amount,message". For example, "5000,text" sets
            // bindingmoneyVar to 5000 and shows "text" with two buttons: close, or continue to
            // Func_ShwoBindingPage. Without a comma, the whole string is shown with a single
            // action leading to Func_GoStore.
            if (ch.Equals('0'))
            {
                if (str.Split(',').Length > 1)
                {
                    string money = str.Substring(0, str.IndexOf(","));
                    // The start index skips the amount and the comma, and the length keeps
                    // everything after them, so "5000,a,b" leaves "a,b".
                    str = str.Substring(money.Length + 1, str.Length - money.Length - 1);
                    bindingmoneyVar = int.Parse(money);
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), str, GATextManager.Instance.GetByID("200104"), GATextManager.Instance.GetByID("200105"), Func_CloseAlert, Func_ShwoBindingPage, BtnColor.red, BtnColor.green, true));
                }
                else
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), str, Func_GoStore));
                }
            }
        }

        private void Func_ShwoBindingPage()
        {
            // An amount equal to the player's MyBeanVar counts as enough. In that case step "2" is
            // resent with the phone last typed into the view (GABindingNumView.currinputphoneVar);
            // otherwise an alert offers only closing the panel.
            pProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            if (bindingmoneyVar <= pProxyVar.MyInfo.MyBeanVar)
            {
                Func_SendCode(GABindingNumView.currinputphoneVar);
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200107"), GATextManager.Instance.GetByID("260007"), Func_CloseAlert, true));
            }
        }

        /// <summary>
        /// 计时器
        /// </summary>
        private IEnumerator Func_WaitForSecond()
        {
            // Runs on Main.instance, so it keeps counting after this view is destroyed. Each tick
            // decrements the counter, publishes it and then waits a second, so from 60 the first
            // UPDATE_TIME carries 59 and the last carries 0.
            while (CurTimeVar != 0)
            {
                CurTimeVar--;
                SendNotification(UPDATE_TIME, CurTimeVar);
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// 发送解绑验证码
        /// </summary>
        private void Func_SendUnCode()
        {
            // The player's IsBindingPhoneVar becomes the body of "send unbinding code".
            pProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            SendNotification("send unbinding code", pProxyVar.MyInfo.IsBindingPhoneVar);
        }

        /// <summary>
        /// Both result codes show the verification-code panel; any other code leaves the view
        /// unchanged.
        /// </summary>
        private void Func_SendUnCodeCallBack(char ch, string str)
        {
            if (ch.Equals('1'))
            {
                ViewComponent.Func_SetPanelShow("_panelVerificationCode");
            }
            if (ch.Equals('0'))
            {
                ViewComponent.Func_SetPanelShow("_panelVerificationCode");
            }
        }

        /// <summary>
        /// 解除绑定
        /// </summary>
        private void Func_UnBinding(string num, string code)
        {
            // As in Func_Binding, the refresh is stopped before the "unbinding num" notification
            // is sent with number and code.
            Main.updateEvent -= Func_RefreshTime;
            SendNotification("unbinding num", new KeyValuePair<string, string>(num, code));
        }

        /// <summary>
        /// 去商城
        /// </summary>
        private void Func_GoStore()
        {
            // Only sends DESTROY, which unlocks the mask and destroys the view without firing
            // m_finish.
            SendNotification(DESTROY);
        }

        /// <summary>
        /// The alert's close button ends the panel the same way as Func_GoStore, through DESTROY.
        /// </summary>
        private void Func_CloseAlert()
        {
            SendNotification(DESTROY);
        }
    }
}
