namespace VelneRel
{
    using PelleVex;

    /// <summary>
    /// The Dou Di Zhu friend room's final settlement (all hands of the room): the friend-room
    /// summary shared with the Jzd games, under the Dou Di Zhu title.
    /// </summary>
    public class GADdzFriendTableBaseView : VeltaVia.GAJzdFriendTableBaseView
    {
        public GADdzFriendTableBaseView(UIAsset asset) : base(asset)
        {
        }

        public override void Func_ShowfTableEndSettleMent()
        {
            base.Func_ShowfTableEndSettleMent();
            if (totalSetmentVar.gameObject.activeSelf)
            {
                totalSetmentVar.Find("titlebg/SpriteDdz").gameObject.SetActive(true);
            }
        }
    }
}
