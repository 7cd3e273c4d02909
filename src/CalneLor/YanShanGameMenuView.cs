/*
 * Fills the friend-table panel from FriendTable data: max game count, room number, base score, and
 * then a multi-line info label. That label lists the extra play ways, then the room cost by cost
 * way, then a note when props are disabled. The first play way goes into the underlined _fWanFa
 * label. Clicking that label opens Func_ShowWanFaFanXing, which shows an alert with three fixed
 * name and detail rows and wires three ways to close it.
 */
using PelleVex;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;
using ZXing;

namespace CalneLor
{
	public class YanShanGameMenuView : GAGameMenuBaseView
    {
        public YanShanGameMenuView(Transform root) :
            base(root)
        {
        }

        public override void Func_SetFriendTableInfo()
        {
            // gProxy is a local; the two-player check below reads the inherited _gProxy field.
            GAMahjongGameProxy gProxy = PelleVex.GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
			// Element 0 is the main play way shown in _fWanFa; elements from 1 on become lines in
			// _fInfo.
			List<int> wanfa = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();

            _fTableInfoTop.SetActive(true);
            int difen = RenvoVio.BaseCom.FriendTable.GetCurDifen();
            int costway = RenvoVio.BaseCom.FriendTable.GetCurCostWay();
            string roomStr = RenvoVio.BaseCom.FriendTable.GetCurFriendTableId();
            int moneyTmp = RenvoVio.BaseCom.FriendTable.GetCurRoomCost();
            bool useDaoJu = RenvoVio.BaseCom.FriendTable.CanUseDaoJu();

            Transform jushu = _panelFriend.Find("topleft/bg_jushu");
            jushu.gameObject.SetActive(true);
            // Only "Label" stays visible, and it shows the maximum game count rather than separate
            // current and total labels.
            jushu.Find("Label_all").gameObject.SetActive(false);
            jushu.Find("Label_cur").gameObject.SetActive(false);
            jushu.Find("Label").gameObject.SetActive(true);
            int maxCursCount = RenvoVio.BaseCom.FriendTable.GetMaxGameCount();
            jushu.Find("Label").GetComponent<UILabel>().text = maxCursCount.ToString();
            // 房间号
            _fRoomNumber.text = roomStr;

            // 底分
            _fDiFen.text = difen.ToString();
            _fInfo.gameObject.SetActive(true);
            // Cleared on every call because the code below only appends, so repeated calls would
            // otherwise pile up text.
            _fInfo.text = String.Empty;
            // A null or empty list returns here, before the cost and prop lines, so _fInfo stays
            // empty.
            if (wanfa == null || wanfa.Count == 0)
            {
                return;
            }

            string[] wayNamesTmp = null;
            // Two-player tables hide _fWanFa and add no play-way lines, but they still reach the
            // cost and prop lines.
            if (_gProxy.isTwoPeople)
            {
                _fWanFa.gameObject.SetActive(false);
            }
            else
            {
                wayNamesTmp = YanShanGameMenuMediator.wayNames;
                // Only the first extra line has no leading newline. For wanfa [a, b, c], _fInfo
                // gets "B\nC" and _fWanFa shows A, where each letter is the text GetWays and
                // GetByID give for that value.
                for (int i = 1; i < wanfa.Count; i++)
                {
                    if (i == 1)
                    {
                        _fInfo.text += GATextManager.Instance.GetByID(GetWays(wayNamesTmp, wanfa[i]));
                    }
                    else
                    {
                        _fInfo.text += "\n" + GATextManager.Instance.GetByID(GetWays(wayNamesTmp, wanfa[i]));
                    }
                }

                _fWanFa.text = GATextManager.Instance.GetByID(GetWays(wayNamesTmp, wanfa[0]));
                _fWanFa.gameObject.SetActive(true);

                UILabel lbline = _fWanFa.transform.Find("lbline").GetComponent<UILabel>();
                // Assigning onClick replaces any earlier handler, so calling this method again
                // does not stack clicks.
                UIEventListener.Get(_fWanFa.gameObject).onClick = this.Func_ShowWanFaFanXing;
                // The underline is a run of spaces inside NGUI [u] tags, sized at four per
                // character. The loop adds count minus one spaces: a 3-character name gives 12, so
                // 11 spaces. An empty name gives none.
                int wangfaNameCount = _fWanFa.text.Length * 4;
                int lbCount = 1;
                string bgTxt = "[u]";
                while (lbCount < wangfaNameCount)
                {
                    bgTxt += " ";
                    lbCount++;
                }
                lbline.text = bgTxt + "[/u]";
            }

            // Cost ways 0 and 1 differ only in their leading text ID. Way 2 passes the cost into a
            // formatted text. Any other value adds no cost line. The line starts with a newline
            // even when no play-way lines came before it.
            switch (costway)
            {
                case 0:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("280110") + moneyTmp + "钻" + GATextManager.Instance.GetByID("280123");
                    break;
                case 1:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("280111") + moneyTmp + "钻" + GATextManager.Instance.GetByID("280123");
                    break;
                case 2:
                    _fInfo.text += "\n" + GATextManager.Instance.GetByID("340011", moneyTmp.ToString());
                    break;

            }

            if (!useDaoJu)
            {
                // Added after the cost line, so it is always the last line of _fInfo.
                _fInfo.text += "\n" + GATextManager.Instance.GetByID("332008");
            }

        }

        //显示玩法的番型
        public override void Func_ShowWanFaFanXing(GameObject go)
        {
            _fAlert.SetActive(true);
            // Closing is wired three ways: through InputMng for the close button, a click on the
            // mask, and the close button's press callback.
            InputMng.instance.Add(_fAlert.transform.Find("btnClose").gameObject, Func_CloseWanFaFanXing);
            UIEventListener.Get(_fAlert.transform.Find("mask").gameObject).onClick = Func_CloseWanFaFanXing;
            GameObject btnClose = _fAlert.transform.Find("btnClose").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnClose, false, new ButtonEvent.VoidDelegatePressFinish(Func_CloseWanFaFanXing), false);

            //鸡胡
            _fAlert.transform.Find("tiao0/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("382000");
            _fAlert.transform.Find("tiao0/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("382001");

            //杠开生活
            _fAlert.transform.Find("tiao1/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280119");
            _fAlert.transform.Find("tiao1/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280120");

            // Each row takes its name in Label and its detail in lbDetail; tiao0 to tiao2 are the
            // only rows filled.
            _fAlert.transform.Find("tiao2/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("382002");
            _fAlert.transform.Find("tiao2/lbDetail").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("382003");
        }

    }
}
