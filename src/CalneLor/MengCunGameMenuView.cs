/*
 * Fills the friend-room info panel for this variant. It shows the round count, room number and
 * base score, then builds a multi-line info label: one line per special play way, a room-cost line
 * chosen by cost mode, and a line when items are disabled. All values come from FriendTable's
 * static getters. Play-way text ids come from the mediator's wayNames table.
 */
using PelleVex;
using RenvoVio.BaseCom;
using System.Collections.Generic;
using UnityEngine;

namespace CalneLor
{
    //蒙村麻将菜单视图类
    public class MengCunGameMenuView : GAGameMenuBaseView
    {
        //构造方法初始化
        public MengCunGameMenuView(Transform root) : base(root)
        {
        }

        //设置好友房间信息
        public override void Func_SetFriendTableInfo()
        {
            GAMahjongGameProxy _gproxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            // Reads the special play ways first, because an empty or null list ends the method
            // early.
            List<int> playWays = FriendTable.GetSpePlayWays();
            _fTableInfoTop.SetActive(true);
            int difen = FriendTable.GetCurDifen();
            int costWay = FriendTable.GetCurCostWay();
            string curFId = FriendTable.GetCurFriendTableId();
            int curRoomCost = FriendTable.GetCurRoomCost();
            bool canUserDaoJu = FriendTable.CanUseDaoJu();
            var gametimelimit = _panelFriend.Find("topleft/bg_jushu");
            gametimelimit.gameObject.SetActive(true);
            // Hides the two per-round labels and shows only the single label, which then holds the
            // maximum game count.
            gametimelimit.Find("Label_all").gameObject.SetActive(false);
            gametimelimit.Find("Label_cur").gameObject.SetActive(false);
            gametimelimit.Find("Label").gameObject.SetActive(true);
            UILabel gametimelabel = gametimelimit.Find("Label").GetComponent<UILabel>();
            int maxgame = FriendTable.GetMaxGameCount();
            gametimelabel.text = maxgame.ToString();
            _fRoomNumber.text = curFId;
            _fDiFen.text = difen.ToString();
            _fInfo.gameObject.SetActive(true);
            // Clears the label so repeated calls rebuild it rather than appending to older text.
            _fInfo.text = string.Empty;

            // Returning here also skips the cost and item lines below, so a room with no special
            // play ways shows an empty info label.
            if (playWays == null || playWays.Count == 0)
            {
                return;
            }
            string[] playNames = null;
            //两人不显示玩法
            if (_gProxy.isTwoPeople)
            {
                // With two players, no play-way names are added, but the cost and item lines are
                // still appended.
                _fWanFa.gameObject.SetActive(false);
            }
            else
            {
                playNames = MengCunGameMenuMediator.wayNames;
                for (int i = 0; i < playWays.Count; i++)
                {
                    if (i == 0)
                    {
                        // The first name goes in with no leading newline, so the names end up one
                        // per line. For example, two ways give "A\nB".
                        _fInfo.text += PelleVex.GATextManager.Instance.GetByID(GetWays(playNames, playWays[i]));
                    }
                    else
                    {
                        _fInfo.text += "\n" + PelleVex.GATextManager.Instance.GetByID(GetWays(playNames, playWays[i]));
                    }
                }
                // The play-way button is hidden in both branches, even though its click handler
                // and underline are still set up below.
                _fWanFa.gameObject.SetActive(false);
                //玩法
                UILabel wanfaline = _fWanFa.transform.Find("lbline").GetComponent<UILabel>();
                UIEventListener.Get(_fWanFa.gameObject).onClick = Func_ShowWanFaFanXing;

                // The underline is padded to four times the label's character count, minus one,
                // because the loop starts at 1. A 3-character label gives 11 spaces between the
                // NGUI "[u]" and "[/u]" tags.
                int length = _fWanFa.text.Length * 4;
                string line = "[u]";
                for (int i = 1; i < length; i++)
                {
                    line += " ";
                }
                wanfaline.text = line + "[/u]";
            }
            // Cost modes 0 and 1 each combine their own prefix text, the cost, a diamond unit and
            // a shared suffix. Mode 2 passes the cost into a formatted text id. Any other mode
            // adds no cost line.
            switch (costWay)
            {
                case 0:
                    _fInfo.text += "\n" + PelleVex.GATextManager.Instance.GetByID("280110") + curRoomCost + "钻" + PelleVex.GATextManager.Instance.GetByID("280123");
                    break;
                case 1:
                    _fInfo.text += "\n" + PelleVex.GATextManager.Instance.GetByID("280111") + curRoomCost + "钻" + PelleVex.GATextManager.Instance.GetByID("280123");
                    break;
                case 2:
                    _fInfo.text += "\n" + PelleVex.GATextManager.Instance.GetByID("340011", curRoomCost.ToString());
                    break;
            }
            // The extra line appears only when FriendTable says items cannot be used.
            if (!canUserDaoJu)
            {
                _fInfo.text += "\n" + PelleVex.GATextManager.Instance.GetByID("332008");
            }
        }
    }
}
