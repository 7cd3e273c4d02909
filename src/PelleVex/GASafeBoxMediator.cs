/*
 * Drives the safe-box screen by relaying PureMVC notifications to a GASafeBoxView and forwarding
 * the view's button events to the safe-box proxy as server messages. Func_Init builds the view
 * from a UI asset and wires every view event to a private handler, and HandleNotification maps
 * each notification name to one view call. While the base class's waiting flag is set,
 * notifications are queued rather than handled, and a SHOW among them also triggers
 * initialisation. Deposit, withdrawal and password actions fetch the "SafeBoxProxy" on each call,
 * and the Dou and PangXie panels first check the player's IsSetBoxPwdVar flag to decide between
 * showing data and prompting for a new password.
 */
#region using
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
# endregion
namespace PelleVex
{
    /// <summary>
    /// Mediator registered under NAME; it owns one GASafeBoxView at a time, held in the base
    /// m_viewComponent field and replaced on each Func_Init.
    /// </summary>
    public class GASafeBoxMediator : GAMediatorBase
    {
        /// <summary>
        ///消息常量
        /// </summary>
        public new const string NAME = "SafeBoxMediator";

        /// <summary>
        /// Every notification name is NAME plus a suffix, so LOAD is "SafeBoxMediatorLoad" and
        /// cannot collide with a same-suffix name of a mediator using another NAME.
        /// </summary>
        public const string LOAD = NAME +"Load";
        public const string SAFEBOX = NAME + "SafeBox";
        public const string BACKOFF = NAME + "BackOff";
        public const string SHOW = NAME + "ShowUI";
        public const string DEPOSITEVENT = NAME + "DepositEvent";
        public const string TAKAEVEVT = NAME + "TakeEvent";
        public const string HIDE = NAME + "Hide";
        public const string DOUDATAINIT = NAME + "DouDataInit";
        public const string PANGXIEDATAINIT = NAME + "PangXieDataInit";
        public const string SHOWBINDINGPANEL = NAME + "ShowBindingPanel";
        public const string SHOWSELECTPANEL = NAME + "ShowSelectPanel";
        public const string SHOWEXTRACTSTORAGEPANEL = NAME + "ShowExtractStoragePanel";
        public const string SHOWRETRIEVEPANEL = NAME + "ShowRetrievePanel";
        public const string SHOWSETSECURITYPANEL = NAME + "ShowSetSecurityPanel";
        public const string SHOWSETNEWSECURITYPANEL = NAME + "ShowSetNewSecurityPanel";
        public const string SHOWINPUTSECURITYPANELL = NAME + "ShowInputSecurityPanel";
        public const string SHOWINPUTVERCODEPANEL = NAME + "ShowInputVerCodePanel";
        public const string GETRETRIEVEINFO = NAME + "GetRetrieveInfo";
        public const string INITSUCCESSFUPANEL = NAME + "InitSuccessfulPanel";
        public const string SUMITSECURITYCODE = NAME + "SubmitSecurityCode";
        public const string FORGETCODE = NAME + "ForGetCode";
        public const string SETSECURITYEVENT = NAME + "SetsecurityEvent";
        public const string DESTROY = NAME + "Destroy";
        /// <summary>
        /// 关闭
        /// </summary>
        public const string CLOSE = NAME + "CloseUI";
        /// <summary>
        /// 刷新
        /// </summary>
        public const string REFRESH = NAME + "Refresh";
        /// <summary>
        /// 重置密码第一步错误提示
        /// </summary>
        public const string ERRORRP_MSG = NAME + "ErrorRP_Msg";
        /// <summary>
        /// 设置新保险柜密码未选择错误提示
        /// </summary>
        public const string ERRORSS_MSG = NAME + "ErrorSS_Msg";
        /// <summary>
        /// 设置新保险柜密码错误提示
        /// </summary>
        public const string ERRORSNS_MSG = NAME + "ErrorSNS_Msg";
        /// <summary>
        /// 输入密码错误
        /// </summary>
        public const string ERRORIS_MSG = NAME + "ErrorIS_Msg";
        /// <summary>
        /// 输入密码
        /// </summary>
        public const string INPUTSECURITY = NAME + "InputSecurity";
        /// <summary>
        /// 加载完成事件
        /// </summary>
        public event System.Action loadFinish;
        /// <summary>
        /// 保险柜代理
        /// </summary>
        GASafeBoxProxy proxyVar;
        /// <summary>
        /// 玩家信息代理
        /// </summary>
        private PlayerProxy playerproxyVar;
        #region system function
        /// <summary>
        /// 构造函数
        /// </summary>
        public GASafeBoxMediator()
            :base(GASafeBoxMediator.NAME)
        {
            
        }

