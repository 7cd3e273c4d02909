/*
 * Mediator that creates TuiDaoHuHandCardView on init and exposes it through Mc_ViewComponent, an
 * "as" cast that yields null if the stored view is another type.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using PelleVex;

namespace CalneLor
{
	public class TuiDaoHuHandCardMediator : GAHandCardMediator {

		public override void Func_InitViewComponent(Transform root) {
			
			ViewComponent = new TuiDaoHuHandCardView (root);

		}

		public TuiDaoHuHandCardView Mc_ViewComponent {
			get { return (m_viewComponent as TuiDaoHuHandCardView);}
			set { m_viewComponent = value; }
		}

	}
}
