/*
 * Three-player hand-card view: after the base setup it uses threePeopleVar as its parent and
 * activates it.
 */
using XLua;

namespace VeltaVia
{
    [Hotfix]
    public class GAJzdHandPokerView : GAJzdHandPokerBaseView
    {
        public GAJzdHandPokerView(PelleVex.UIAsset asset) : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            this.baseParentVar = threePeopleVar;
            this.baseParentVar.gameObject.SetActive(true);
            
        }
    }
}
