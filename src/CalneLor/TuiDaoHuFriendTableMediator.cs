/*
 * Builds the friend-table view from the shared friend-table UI asset, using this game's settlement
 * view.
 */
using PelleVex;
using PureMVC.Patterns;


namespace CalneLor
{
    public class TuiDaoHuFriendTableMediator : GAFriendTableMediator
    {
        public TuiDaoHuFriendTableMediator() : base()
        {

        }

        public override void Func_InitViewComponent()
        {
            ViewComponent = new TuiDaoHuFriendTableView(GAAssetsManager.Instance.GetUIAsset(GAUILib.FriendTable));
        }
    }
}
