/*
 * Friend-table view that leaves most work to GAJzdFriendTableBaseView, adding a guarded button
 * forwarder, a list clear that destroys each item, and a hide for the total settlement.
 */
using UnityEngine;
using RenvoVio;
namespace VeltaVia
{
    public class YsWangSanFriendTableView : GAJzdFriendTableBaseView
    {
		public YsWangSanFriendTableView (PelleVex.UIAsset asset) :base(asset){
		}

		protected override void Func_InitView (){
			base.Func_InitView ();
		}

		protected override void Func_InitUI (){
			base.Func_InitUI ();
		}
		private void OnPressfTableButtons (GameObject go){
			if(onPressfTableButtonsVar != null)
			{
				onPressfTableButtonsVar(go.name);
			}
		}


		public override void Func_ShowfTableEndSettleMent(){
			base.Func_ShowfTableEndSettleMent ();
		}

		public override void Func_ClearItemView (){
			// A null or empty list is left as it is. Otherwise each item is destroyed at once and
			// the list is emptied.
			if (itemViewVar != null && itemViewVar.Count > 0) {
				foreach(GameObject go in itemViewVar){
					GameObject.DestroyImmediate(go);
				}
				itemViewVar.Clear();
			}
		}

        public override void Func_ClosefTableEndSettleMent()
        {
			totalSetmentVar.gameObject.SetActive (false);
		}



    }
}
