/*
 * Sound player for this variant, adding nothing to the mahjong base.
 */
using PureMVC.Interfaces;


namespace PelleVex
{
    /// <summary>
    /// 麻将牌声音
    /// </summary>
    public class TuiDaoHuMahjongSoundPlay : MahjongSoundPlay
    {
        public TuiDaoHuMahjongSoundPlay() { }
    }
}
