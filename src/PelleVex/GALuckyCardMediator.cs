/*
 * Mediator that creates, shows, fills and tears down the lucky card view in response to
 * notifications. Func_Init builds the view and hooks its events; SHOW fills it with card data;
 * DESTROY and the view's own close event both end in Func_DestroyView. While the base waiting flag
 * is set, notifications are queued instead of handled.
 */
using RenvoVio.BaseCom;
using PureMVC.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex {
    public class GALuckyCardMediator : GAMediatorBase {
        public const string NAME = "LuckyCardMediator";
        public const string LOAD = "LuckyCardMediatorload";
        public const string SHOW = "LuckyCardMediatorshow";
        public const string CLOSE = "LuckyCardMediatorclose";
        public const string DESTROY = "LuckyCardMediatordestroy";
        public const string SHOWA = "LuckyCardMediatorShowA";
        public GALuckyCardMediator()
                           : base(GALuckyCardMediator.NAME) {
        }

        //=============================================

        #region GAMediatorBase
        public override void OnRegister() {
            base.OnRegister();
        }

        /// <summary>
        /// Builds a fresh view from the LuckyCard UI asset, wires its load-finished and close
        /// events to this mediator, and starts it hidden before base init runs.
        /// </summary>
        public override void Func_Init() {
            ViewComponent = new GALuckyCardView(GAAssetsManager.Instance.GetUIAsset(GAUILib.LuckyCard));
            ViewComponent.loadFinish += this.Func_LoadFinish;
            ViewComponent.closeViewVar += CloseView;
            ViewComponent.Func_Show(false);
            base.Func_Init();
        }

        /// <summary>
        /// Removes the same two handlers that Func_Init added.
        /// </summary>
        public override void OnRemove() {
            ViewComponent.loadFinish -= this.Func_LoadFinish;
            ViewComponent.closeViewVar -= CloseView;
            base.OnRemove();
        }

        /// <summary>
        /// A close from the view takes the same teardown path as DESTROY, but without stopping
        /// updates and coroutines first.
        /// </summary>
        void CloseView(GameObject go) {
            Func_DestroyView();
        }
        #endregion


        #region ViewComponent

        public GALuckyCardView ViewComponent {
            get { return (GALuckyCardView)(this.m_viewComponent); }
            set { m_viewComponent = value; }
        }
        #endregion

        public override IList<string> ListNotificationInterests() {


            return new List<string> { LOAD, SHOW, DESTROY, SHOWA };
        }

        public override void HandleNotification(INotification notification) {
            // A SHOW that arrives while waiting also runs Func_Init right away before it is
            // queued.
            if (waiting == true) {
                if (notification.Name.Equals(SHOW)) {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name) {
                case LOAD:
                    Func_Init();
                    break;
                case SHOW:
                    ViewComponent.Func_Show(true);
                    if (ViewComponent != null) {
                        // The body is read as text and parsed as an id; for example, a body of 3
                        // becomes "3" and then 3, which picks the item passed along with the full
                        // card list.
                        string value = notification.Body.ToString();
                        List<LuckCardItem> bollConfigJL = LuckCard.GetLuckCardItemList();
                        LuckCardItem bollConfigJLinfo = LuckCard.GetLuckCardItemById(Convert.ToInt32(value));
                        ViewComponent.Func_initData(bollConfigJL, bollConfigJLinfo, LuckCard.OnGetLuckCardOk);


                        LuckCard.OnGetLuckCardOk();
                    }
                    break;
                case DESTROY:
                    if (ViewComponent != null) {
                        ViewComponent.Func_RemoveAllUpdateEventAndCoroutine();
                    }
                    Func_DestroyView();
                    break;
                case SHOWA:
                    // The SHOWA body must be a boxed int, because the unboxing cast throws on any
                    // other type.
                    ViewComponent.ShowA((int)notification.Body);
                    break;

            }
        }


        /// <summary>
        /// The null guard makes a repeated teardown do nothing; otherwise it drops the view
        /// reference, sets the mask alpha to 200 and unlocks the mask under NAME.
        /// </summary>
        void Func_DestroyView() {
            if (ViewComponent != null) {
                ViewComponent.Func_Destroy();
                ViewComponent = null;
                GAUIMask.InstanceVar.Func_SetMaskAlpha(200);
                GAUIMask.InstanceVar.Func_UnLock(NAME);
            }

        }

    }
}
