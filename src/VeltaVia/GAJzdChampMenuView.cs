/*
 * Sets up the championship menu on top of GAJzdMenubaseView, replacing the exit toggle with a
 * ranking button and an exit-match button. The two state setters share one rule: a disabled button
 * is dimmed to 0.4 alpha and its collider is turned off. Func_ShowExitToggleButton keeps the
 * toggle hidden whatever it is passed, and Func_ShowWaiting runs the base waiting display, then
 * hides the waiting object and clears the proxy's waiting flag.
 */
using PelleVex;
using Common;
using UnityEngine;
namespace VeltaVia
{
    public class GAJzdChampMenuView : GAJzdMenubaseView
    {
        public GAJzdChampMenuView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        public override void Func_InitUI()
        {
            base.Func_InitUI();

            this._btnExitToogleVar.SetActive(false);
            this._btnRankingVar.SetActive(true);
            UIEventListener.Get(this._btnRankingVar).onPress += new UIEventListener.BoolDelegate(this.Func_OnPressRankIng);

            this._btnExitBisaiVar.SetActive(true);
            UIEventListener.Get(this._btnExitBisaiVar).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);

            baseParentVar = this.threePeopleVar;
            this.baseParentVar.gameObject.SetActive(true);
        }

        private void Func_OnPressRankIng(GameObject go, bool pressed)
        {
            // Forwards both press and release to onPressRankingVar, carrying the pressed flag, so
            // the receiver can tell a hold from a release.
            if (go != null)
            {
                onPressRankingVar(pressed);
            }
        }

        public override void Func_SetBtnExitBiSaiActive(bool flag)
        {
            // Showing the exit-match button also hides the exit toggle, so the two are never
            // visible together through this path.
            if (flag)
            {
                this._btnExitToogleVar.SetActive(false);
                this._btnExitBisaiVar.SetActive(true);
            }
            else
            {
                this._btnExitBisaiVar.SetActive(false);
            }
        }

        public override void Func_SetBtnExitBiSaiState(bool canPressed)
        {
            if (this._view == null)
            {
                return;
            }
            float alpha = 1f;
            // For example, canPressed false gives alpha 0.4 with the collider off, so the button
            // looks faded and ignores touches, while true restores alpha 1 and clicks.
            if (!canPressed) alpha = 0.4f;

            this._btnExitBisaiVar.GetComponent<UISprite>().alpha = alpha;
            this._btnExitBisaiVar.GetComponent<UnityEngine.Collider>().enabled = canPressed;
        }

        public override void Func_ShowExitToggleButton(bool active)
        {
            _btnExitToogleVar.SetActive(false);
        }

        public override void Func_SetBtnRankIngActive(bool actived)
        {
            this._btnRankingVar.SetActive(actived);
        }

        public override void Func_SetBtnRankIngState(bool canPressed)
        {
            if (this._view == null)
            {
                return;
            }
            float alpha = 1f;
            if (!canPressed) alpha = 0.4f;

            this._btnRankingVar.GetComponent<UISprite>().alpha = alpha;
            this._btnRankingVar.GetComponent<UnityEngine.Collider>().enabled = canPressed;
        }

        public override void Func_ShowWaiting(string msg)
        {
            // The `as` cast yields null if the proxy registered as "GameProxy" is not a
            // GAGameProxy.
            GAGameProxy gameProxyVar = PelleVex.GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;
            base.Func_ShowWaiting(msg);
            // The waiting object is hidden right after the base call, so on this menu the base
            // display is overridden, and waitingState is reset to false.
            this._waittingVar.SetActive(false);
            gameProxyVar.waitingState = false;
        }
    }
}
