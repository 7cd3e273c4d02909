using PelleVex;
using UnityEngine;

namespace VeltaVia
{
    /// <summary>The four-seat Jzd table: seats "0" to "3" under the FourPeople layout, 0 the local player.</summary>
    public class JzdFourDeskView : GAJzdSeatsDeskView
    {
        public JzdFourDeskView(UIAsset asset) : base(asset)
        {
        }

        protected override Transform Func_GetLayout()
        {
            return fourPeopleVar;
        }

        protected override Transform[] Func_GetSeatRoots()
        {
            return new Transform[]
            {
                baseParentVar.Find("0"), baseParentVar.Find("1"), baseParentVar.Find("2"), baseParentVar.Find("3")
            };
        }
    }
}
