/*
 * Drives the head portrait screen through PureMVC notifications. LOAD, or a SHOW that arrives
 * while the base `waiting` flag is set, builds a fresh GAHeadPortraitView and subscribes to its
 * load, close, next and submit events. Those events go to the GAHeadPortraitProxy, which is looked
 * up through the facade. While `waiting` is true, every notification is passed to Func_Enqueue
 * instead of being handled. Once that flag is clear, notifications act directly on the view. SHOW
 * and DESTROY pair up on the input key "HeadPortraitProxy": SHOW stops input and DESTROY starts it
 * again, fires `finish` once, and throws the view away.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAHeadPortraitMediator : GAMediatorBase
    {
        #region Constant Data

        /// <summary>
        /// Hides the base NAME, and every notification name below is this prefix plus a suffix, so
        /// SHOW is "HeadPortraitMediatorshow" and DESTROY is "HeadPortraitMediatorDestroy".
        /// </summary>
        public new const string NAME = "HeadPortraitMediator";
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string DESTROY = NAME + "Destroy";
        public const string HIDE = NAME + "Hide";
        public const string INITTYPELIST = NAME + "InitTypeList";
        public const string INITIIDLIST = NAME + "InitIDList";
        public const string INITDATA = NAME + "InitData";
        #endregion

        #region Public Events

        /// <summary>
        /// Raised with the result flag by Func_Exit, which then sets it to null, so handlers hear
        /// at most one result per subscription.
        /// </summary>
        public event Action<bool> finish;
        public event Action loadFinish;
        
        #endregion
        
        #region Private Members
		/// <summary>
		/// Filled lazily by Func_Close; Func_NextEvent and Func_SubmitEvent overwrite it with a
		/// fresh facade lookup on every call.
		/// </summary>
		GAHeadPortraitProxy proxy;
        PlayerProxy playerproxy;
        #endregion


        #region Life Fucntion

        public GAHeadPortraitMediator()
            : base(NAME)
        {
            
        }

        public override void OnRegister()
        {
            

            base.OnRegister();
        }

        public override void Func_Init()
        {

            // Each call builds a new view from the HeadPortrait UI asset, and it can be reached
            // from LOAD and from a SHOW received while waiting.
            ViewComponent = new GAHeadPortraitView(GAAssetsManager.Instance.GetUIAsset(GAUILib.HeadPortrait));
            ViewComponent.loadFinish += Func_LoadFinish;
           

            ViewComponent.closeVar += Func_Close;
            ViewComponent.nextVar += Func_NextEvent;
            ViewComponent.submitVar += Func_SubmitEvent;
           

            ViewComponent.Func_Show();
            base.Func_Init();
        }

        public override void OnRemove()
        {

            

            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.closeVar -= Func_Close;

            

            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            // The null check is needed because raising an event with no subscribers would throw a
            // NullReferenceException.
            if(this.loadFinish != null)
            {
                this.loadFinish();
            }
            base.Func_LoadFinish();
        }

        #endregion


        #region Register Notifications

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>
            {
                          SHOW, LOAD, CLOSE,
                          DESTROY,INITTYPELIST,INITIIDLIST,INITDATA,HIDE
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While the base waiting flag is set, notifications are stored with Func_Enqueue and
            // not acted on; a SHOW also calls Func_Init first so the view starts being built.
            if (waiting)
            {
                //如果没载入完成界面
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
                    // Input is stopped under the key "HeadPortraitProxy", and DESTROY starts it
                    // again under the same key.
                    GAUIMask.InstanceVar.Func_UnLock("HeadPortraitProxy");
                    InputMng.instance.Stop("HeadPortraitProxy");
                    ViewComponent.Func_ShowUI();
                break;
                case CLOSE: break;
                case DESTROY:
                    InputMng.instance.Start("HeadPortraitProxy");
                    // finish handlers run before the view is destroyed, and after this call
                    // `finish` is null, so a second DESTROY notifies no one.
                    Func_Exit(true);
                    GAUIMask.InstanceVar.Func_UnLock(GAHeadPortraitMediator.NAME);
                    // The null check lets DESTROY arrive more than once without failing on a view
                    // that is already gone.
                    if (ViewComponent != null)
                    {
                        ViewComponent.Func_Destroy();
                        ViewComponent = null;
                    }
                    break;
                case INITTYPELIST:
                    ViewComponent.Func_ShowMainPanel();
                    // The body must be a List<string> of type names, or the cast throws an
                    // InvalidCastException.
                    ViewComponent.Func_CreatMainList((List<String>)notification.Body);
                break;
                case HIDE:
                    ViewComponent.Func_Hide();
                    break;
                case INITDATA:
                    Func_InitTypeData();
                    break;

                      
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Reinterprets the base view field as GAHeadPortraitView; the getter's cast throws if
        /// another view type was stored in m_viewComponent.
        /// </summary>
        public new GAHeadPortraitView ViewComponent
        {
            get { return (GAHeadPortraitView)m_viewComponent; }
            set { m_viewComponent = value; }
        }
        #endregion


        #region Private Function
        void Func_Exit(bool success)
        {
            if (this.finish != null)
            {
                this.finish(success);
                this.finish = null;
            }
        }
        #endregion

        #region Event
        void Func_Close()
        {
            playerproxy = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
            var myinfo = playerproxy.MyInfo;
            // A head id of "0" on the player's own info triggers a save of a fixed head id string
            // before the screen is torn down.
            if (myinfo.HeadIDVar == "0")
            {
                if (proxy == null)
                    proxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
                proxy.Send_SaveHeadImageMessage("011001110");
            }
            // Sending DESTROY through the facade routes the teardown back into HandleNotification,
            // where it is queued instead if the view is still waiting.
            SendNotification(DESTROY);

        }
        void Func_NextEvent(string type)
        {
          
            // The type string picked in the view is passed to the proxy's InitID.
            proxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
            proxy.InitID(type);
        }
        void Func_SubmitEvent(string headid)
        {
            
            proxy = GameFacade.Instance.RetrieveProxy("HeadPortraitProxy") as GAHeadPortraitProxy;
            proxy.Send_SaveHeadImageMessage(headid);
            
        }
       
        #endregion
        #region Public Methods
        public void Func_InitTypeData()
        {
      
        }
        #endregion

    }
}
