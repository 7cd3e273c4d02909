namespace PelleVex
{
    /// <summary>
    /// The Dou Di Zhu table's head change (the landlord head on the "DdzDesk" object under
    /// "GameWorld"): it is GAJzdChangeHeroScript's, which Set hands the table to.
    /// </summary>
    public static class GADdzChangeHeroScript
    {
        public static GAJzdChangeHeroScript Instance
        {
            get { return GAJzdChangeHeroScript.Instance; }
        }

        /// <summary>The desk whose heads change; set before start or stop.</summary>
        public static void Set(this GAJzdChangeHeroScript script, VeltaVia.GAJzdDeskBaseView desk)
        {
            script.Func_Set(desk);
        }
    }
}
