/*
 * Game proxy for this variant, with a no-wind count of 28 and a parser for the round-start
 * position message.
 */
using PelleVex;
using RenvoVio.BaseCom;
using PureMVC.Interfaces;

namespace CalneLor
{
    /// <summary>
    /// 麻将逻辑代理层
    /// </summary>
    public class TuiDaoHuMahjongGameProxy : GAMahjongGameProxy
    {

        public override int NoHasFengCount { get { return 28; } }

        /// <summary>
        /// 初始化玩家对应的服务器的位置
        /// </summary>
        /// <param name="msg"></param>
        public override void Func_InitPosition(string msg)
        {
            _isWaiting = false;
            SendNotification("GameMenuMediatorshow waiting", false);
            // Remaining wall count: the total tile count minus a (MAXCOUNT - 1) hand for each of
            // four players, minus one more.
            _count = Constant.MAX_FOUR_MJ_COUNT - (Constant.MAXCOUNT - 1) * 4 - 1;

            // The first character is dropped before splitting on commas. Field 1 is the banker
            // seat, field 2 the banker count, and field 3 this player's position name, which is
            // matched against MJPOSITON to set _mySite.
            string[] msgs = msg.Substring(1).Split(new char[] { ',' });
            int bankerSite = System.Convert.ToInt32(msgs[1]);
            int bankerCount = System.Convert.ToInt32(msgs[2]);
            _banker = (GAPlayerSite)bankerSite;
            _bankerCount = bankerCount;

            string myPosition = msgs[3];
            for (int i = 0; i < 4; i++)
            {
                if (Constant.MJPOSITON[i].Equals(myPosition))
                {
                    _mySite = (GAPlayerSite)i;
                }
            }
            SendNotification("DeskMediatorupdate position");
        }
    }
}
