//	说    明:	助力赛

namespace CalneLor
{
    using PelleVex;
    using UnityEngine;

    /// <summary>
    /// Adds no members; all behaviour comes from GAZLSBaseView built with the given asset.
    /// </summary>
    public class GAZLSView : GAZLSBaseView
    {
        public GAZLSView(UIAsset asset) : base(asset)
        {

        }
    }
}
