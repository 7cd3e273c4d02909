/*
 * Four-seat friend table view that defers most work to its base class. It adds a press handler
 * that forwards the button's name when a listener is set, destroys spawned item objects, and hides
 * totalSetmentVar to close the end settlement.
 */
using PelleVex;
using RenvoVio.BaseCom;
using System;
using UnityEngine;

namespace VeltaVia
{
	public class JzdFourFriendTableView : GAJzdFriendTableBaseView
	{
		public JzdFourFriendTableView(UIAsset asset) : base(asset)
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

		private void OnPressfTableButtons(GameObject go)
		{
			if (this.onPressfTableButtonsVar != null)
			{
				this.onPressfTableButtonsVar(go.name);
			}
		}

		public override void Func_ShowfTableEndSettleMent()
		{
			base.Func_ShowfTableEndSettleMent();
		}

		public override void Func_ClearItemView()
		{
			// Objects are destroyed at once and the list is cleared afterwards, so it keeps no
			// references to destroyed objects.
			if (this.itemViewVar != null && this.itemViewVar.Count > 0)
			{
				foreach (GameObject obj in this.itemViewVar)
				{
					UnityEngine.Object.DestroyImmediate(obj);
				}
				this.itemViewVar.Clear();
			}
		}

		public override void Func_ClosefTableEndSettleMent()
		{
			this.totalSetmentVar.gameObject.SetActive(false);
		}
	}
}
