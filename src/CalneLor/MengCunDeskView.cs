/*
 * A desk view that only passes its UI asset on to the base desk view.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PelleVex;
using XLua;

namespace CalneLor
{
    [Hotfix]
    public class MengCunDeskView : GADeskBaseView
    {
        public MengCunDeskView(UIAsset asset) : base(asset)
        {
        }
    }
}
