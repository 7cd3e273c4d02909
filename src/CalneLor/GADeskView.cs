/*
 * Concrete desk view that only passes its UI asset to GADeskBaseView.
 */
using PelleVex;
using UnityEngine;


namespace CalneLor
{
  public class GADeskView : GADeskBaseView
  {
    public GADeskView(UIAsset asset)
      : base(asset)
    {
    }
  }
}
