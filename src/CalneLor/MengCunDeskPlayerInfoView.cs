/*
 * A player-info view that adds nothing of its own and only forwards the root transform to its
 * base.
 */
using UnityEngine;
using XLua;
using PelleVex;

namespace CalneLor
{
    [Hotfix]
    public class MengCunDeskPlayerInfoView : GADeskPlayerInfoBaseView
    {
        public MengCunDeskPlayerInfoView(Transform root) : base(root)
        {
        }
    }
}
