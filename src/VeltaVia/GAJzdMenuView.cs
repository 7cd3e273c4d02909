/*
 * Configures a menu view to use the three-people container as its parent, and drives an exit
 * toggle whose checked state is stored in the proxy and mirrored on a Checkmark child. The
 * BaseFunc methods call the base versions directly, bypassing these overrides, and are excluded
 * from Lua.
 */
using PelleVex;
using UnityEngine;
using XLua;

namespace VeltaVia
{
    [Hotfix("renvovio_jzd"), LuaCallCSharp]
    public class GAJzdMenuView : GAJzdMenubaseView
    {
        public GAJzdMenuView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            base.baseParentVar = base.threePeopleVar;
            base.baseParentVar.gameObject.SetActive(true);
            this._btnExitToogleVar.SetActive(true);
            // Each call adds another press handler, so running initialization twice makes
            // Func_Onpress fire twice per press.
            UIEventListener.Get(this._btnExitToogleVar).onPress += new UIEventListener.BoolDelegate(this.Func_Onpress);
        }

        public override void Func_SetBtnToogleExitState(bool state)
        {
            this.dproxyVar.IsSelecteExitVar = state;
            // Requires a direct child named Checkmark; without it Find returns null and this line
            // throws.
            this._btnExitToogleVar.transform.Find("Checkmark").gameObject.SetActive(state);
        }

        public override void Func_ShowExitToggleButton(bool active)
        {
            this._btnExitToogleVar.SetActive(active);
        }

        public override void Func_SetBtnExitBiSaiActive(bool flag)
        {
            // Either way the bisai button is hidden; only true also shows the exit toggle, while
            // false leaves the toggle unchanged.
            if (flag)
            {
                this._btnExitToogleVar.SetActive(true);
                this._btnExitBisaiVar.SetActive(false);
            }
            else
            {
                this._btnExitBisaiVar.SetActive(false);
            }
        }

        [DoNotToLua]
        public void BaseFunc_InitView()
        {
            base.Func_InitView();
        }

        [DoNotToLua]
        public void BaseFunc_SetBtnToogleExitState(bool state)
        {
            base.Func_SetBtnToogleExitState(state);
        }

        [DoNotToLua]
        public void BaseFunc_ShowExitToggleButton(bool active)
        {
            base.Func_ShowExitToggleButton(active);
        }

        [DoNotToLua]
        public void BaseFunc_SetBtnExitBiSaiActive(bool flag)
        {
            base.Func_SetBtnExitBiSaiActive(flag);
        }
    }
}
