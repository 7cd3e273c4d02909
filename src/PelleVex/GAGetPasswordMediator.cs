/*
 * Drives the retrieve-password view through its steps: request a code by account name or phone,
 * confirm the code, then submit a new password. Func_Init builds the view and subscribes handlers
 * to its events. Each handler packs a list of strings and sends it as a notification for other
 * code to act on. Notifications that arrive while the waiting flag is set are queued rather than
 * handled. Func_Exit tears down the view and reports the outcome through finish.
 */
using System;
using System.Collections.Generic;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAGetPasswordMediator : GAMediatorBase
    {
        public new const string NAME = "GetPassworldMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string NEXT = NAME + "next";
        public const string FINISH = NAME + "finish";
        public const string DESTROY = NAME + "destroy";
        public const string UPDATEPHONENUM = NAME + "updatephonenum";
        public const string UPDATENAMENUM = NAME + "updatenamenum";
        //验证码
        private string _code;

        public GAGetPasswordMediator()
            : base(NAME)
        {
            _code = string.Empty;
        }

        public event Action loadFinish;

        /// <summary>
        /// Receives the success flag from Func_Exit. It is cleared after one call, so subscribers
        /// hear at most one outcome.
        /// </summary>
        public event Action<bool> finish;

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // The view is built from the GetPassworld UI asset and shown at once, and the handlers
            // below route its user actions into this mediator.
            ViewComponent = new GAGetPasswordView(GAAssetsManager.Instance.GetUIAsset(GAUILib.GetPassworld));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.exitVar += Func_Exit;
            ViewComponent.nameNextVar += Func_GetPasswordByName;
            ViewComponent.phoneNextVar += Func_GetPasswordByPhone;
            ViewComponent.finishVar += Func_FinishPwd;
            ViewComponent.checkCodeVar += Func_CheckCode;
            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {
            // Detaches the same six handlers that Func_Init attached.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.exitVar -= Func_Exit;
            ViewComponent.nameNextVar -= Func_GetPasswordByName;
            ViewComponent.phoneNextVar -= Func_GetPasswordByPhone;
            ViewComponent.finishVar -= Func_FinishPwd;
            ViewComponent.checkCodeVar -= Func_CheckCode;
            base.OnRemove();
        }

        /// <summary>
        /// Subscribers to loadFinish are notified before the base class handles the load.
        /// </summary>
        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
            {
                loadFinish();
            }
            base.Func_LoadFinish();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,
                LOAD,
                CLOSE,
                HIDE,
                NEXT,
                FINISH,
                DESTROY,
                UPDATEPHONENUM,
                UPDATENAMENUM
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // Once Func_Exit has nulled the view, a further DESTROY is ignored.
            if (ViewComponent == null && notification.Name.Equals(DESTROY))
            {
                return;
            }
            // While waiting, SHOW still builds the view, and every notification, SHOW included, is
            // passed to Func_Enqueue instead of the switch below.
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
                        ViewComponent.Func_ShowMain(null);
                    break;
                // CLOSE and HIDE are subscribed to but take no action here.
                case CLOSE:
                    break;
                case HIDE:
                    break;
                case NEXT:
                    Func_Next();
                    break;
                case FINISH:
                    Func_Finish();
                    break;
                case DESTROY:
                    Func_Exit(true);
                    break;
                case UPDATEPHONENUM:
                    ViewComponent.Func_UpdatePhoneNum(notification.Body.ToString());
                    break;
                case UPDATENAMENUM:
                    ViewComponent.Func_SetID(notification.Body.ToString());
                    break;
            }
        }

        public GAGetPasswordView ViewComponent
        {
            get
            {
                return (GAGetPasswordView)m_viewComponent;
            }

            set
            {
                m_viewComponent = value;
            }
        }

        /// <summary>
        /// Also wired to the view's exitVar event. It unlocks the mask held under NAME and stops
        /// the view's update coroutine before destroying the view. It then drops the reference so
        /// later notifications find no view.
        /// </summary>
        private void Func_Exit(bool success)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            if (ViewComponent != null)
            {
                ViewComponent.Func_StopUpdateCoroutine();
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
            if (finish != null)
            {
                finish(success);
                finish = null;
            }
        }

        private void Func_ChangePassword(List<string> pwd)
        {
            SendNotification("change password", pwd);
        }

        private void Func_GetPasswordByName(string name)
        {
            // Code request list: step marker "0", lookup type "0" for an account name, then the
            // name.
            List<string> strings = new List<string>();
            strings.Add("0");
            strings.Add("0");
            strings.Add(name);
            SendNotification("get password code", strings);
        }

        private void Func_GetPasswordByPhone(string phone)
        {
            // Same request as Func_GetPasswordByName, with lookup type "1" marking a phone number.
            List<string> strings = new List<string>();
            strings.Add("0");
            strings.Add("1");
            strings.Add(phone);
            SendNotification("get password code", strings);
        }

        private void Func_Next()
        {
            ViewComponent.Func_ShowCode();
        }

        private void Func_Finish()
        {
            ViewComponent.Func_ShowFinish();
        }

        private void Func_FinishPwd(string pwd)
        {
            // Step marker "2" submits the new password: user id, the code confirmed earlier, then
            // the password.
            List<string> strings = new List<string>();
            strings.Add("2");
            PlayerProxy playerProxy = (PlayerProxy)Facade.RetrieveProxy("PlayerProxy");
            // When UserIDVar is "0" or the game client has no user name, the id falls back to
            // tempUserId.
            if (playerProxy.MyInfo.UserIDVar.Equals("0") || string.IsNullOrEmpty(XDataMessage.m_GameClient.GetMyUserName()))
            {
                strings.Add(playerProxy.tempUserId);
            }
            else
            {
                strings.Add(playerProxy.MyInfo.UserIDVar);
            }            
            strings.Add(_code);
            strings.Add(pwd);
            SendNotification("get password", strings);
        }
        
        private void Func_CheckCode(string code)
        {
            // Stored before sending so Func_FinishPwd can resend the same code. The confirm
            // request, step "1", always uses tempUserId as the user id.
            _code = code;
            List<string> strings = new List<string>();
            strings.Add("1");
            PlayerProxy playerProxy = (PlayerProxy)Facade.RetrieveProxy("PlayerProxy");
            strings.Add(playerProxy.tempUserId);
            strings.Add(code);
            SendNotification("confirm code", strings);
        }
    }
}
