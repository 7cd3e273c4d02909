/*
 * Defines the hand-held game menu view class, built over a Transform root.
 */
using UnityEngine;
using XLua;

namespace CalneLor
{
	[Hotfix]
    public class GAGameMenuView : GAGameMenuBaseView
    {
         public GAGameMenuView(Transform root) : base(root) { }
    }
}
