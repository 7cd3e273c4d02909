/*
 * Fills the friend-table creation panel under FriendPanelVar from the server game list and text
 * configs: score steppers, game-name toggles, pay-way, room-pay, play-way, special-item and club
 * widgets for each Detail panel. Func_SetFriendTableData is the entry point. It first rebuilds the
 * shared score state (lDefaultDiVar, diVar, lIteratorVar) and the club lists, and every later step
 * reads friendTableSvrInfolistVar and textKeyManagerVar. Most sections run in two passes: a loop
 * over the first iDiTmpVar panels, whose slot count depends on iSpecialThreeItemsIndexVar, then
 * three trailing panels that take slot 0 only. Many options are shown or hidden from
 * comma-separated text entries, where a field of "0" hides the widget, and Func_setScore wires one
 * panel's score buttons.
 */
namespace PelleVex
{
    using RenvoVio;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Runs every section in order on each call. Handlers are always detached before they are
        /// attached, so calling this again leaves one subscription per widget. The trailing three
        /// panels of each section are addressed through the value iIndexVar keeps after the loop
        /// before them, so moving statements between a loop and its trailing calls shifts which
        /// panels those calls touch.
        /// </summary>
        [XLua.LuaCallCSharp]
        private void Func_SetFriendTableData()
        {
            string textByIDVar;
            // iIndexVar is the panel index and is reused after each loop. When a loop exits it
            // equals its upper bound, or 0 when that bound is not positive, and that is where the
            // three trailing panels begin.
            int iTmpIndexVar,
                iDiTmpVar,
                iIndexVar,
                iIndex2Var,
                iTabMaxCountVar,
                iRealIndexVar,
                itemMaxCountVar,
                iScoreCountVar,
                csMaxCountVar,
                iMinVar;

            GameObject uiTmpVar;
            string[] sArr;
            int[] arrTmp;
            List<int> lTmp;
            string[] tmpList = null;

            #region Part 0
            textByIDVar = string.Empty;
            iTmpIndexVar = 0;
            iDiTmpVar = 0;
            iIndexVar = 0;
            iIndex2Var = 0;
            iTabMaxCountVar = 0;
            itemMaxCountVar = 0;
            iScoreCountVar = 0;
            iRealIndexVar = 0;
            csMaxCountVar = 0;
            iMinVar = 0;

            // Reorders friendTableSvrInfolistVar before anything reads it by position, so every
            // later positional read sees the new order.
            Func_SetfriendTableSvrInfolist();  //新增 重新排序获取的代开房列表

            // The shared score state is rebuilt from scratch. Without these clears a second call
            // would append after the old entries, and the per-tab positions in lDefaultDiVar and
            // lIteratorVar would no longer match tab indexes.
            lDefaultDiVar.Clear();  //初始化list
            diVar.Clear();
            lIteratorVar.Clear();

            // Club selection is reset: the proxy's club id goes to 0 and iClubListIndexVar to -1,
            // which points at no entry of the emptied lists.
            GARoomProxy.ftablesvrinfoVar.iClubID = 0;

            lClubListDataVar.Clear();
            lClubListIDVar.Clear();
            iClubListIndexVar = -1;
            #endregion

            #region Part 1 底分 +-
            // Only tabs that have both a server entry and a score config get a score list. With 7
            // entries and 5 score keys, tabs 0 to 4 are built.
            iTabMaxCountVar = friendTableSvrInfolistVar.Count;
            if (iTabMaxCountVar > textKeyManagerVar.sArrayScoreVar.Length)
                iTabMaxCountVar = textKeyManagerVar.sArrayScoreVar.Length;
            //底分档次
            for (iIndexVar = 0; iIndexVar < iTabMaxCountVar; iIndexVar++)
            {
                textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArrayScoreVar[iIndexVar]);
                // Each config is a comma list of integers whose first value is the default. An
                // empty or non-numeric field makes Convert.ToInt32 throw a FormatException.
                sArr = textByIDVar.Split(new char[] { ',' });
                arrTmp = new int[sArr.Length];

                itemMaxCountVar = arrTmp.Length;
                for (iIndex2Var = 0; iIndex2Var < itemMaxCountVar; iIndex2Var++)
                {
                    arrTmp[iIndex2Var] = Convert.ToInt32(sArr[iIndex2Var]);
                }

                // The default is recorded before sorting, because the sort loses which value came
                // first.
                lDefaultDiVar.Add(arrTmp[0]);

                // Example: "2,1,5" stores default 2, sorts to [1,2,5], records position 1 in
                // lIteratorVar, and stores [1,2,5] in diVar under the tab index.
                Array.Sort<int>(arrTmp);

                lTmp = new List<int>();
                iTmpIndexVar = 0;
                foreach (int i in arrTmp)
                {
                    lTmp.Add(i);
                    // lIteratorVar gets one entry for each sorted value equal to the default. It
                    // therefore stays aligned with tab indexes only when that value occurs once in
                    // its config.
                    if (i == lDefaultDiVar[iIndexVar])
                    {
                        lIteratorVar.Add(iTmpIndexVar);
                    }
                    iTmpIndexVar++;
                }

                // diVar.Add throws on a duplicate key; the Clear at the start prevents this when
                // the method is called again.
                diVar.Add(iIndexVar, lTmp);
            }
            #endregion

