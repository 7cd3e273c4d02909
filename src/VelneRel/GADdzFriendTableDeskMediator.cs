namespace VelneRel
{
    using PelleVex;

    /// <summary>The Dou Di Zhu table mediator of a friend room: it shows the friend-table view.</summary>
    public class GADdzFriendTableDeskMediator : GADdzDeskMediator
    {
        protected override VeltaVia.GAJzdDeskBaseView Func_CreateView(UIAsset tableUI)
        {
            return new GADdzFriendTableDeskview(tableUI);
        }
    }
}
