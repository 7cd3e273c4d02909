/*
 * Runs the change-name window: it builds the view, relays its button events, and turns the
 * server's change-name reply into alerts and saved account data. A LOAD or SHOW notification
 * creates the view through Func_Init. The random button steps through the proxy's name list, using
 * `index` as a cursor that wraps around. Confirming a name sends "change name" with that name. A
 * DEALCALLBACK body of the form "code,text" then shows either a failure alert, which reopens the
 * window, or a success alert that updates the player and account records. Func_DestoryUI releases
 * the UI mask, fires `finish` once and drops the view.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GAChangeNameMediator : GAMediatorBase
    {
        public new const string NAME = "ChangeNameMediator";

        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string DESTROY = NAME + "destroy";
        public const string UPDATEISSHOWBTNBACK = NAME + "updateisshowbtnback";
        public const string DEALCALLBACK = NAME + "dealcallback";

        /// <summary>
        /// Raised from Func_LoadFinish when the view reports that its asset has loaded.
        /// </summary>
        public event System.Action loadFinish;
        /// <summary>
        /// Invoked with true by Func_DestoryUI and then cleared, so each subscription is fired at
        /// most once.
        /// </summary>
        public event System.Action<bool> finish;

        /// <summary>
        /// Position of the next random name in GAChangeNameProxy.lPlayerRandomNameVar. It is reset
        /// to 0 on SHOW and on destroy.
        /// </summary>
        private int index = 0;

        private static Dictionary<string, int> lRpcType = new Dictionary<string, int>();

        public GAChangeNameMediator() : base(NAME)
        {

        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        /// <summary>
        /// Creates a fresh view from the ChangeName UI asset and subscribes to its events before
        /// showing it. This means any load or click arriving after Func_Show already has a handler.
        /// </summary>
        public override void Func_Init()
        {
            ViewComponent = new GAChangeNameView(GAAssetsManager.Instance.GetUIAsset(GAUILib.ChangeName));
            ViewComponent.loadFinish += Func_LoadFinish;

            ViewComponent.exit += Func_Exit;
            ViewComponent.clickBtnRandom += Func_ClickBtnRandom;
            ViewComponent.finish += Func_Finish;

            ViewComponent.Func_Show();

            base.Func_Init();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;

            ViewComponent.exit -= Func_Exit;
            ViewComponent.finish -= Func_Finish;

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

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                SHOW,LOAD,CLOSE,HIDE,DESTROY,DEALCALLBACK,UPDATEISSHOWBTNBACK
            };
        }

        /// <summary>
        /// While `waiting` is set, every notification is handed to Func_Enqueue instead of being
        /// handled. A SHOW arriving in that state also builds the view first.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(SHOW)) { Func_Init(); }

                Func_Enqueue(notification);
                return;
            }

            switch (notification.Name)
            {
                case LOAD:
                    {
                        Func_Init();
                        break;
                    }
                case SHOW:
                    {
                        // Restarting the cursor means each SHOW begins from the first random name.
                        // The direct Func_ClickBtnRandom call below then fills the input with that
                        // name.
                        index = 0;
                        ViewComponent.Func_Show();
                        if (ViewComponent != null)
                        {
                            Func_ClickBtnRandom(null);
                        }
                        break;
                    }
                case CLOSE:
                    {

                        break;
                    }
                case HIDE:
                    {
                        Func_Exit(true);
                        break;
                    }
                case UPDATEISSHOWBTNBACK:
                    {
                        ViewComponent.Func_UpDateIsShowbtnBack((bool)notification.Body);
                        break;
                    }
                case DESTROY:
                    {
                        Func_DestoryUI();
                        break;
                    }
                case DEALCALLBACK:
                    {
                        Func_DealCallBack(notification.Body as string);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }



        }

        /// <summary>
        /// Expects "code,text". For example, "0,reason" shows the failure alert with "reason" as
        /// its text. "1,newname" shows the success alert and saves "newname" as the account name.
        /// An empty or null body, or any other code, does nothing.
        /// </summary>
        private void Func_DealCallBack(string msg)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                string[] message = msg.Split(',');
                if (message[0] == "0") //失败
                {
                    SendNotification(GAAlertMediator.SHOW_MESSAGE_PUBLIC, new AlertInfo(GATextManager.Instance.GetByID("260008"), message[1], Func_CallbackFail));
                }
                else if (message[0] == "1") //成功
                {
                    SendNotification(GAAlertMediator.SHOW_MESSAGE_PUBLIC, new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("200100"), Func_Callback));

                    // 取消划掉状态
                    var facade = GameFacade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
                    // Clears the player's change-name flag now that the server has accepted the
                    // new name.
                    var player = facade.MyInfo;
                    player.IsChangeNameVar = false;

                    // 将名字 保存 服务器数据
                    var account = GameFacade.Instance.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
                    var data = account.LoginData;
                    // The stored account is keyed by the old username. It is removed before the
                    // new Account, which carries the new name and the same password, is sent to be
                    // saved.
                    account.Accounts.Remove(data.username);
                    Account acc = new Account(message[1], data.userpsw, data.userpsw);
                    SendNotification("save player information", acc);


                    SendNotification("update role info");
                }
            }


        }

        void Func_Callback()
        {
            Func_DestoryUI();

        }

        /// <summary>
        /// Closes the window without firing `finish`. It then asks for "open change name", so the
        /// player can try again with a new view.
        /// </summary>
        void Func_CallbackFail()
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            ViewComponent.Func_Destroy();
            ViewComponent = null;

            SendNotification("open change name");
        }

        public GAChangeNameView ViewComponent
        {
            get { return (GAChangeNameView)m_viewComponent; }
            set { this.m_viewComponent = value; }
        }

        #region 退出or取消

        /// <summary>
        /// The `success` flag from the view is ignored; exiting always runs the full teardown.
        /// </summary>
        private void Func_Exit(bool success)
        {
            Func_DestoryUI();
        }
        #endregion

        #region 销毁
        private void Func_DestoryUI()
        {
            // Releases the mask lock that GAChangeNameView.Func_InitView took under this same NAME
            // key.
            GAUIMask.InstanceVar.Func_UnLock(NAME);

            if (finish != null)
            {
                finish(true);
                finish = null;
            }

            if (ViewComponent != null)
            {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }

            // Resets the cursor so the next window opens on the first random name again.
            index = 0;
        }
        #endregion

        /// <summary>
        /// Forwards the validated input text as the body of a "change name" notification.
        /// </summary>
        private void Func_Finish(string name)
        {
            SendNotification("change name", name);
        }
        #region 随机名称
        /// <summary>
        /// Takes the `go` argument only because of the view's delegate type; it is also called
        /// directly with null. With 3 names, successive clicks show entries 0, 1, 2, then index
        /// reaches 3 and wraps back to 0. An empty list leaves the input unchanged.
        /// </summary>
        private void Func_ClickBtnRandom(GameObject go)
        {
            var facade = Facade.RetrieveProxy(GAChangeNameProxy.NAME) as GAChangeNameProxy;
            if (facade.lPlayerRandomNameVar.Count > 0)
            {
                if (index >= facade.lPlayerRandomNameVar.Count)
                {
                    index = 0;
                }
                ViewComponent.Func_ChangeRanName(facade.lPlayerRandomNameVar[index]);
                index++;
            }

        }
        #endregion
    }

}
