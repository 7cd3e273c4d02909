/*
 * Mediator for the main game view: it turns the listed notifications into calls on
 * GAAnimalrunView. While the inherited waiting flag is true, every notification is queued with
 * Func_Enqueue. LOAD also calls Func_Init first, which builds the view hidden and subscribes its
 * load-finish and exit events. When the view reports, Func_LoadFinish raises loadFinish and then
 * hands over to the base class. Once the mediator is no longer waiting, LOAD shows the view and
 * the other names call the matching view methods. DESTROY destroys the view and sets ViewComponent
 * to null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using Common;
using PelleVex;
using RenvoVio.GameHall;

namespace ZenvaNo
{
    public class GAAnimalrunMediator : GAMediatorBase
    {
        /// <summary>
        /// Must match the literal "AnimalrunMediator" that AnimalrunGameBase uses for
        /// RetrieveMediator and in _loadList.
        /// </summary>
        public new const string NAME = "AnimalrunMediator";
        /// <summary>
        /// Each notification name is NAME plus a suffix. AnimalrunGameBase sends these as literal
        /// strings, so renaming a constant means changing those literals as well.
        /// </summary>
        public const string LOAD = "AnimalrunMediatorload";
        public const string INIT = "AnimalrunMediatorinit";
        public const string INIT_DATA = "AnimalrunMediatorinit data";
        public const string CLOSE = "AnimalrunMediatorclose";
        public const string HIDE = "AnimalrunMediatorhide";
        public const string DESTROY = "AnimalrunMediatordestroy";

        public const string START = "AnimalrunMediatorstart";
        public const string RESTART = "AnimalrunMediatorrestart";
        public const string SHOW_TIPS = "AnimalrunMediatorshow tips";

        private GAGameProxy proxy;

        public GAAnimalrunMediator() : base(NAME)
        {
        }

        /// <summary>
        /// Raised before the base load-finish handling. It is separate from loadFinishWithMediator,
        /// which AnimalrunGameBase subscribes to.
        /// </summary>
        public event Action loadFinish;

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void Func_Init()
        {
            // The view is built from the UI asset, and its events are hooked before base.Func_Init
            // runs.
            ViewComponent = new GAAnimalrunView(GAAssetsManager.Instance.GetUIAsset(GAUILib.Animalrun));

            ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.exitVar += Func_ButtonExit;

            // Starts hidden; a later LOAD, handled when not waiting, shows it.
            ViewComponent.Func_Show(false);

            base.Func_Init();
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }

        protected override void Func_LoadFinish()
        {
            if (loadFinish != null)
                loadFinish();

            base.Func_LoadFinish();
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                LOAD,
                INIT,
                INIT_DATA,
                CLOSE,
                HIDE,
                DESTROY,
                START,
                RESTART,
                SHOW_TIPS
            };
        }

        public override void HandleNotification(INotification notification)
        {
            // While waiting, LOAD both builds the view and is queued along with every other
            // notification.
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
                            ViewComponent.Func_Show(true);
                        }
                        break;
                    // The string body comes either from Func_DealCards with its first character
                    // stripped or from Func_Restitution unchanged.
                    case INIT:
                        {
                            // 投注开始
                            ViewComponent.Func_StartBet((string)notification.Body);
                        }
                        break;
                    case INIT_DATA:
                        {
                            ViewComponent.Func_InitSetData();
                        }
                        break;
                    case CLOSE:
                        break;
                    case HIDE:
                        break;
                    case DESTROY:
                        {
                            ViewComponent.Func_Destroy();

                            // ViewComponent stays null until Func_Init builds a new view.
                            ViewComponent = null;
                        }
                        break;
                    case START:
                        {
                            //发牌动画
                            ViewComponent.Func_Start((string)notification.Body);
                        }
                        break;
                    case RESTART:
                        {
                            ViewComponent.Func_RestartAction();
                        }
                        break;
                   
                    case SHOW_TIPS:
                        {
                            // The body must be a boxed int; AnimalrunGameBase.Func_PlayCard sends
                            // a value from 0 to 5.
                            ViewComponent.Func_ShowTips((int)notification.Body);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Hides the base property. Both the getter and the setter use the inherited
        /// m_viewComponent field, and the getter casts it to GAAnimalrunView.
        /// </summary>
        public new GAAnimalrunView ViewComponent
        {
            get { return (GAAnimalrunView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        private void Func_ButtonExit()
        {
            // Cleared so that reconnection data is not ignored after leaving during an animation.
            GAAnimalRunProxy.isGameAnimationPlay = false;
            //发送延迟退出通知，Mediator退出时会设置场景不可见，信令发送不出
            SendNotification("exit game delay");
        }


    }
}
