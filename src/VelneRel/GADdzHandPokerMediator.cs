/*
 * Routes notifications about the player's own hand of cards to a GADdzHandPokerView. While
 * `waiting` is set, incoming notifications are queued, and a LOAD also first calls Func_Init to
 * build and hide the view. After that, most notification names map to a single view call, and
 * DESTROY tears down the view and unregisters the mediator. The view's refreshPokerNum event is
 * forwarded as two desk notifications that carry the same count.
 */
using UnityEngine;
using System.Collections.Generic;
using PelleVex;
using PureMVC.Interfaces;
using XLua;
using System;

namespace VelneRel
{
    [Hotfix]
    public class GADdzHandPokerMediator : GAMediatorBase
    {
        public new const string NAME = "DdzHandPokerMediator";
        //消息//
        public const string LOAD = NAME + "load";
        public const string SHOW = NAME + "show";
        public const string CLOSE = NAME + "close";
        public const string HIDE = NAME + "hide";
        public const string SENDPOKER = NAME + "send poker";
        public const string SETMYPOKERBG = NAME + "setmypokerbg";
        public const string UPDATECARDS = NAME + "updatecards";
        public const string RESTMYPOKERPOSITION = NAME + "restmypokerposition";
        public const string UPDATECLICKPOKERS = NAME + "updateclickpokers";
        public const string DESTROY = NAME + "destroy";
        public const string CLEARMYHANDPOKER = NAME + "clearmyhandpoker";

        //事件//
        public event Action loadFinish;

        public GADdzHandPokerMediator()
            : base(NAME)
        {
        }
        //方法//
        public override void OnRegister()
        {
            base.OnRegister();
        }

        //重写函数///
        public override void Func_Init()
        {
            // The view is built from the Handpoker UI asset. Its handlers are attached before
            // base.Func_Init runs, and the view starts hidden until SHOW arrives.
            ViewComponent = new GADdzHandPokerView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Handpoker));
            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.refreshPokerNum += Func_RefreshPokerNum;
            base.Func_Init();
            ViewComponent.Func_Show(false);
        }

        public override void OnRemove()
        {
            // Detaches the handlers added in Func_Init. This dereferences ViewComponent, so it
            // depends on DESTROY clearing the reference only after RemoveMediator returns.
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.refreshPokerNum -= Func_RefreshPokerNum;
            base.OnRemove();
        }

        public override IList<string> ListNotificationInterests()
        {
            // Only these names reach HandleNotification. CLOSE is listed, but its case does
            // nothing.
            return new List<string>() {SHOW,LOAD,CLOSE,HIDE,DESTROY,SENDPOKER,SETMYPOKERBG,UPDATECARDS,UPDATECLICKPOKERS,RESTMYPOKERPOSITION,CLEARMYHANDPOKER };
        }

        public override void HandleNotification(PureMVC.Interfaces.INotification notification)
        {
            // Until the view is ready, every notification is queued, LOAD included, and a LOAD
            // starts initialisation before it is queued.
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
                        ViewComponent.Func_Show(false);
                        break;
                    case SHOW:
                        ViewComponent.Func_Show(true);
                        break;
                    case CLOSE:
                        break;
                    case HIDE:
                        Func_Exit();
                        break;
                    case SENDPOKER:
                        // A body that is not a string array arrives as null.
                        ViewComponent.Func_SendPokerForSelf(notification.Body as string[]);
                        break;
                    case SETMYPOKERBG:
                        // The body must be a boxed bool, or the unboxing cast throws
                        // InvalidCastException.
                        ViewComponent.Func_SetPokerBox((bool)notification.Body);
                        break;
                    case UPDATECARDS:
                        // ToString lets any body type through, and UPDATECLICKPOKERS uses the same
                        // conversion.
                        ViewComponent.Func_UpdateMypoker((string)notification.Body.ToString());
                        break;
                    case UPDATECLICKPOKERS:
                        ViewComponent.Func_UpdateClickPoker((string)notification.Body.ToString());
                        break;
                    case RESTMYPOKERPOSITION:
                        ViewComponent.Func_ResetAllPokerPositionForSelf();
                        break;
                    case DESTROY:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_Destroy();
                            // PureMVC calls OnRemove from inside RemoveMediator, so the reference
                            // is cleared only afterwards and OnRemove can still detach its
                            // handlers. The null check makes a repeated DESTROY do nothing.
                            Facade.RemoveMediator(NAME);
                            ViewComponent = null;
                        }
                        break;
                    case CLEARMYHANDPOKER:
                        if (ViewComponent != null)
                        {
                            ViewComponent.Func_ClearMyHandPoker();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        //属性//
        new public GADdzHandPokerView ViewComponent
        {
            get
            {
                // This is a hard cast of the base field, so any other view type throws here.
                return (GADdzHandPokerView)m_viewComponent;
            }

            set
            {
                m_viewComponent = value;
            }
        }

        #region //方法

        void Func_Exit()
        {
            // Unlike DESTROY, HIDE leaves the mediator registered and the reference set.
            ViewComponent.Func_Destroy();
        }
        #endregion

        #region//IocPoker//
        void Func_RefreshPokerNum(int n)
        {
            // The same count is sent twice under one notification name: for n = 17 it sends
            // GADeskInfo(0, 17) and then GADeskInfo(1, 17).
            SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(0,n));
            SendNotification("DdzDeskMediatorsetpokernumner", new GADeskInfo(1, n));
        }
        #endregion
    }
}
