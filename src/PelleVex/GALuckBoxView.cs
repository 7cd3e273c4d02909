/*
 * Extends the base lucky-box view with an exchange button and its popup, found under the button
 * panel. The button starts hidden and is shown only when the panel is switched on and no exchange
 * record exists.
 */
using RenvoVio.BaseCom;
using UnityEngine;
namespace PelleVex
{
    public class GALuckBoxView : GALuckBoxViewBase
    {
        public GALuckBoxView(UIAsset asset)
            : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            _btnDuihuan = _btnPanel.Find("btnDuihuan").gameObject;
            _ProgressBar = _btnDuihuan.transform.Find("Progress Bar");
            _pop = _btnDuihuan.transform.Find("popRoot");
            Func_UpdateHuafeiProgress();
            Func_SetHuafeiAchorData();
            Func_UpdateHuafeiPopLabel();
            // Removing the handler before adding it keeps a single subscription even if
            // Func_InitView runs more than once.
            UIEventListener.Get(_btnDuihuan).onPress -= Func_OnpressBtnDuiHuafei;
            UIEventListener.Get(_btnDuihuan).onPress += Func_OnpressBtnDuiHuafei;
            // The button stays hidden until Func_SetDuiHuanHuafeiPanelActive is called with true.
            _btnDuihuan.SetActive(false);
        }

        /// <summary>
        /// Pressing the button shows the popup, and releasing it hides it again.
        /// </summary>
        public void Func_OnpressBtnDuiHuafei(GameObject go, bool flag)
        {
            if (_view != null)
            {
                Func_SetDuiHuaFeiPopActive(flag);
            }
        }

        public override void Func_SetDuiHuanHuafeiPanelActive(bool active)
        {
            base.Func_SetDuiHuanHuafeiPanelActive(active);
            if (_view != null)
            {
                // The label is reset from text ID "240106" each time the button is shown, and the
                // parent is activated as well, since a child under an inactive parent stays
                // invisible.
                if (active && !GameClient.has_exchange_reco)
                {
                    _btnDuihuan.transform.Find("Sprite/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("240106");
                    _btnDuihuan.transform.parent.gameObject.SetActive(true);
                    _btnDuihuan.SetActive(true);
                }
                else
                {
                    _btnDuihuan.SetActive(false);
                }
            }
        }
    }
}
