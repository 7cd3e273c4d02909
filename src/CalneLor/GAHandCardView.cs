/*
 * Defines the hand-card view class, built over a Transform root.
 */
using UnityEngine;
using XLua;

namespace CalneLor
{
	[Hotfix]
    public class GAHandCardView : GAHandCardBaseView
    {
         public GAHandCardView(Transform root) : base(root) { }
    }
}
