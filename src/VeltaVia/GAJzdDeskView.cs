using PelleVex;

namespace VeltaVia
{
    /// <summary>The three-seat Jzd table: the layout of GAJzdDeskBaseView, shown once built.</summary>
    public class GAJzdDeskView : GAJzdDeskBaseView
    {
        public GAJzdDeskView(UIAsset asset) : base(asset)
        {
        }

        public override void Func_InitUI()
        {
            base.Func_InitUI();
            baseParentVar.gameObject.SetActive(true);
        }
    }
}
