/*
 * Runs the agent-code screen as a PureMVC mediator. Notifications with this mediator's name prefix
 * build, show, hide or destroy a GAAgentCodeView. Button names the view raises come back through
 * Function, which either calls share methods on the view, sends another notification, or opens a
 * web page. Func_Init must run before any notification that touches ViewComponent. While the base
 * flag waiting is set, notifications are queued with Func_Enqueue instead of being handled.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex {
    public class GAAgentCodeMediator : GAMediatorBase {
        public new const string NAME = "AgentCodeMediator";

        /// <summary>
        /// Every name starts with NAME, so these strings only reach this mediator. The ones
        /// beginning NAME + "show" also share the SHOW prefix that HandleNotification checks with
        /// StartsWith.
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string SHOW_CODE = NAME + "show code";
        public const string SHOW_CARD = NAME + "show card";
        public const string SHOW_IAM_AGENT = NAME + "show i am agent";


        public const string SHOW_CHECK_REAL_AGENT = NAME + "show check real agent";
        public const string SHOW_SECOND_CHECK = NAME + "show second check";
        public const string CLOSE = NAME + "close";
        public const string DESTROY = NAME + "destroy";
        public const string HIDE = NAME + "Hide";

        //界面加载完成
        public event Action loadFinish;
#pragma warning restore 67

        public GAAgentCodeMediator() : base(NAME) {

        }

        public override void OnRegister() {
            base.OnRegister();
        }

        /// <summary>
        /// The view subscriptions come before Func_Show, so a load completion raised while showing
        /// still reaches Func_LoadFinish. OnRemove removes the same two handlers.
        /// </summary>
        public override void Func_Init() {
            //加载界面
            ViewComponent = new GAAgentCodeView(GAAssetsManager.Instance.GetUIAsset(GAUILib.AgentCode));
            ViewComponent.loadFinish += Func_LoadFinish;
            //处理界面回应事件
            ViewComponent.functionVar += this.Function;
            //显示界面
            ViewComponent.Func_Show();
            base.Func_Init();
        }


        public override void OnRemove() {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.functionVar -= this.Function;
            base.OnRemove();
        }

        /// <summary>
        /// Raises this mediator's own loadFinish event for outside listeners before the base class
        /// handles completion.
        /// </summary>
        protected override void Func_LoadFinish() {
            if (loadFinish != null) {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        public GAAgentCodeView ViewComponent {
            // The getter casts the base field, so ViewComponent is null until Func_Init runs and
            // again after DESTROY.
            get { return (GAAgentCodeView)m_viewComponent; }
            set { m_viewComponent = value; }
        }


        public override IList<string> ListNotificationInterests() {
            return new List<string>{ LOAD,SHOW,SHOW_CODE,SHOW_CARD, SHOW_IAM_AGENT , SHOW_CHECK_REAL_AGENT, SHOW_SECOND_CHECK,
                                     DESTROY,HIDE};
        }


        /// <summary>
        /// A view that exists but has an inactive root drops every notification except SHOW,
        /// DESTROY and LOAD. This check runs before the waiting check, so those notifications are
        /// discarded rather than queued.
        /// </summary>
        public override void HandleNotification(INotification notification) {
            //界面已初始化,未显示(关闭)其他消息不返回
            if (this.ViewComponent != null && this.ViewComponent.Root != null && !this.ViewComponent.Root.activeSelf &&
                !notification.Name.Equals(SHOW) && !notification.Name.Equals(DESTROY) && !notification.Name.Equals(LOAD)) {
                return;
            }

            //等待消息回来
            if (waiting) {
                // StartsWith(SHOW) also matches SHOW_CODE, SHOW_CARD and the other show names,
                // since each begins with NAME + "show". Any of them therefore builds a missing
                // view before it is queued.
                if (notification.Name.StartsWith(SHOW) && this.ViewComponent == null) {
                    this.Func_Init();
                }
                this.Func_Enqueue(notification);
                return;
            }

            switch (notification.Name) {
                case LOAD:
                    this.Func_Init();
                    break;
                case SHOW:
                    this.ViewComponent.Func_ShowUI();
                    break;
                case SHOW_CARD:
                    this.ViewComponent.Func_ShowUICard();
                    break;
                case SHOW_CODE:
                    this.ViewComponent.Func_ShowUICode();
                    break;
                case SHOW_IAM_AGENT:
                    this.ViewComponent.Func_ShowUIIamAgent();
                    break;
                case SHOW_CHECK_REAL_AGENT:
                    // The notification body must be a string, or this cast throws. The text is set
                    // on the view before the panel is shown.
                    string realAgentAsk = (string)notification.Body;
                    this.ViewComponent.Func_InitCheckRealAgent(realAgentAsk);
                    this.ViewComponent.Func_ShowUICheckRealAgent();
                    break;
                case SHOW_SECOND_CHECK:
                    // This case only passes the code string to Func_bindCode and does not call any
                    // show method.
                    string code = (string)notification.Body;
                    this.ViewComponent.Func_bindCode(code);
                    break;
                case DESTROY:
                    // The null check makes a repeated DESTROY do nothing. Clearing the field lets
                    // a later LOAD build a new view.
                    if (this.ViewComponent != null) {
                        this.ViewComponent.Func_Destroy();
                        this.ViewComponent = null;
                    }
                    break;
                case HIDE:
                    this.ViewComponent.Func_HideAllUi();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Receives button names from the view through functionVar. Names that no case matches are
        /// ignored.
        /// </summary>
        private void Function(string name) {
            var MsgProxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
            switch (name) {
                case "btn_package_gift":
                    this.SendNotification("AlertMediatorshow recharge favourable");
                    break;
                case "Btn_ShareCard"://分享图片
                    this.ViewComponent.Func_ShareCard();
                    break;
                case "Btn_GotoManager"://跳转管理后台
                    string userid = RenvoVio.GameHall.ClientMessageEvent.g_client.GetMyUserId();
                    string userpsw = RenvoVio.GameHall.ClientMessageEvent.g_client.GetMyMd5UserPsw();
                    // The address is a text entry followed by the user id and the value from
                    // GetMyMd5UserPsw as query parameters.
                    string ManagerAddress = GATextManager.Instance.GetByID("350061") + "?userid=" + userid + "&userpsw=" + userpsw;
                    Main.instance.OpenWebPage(GATextManager.Instance.GetByID("350062"), ManagerAddress, "关闭");
                    break;
                case "Btn_ShareToFriend"://分享到聊天
                    this.ViewComponent.Func_Share(0);
                    break;
                case "Btn_ShareToMoments"://分享到朋友圈
                    this.ViewComponent.Func_Share(1);
                    break;
                case "Btn_Friend":
                    this.ViewComponent.Func_ShareAgentCard(0);
                    break;
                case "Btn_PengYouQuan":
                    this.ViewComponent.Func_ShareAgentCard(1);
                    break;
                default:
                    break;
            }
        }
    }
}
