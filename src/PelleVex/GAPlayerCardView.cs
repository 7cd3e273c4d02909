/*
 * Card view used for room type 5, adding nothing to GAPlayerCardViewBase beyond its asset
 * constructor.
 */
using UnityEngine;
using XLua;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
namespace PelleVex
{
    [Hotfix]
    public class GAPlayerCardView : GAPlayerCardViewBase
    {

        public GAPlayerCardView(UIAsset asset) : base(asset)
        {
        }
    }
}
