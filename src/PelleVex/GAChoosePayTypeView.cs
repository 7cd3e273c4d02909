/*
 * A view for choosing between two payment options. It wires a left option, a right option and a
 * close button under UseBoxPanel. A close click is sent to the mediator as the button's GameObject
 * name through functionVar. An option click hides the panel and opens the store. When
 * RechargeItem_Yh.next_step is 5 or 6, it sends "open store" with a code for the chosen side.
 * Otherwise it shows the store mediator, stores in the store proxy the list index of the recharge
 * item whose pay_value equals cz_price and the pay type, and then sends "StoreMediatorpaytype".
 */
using UnityEngine;
using RenvoVio.BaseCom;

namespace PelleVex
{
    public class GAChoosePayTypeView : GAViewBase
    {
        bool _isShowVar = false;

        /// <summary>
        /// Raised with the clicked button's GameObject name; only the close button uses
        /// Func_OnClick, which raises it.
        /// </summary>
        public event System.Action<string> functionVar;

        GameObject _mainBtnsVar;

        GameObject leftBtnVar;

        GameObject rightBtnVar;
        GameObject closeBtnVar;

        public GAChoosePayTypeView(UIAsset asset)
            : base(asset)
        {
           
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();

            #region 左右按钮
            // Paths are relative to the view root; the two options differ only in the group child
            // "0" or "1".
            leftBtnVar = _view.transform.Find("UseBoxPanel/group/0/button").gameObject;
            EffectButtonEvent.Get(leftBtnVar).SetTarget(leftBtnVar);
            EffectButtonEvent.Get(leftBtnVar).SetPlayTweenFinishCallBackWithObj(Func_OnClickLeft);

            rightBtnVar = _view.transform.Find("UseBoxPanel/group/1/button").gameObject;
            EffectButtonEvent.Get(rightBtnVar).SetTarget(rightBtnVar);
            EffectButtonEvent.Get(rightBtnVar).SetPlayTweenFinishCallBackWithObj(Func_OnClickRight);

            closeBtnVar = _view.transform.Find("UseBoxPanel/btnClose").gameObject;
            EffectButtonEvent.Get(closeBtnVar).SetTarget(closeBtnVar);
            // The close button uses the generic handler, so the mediator receives its name
            // "btnClose".
            EffectButtonEvent.Get(closeBtnVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
            #endregion
        }

        //显示主界面
        public void Func_ShowChooseUi()
        {
            // Shows the panel again after Func_ShowStore hid it.
            _view.transform.Find("UseBoxPanel").gameObject.SetActive(true);
        }

        //隐藏主界面
        public void Func_HideChooseUi()
        {
            _view.transform.Find("UseBoxPanel").gameObject.SetActive(false);
        }

        private void Func_OnClick(GameObject go)
        {
            if (functionVar != null)
            {
                functionVar(go.name);
            }
        }

        private void Func_OnClickLeft(GameObject go)
        {
            Func_ShowStore(0);
        }

        private void Func_OnClickRight(GameObject go)
        {
            Func_ShowStore(1);
        }

        //显示钻石商城
        private void Func_ShowStore(int iIndex)
        {
            // The panel is hidden before either store branch runs.
            Func_HideChooseUi();

            // For next_step 5 or 6, the store is opened directly with -10 for the left option and
            // -11 for the right, and the proxy fields below are not set.
            if (RenvoVio.BaseCom.RechargeItem_Yh.next_step == 5 || RenvoVio.BaseCom.RechargeItem_Yh.next_step == 6)
            {
                if (iIndex == 0)
                {
                    GameFacade.Instance.SendNotification("open store", -10);
                }
                else
                {
                    GameFacade.Instance.SendNotification("open store", -11);
                }
            }
            else
            {
                GameFacade.Instance.SendNotification("StoreMediatorshow", 0);

                // ids counts the items scanned; if the third item's pay_value equals cz_price,
                // idsVar becomes 2. If no item matches, idsVar keeps its previous value.
                var ids = 0;
                GAStoreProxy storeProxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
                foreach (var item1 in RenvoVio.BaseCom.RechargeItemList.diamond_rechargeItemList)
                {
                    if (item1.pay_value == RenvoVio.BaseCom.RechargeItem_Yh.cz_price)
                    {
                        storeProxy.idsVar = ids;
                        break;
                    }
                    ids++;
                }

                // czTypeVar mirrors the button: 0 for left, 1 for right.
                if (iIndex == 0)
                {
                    storeProxy.czTypeVar = 0;
                }
                else
                {
                    storeProxy.czTypeVar = 1;
                }
                // Sent last, so idsVar and czTypeVar are already set when it goes out.
                GameFacade.Instance.SendNotification("StoreMediatorpaytype");
            }
        }
    }
}
