/*
 * Sets up the championship settlement screen by creating a GADdzChampSettmentView from the
 * DdzSettlement asset. Every other behaviour comes from the shared settlement mediator.
 */
using PelleVex;
using PureMVC.Interfaces;

namespace VelneRel
{
    public class GADdzChampSettmentMediator : GADdzSettlementMediator
    {
        public GADdzChampSettmentMediator() : base()
        {

        }

        public override void Func_InitViewComponent()
        {
           ViewComponent = new GADdzChampSettmentView(GAAssetsManager.Instance.GetUIAsset(GAUILib.DdzSettlement));
        }

        /// <summary>
        /// Shares m_viewComponent with the base property, and its getter casts it to the
        /// championship view type.
        /// </summary>
        public new GADdzChampSettmentView ViewComponent
        {
            set
            {
                m_viewComponent = value;
            }
            get
            {
                return (GADdzChampSettmentView)m_viewComponent;
            }
        }
    }
}
