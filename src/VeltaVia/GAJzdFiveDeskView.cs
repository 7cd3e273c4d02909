using PelleVex;
using UnityEngine;

namespace VeltaVia
{
    /// <summary>
    /// The five-seat Jzd table under the FivePeople layout: seat 0 (the local player) at the
    /// centre anchor, then right-bottom, right-top, left-top and left-bottom.
    /// </summary>
    public class GAJzdFiveDeskView : GAJzdSeatsDeskView
    {
        public GAJzdFiveDeskView(UIAsset asset) : base(asset)
        {
        }

        protected override Transform Func_GetLayout()
        {
            return fivePeopleVar;
        }

        protected override Transform[] Func_GetSeatRoots()
        {
            _anchorcenterVar = baseParentVar.Find("anchorCenter");
            _anchorrbVar = baseParentVar.Find("anchorrb");
            _anchorrtVar = baseParentVar.Find("anchorrt");
            _anchorltVar = baseParentVar.Find("anchorlt");
            _anchorlbVar = baseParentVar.Find("anchorlb");
            return new Transform[] { _anchorcenterVar, _anchorrbVar, _anchorrtVar, _anchorltVar, _anchorlbVar };
        }
    }
}
