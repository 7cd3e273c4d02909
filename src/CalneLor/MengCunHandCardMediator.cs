/*
 * Creates the hand-card view for this variant on the given root and exposes it cast to
 * MengCunHandCardView, or null if another view is stored.
 */
using UnityEngine;

namespace CalneLor
{
    public class MengCunHandCardMediator : GAHandCardMediator
    {
        public MengCunHandCardMediator() { }
        //初始化界面
        public override void Func_InitViewComponent(Transform root)
        {
            ViewComponent = new MengCunHandCardView(root);
        }

        public MengCunHandCardView Mc_ViewComponent
        {
            get { return m_viewComponent as MengCunHandCardView; }
            set { m_viewComponent = value; }
        }
    }
}