            #region part -2 分数 +-

            iTmpIndexVar = 0;
            // Sets the slot limit per panel. Every panel other than iSpecialThreeItemsIndexVar
            // skips slot 2, so it shows two options, and the special panel shows three.
            iScoreCountVar = 3; //一共能显示3个基础玩法

            // The server entries beyond the first eight set how many panels the loop covers. With
            // 11 entries iDiTmpVar is 3: the loop binds panels 0 to 2 and the three calls after it
            // bind panels 3, 4 and 5. With fewer than nine entries the loop does not run,
            // iIndexVar stays 0, and only panels 0 to 2 are bound.
            iDiTmpVar = friendTableSvrInfolistVar.Count - 8;
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
                Func_setScore(iIndexVar);
            // Depends on iIndexVar equalling the loop's end value here.
            Func_setScore(iIndexVar);
            Func_setScore(iIndexVar + 1);
            Func_setScore(iIndexVar + 2);
            #endregion

            #region Part 3 tab0玩法
            textByIDVar = string.Empty;

            //tab0
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    // Slot 2 is skipped on every panel except the special one.
                    // Func_getRealIndexRight turns each panel and slot pair into a position in the
                    // server list.
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                   
                    iRealIndexVar = Func_getRealIndexRight(iIndexVar, iIndex2Var);

                    // The display name comes from gamename and the id label from gameid, so the
                    // renames below never alter the id.
                    textByIDVar = friendTableSvrInfolistVar[iRealIndexVar].gamename;
                    string gameid = friendTableSvrInfolistVar[iRealIndexVar].gameid;

                    //改名兼容
                    if (textByIDVar.Contains("黄骅"))//四人
                    {
                        textByIDVar = textByIDVar.Replace("黄骅", "四人");
                    }
                    else if (textByIDVar.Contains("两人"))//二人
                    {
                        textByIDVar = textByIDVar.Replace("两人", "二人");
                    }
                    else if(textByIDVar.Equals("五人尖子顶"))
                    {
                        textByIDVar = "5人";
                    }
                    else if (textByIDVar.Equals("四人尖子顶"))
                    {
                        textByIDVar = "4人";
                    }
                    else if (textByIDVar.Equals("尖子顶"))
                    {
                        textByIDVar = "3人";
                    }
                    else if (textByIDVar.Contains("二人盐山"))//二人
                    {
                        textByIDVar = textByIDVar.Replace("二人盐山", "二人");
                    }
                    else if (textByIDVar.Contains("盐山"))//四人
                    {
                        textByIDVar = textByIDVar.Replace("盐山", "四人");
                    }
                    else if (textByIDVar.Contains("二人孟村"))//二人
                    {
                        textByIDVar = textByIDVar.Replace("二人孟村", "二人");
                    }
                    else if (textByIDVar.Contains("孟村"))//四人
                    {
                        textByIDVar = textByIDVar.Replace("孟村", "四人");
                    }

