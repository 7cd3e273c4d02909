/*
 * Standard friend-table view whose Func_InitView only runs the base class's setup.
 */
using PelleVex;
using UnityEngine;


namespace CalneLor
{
  public class GAFriendTableView : GAFriendTableViewBase
  {
    public GAFriendTableView(UIAsset asset)
      : base(asset)
    {
    }

    protected override void Func_InitView()
    {
      base.Func_InitView();
    }
  }
}
