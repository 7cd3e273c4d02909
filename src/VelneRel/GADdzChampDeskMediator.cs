namespace VelneRel
{
    using PelleVex;
    using RenvoVio.BaseCom;

    /// <summary>
    /// The Dou Di Zhu table mediator of a championship: the plain table view, on which the
    /// player's match score and rank are kept up to date.
    /// </summary>
    public class GADdzChampDeskMediator : GADdzDeskMediator
    {
        protected override VeltaVia.GAJzdDeskBaseView Func_CreateView(UIAsset tableUI)
        {
            return new GADdzChampDeskView(tableUI);
        }
    }
}