                    // The Background and Checkmark labels get the same text, so the option reads
                    // the same whether or not it is checked.
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Background/Label").GetComponent<UILabel>().text = textByIDVar;
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Checkmark/Label").GetComponent<UILabel>().text = textByIDVar;
                    // The id label carries gameid next to the visible name.
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/id").GetComponent<UILabel>().text = gameid;

                    // Detaching before attaching keeps exactly one Func_SelectFriendGameID
                    // subscription however many times this method runs.
                    UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick -= Func_SelectFriendGameID;
                    UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick += Func_SelectFriendGameID;
                }
            }
            // The trailing panels take slot 0 only, and their names skip the rename rules, so
            // gamename is shown as received.
            iIndex2Var = 0;
            // At this point iIndexVar is the first trailing panel.
            iRealIndexVar = Func_getRealIndexRight(iIndexVar, iIndex2Var);

            textByIDVar = friendTableSvrInfolistVar[iRealIndexVar].gamename;
            string gameID = friendTableSvrInfolistVar[iRealIndexVar].gameid;

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Background/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Checkmark/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/id").GetComponent<UILabel>().text = gameID;

            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick -= Func_SelectFriendGameID;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick += Func_SelectFriendGameID;

            // Moves on to the second trailing panel; the third panel repeats the same steps after
            // it.
            iIndexVar++;
            iRealIndexVar = Func_getRealIndexRight(iIndexVar, iIndex2Var);

            textByIDVar = friendTableSvrInfolistVar[iRealIndexVar].gamename;
            gameID = friendTableSvrInfolistVar[iRealIndexVar].gameid;

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Background/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Checkmark/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/id").GetComponent<UILabel>().text = gameID;

            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick -= Func_SelectFriendGameID;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick += Func_SelectFriendGameID;

            iIndexVar++;
            iRealIndexVar = Func_getRealIndexRight(iIndexVar, iIndex2Var);

            textByIDVar = friendTableSvrInfolistVar[iRealIndexVar].gamename;
            gameID = friendTableSvrInfolistVar[iRealIndexVar].gameid;

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Background/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/Checkmark/Label").GetComponent<UILabel>().text = textByIDVar;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle/id").GetComponent<UILabel>().text = gameID;

            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick -= Func_SelectFriendGameID;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar + "/tab0/" + iIndex2Var + "/Toggle").gameObject).onClick += Func_SelectFriendGameID;
            #endregion

            #region part -4 支付方式

            // Each shown slot gets three pay-way options, indexes 0 to 2, through Func_setPayWay,
            // following the same panel and slot pattern as the name toggles.
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                    // iRealIndexVar is reused here as the option index 0 to 2, not as a list
                    // position.
                    for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
                    {
                        Func_setPayWay(iIndexVar, iIndex2Var, iRealIndexVar);
                    }
                }
            }

            // iIndexVar again holds the loop's end value, so the trailing panels are iIndexVar,
            // iIndexVar + 1 and iIndexVar + 2.
            iIndex2Var = 0;

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setPayWay(iIndexVar, iIndex2Var, iRealIndexVar);
            }

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setPayWay(iIndexVar + 1, iIndex2Var, iRealIndexVar);
            }

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setPayWay(iIndexVar + 2, iIndex2Var, iRealIndexVar);
            }

            #endregion

            #region part -5 房费折扣
            // Room-pay options repeat the pay-way pattern with Func_setRoomPay: three per shown
            // slot, then three for slot 0 of each trailing panel.
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                    for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
                    {
                        Func_setRoomPay(iIndexVar, iIndex2Var, iRealIndexVar);
                    }
                }
            }

            iIndex2Var = 0;

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setRoomPay(iIndexVar, iIndex2Var, iRealIndexVar);
            }

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setRoomPay(iIndexVar + 1, iIndex2Var, iRealIndexVar);
            }

            for (iRealIndexVar = 0; iRealIndexVar < 3; iRealIndexVar++)
            {
                Func_setRoomPay(iIndexVar + 2, iIndex2Var, iRealIndexVar);
            }
            #endregion

            #region part -6 玩法详解

            // The tip button is stored in a field and starts hidden. DetailTip/0 and DetailTip/2
            // are switched on, while their children 0 and 2 are switched off.
            FriendPanel_BtnDetailTipVar = FriendPanelVar.Find("CreatTable/MainBK/BtnTip/Btn_DetailTip");
            //二人尖子顶
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/0").gameObject.SetActive(true);
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/0/0").gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/0/2").gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/2").gameObject.SetActive(true);
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/2/0").gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/DetailTip/2/2").gameObject.SetActive(false);

            FriendPanel_BtnDetailTipVar.gameObject.SetActive(false);
            // onPress is bound instead of onClick, so Func_OnClickDetailTip is called on both
            // press and release with the pressed state.
            UIEventListener.Get(FriendPanel_BtnDetailTipVar.gameObject).onPress -= Func_OnClickDetailTip;
            UIEventListener.Get(FriendPanel_BtnDetailTipVar.gameObject).onPress += Func_OnClickDetailTip;
            #endregion

            #region part -7 玩法
            iTmpIndexVar = 0;

            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                    // Play-way configs are laid out two per panel, so panel 1 slot 1 reads entry
                    // 3. On the special panel, slot 2 would compute panel*2+2, which is the next
                    // panel's slot 0, so it reads iIndexForFourJZDVar instead.
                    iRealIndexVar = iIndexVar * 2 + iIndex2Var;
                    if (iIndexVar == textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        iRealIndexVar = textKeyManagerVar.iIndexForFourJZDVar;
                    // The number of Func_setPlayWay calls for a slot is the length of its entry,
                    // one call per row index.
                    csMaxCountVar = textKeyManagerVar.sArraySpecialPlayWayVar[iRealIndexVar].Length;

                    for (iTmpIndexVar = 0; iTmpIndexVar < csMaxCountVar; iTmpIndexVar++)
                    {
                        Func_setPlayWay(iIndexVar, iIndex2Var, iTmpIndexVar);
                    }
                }
            }

            //新增房间区域特殊显示
            iIndex2Var = 0;

            // The trailing panels read consecutive entries iIndexVar*2, +1 and +2 rather than
            // entries two apart. With iIndexVar at 3 they use entries 6, 7 and 8.
            csMaxCountVar = textKeyManagerVar.sArraySpecialPlayWayVar[iIndexVar * 2 + iIndex2Var].Length;
            for (iTmpIndexVar = 0; iTmpIndexVar < csMaxCountVar; iTmpIndexVar++)
            {
                Func_setPlayWay(iIndexVar, iIndex2Var, iTmpIndexVar);
            }
            csMaxCountVar = textKeyManagerVar.sArraySpecialPlayWayVar[iIndexVar * 2 + 1 + iIndex2Var].Length;
            for (iTmpIndexVar = 0; iTmpIndexVar < csMaxCountVar; iTmpIndexVar++)
            {
                Func_setPlayWay(iIndexVar + 1, iIndex2Var, iTmpIndexVar);
            }
            csMaxCountVar = textKeyManagerVar.sArraySpecialPlayWayVar[iIndexVar * 2 + 2 + iIndex2Var].Length;
            for (iTmpIndexVar = 0; iTmpIndexVar < csMaxCountVar; iTmpIndexVar++)
            {
                Func_setPlayWay(iIndexVar + 2, iIndex2Var, iTmpIndexVar);
            }
            #endregion

            #region 特殊显示
            // Func_setSpecialItem runs for each shown slot, then for slot 0 of each trailing
            // panel.
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                    Func_setSpecialItem(iIndexVar, iIndex2Var);
                }
            }
            //新增房间区域特殊显示
            iIndex2Var = 0;
            Func_setSpecialItem(iIndexVar, iIndex2Var);
            Func_setSpecialItem(iIndexVar + 1, iIndex2Var);
            Func_setSpecialItem(iIndexVar + 2, iIndex2Var);
            #endregion

            #region 俱乐部显示
            // Func_setClubBtnAndTip runs once per panel before Func_setClub runs for each of that
            // panel's shown slots. The trailing panels follow the same pairing.
            for (iIndexVar = 0; iIndexVar < iDiTmpVar; iIndexVar++)
            {
                Func_setClubBtnAndTip(iIndexVar);

                for (iIndex2Var = 0; iIndex2Var < iScoreCountVar; iIndex2Var++)
                {
                    if (iIndexVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && iIndex2Var == iScoreCountVar - 1)
                        continue;
                    Func_setClub(iIndexVar, iIndex2Var);
                }
            }

            //新增房间区域特殊显示
            iIndex2Var = 0;
            Func_setClubBtnAndTip(iIndexVar);
            Func_setClub(iIndexVar, iIndex2Var);
            Func_setClubBtnAndTip(iIndexVar + 1);
            Func_setClub(iIndexVar + 1, iIndex2Var);
            Func_setClubBtnAndTip(iIndexVar + 2);
            Func_setClub(iIndexVar + 2, iIndex2Var);
            #endregion

            #region 代开房 房费显示选项设置
            // Cost-way configs cover all server entries except the three trailing ones, capped at
            // the length of the config array.
            iMinVar = friendTableSvrInfolistVar.Count - 3; //减去新增3个

            if (iMinVar > textKeyManagerVar.sArraySetShowCostWayVar.Length)
                iMinVar = textKeyManagerVar.sArraySetShowCostWayVar.Length;
            for (iIndexVar = 0; iIndexVar < iMinVar; iIndexVar++)
            {
                textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowCostWayVar[iIndexVar]);
                sArr = textByIDVar.Split(new char[] { ',' });
                // Entries map two per panel: entry i goes to Detail/(i/2)/tab2/(i%2), so entry 5
                // sets Detail/2/tab2/1. Each comma field controls one of children 0 to 2 and hides
                // it only when the field is exactly "0"; any other text, including an empty field,
                // shows it. A config with fewer than three fields throws an
                // IndexOutOfRangeException.
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar / 2 + "/tab2/" + iIndexVar % 2 + "/0").gameObject.SetActive(sArr[0].Equals("0") ? false : true);
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar / 2 + "/tab2/" + iIndexVar % 2 + "/1").gameObject.SetActive(sArr[1].Equals("0") ? false : true);
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + iIndexVar / 2 + "/tab2/" + iIndexVar % 2 + "/2").gameObject.SetActive(sArr[2].Equals("0") ? false : true);
            }
            //新增房间区域设置
            //二人 尖子顶 牛牛群享
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowCostWayVar[iIndexVar]);
            // The three entries after the loop's end feed the trailing areas: iIndexVar, +1 and +2
            // go to Detail/4 slot 0, Detail/5 slot 0 and Detail/1 slot 2. The array must hold at
            // least three entries past iMinVar; if the cap above was applied, these reads run past
            // its end and throw.
            sArr = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (4) + "/tab2/" + 0 + "/0").gameObject.SetActive(sArr[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (4) + "/tab2/" + 0 + "/1").gameObject.SetActive(sArr[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (4) + "/tab2/" + 0 + "/2").gameObject.SetActive(sArr[2].Equals("0") ? false : true);
            //三公

            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowCostWayVar[iIndexVar + 1]);
            sArr = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (5) + "/tab2/" + 0 + "/0").gameObject.SetActive(sArr[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (5) + "/tab2/" + 0 + "/1").gameObject.SetActive(sArr[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (5) + "/tab2/" + 0 + "/2").gameObject.SetActive(sArr[2].Equals("0") ? false : true);

            //群发
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowCostWayVar[iIndexVar + 2]);
            sArr = textByIDVar.Split(new char[] { ',' });
            // The i/2, i%2 mapping only reaches slots 0 and 1, so slot 2 of Detail/1 is set from
            // this separate entry.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (1) + "/tab2/" + 2 + "/0").gameObject.SetActive(sArr[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (1) + "/tab2/" + 2 + "/1").gameObject.SetActive(sArr[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (1) + "/tab2/" + 2 + "/2").gameObject.SetActive(sArr[2].Equals("0") ? false : true);
            #endregion

            #region HHMJ玩法基础设置

            // Four configs drive the option toggles of Detail/0, and each field hides its toggle
            // only when it is "0". In the third config the third field drives both toggle 5 and
            // toggle 6.
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowHHMJPlayWayVar[0]);
            tmpList =  textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/0/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/1/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/2/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);

            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowHHMJPlayWayVar[1]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/7/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/8/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/9/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);

            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowHHMJPlayWayVar[2]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/0/6/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowHHMJPlayWayVar[3]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            #endregion

            #region YSMJ玩法基础设置
            // Detail/2 uses the same paths and field order as Detail/0, including toggles 5 and 6
            // sharing the third field of its third config.
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowYSMJPlayWayVar[0]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/0/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);//冻结
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/1/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);//10番
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/2/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);//庄闲赖
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowYSMJPlayWayVar[1]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/7/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/8/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/9/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowYSMJPlayWayVar[2]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/0/6/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowYSMJPlayWayVar[3]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/1/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/1/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/2/tab1/1/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            #endregion

            #region MCMJ玩法基础设置
            // Detail/3 differs in two ways: its first config drives toggles 10 to 12 rather than 0
            // to 2, and its third config needs four fields because toggle 6 reads the fourth.
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowMCMJPlayWayVar[0]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/10/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);//冻结
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/11/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/12/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowMCMJPlayWayVar[1]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/7/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/8/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/9/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowMCMJPlayWayVar[2]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/0/6/Toggle").gameObject.SetActive(tmpList[3].Equals("0") ? false : true);
            textByIDVar = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySetShowMCMJPlayWayVar[3]);
            tmpList = textByIDVar.Split(new char[] { ',' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/1/3/Toggle").gameObject.SetActive(tmpList[0].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/1/4/Toggle").gameObject.SetActive(tmpList[1].Equals("0") ? false : true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/3/tab1/1/5/Toggle").gameObject.SetActive(tmpList[2].Equals("0") ? false : true);
            #endregion

            // The tip label under Detail/0/tab1/1 takes its text from the text table.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/tip").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(((long)2800120).ToString());

            // The tip's hit area comes from a semicolon list of integers x;y;width;height, and z
            // stays 0. For example, "10;-5;200;40" gives center (10,-5,0) and size (200,40,0).
            // Fewer than four fields, or a non-integer field, throws.
            textByIDVar = GATextManager.Instance.GetByID((280126).ToString());
            var splitTmp = textByIDVar.Split(new char[] { ';' });
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/tip").GetComponent<BoxCollider>().center = new Vector3(Convert.ToInt32(splitTmp[0]), Convert.ToInt32(splitTmp[1]));
            FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/tip").GetComponent<BoxCollider>().size = new Vector3(Convert.ToInt32(splitTmp[2]), Convert.ToInt32(splitTmp[3]));

            // Tapping the tip calls Func_ShowRule, and tapping the mask calls Func_HideTip; each
            // is re-subscribed exactly once.
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/tip").gameObject).onClick -= Func_ShowRule;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/0/tab1/1/tip").gameObject).onClick += Func_ShowRule;

            UIEventListener.Get(FriendPanelVar.Find("CreatTable/Mask/mask").gameObject).onClick -= Func_HideTip;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/Mask/mask").gameObject).onClick += Func_HideTip;

            // Func_InitTip runs last, after every panel, toggle and tip widget has been set.
            Func_InitTip();
        }

        /// <summary>
        /// Binds the minus and plus score buttons of one Detail panel to Func_ChangeDiLeft and
        /// Func_ChangeDiRight through onPress, so each handler receives both press and release. The
        /// XLua attribute lets Lua scripts call this method. Remove-then-add keeps one subscription
        /// per button across repeated calls. The buttons are found by path, so if ReduceBtn or
        /// AddBtn is missing under DiFen, Find returns null and the gameObject access throws.
        /// </summary>
        [XLua.LuaCallCSharp]
        private void Func_setScore(int index)
        {
            GameObject uiTmpVar;

            #region part -2 分数 +-
            //  减少按钮
            uiTmpVar = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + index + "/tab0/DiFen/ReduceBtn").gameObject;
            UIEventListener.Get(uiTmpVar).onPress -= Func_ChangeDiLeft;
            UIEventListener.Get(uiTmpVar).onPress += Func_ChangeDiLeft;
            //  增加按钮
            uiTmpVar = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + index + "/tab0/DiFen/AddBtn").gameObject;
            UIEventListener.Get(uiTmpVar).onPress -= Func_ChangeDiRight;
            UIEventListener.Get(uiTmpVar).onPress += Func_ChangeDiRight;
            #endregion
        }
    }
}
