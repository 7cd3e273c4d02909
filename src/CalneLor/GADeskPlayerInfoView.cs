/*
 * Concrete desk player-info view that adds nothing to its base class.
 */
using PelleVex;
using UnityEngine;


namespace CalneLor
{
  public class GADeskPlayerInfoView : GADeskPlayerInfoBaseView
  {
    public GADeskPlayerInfoView(Transform root)
      : base(root)
    {
    }
  }
}
