using System.Collections;
using PelleVex;
using VeltaVia;

namespace VelneRel
{
    /// <summary>
    /// The Dou Di Zhu table of a championship: the championship table of GAJzdChampDeskView with the
    /// Dou Di Zhu landlord seat and sounds of GADdzDeskView.
    /// </summary>
    public class GADdzChampDeskView : GAJzdChampDeskView
    {
        public GADdzChampDeskView(UIAsset asset) : base(asset)
        {
        }

        public override void Func_SetDizhuIconActive(GADeskInfo dinfo)
        {
            GADdzDeskView.Func_SetDdzDizhuIcon(this, _dizhuIconVar, dinfo);
        }

        public override IEnumerator Func_ChuaiFinish(int target)
        {
            return GADdzDeskView.Func_DdzChuaiFinish(this, target);
        }
    }
}
