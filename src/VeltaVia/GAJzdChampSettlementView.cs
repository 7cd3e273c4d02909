/*
 * Uses the shared settlement node as the settlement parent and picks desk background 4, then sends
 * two desk notifications carrying the same value 4.
 */
using PelleVex;

namespace VeltaVia
{
    public class GAJzdChampSettlementView : GAJzdSettlementBaseView
    {
        public GAJzdChampSettlementView(UIAsset asset) : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            settlementParentVar = this._settlementVar;
        }

        public override void Func_SeltDeskBg()
        {
            // Index 4 is the background enabled here, and the same 4 goes with both notifications
            // so the desk's background and cushion updates refer to one choice.
            this._deskBgVar[4].SetActive(true);
            GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", 4);
            GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", 4);
        }
    }
}
