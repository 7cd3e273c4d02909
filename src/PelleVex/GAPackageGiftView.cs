/*
 * Wraps the package gift UI prefab. After the base sets up the view, it finds the gift button
 * under topleft, hooks up its callback and fixes the panel's render queue. Clicks are forwarded by
 * GameObject name to functionVar subscribers. Func_ShowUI decides whether the button is visible
 * from three inputs: the recharge pop-up flag, the room mediator's first-menu state and the
 * friend-table flag.
 */
using System;
using System.Collections.Generic;
using RenvoVio;
using BaseCom = RenvoVio.BaseCom;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
    public class GAPackageGiftView : GAViewBase
    {
        private bool _isShowVar;

        private Action<string> _functionAction;

        private GameObject _mainBtnsVar;
        private GameObject leftBtnVar;
        private GameObject rightBtnVar;
        private GameObject closeBtnVar;
      
        public GAPackageGiftView(UIAsset asset) : base(asset)
        {

        }

        /// <summary>
        /// Uses the same lock-free add/remove pattern as the mediator's loadFinish: the
        /// compare-exchange is retried until no other thread has changed the field in between.
        /// </summary>
        public event Action<string> functionVar
        {
            add
            {
                Action<string> action = this._functionAction;
                Action<string> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action<string>>(ref this._functionAction, (Action<string>)Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {

                Action<string> action = this._functionAction;
                Action<string> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange<Action<string>>(ref this._functionAction, (Action<string>)Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }



        protected override void Func_InitView()
        {
            base.Func_InitView();
            this._mainBtnsVar = _view.transform.Find("topleft/btn_package_gift").gameObject;

            // Func_OnClick is registered as the button's play-tween-finish callback; it receives
            // the button GameObject, whose name becomes the function key.
            EffectButtonEvent.Get(this._mainBtnsVar).SetTarget(this._mainBtnsVar);
            EffectButtonEvent.Get(this._mainBtnsVar).SetPlayTweenFinishCallBackWithObj(this.Func_OnClick);

            // Under NGUI's StartAt mode, the panel's render order begins at queue 101.
            _view.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
            _view.GetComponent<UIPanel>().startingRenderQueue = 101;
        }
        public void Func_ShowUI()
        {
            if (_view == null)
                return;
            _view.SetActive(true);
            _view.transform.Find("topleft").gameObject.SetActive(true);

            // The button shows only when all three conditions hold: pup_window is true, the room
            // mediator is flagged isNull or is on its first menu, and the friend table view is not
            // active. For example, pup_window true with Func_isFirstMenu false gives false, so the
            // button stays hidden.
            bool flag = false;
            if (BaseCom.RechargeItem_Yh.pup_window)
            {
                flag = true;
            }

            //判断大厅首页
            GARoomMediator _roomMediator = (GameFacade.Instance.RetrieveMediator("RoomMediator") as GARoomMediator);
            if (!_roomMediator.isNull)
            {
                if (!_roomMediator.Func_isFirstMenu())
                {
                    flag = false;
                }
            }

            GARoomProxy _roomProxy = (GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy);
            if (_roomProxy.isFriendTableViewVar)
            {
                flag = false;
            }

            this._mainBtnsVar.SetActive(flag);
        }

        void Func_OnClick(GameObject go)
        {
            if (this._functionAction != null)
            {
                this._functionAction(go.name);
            }
        }
    }
}