        /// <summary>
        /// Registration creates no view; the view is built later by Func_Init on LOAD, or by SHOW
        /// while waiting.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
        }
        /// <summary>
        /// 视图信息
        /// </summary>
        public new GASafeBoxView ViewComponent
        {
            get
            {
                // Casts the base field; null yields null, and an instance of another type would
                // throw InvalidCastException.
                return (GASafeBoxView)(this.m_viewComponent);
            }
            set
            {
                this.m_viewComponent = value;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Func_Init()
        {
            //加载主面板
            ViewComponent = new GASafeBoxView(GAAssetsManager.Instance.GetUIAsset(GAUILib.SafeBox));
            // Func_Init always creates a fresh view, so these subscriptions attach to that new
            // instance only.
            ViewComponent.closeVar += Func_ClosePanel;
            ViewComponent.take += Func_Take;
            ViewComponent.deposit += Func_Deposit;
            ViewComponent.loadFinish += Func_LoadFinish;
            // Func_Show runs before the panel-specific events below are wired, so those handlers
            // take effect only after this call returns.
            ViewComponent.Func_Show();

            //斗地主面板
           ViewComponent.s_dou += Func_ShowDouPanel;

            //飘谢面板
            ViewComponent.s_pangxie += Func_ShowPangXiePanel;

            //输入密码面板
            ViewComponent.submit_security += Func_SubmitSecurityCode;

            //忘记密码面板
            ViewComponent.forgetcode += Func_ForGetSecurityCode;

            //验证码面板
            ViewComponent.getverification += Func_GetverCodeEvent;

            //设置密码(第一次)
            ViewComponent.setsecurity += Func_SetsecurityEvent;

            //绑定数字
            ViewComponent.binding += Func_BindingEvent;

            //重置新密码
            ViewComponent.rpnext += Func_RP_NextBtnEvent;

            //确认设置新密码
            ViewComponent.determinebtn += Func_SetNewBankPswEvent;
            // The base initialisation runs after the view exists and its events are attached.
            base.Func_Init();
        }
        /// <summary>
        /// 加载完成回调
        /// </summary>
        protected override void Func_LoadFinish()
        {
            // The null check skips the call when no outside listener has subscribed to loadFinish.
            if (loadFinish != null)
            {
                loadFinish();
            }
            // Outside listeners are notified first, then the base load-finish handling runs.
            base.Func_LoadFinish();
        }

        /// <summary>
        /// 添加监听事件
        /// </summary>
        /// <returns>The notification interests.</returns>
        public override IList<string> ListNotificationInterests()
        {
            // Only these names reach HandleNotification; names listed here but with no case there,
            // such as SAFEBOX or BACKOFF, are received and ignored.
            return new List<string>
            {
                LOAD,
                DEPOSITEVENT,
                TAKAEVEVT,
                BACKOFF,
                SHOW,
                HIDE,
                DESTROY,
                // 关闭
                CLOSE,
                SAFEBOX,
                DOUDATAINIT,
                PANGXIEDATAINIT,
                SHOWBINDINGPANEL,
                SHOWSELECTPANEL,
                SHOWEXTRACTSTORAGEPANEL,
                SHOWRETRIEVEPANEL,
                SHOWSETSECURITYPANEL,
                SHOWSETNEWSECURITYPANEL,
                SHOWINPUTSECURITYPANELL,
                SHOWINPUTVERCODEPANEL,
                GETRETRIEVEINFO,
                INITSUCCESSFUPANEL,
                // 重置密码第一步错误提示
                ERRORRP_MSG,
                // 设置新保险柜密码未选择错误提示
                ERRORSS_MSG,
                // 设置新保险柜密码错误提示
                ERRORSNS_MSG,
                // 输入密码错误
                ERRORIS_MSG,
                // 输入密码
                INPUTSECURITY
            };
        }
        /// <summary>
        /// 返回外部通知指定
        /// </summary>
        /// <param name="notification">The notification for need process.</param>
        public override void HandleNotification(INotification notification)
        {
            // While the base waiting flag is set, every notification is queued through
            // Func_Enqueue and none is dispatched here.
            if (waiting)
            {
                // A SHOW arriving while waiting also builds the view right away, so the queued
                // SHOW finds a ViewComponent when it is processed later.
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                // LOAD only builds and wires the view; the server request for safe-box data waits
                // for SHOW.
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    // SHOW shows the UI and then asks the server for the main safe-box data
                    // through the proxy.
                    ViewComponent.Func_ShowUI();
                    //向服务器获取保险柜数据
                    proxyVar = GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
                    // The proxy is looked up by its registered name each time; if no
                    // "SafeBoxProxy" is registered, the as-cast gives null and this call throws.
                    proxyVar.Send_UBank_Main_Message();
                    break;
                case DESTROY:
                    // DESTROY is guarded against a missing view, so a second DESTROY in a row only
                    // repeats the mask unlock.
                    if (this.ViewComponent != null)
                    {
                        this.ViewComponent.Func_DectroyUpdateEvent();
                        this.ViewComponent.Func_Destroy();
                        this.ViewComponent = null;
                    }
                    // The UI mask keyed by NAME is unlocked even when there was no view to
                    // destroy.
                    GAUIMask.InstanceVar.Func_UnLock(GASafeBoxMediator.NAME);
                    break;
                case CLOSE:
                    Func_ClosePanel();
                    break;
                case SHOWBINDINGPANEL:
                    ViewComponent.Func_ShowBindingPanel();
                    break;
                case SHOWSELECTPANEL:
                    ViewComponent.Func_ShowSelectPenl();
                    break;
                case SHOWEXTRACTSTORAGEPANEL:
                    ViewComponent.Func_ShowExtractStoragePanel();
                    break;
                case SHOWRETRIEVEPANEL:
                    ViewComponent.Func_ShowRetrievePanel();
                    break;
                case SHOWSETNEWSECURITYPANEL:
                    ViewComponent.Func_ShowSetNewSecurityPanel();
                    break;
                case SHOWINPUTSECURITYPANELL:
                    ViewComponent.Func_ShowInputSecurityPanel();
                    break;
                case SHOWINPUTVERCODEPANEL:
                    ViewComponent.Func_ShowInputVerCodePanel();
                    break;
                case SHOWSETSECURITYPANEL:
                    ViewComponent.Func_ShowSetSecurityPanel();
                    break;
                case DOUDATAINIT:
                    // The body must be a List<string>; a body of another type throws
                    // InvalidCastException at this cast.
                    ViewComponent.Func_DouDataInit((List<string>)notification.Body);
                    break;
                case PANGXIEDATAINIT:
                    ViewComponent.Func_PangXieDataInit((List<string>)notification.Body);
                    break;
                case GETRETRIEVEINFO:
                    // The body is cast to string; a null body passes through as null, but any
                    // other type throws.
                    ViewComponent.Func_GetRetrieveInfo((string)notification.Body);
                    break;
                // INITSUCCESSFUPANEL is listened for but takes no action here.
                case INITSUCCESSFUPANEL:
                    break;
                case ERRORRP_MSG:
                    ViewComponent.Func_ErrorRP((string)notification.Body);
                    break;
                case ERRORSNS_MSG:
                    ViewComponent.Func_ErrorSNS((string)notification.Body);
                    break;
                case ERRORSS_MSG:
                    ViewComponent.Func_ErrorSS((string)notification.Body);
                    break;
                case ERRORIS_MSG:
                    ViewComponent.Func_ErrorIS((string)notification.Body);
                    break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                // INPUTSECURITY clears the password input field instead of showing a panel.
                case INPUTSECURITY:
                    ViewComponent.Func_InputSecurityClear();
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void Func_ClosePanel()
        {
            // The backpack refresh is sent before DESTROY, while this view still exists.
            SendNotification( "BackPackMediatorDataRefresh");
            SendNotification(DESTROY);
        }
        /// <summary>
        /// 点击存款执行
        /// </summary>
        /// <param name="vaule">Vaule.</param>
        private void Func_Deposit(int type, string vaule)
        {
            // A type of 0 stores money; any other value stores the Pxie balance. The value string
            // goes to the proxy unparsed.
            if(type == 0)
            {
                //获取保险柜代理
                proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
                proxyVar.Send_UBank_Save_Money_Message(vaule);
            }
            else
            {
                //获取保险柜代理
                proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
                proxyVar.Send_UBank_Save_Pxie_Message(vaule);
            }
        }
        /// <summary>
        /// 点击取款执行
        /// </summary>
        /// <param name="vaule">Vaule.</param>
        private void Func_Take(int type, string vaule)
        {
            int amount;
            // The amount is only a gate: non-numeric text, zero, negatives or values beyond int
            // range end the method silently. For example "100" passes and "0" or "abc" returns.
            if (!int.TryParse(vaule, out amount) || amount <= 0)
            {
                return;
            }
            // A valid amount only opens the password panel; the withdrawal message itself is sent
            // later, from Func_SubmitSecurityCode.
            SendNotification(SHOWINPUTSECURITYPANELL);
        }
        /// <summary>
        /// 显示斗地主面板
        /// </summary>
        private void Func_ShowDouPanel()
        {
            //是否已经注册了保险柜密码
            playerproxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = playerproxyVar.MyInfo;
            // If the player has set a safe-box password, the Dou data panel opens; otherwise the
            // set-password panel is shown first.
            if (player.IsSetBoxPwdVar)
            {
                // The static GASafeBoxProxy._bankinfo is passed as the body and reaches the view
                // through the DOUDATAINIT case, which casts it to List<string>.
                SendNotification(DOUDATAINIT, GASafeBoxProxy._bankinfo);
            }
            else
            {
                SendNotification(SHOWSETSECURITYPANEL);
            }
        }
        /// <summary>
        /// 点击漂谢按钮回调
        /// </summary>
        private void Func_ShowPangXiePanel()
        {
            //是否已经注册了保险柜密码
            playerproxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player player = playerproxyVar.MyInfo;
            if (player.IsSetBoxPwdVar)
            {
                // Same flow as the Dou panel, but the shared _bankinfo goes to the PangXie data
                // panel.
                SendNotification(PANGXIEDATAINIT, GASafeBoxProxy._bankinfo);
            }
            else
            {
                SendNotification(SHOWSETSECURITYPANEL);
            }
        }
        /// <summary>
        /// 提交安全密码执行
        /// </summary>
        private void Func_SubmitSecurityCode(string codevaule)
        {
            // The entered code triggers a money or Pxie withdrawal, chosen by the view's static
            // safeTypeVar; 0 means money, and any other value means Pxie.
            if(GASafeBoxView.safeTypeVar == 0)
            {
                //获取保险柜代理
                proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
                proxyVar.Send_UBank_Get_Money_Message(codevaule);
            }
            else
            {
                //获取保险柜代理
                proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
                proxyVar.Send_UBank_Get_Pxie_Message(codevaule);
            }
        }
        /// <summary>
        /// 忘记密码执行
        /// </summary>
        private void Func_ForGetSecurityCode()
        {
            // Forgetting the password only opens the retrieve panel; no server call is made here.
            SendNotification(SHOWRETRIEVEPANEL);
        }
        /// <summary>
        /// 获取验证码按钮回调
        /// </summary>
        private void Func_GetverCodeEvent()
        {
            //获取保险柜代理
            proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
            // This parameterless overload asks the server for a verification code; the overload
            // taking a code is used in the first reset step below.
            proxyVar.Send_ReSetBankPsw_Message();
        }
        /// <summary>
        /// 设置安全密码按钮回调
        /// </summary>
        private void Func_SetsecurityEvent(string code)
        {
            proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
            // Sends the first-time safe-box password chosen on the set-security panel.
            proxyVar.Send_USet_SetBankPsw_Message(code);
        }
        /// <summary>
        /// 打开绑定界面
        /// </summary>
        private void Func_BindingEvent()
        {
            // DESTROY runs before the binding screen opens, so ViewComponent is null until
            // Func_BindingResult rebuilds it.
            SendNotification(DESTROY);
            SendNotification("BindingNumMediatorshow binding");
            GABindingNumMediator mediator = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
            // Removing before adding keeps a single subscription even if the binding screen is
            // opened several times; if the binding mediator is not registered, the as-cast gives
            // null and this line throws.
            mediator.finish -= Func_BindingResult;
            mediator.finish += Func_BindingResult;
        }
        /// <summary>
        /// 密码重置第一步操作
        /// </summary>
        private void Func_RP_NextBtnEvent(string code)
        {
            proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
            // First reset step: submits the code entered on the retrieve panel; errors for this
            // step come back through ERRORRP_MSG.
            proxyVar.Send_ReSetBankPsw_Message(code);
        }
        /// <summary>
        /// 设置新安全密码
        /// </summary>
        private void Func_SetNewBankPswEvent(string code)
        {
            proxyVar =  GameFacade.Instance.RetrieveProxy("SafeBoxProxy") as GASafeBoxProxy;
            // Confirms the new password; errors for this step come back through ERRORSNS_MSG.
            proxyVar.Send_SetNewBankPsw_Message(code);
        }
        /// <summary>
        /// 绑定数字回调
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        private void Func_BindingResult(bool success)
        {
            // On success the safe-box screen is rebuilt if needed and returns to the select panel;
            // a failed binding does nothing here.
            if (success)
            {
                ///重新显示上一个节目
                if (ViewComponent == null)
                {
                    // The view is null here after the DESTROY sent in Func_BindingEvent, so it is
                    // rebuilt before SHOWSELECTPANEL reaches ViewComponent.
                    Func_Init();
                }
                SendNotification(SHOWSELECTPANEL);
            }
            else
            {
            }
        }
    }
}
