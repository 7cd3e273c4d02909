/*
 * A panel view with two sub-panels: "MonthcardCz" shows purchase details and "monthcardget" shows
 * the daily claim. Both are hidden at init. Each Show method does nothing when the proxy has no
 * card. Otherwise it restarts the effect, shows its own sub-panel and hides the other, fills
 * labels from text IDs and card fields shortened by the proxy's TarnsFormNum, and wires the
 * buttons. Every button handler only forwards the pressed GameObject to the public function
 * delegate, so the owner decides what each press does.
 */
using System;
using UnityEngine;

namespace PelleVex
{
    public class GAMonthCardView:GAViewBase
    {

        private Transform mMonthcardCzVar;
        private Transform mMonthcardgetVar;
        private Transform _effectVar;
        private GAMonthCardProxy mProxyVar;
        /// <summary>
        /// Set by the owner before any button can be pressed; every handler calls it without a null
        /// check, and it is also passed to InputMng for the exit buttons.
        /// </summary>
        public Action<GameObject> function;
        public GAMonthCardView(UIAsset asset):base(asset)
        {
        }


        protected override  void Func_InitView()
        {
            base.Func_InitView();
            // The proxy must already be registered under GAMonthCardProxy.NAME when the view
            // initialises, because both Show methods read from it.
            mProxyVar = GameFacade.Instance.RetrieveProxy(GAMonthCardProxy.NAME) as GAMonthCardProxy;
            mMonthcardCzVar = _view.transform.Find("MonthcardCz");
            mMonthcardgetVar = _view.transform.Find("monthcardget");
            // Both sub-panels stay hidden until one of the Show methods picks one.
            mMonthcardCzVar.gameObject.SetActive(false);
            mMonthcardgetVar.gameObject.SetActive(false);
            _effectVar = _view.transform.Find("effect");
        }

        public void Func_ShowMonthCardCz()
        {
            if (null != mProxyVar.Vipcard)
            {
                // Deactivating then reactivating makes components on the effect object go through
                // disable and enable again, even when it was already active, so it replays on
                // every Show.
                _effectVar.gameObject.SetActive(false);
                _effectVar.gameObject.SetActive(true);
                mMonthcardgetVar.gameObject.SetActive(false);
                mMonthcardCzVar.gameObject.SetActive(true);
                mMonthcardCzVar.Find("buyInfo/left").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110092",  mProxyVar.Vipcard.buy_price.ToString());
                mMonthcardCzVar.Find("buyInfo/center").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110093", mProxyVar.TarnsFormNum(mProxyVar.Vipcard.all_money));
                mMonthcardCzVar.Find("buyInfo/right").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110094");
                mMonthcardCzVar.Find("monthCardInfo/bgtop/leftinfo").GetComponent<UILabel>().text=GATextManager.Instance.GetByID("110095");               
                mMonthcardCzVar.Find("monthCardInfo/bgtop/rightinfo/count").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110096", mProxyVar.TarnsFormNum(mProxyVar.Vipcard.first_money));
                mMonthcardCzVar.Find("monthCardInfo/bgtop/rightinfo/dou").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110097");              
                mMonthcardCzVar.Find("monthCardInfo/bgdown/leftinfo").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110098", mProxyVar.Vipcard.vip_days.ToString());
                mMonthcardCzVar.Find("monthCardInfo/bgdown/rightinfo/count").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110099", mProxyVar.TarnsFormNum(mProxyVar.Vipcard.day_money));
                mMonthcardCzVar.Find("monthCardInfo/bgdown/rightinfo/dou").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110097");
                var btn = mMonthcardCzVar.Find("btnCz").gameObject;
                // The purchase button forwards itself to function when its press tween finishes,
                // not at the moment of the press.
                EffectButtonEvent.Get(btn).SetTarget(btn, btn);
                EffectButtonEvent.Get(btn).SetPlayTweenFinishCallBackWithObj(Func_PressBtnChange);
                var btn1 = mMonthcardCzVar.Find("btnExit").gameObject;
                // Clearing onPress before adding keeps repeated Show calls from stacking duplicate
                // exit handlers.
                UIEventListener.Get(btn1).onPress = null;
                UIEventListener.Get(btn1).onPress += Func_PressExit;
                InputMng.instance.Add(btn1,function);
            }
        }

        private void Func_PressBtnChange(GameObject go)
        {
            function(go);
        }
        /// <summary>
        /// NGUI reports both press down (flag true) and release (flag false), so forwarding only on
        /// true calls function once per click.
        /// </summary>
        private void Func_PressExit(GameObject go, bool flag)
        {
            if (flag)
            {
                function(go);
            }
        }

        public void Func_ShowMonthCardGetMoney()
        {
            if (null != mProxyVar.Vipcard)
            {
                _effectVar.gameObject.SetActive(false);
                _effectVar.gameObject.SetActive(true);
                mMonthcardCzVar.gameObject.SetActive(false);
                mMonthcardgetVar.gameObject.SetActive(true);
                mMonthcardgetVar.Find("getInfo/left").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110100");
                mMonthcardgetVar.Find("getInfo/center").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110101", mProxyVar.TarnsFormNum(mProxyVar.Vipcard.day_money));
                mMonthcardgetVar.Find("getInfo/right").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110102");
                mMonthcardgetVar.Find("mcardtime/left").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110103");
                mMonthcardgetVar.Find("mcardtime/center").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110104", mProxyVar.Vipcard.left_day.ToString());
                mMonthcardgetVar.Find("mcardtime/right").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("110105");
                // Repeats the exit wiring for this sub-panel's own exit button, again clearing
                // first so handlers don't stack.
                UIEventListener.Get(mMonthcardgetVar.Find("btnExit").gameObject).onPress = null;
                UIEventListener.Get(mMonthcardgetVar.Find("btnExit").gameObject).onPress += Func_PressExit;
                InputMng.instance.Add(mMonthcardgetVar.Find("btnExit").gameObject,function);
                var btnget = mMonthcardgetVar.Find("btnget").gameObject;
                var getIcon = mMonthcardgetVar.Find("getIcon").gameObject;
                EffectButtonEvent.Get(btnget).SetTarget(btnget, btnget);
                EffectButtonEvent.Get(btnget).SetPlayTweenFinishCallBackWithObj(Func_PressBtnGet);
                // Exactly one of the two is visible: today_money 0 shows getIcon and hides btnget,
                // and any other value does the reverse.
                getIcon.SetActive(mProxyVar.Vipcard.today_money==0);
                btnget.SetActive(mProxyVar.Vipcard.today_money != 0);
            }
        }

        /// <summary>
        /// Forwards the claim button after its tween, the same way Func_PressBtnChange does for
        /// purchase.
        /// </summary>
        private void Func_PressBtnGet(GameObject go)
        {
            function(go);
        }
    }
}
