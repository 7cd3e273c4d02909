/*
 * Defines the banker-selection view class, built over a Transform root.
 */
using UnityEngine;
using XLua;

namespace CalneLor
{
	[Hotfix]
    public class GASetBankerView : GASetBankerBaseView
    {
         public GASetBankerView(Transform root) : base(root) { }
    }
}
