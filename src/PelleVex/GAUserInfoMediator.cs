/*
 * Drives the user-info panel through PureMVC notifications. LOAD, or a SHOW that arrives while
 * waiting, builds a GAUserInfoView through Func_Init and hooks its events. SHOW and
 * UPDATE_ROLE_INFO refill the view from the PlayerProxy's MyInfo, and DESTROY or HIDE tear it down
 * and null ViewComponent. Button presses reach Function as GameObject names, which it maps to
 * notifications for other mediators or to DESTROY. Phone binding and unbinding hand work to
 * GABindingNumMediator, whose finish event refreshes the panel.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace PelleVex
{
    public class GAUserInfoMediator : GAMediatorBase
    {
        public const string NAME = "UserInfoMediator";
        public const string LOAD = "UserInfoMediatorload";
        public const string SHOW = "UserInfoMediatorshow";
        public const string CLOSE = "UserInfoMediatorclose";
        public const string HIDE = "UserInfoMediatorhide";
        public const string UPDATE_ROLE_INFO = "UserInfoMediatorupdate role info";
        public const string DESTROY = "UserInfoMediatordestroy";

        /// <summary>
        /// Raised before the base load handling runs, so subscribers hear about the loaded view
        /// first.
        /// </summary>
        public event Action loadFinish; //当界面初始化完成	
        /// <summary>
        /// Text of the last SHOW body. The value "1" makes Func_ExitCenter also show the lobby
        /// centre.
        /// </summary>
        private string fromnameVar;
        private PlayerProxy proxyVar;

        public GAUserInfoMediator() : base(NAME)
        {
            fromnameVar = string.Empty;
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Builds a fresh view from the UserInfo asset on every call and hooks its events before
        /// showing it.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GAUserInfoView(GAAssetsManager.Instance.GetUIAsset(GAUILib.UserInfo));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.function += Function;
            ViewComponent.backcenter += Func_BackCenter;
            ViewComponent.exitcenter += Func_ExitCenter;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.function -= Function;
            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        /// <summary>
        /// The name is the pressed GameObject's name, forwarded by the view. Names with no case,
        /// such as bg_photo, are ignored.
        /// </summary>
        private void Function(string name)
        {
            switch (name)
            {
                case "btn_changename":
                    Func_OpenChangeName();
                    break;
                case "btn_binding_idcard":
                    SendNotification("open id verification");
                    break;
                case "btn_unbundling_phone":
                    SendNotification("BindingNumMediatorshow unbinding");
                    // Removing the handler before adding it keeps Func_BindingResult attached
                    // once, even after repeated presses.
                    var unMed = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
                    unMed.finish -= Func_BindingResult;
                    unMed.finish += Func_BindingResult;
                    break;
                case "btn_changepwd":
                    SendNotification("open change password");
                    break;
                case "btn_back":
                    SendNotification(DESTROY);
                    break;
                case "btn_bindling_phone":
                    SendNotification("BindingNumMediatorshow binding");
                    var bindMed = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
                    bindMed.finish -= Func_BindingResult;
                    bindMed.finish += Func_BindingResult;
                    break;
                case "btn_changeHead":
                    var proxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
                    proxy.InitData();
                    break;
                case "btnExit":
                    SendNotification(DESTROY);
                    break;
                case "btn_VIP_privilege":
                    SendNotification(DESTROY);
                    SendNotification("VipMediatorshow");
                    break;
                case "btn_changeAccount":
                    SendNotification(DESTROY);
                    SendNotification("open setting");
                    break;
            }

        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                UPDATE_ROLE_INFO,
                DESTROY
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, every notification is queued. A SHOW first runs Func_Init so a view
            // gets built, and the SHOW itself still goes into the queue.
            if (waiting)
            {
                if (notification.Name.Equals(SHOW))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    ViewComponent.Func_Show();
                    if (ViewComponent != null)
                    {
                        // Body is read with ToString, so SHOW needs a non-null body.
                        fromnameVar = notification.Body.ToString();
                        proxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                        ViewComponent.Func_ShowUI(proxyVar.MyInfo);
                    }
                    break;
                case CLOSE:
                    break;
                case HIDE:
                    Func_Exit();
                    break;
                case UPDATE_ROLE_INFO:
                    // A role update that arrives with no view open is dropped.
                    if (ViewComponent == null)
                    {
                        return;
                    }
                    proxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                    ViewComponent.Func_UpdateInfo(proxyVar.MyInfo);
                    break;
                case DESTROY:
                    // The null check turns a repeated DESTROY into a no-op. It releases the mask
                    // lock the view took under NAME and detaches the binding handler before
                    // destroying the view.
                    if (ViewComponent != null)
                    {
                        GAUIMask.InstanceVar.Func_UnLock(NAME);
                        var med = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
                        med.finish -= Func_BindingResult;
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only a successful bind or unbind refreshes the panel, and only while it is still open.
        /// </summary>
        private void Func_BindingResult(bool success)
        {
            if (success && ViewComponent != null)
            {
                proxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
                ViewComponent.Func_ShowUI(proxyVar.MyInfo);
            }
        }
        /// <summary>
        /// Hides the base property to give typed access. The cast expects m_viewComponent to hold a
        /// GAUserInfoView or null.
        /// </summary>
        public new GAUserInfoView ViewComponent
        {
            get { return (GAUserInfoView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        /// <summary>
        /// Answers the view's exitcenter event. With a SHOW body of "1", the lobby centre is shown
        /// before the panel is destroyed; otherwise the panel is only destroyed.
        /// </summary>
        private void Func_ExitCenter()
        {
            if (fromnameVar == "1")
            {
                SendNotification("LobbyMediatorShowCenter");
                SendNotification(DESTROY);

            }
            else
            {
                SendNotification(DESTROY);
            }
        }

        /// <summary>
        /// Used by HIDE: destroys the view and clears the reference.
        /// </summary>
        private void Func_Exit()
        {
            ViewComponent.Func_Destroy();
            ViewComponent = null;
        }

        private void Func_OpenChangeName()
        {
            SendNotification("open change name");
        }

        /// <summary>
        /// Runs in the reverse order of Func_ExitCenter: the panel is destroyed first, then the
        /// lobby centre is shown.
        /// </summary>
        private void Func_BackCenter()
        {
            SendNotification(DESTROY);
            SendNotification("LobbyMediatorShowCenter");
        }
    }
}
