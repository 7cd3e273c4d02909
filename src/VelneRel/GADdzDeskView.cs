using System.Collections;
using UnityEngine;
using PelleVex;
using VeltaVia;

namespace VelneRel
{
    /// <summary>
    /// The Dou Di Zhu table: the three-seat table of GAJzdDeskView (seat 0 the local player at the
    /// lower left, 1 right-top, 2 left-top), with the landlord seat read from GADdzDeskProxy and the
    /// Dou Di Zhu sounds. GADdzDeskMediator drives it; the friend table view derives from it.
    /// </summary>
    public class GADdzDeskView : GAJzdDeskView
    {
        public GADdzDeskProxy ddzproxyVar = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;

        public GADdzDeskView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// 设置地主的活跃 
        /// </summary>
        public override void Func_SetDizhuIconActive(GADeskInfo dinfo)
        {
            Func_SetDdzDizhuIcon(this, _dizhuIconVar, dinfo);
        }

        /// <summary>
        /// Hides every landlord icon, then shows the seat's if it is GADdzDeskProxy's landlord seat;
        /// the championship view shares it.
        /// </summary>
        public static void Func_SetDdzDizhuIcon(GAJzdDeskBaseView view, GameObject[] dizhuIcons, GADeskInfo dinfo)
        {
            GADdzDeskProxy ddzproxy = GameFacade.Instance.RetrieveProxy("DdzDeskProxy") as GADdzDeskProxy;
            if (dinfo.NsiteVar < 0 || dinfo.NsiteVar > 2)
                return;
            view.Func_SetAllDizhuIconHide();
            if (dinfo.NsiteVar == ddzproxy.NDizhuSite && dinfo.ActicveVar)
            {
                dizhuIcons[dinfo.NsiteVar].SetActive(true);
            }
        }

        public override IEnumerator Func_ChuaiFinish(int target)
        {
            return Func_DdzChuaiFinish(this, target);
        }

        /// <summary>
        /// The end of a kick with the Dou Di Zhu sound: the sound at 0.35 seconds, the kicked head
        /// at 0.5 seconds, then the flying kick hidden; the championship view shares it.
        /// </summary>
        public static IEnumerator Func_DdzChuaiFinish(GAJzdDeskBaseView view, int target)
        {
            yield return new WaitForSeconds(0.35f);
            GADdzSoundHelper.instance.Func_PlayEffectSound("01");
            yield return new WaitForSeconds(0.15f);
            view.Func_PlayHeroInChuai(target);
            view._chuaiAnmitionVar.SetActive(false);
        }

        /// <summary>
        /// 显示好友桌上的账目
        /// </summary>
        public virtual void Func_ShowFtableScore()
        {
        }
    }
}
