/*
 * Provides the championship settlement view on top of the shared settlement view. After the base
 * init it makes _settlementVar the settlement parent. The desk background is always fixed at index
 * 4, and the desk mediator is told the same index.
 */
using PelleVex;
using Common;
using RenvoVio.GameHall;

using UnityEngine;

namespace VelneRel { 
    public class GADdzChampSettmentView : GADdzSettlementView
    {
        public GADdzChampSettmentView(UIAsset asset) : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            settlementParentVar = _settlementVar;
        }

        public override void Func_SeltDeskBg()
        {
            // Every background is hidden before index 4 is shown, so exactly one stays active; the
            // array needs at least five entries.
            for (int i = 0; i < _deskBgVar.Length; i++)
            {
                _deskBgVar[i].SetActive(false);
            }
            _deskBgVar[4].SetActive(true);

            // Both desk notifications carry 4, so the desk decoration and seat layout match the
            // background chosen above.
            GameFacade.Instance.SendNotification("DdzDeskMediatorshowbghuabian", 4);
            GameFacade.Instance.SendNotification("DdzDeskMediatorupdatezuodian", 4);
        }
    }
}
