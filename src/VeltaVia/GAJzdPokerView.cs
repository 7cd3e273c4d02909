/*
 * Runs the shared poker view setup, then uses threePeopleVar as the parent container and activates
 * it.
 */
using PelleVex;
using UnityEngine;

namespace VeltaVia
{
    public class GAJzdPokerView : GAJzdPokerBaseView
    {
        public GAJzdPokerView(UIAsset asset)
            : base(asset)
        {

        }

        protected override void Func_InitView()
        {
            base.Func_InitView();

            baseParentVar = threePeopleVar;
            baseParentVar.gameObject.SetActive(true); 
        }
    }
}
