/*
 * Manages an UpdateView through PureMVC notifications: LOAD builds and shows it, COVER applies its
 * cover step, and DESTROY destroys it and unregisters this mediator. While the base class reports
 * waiting, notifications are queued instead of handled, and a LOAD in that state also builds the
 * view first.
 */
using UnityEngine;
using System.Collections.Generic;
using PelleVex;
using PureMVC.Interfaces;


namespace CalneLor
{
    public class UpdateMediator : GAMediatorBase
    {

        public const string NAME = "UpdateMediator";
        /// <summary>
        /// Notification names are the mediator name plus a suffix, for example
        /// "UpdateMediatorload".
        /// </summary>
        public const string LOAD = NAME + "load";
        public const string DESTROY = NAME + "destroy";
        public const string COVER = NAME + "cover";
        public UpdateMediator()
            : base(NAME)
        {

        }

        //调用基类方法
        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Removing a newly made delegate works because delegate equality compares target and
            // method, so this detaches the handler attached in Func_Init.
            ViewComponent.loadFinish -= new System.Action(Func_LoadFinish);
            base.OnRemove();
        }

        //调用基类方法
        public override void Func_Init()
        {
            ViewComponent = new UpdateView(GAAssetsManager.Instance.GetUIAsset(GAUILib.MahjongUpdate));
            ViewComponent.loadFinish += new System.Action(Func_LoadFinish);
            ViewComponent.Func_Show();
            base.Func_Init();
        }

       
        public UpdateView ViewComponent
        {
            get { return (UpdateView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { LOAD, DESTROY ,COVER};
        }

        public override void HandleNotification(INotification notification)
        {
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();

                }
                Func_Enqueue(notification);
            }
            else
            {
                switch (notification.Name)
                {
                    case LOAD:
                        {
                            // Once the mediator is ready, a repeated LOAD only shows the existing
                            // view again, passing false, instead of creating another.
                            ViewComponent.Func_Show(false);
                        }
                        break;
                    case DESTROY:
                        {
                            if(ViewComponent!=null)
                            {
                                ViewComponent.Func_Destroy();
                                // PureMVC's RemoveMediator calls OnRemove, which reads
                                // ViewComponent to detach the load handler, so the field is
                                // cleared only afterwards. The null check makes a second DESTROY
                                // do nothing.
                                Facade.RemoveMediator(NAME);
                                ViewComponent = null;
                            }
                        }
                        break;
                    case  COVER :
                        {
                            ViewComponent.Cover();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
