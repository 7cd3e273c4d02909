/*
 * Standard three-person settlement view: it uses the three-person layout as its parent and shows a
 * desk background chosen by room grade.
 */
using RenvoVio.BaseCom;
using UnityEngine;
using XLua;

namespace VeltaVia
{
    public class GAJzdSettlementView : GAJzdSettlementBaseView
    {


        public GAJzdSettlementView(PelleVex.UIAsset asset) : base(asset)
        {

        }
        protected override void Func_InitView()
        {
            base.Func_InitView();
            baseParentVar = this.threePeopleVar;

            baseParentVar.gameObject.SetActive(true);
            settlementParentVar = this._settlementVar;
        }
        

        /// <summary>
        /// Clamps the grade to at most 4 (grade 6 gives 4) and switches on only that background.
        /// Other backgrounds are left as they are. The index is also sent to the desk mediator. A
        /// null room changes nothing.
        /// </summary>
        public override void Func_SeltDeskBg()
        {
            var nBackgroundIndex = 0;
            var myRoom = GameClient.GetCurGameRoom();
            if (myRoom != null)
            {
                nBackgroundIndex = myRoom.room_grade;

                if (nBackgroundIndex > 4)
                    nBackgroundIndex = 4;

                for (int i = 0; i < _deskBgVar.Length; i++)
                {
                    if (i == nBackgroundIndex)
                    {
                        _deskBgVar[i].SetActive(true);
                    }
                }

                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorshowbghuabian", nBackgroundIndex);
                PelleVex.GameFacade.Instance.SendNotification("JzdDeskMediatorupdatezuodian", nBackgroundIndex);
            }


        }
    }
}
