/*
 * Drives the friend-table creation panel: it builds the list of game-type tabs, orders them, and
 * reacts to the player picking a game mode inside a type and then a cost option. UI positions (a
 * type tab plus a mode within it) are turned into indices into friendTableSvrInfolistVar by the
 * two index-mapping helpers. Func_ShowFriendTable fills the tab grid, calls sordGameObject to
 * order it, then selects a default tab through Func_SelectGameMode. Func_SelectFriendGameID
 * records friendTableChooseModeIndexVar, which Func_SelectCostWay later reads together with
 * lastfriendtabletypeVar to build its label paths. Choices persist across sessions through
 * PlayerPrefs keys such as the last table type and the saved tab order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;
using XLua;

namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Handles a click on a cost option; the clicked object's parent name is the cost-way
        /// index. It relies on lastfriendtabletypeVar and friendTableChooseModeIndexVar already
        /// pointing at the visible mode panel.
        /// </summary>
        private void Func_SelectCostWay(GameObject go)
        {
            int x = this.Func_getRealIndexRight(this.lastfriendtabletypeVar, friendTableChooseModeIndexVar);

            int num = Convert.ToInt32(go.transform.parent.name);
            int n = 0;//局数

            // The lPersonNumVar lookup skips slot 5 for ordinary indices above 4 and special-cases
            // 10 and 11, e.g. x = 3 reads slot 3, x = 4 reads slot 4, x = 9 reads slot 10, x = 10
            // reads slot 4 and x = 11 reads slot 11. The 10 and 11 checks run first, so they win
            // over the x > 4 rule.
            if (x == 10)
            {
                n = this.lPersonNumVar[4];
            }
            else if (x == 11)
            {
                n = this.lPersonNumVar[11];
            }
            else
            {
                if (x < 4)
                {
                    n = this.lPersonNumVar[x];
                }
                else if (x > 4)
                {
                    n = this.lPersonNumVar[x + 1];
                }
                else
                {
                    n = this.lPersonNumVar[x];
                }
            }

            // Three rows (0 to 2) each show the diamond cost for the chosen cost way, taken from
            // part_num_diamond[row][num].
            for (int index = 0; index < 3; ++index)
            {
                // The cost is written to both the Background and the Checkmark label so it reads
                // correctly whether the toggle is on or off.
                this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                    "/" + index + "/Toggle/Background/Label/cost").GetComponent<UILabel>().text = "x" + this.friendTableSvrInfolistVar[x].part_num_diamond[index][num];

                this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                    "/" + index + "/Toggle/Checkmark/Label/cost").GetComponent<UILabel>().text = "x" + this.friendTableSvrInfolistVar[x].part_num_diamond[index][num];

                // A cost of 0 swaps the diamond icon for the free icon on that row.
                if (this.friendTableSvrInfolistVar[x].part_num_diamond[index][num] != 0)
                {
                    this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                        "/" + index + "/icon_diamond").gameObject.SetActive(true);

                    this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                        "/" + index + "/icon_free").gameObject.SetActive(false);
                }
                else
                {
                    this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                        "/" + index + "/icon_diamond").gameObject.SetActive(false);

                    this.FriendPanelVar.Find("CreatTable/MainBK/Detail/" + this.lastfriendtabletypeVar + "/tab3/" + this.friendTableChooseModeIndexVar +
                        "/" + index + "/icon_free").gameObject.SetActive(true);
                }
            }

            this.payCostwayVar = Convert.ToInt32(go.transform.parent.name);
        }

        /// <summary>
        /// Handles a click on a game-mode item inside a type's detail panel. The panel three levels
        /// up is named after the type index, and the item's own parent is named after the mode
        /// index within that type.
        /// </summary>
        private void Func_SelectFriendGameID(GameObject go)
        {
            this.Func_HideTip();

            GameObject parent = go.transform.parent.parent.parent.gameObject;
            int n = System.Convert.ToInt32(parent.name);

            // Types below iSpecialIndexVar have mode panels 0 and 1 (and 2 for the three-item
            // type), which are all hidden before the chosen one is shown. Other types only have
            // panel 0.
            if (n < this.textKeyManagerVar.iSpecialIndexVar)
            {

                if (n == textKeyManagerVar.iSpecialThreeItemsIndexVar)
                {
                    parent.transform.Find("tab1/2").gameObject.SetActive(false);
                    parent.transform.Find("tab2/2").gameObject.SetActive(false);
                    parent.transform.Find("tab3/2").gameObject.SetActive(false);
                }

                parent.transform.Find("tab1/0").gameObject.SetActive(false);
                parent.transform.Find("tab1/1").gameObject.SetActive(false);

                parent.transform.Find("tab2/0").gameObject.SetActive(false);
                parent.transform.Find("tab2/1").gameObject.SetActive(false);

                parent.transform.Find("tab3/0").gameObject.SetActive(false);
                parent.transform.Find("tab3/1").gameObject.SetActive(false);
            }
            else
            {
                parent.transform.Find("tab1/0").gameObject.SetActive(false);
                parent.transform.Find("tab2/0").gameObject.SetActive(false);
                parent.transform.Find("tab3/0").gameObject.SetActive(false);
            }


            string gameid = go.transform.FindChild("id").GetComponent<UILabel>().text;

            // The chosen game id is stored on the shared GARoomProxy table info before any
            // defaults are applied.
            GARoomProxy.ftablesvrinfoVar.game_id = gameid;

            n = Convert.ToInt32( go.transform.parent.name);
            this.friendTableChooseModeIndexVar = n;

            parent.transform.Find("tab1/" + n).gameObject.SetActive(true);

            parent.transform.Find("tab2/" + n).gameObject.SetActive(true);

            parent.transform.Find("tab3/" + n).gameObject.SetActive(true);

            // n is reused here as the server-list index of the selected type and mode. The
            // detail-tip button is shown for index 0, hidden for 1, and left as it was for any
            // other index.
            n = this.Func_getRealIndexRight(this.lastfriendtabletypeVar, this.friendTableChooseModeIndexVar);

            if (n == 0)
            {
                this.FriendPanel_BtnDetailTipVar.gameObject.SetActive(true);
            }
            else if (n == 1)
            {

                this.FriendPanel_BtnDetailTipVar.gameObject.SetActive(false);
            }


            string sendTimeEndline = GATextManager.Instance.GetByID("500057");

            // The text entry is parsed as a date; the period counts as current while now is at or
            // before it.
            int re = DateTime.Compare(DateTime.Now, DateTime.Parse(sendTimeEndline));

            bool _isInTime = false;
            if (re <= 0)
            {
                _isInTime = true;
            }

            int jzd4Index = textKeyManagerVar.iIndexForFourJZDVar;

            // The "new" highlight on the fourth-option toggle is shown only during that period,
            // only if the PlayerPrefs key for that index has not been set, and only while the
            // three-item type is the current one. Selecting that mode itself clears it.
            if (_isInTime && !PlayerPrefs.HasKey("last friend table di" + jzd4Index))
            {
                if (n == textKeyManagerVar.iIndexForFourJZDVar)
                {
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/1/tab0/2/Toggle/effect_new").gameObject.SetActive(false);

                }
                else if (this.lastfriendtabletypeVar == textKeyManagerVar.iSpecialThreeItemsIndexVar)
                {
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/1/tab0/2/Toggle/effect_new").gameObject.SetActive(true);
                }
            }
            else {
                FriendPanelVar.Find("CreatTable/MainBK/Detail/1/tab0/2/Toggle/effect_new").gameObject.SetActive(false);
            }

            // The default detail entry is a ';'-separated string with at least two fields. A first
            // field of "-1" lets a play way saved in PlayerPrefs for this index replace field 1.
            // When that happens, havedefaultSwitch is passed as false.
            string dectext = GATextManager.Instance.GetByID(this.textKeyManagerVar.sDefaultDetailVar[n]);
            string[] Psting = dectext.Split(';');
            string payWay = Psting[1];

            bool havedefaultSwitch = true;
            if (Psting[0].Equals("-1") && PlayerPrefs.HasKey("last friend table play way" + n))
            {
                payWay = PlayerPrefs.GetString("last friend table play way" + n);
                havedefaultSwitch = false;
            }

            Func_SelectGameDefault(gameid, payWay, havedefaultSwitch);

            return;
        }

        /// <summary>
        /// Returns the first entry of the friend-table game list whose gameid matches, or null when
        /// none does. As a side effect, a match copies its server_id into the shared GARoomProxy
        /// table info; with no match that info is left unchanged.
        /// </summary>
        private FriendTableSvrInfo Func_GetFriendCurrentTable(string gameid)
        {

            List<FriendTableSvrInfo> currentList = FriendTable.GetFriendTalbeGameList();
            foreach (FriendTableSvrInfo iter in currentList)
            {
                if (iter.gameid == gameid)
                {
                    GARoomProxy.ftablesvrinfoVar.server_id = iter.server_id;
                    return iter;
                }
            }
            return null;
        }


        private string Func_GetFriendDiamond(string GameID)
        {
            int num = 0;
            return num.ToString();
        }


        private void Func_SetFriendGameName()
        {
        }

        /// <summary>
        /// Maps a tab position in the left list to the index of its first entry in
        /// friendTableSvrInfolistVar. Ordinary types take two slots each, so tab 3 maps to 6, while
        /// tab 5 maps to 9 and tab 6 maps to 11. Any value outside 0 to 6 maps to 0.
        /// </summary>
        private int Func_getRealIndexLeft(int i)
        {
            int pos = 0;
            switch (i)
            {
                case 0:
                    pos = 0;
                    break;
                case 1:
                    pos = 2;
                    break;
                case 2:
                    pos = 4;
                    break;
                case 3:
                    pos = 6;
                    break;
                case 4:
                    pos = 8;
                    break;
                case 5:
                    pos = 9;
                    break;
                case 6:
                    pos = 11;
                    break;
            }

            return pos;
        }

        //客户端index到服务器的index的转换
        private int Func_getRealIndexRight(int x, int y)
        {
            // Ordinary types have two modes each, so type 2 with mode 1 gives 2 * 2 + 1 = 5. The
            // special type and the one after it map to the fixed slots 8 and 9, and any later type
            // maps to 11.
            int realIndex = 0;
            if (x < textKeyManagerVar.iSpecialIndexVar)
            {
                realIndex = x * 2 + y;
            }
            else if (x == textKeyManagerVar.iSpecialIndexVar)
            {
                realIndex = 8;
            }
            else if (x == textKeyManagerVar.iSpecialIndexVar + 1)
            {
                realIndex = 9;
            }
            else
            {
                realIndex = 11;
            }

            // The third mode of the three-item type overrides the result with the configured
            // fourth-option index. This check runs last, so it applies whichever branch was taken
            // above.
            if (x == textKeyManagerVar.iSpecialThreeItemsIndexVar && y == 2)
            {
                realIndex = textKeyManagerVar.iIndexForFourJZDVar;
            }
            return realIndex;
        }


        /// <summary>
        /// Opens the creation panel, builds the type tabs once, refreshes their toggles and "new"
        /// badges, orders them, and then selects the default type.
        /// </summary>
        private void Func_ShowFriendTable()
        {
            string sendTimeEndline = GATextManager.Instance.GetByID("500057");

            int re = DateTime.Compare(DateTime.Now, DateTime.Parse(sendTimeEndline));

            bool _isInTime = false;
            if (re <= 0)
            {
                _isInTime = true;
            }

            int index = 0;
            this.FriendPanelVar.Find("CreatTable").gameObject.SetActive(true);


            // The tab count is the server list length minus 5, e.g. 12 entries give 7 tabs, which
            // matches the seven cases Func_getRealIndexLeft handles.
            int maxNum = friendTableSvrInfolistVar.Count - 5;

            String sNewfourTableInfo = GATextManager.Instance.GetByID("500000");

            GameObject go = null;

            GameObject gameObj = null;

            String stringDefaultMode = GATextManager.Instance.GetByID("500015");

            string strdefaultMode = GATextManager.Instance.GetByID(this.textKeyManagerVar.sMainModeOnOffVar);

            String[] arrdefaultMode = strdefaultMode.Split(';');

            string[] Psting = stringDefaultMode.Split(';');

            // The configured default type in field 0 is 1-based and is converted to 0-based here.
            int defaultGameMode = System.Convert.ToInt32(Psting[0]) - 1;




            // The last type saved in PlayerPrefs replaces the default only when text "500000" is
            // "-1". If the on/off list then marks that type "0", the configured default is used
            // again.
            if (sNewfourTableInfo.Equals("-1") && PlayerPrefs.HasKey("last friend table type"))
            {
                defaultGameMode = PlayerPrefs.GetInt("last friend table type");
            }

            if (arrdefaultMode[defaultGameMode].Equals("0"))
            {
                defaultGameMode = System.Convert.ToInt32(Psting[0]) - 1;
            }


            this.FriendPanelVar.Find("CreatTable/MainBK/tab").GetComponent<UIScrollView>().disableDragIfFits = true;



            // Tabs are instantiated only when the grid is empty, so later calls reuse the existing
            // children and only refresh their state.
            if (this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid").childCount == 0)
            {
                go = this.FriendPanelVar.Find("CreatTable/MainBK/tab/baseitem").gameObject;
                gameObj = GameObject.Instantiate(go) as GameObject;
                gameObj.name = string.Empty + defaultGameMode;

                int realfourIndex = 0;

                for (index = 0; index < maxNum; index++)
                {
                    gameObj = GameObject.Instantiate(go) as GameObject;
                    gameObj.name = string.Empty + index;

                    realfourIndex = Func_getRealIndexLeft(index);

                    string gamename = friendTableSvrInfolistVar[realfourIndex].gamename;
                    // For this one game name, the trailing "麻将" is removed from the tab label.
                    if (gamename.Equals("推倒胡麻将"))
                    {
                        gamename = gamename.Replace("麻将", string.Empty);
                    }

                    gameObj.transform.FindChild("Toggle/Background/Label").GetComponent<UILabel>().text = gamename;
                    gameObj.transform.FindChild("Toggle/Checkmark/Label").GetComponent<UILabel>().text = gamename;

                    gameObj.transform.Find("Toggle/id").GetComponent<UILabel>().text = friendTableSvrInfolistVar[realfourIndex].gameid;

                    // Removing the handler before adding it keeps one subscription per toggle even
                    // if this code runs again on the same object.
                    UIEventListener.Get(gameObj.transform.Find("Toggle").gameObject).onClick -= this.Func_SelectGameMode;
                    UIEventListener.Get(gameObj.transform.Find("Toggle").gameObject).onClick += this.Func_SelectGameMode;

                    gameObj.transform.parent = this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid");
                    gameObj.transform.localPosition = Vector3.zero;
                    gameObj.transform.localScale = Vector3.one;
                }
            }

            // Every toggle is switched off first, so that only the default type ends up selected
            // after sorting.
            for (index = 0; index < maxNum; index++)
            {
                this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid/" + index + "/Toggle").GetComponent<UIToggle>().Set(false, true);

                gameObj = this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid/" + index).gameObject;

                if (_isInTime)
                {
                    // During the dated period, the first tab and the special tab never show the
                    // "new" badge. The three-item tab shows it, together with the detail panel's
                    // effect, until the fourth-option index has been saved in PlayerPrefs.
                    if (index == 0 || index == textKeyManagerVar.iSpecialIndexVar)
                    {
                        gameObj.transform.Find("Toggle/new").gameObject.SetActive(false);
                    }
                    else if (index == textKeyManagerVar.iSpecialThreeItemsIndexVar)
                    {

                        int jzd4Index = textKeyManagerVar.iIndexForFourJZDVar;
                        if (!PlayerPrefs.HasKey("last friend table di" + jzd4Index))
                        {
                            gameObj.transform.Find("Toggle/new").gameObject.SetActive(true);
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/1/tab0/2/Toggle/effect_new").gameObject.SetActive(true);
                        }
                        else
                        {
                            gameObj.transform.Find("Toggle/new").gameObject.SetActive(false);
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/1/tab0/2/Toggle/effect_new").gameObject.SetActive(false);
                        }

                    }
                    else
                    {
                        // Other tabs show the badge only while no PlayerPrefs key exists for their
                        // mapped server index.
                        int realIndexLeft = Func_getRealIndexLeft(index);
                        if (!PlayerPrefs.HasKey("last friend table di" + realIndexLeft))
                        {
                            if (_isInTime && index != 0 && index != textKeyManagerVar.iSpecialIndexVar)
                            {
                                gameObj.transform.Find("Toggle/new").gameObject.SetActive(true);
                            }
                            else
                            {
                                gameObj.transform.Find("Toggle/new").gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            gameObj.transform.Find("Toggle/new").gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    gameObj.transform.Find("Toggle/new").gameObject.SetActive(false);
                }
            }

            this.sordGameObject();

            // The default tab is looked up by name. If no child has that name, nothing is
            // selected.
            Transform toggleTrans = this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid/" + defaultGameMode + "/Toggle");
            GameObject toggle = toggleTrans != null ? toggleTrans.gameObject : null;
            if (toggle != null)
            {
                toggle.GetComponent<UIToggle>().Set(true, true);
                // The handler is called directly, so the detail panel updates as if the player had
                // clicked the tab.
                Func_SelectGameMode(toggle);
            }

        }

        /// <summary>
        /// Positions the grid children in a vertical list, 74 units apart, following a
        /// ';'-separated list of tab names. The list comes from PlayerPrefs if saved, otherwise
        /// from text "500066", and the result is written back to PlayerPrefs.
        /// </summary>
        private void sordGameObject()
        {
            int num = 0;
            string open_game_id = GATextManager.Instance.GetByID("500000");
            Transform Grid = this.FriendPanelVar.Find("CreatTable/MainBK/tab/Grid");
            string sortGameId = GATextManager.Instance.GetByID("500066");
            if (PlayerPrefs.HasKey("frined table list"))
            {
                sortGameId = PlayerPrefs.GetString("frined table list");

                // When the last type is remembered, it is moved to the front. For example,
                // "2;0;1;3" with last type 1 becomes "2;0;3" and then "1;2;0;3". With last type 3,
                // no "3;" is present, so ";3" is removed instead, giving "3;2;0;1".
                if (open_game_id.Equals("-1") && PlayerPrefs.HasKey("last friend table type"))
                {
                    int index = PlayerPrefs.GetInt("last friend table type");
                    if (sortGameId.Contains(index + ";"))
                    {
                        sortGameId = sortGameId.Replace(index + ";", string.Empty);
                    }
                    else
                    {
                        sortGameId = sortGameId.Replace(";" + index, string.Empty);
                    }
                    sortGameId = index + ";" + sortGameId;
                }
            }

            string[] idArray = sortGameId.Split(';');

            int childCount = Grid.childCount;

            // The list must have at least as many names as the grid has children, and each name
            // must match a child, because Find and the array index are used without checks.
            for (num = 0; num < childCount; num++)
            {
                Grid.Find(idArray[num]).localPosition = new Vector3(0, -74 * num, 0);
            }

            Grid.GetComponent<UIGrid>().enabled = true;
            Grid.GetComponent<UIGrid>().enabled = false;

            // The reordered list is saved, so the most recent type stays first the next time the
            // panel opens.
            PlayerPrefs.SetString("frined table list", sortGameId);
            PlayerPrefs.Save();
        }
    }
}
