/*
 * Five-seat variant of the friend-table view. Most behaviour comes from GAJzdFriendTableBaseView;
 * the overrides destroy the item views and hide the total settlement object.
 */
using UnityEngine;

using PelleVex;
using RenvoVio.BaseCom;

namespace VeltaVia
{
    public class GAJzdFiveFriendTableView : GAJzdFriendTableBaseView
    {
        public GAJzdFiveFriendTableView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
        }

        protected override void Func_InitUI()
        {
            base.Func_InitUI();
        }

        void Func_OnPressfTableButtons(GameObject go)
        {
            // The button name is forwarded only when a handler is set.
            if (onPressfTableButtonsVar != null)
            {
                onPressfTableButtonsVar(go.name);
            }
        }

        public override void Func_ShowfTableEndSettleMent()
        {
            base.Func_ShowfTableEndSettleMent();
        }

        public override void Func_ClearItemView()
        {
            // Each item object is destroyed immediately and the list is then cleared; a null or
            // empty list does nothing.
            if (itemViewVar != null && itemViewVar.Count > 0)
            {
                foreach (var temp in itemViewVar)
                {
                    UnityEngine.GameObject.DestroyImmediate(temp);
                }
                itemViewVar.Clear();
            }
        }

        public override void Func_ClosefTableEndSettleMent()
        {
            totalSetmentVar.gameObject.SetActive(false);
        }
    }
}
