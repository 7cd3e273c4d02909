/*
 * Drives the friend-room part of the room view: pop-up cost tips on the create-table screen, the
 * six-digit room-code keypad, the match-record list, the WeChat name, avatar and diamond display,
 * and several button handlers. Func_InitTip must run first, because it clones a tip prototype into
 * every Tips slot that Func_ShowTip and Func_HideTip later find by path. Func_ShowTip fills and
 * shows a tip, then hooks Func_TipHide on Main.updateEvent to hide it again after a fixed number
 * of ticks. Keypad presses add digits to friendcodeVar, redraw the six slots and call the join
 * delegate once six digits are in. Many handlers check `_view == null` to tell whether the view
 * has been torn down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace PelleVex
{

    public partial class GARoomView : GAViewBase
    {


        /// <summary>
        /// Builds a grid of rows and columns from the server table list: rows =
        /// friendTableSvrInfolistVar.Count - 8. Each cell gets two tip clones, one under each of
        /// its slots "1" and "2", and every clone is named after its slot. Ordinary rows skip the
        /// last column; only the row at iSpecialThreeItemsIndexVar uses all three. With Count = 11,
        /// rows 0–2 get columns 0 and 1, plus column 2 on the special row. The loop then leaves i =
        /// 3, so rows 3, 4 and 5 get only column 0. If Count &lt;= 8, the loop never runs and i
        /// stays 0, so rows 0, 1 and 2 get column 0. The method ends by reading the pop-up limits
        /// from text config and PlayerPrefs.
        /// </summary>
        private void Func_InitTip()
        {
            int i = 0;
            int j = 0;
            int k = 0;

            //horizontal === 3
            int ihorizontal = 3;
            int ivertical = friendTableSvrInfolistVar.Count - 8;
            GameObject proto = FriendPanelVar.Find("CreatTable/MainBK/Tip").gameObject;

            for (i = 0; i < ivertical; i++)
            {
                for (j = 0; j < ihorizontal; j++)
                {
                    //有玩家数的创建界面缺失tips
                    if (i != textKeyManagerVar.iSpecialThreeItemsIndexVar)
                    {
                        if (j == ihorizontal - 1)
                        {
                            continue;
                        }
                    }

                    for (k = 1; k <= 2; k++)
                    {
                        GameObject go = GameObject.Instantiate(proto);
                        go.transform.parent = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i + "/tab2/" + j + "/" + k + "/Tips");
                        go.name = k.ToString();
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                    }
                }
            }
            // After the loop, `i` is still set (equal to ivertical when that is positive), so the
            // three blocks below point at the three rows that follow the grid, and they use column
            // 0 only.
            j = 0;
            for (k = 1; k <= 2; k++)
            {
                GameObject go = GameObject.Instantiate(proto);
                go.transform.parent = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i + "/tab2/" + j + "/" + k + "/Tips");
                go.name = k.ToString();
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }

            for (k = 1; k <= 2; k++)
            {
                GameObject go = GameObject.Instantiate(proto);
                go.transform.parent = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 1) + "/tab2/" + j + "/" + k + "/Tips");
                go.name = k.ToString();
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }

            for (k = 1; k <= 2; k++)
            {
                GameObject go = GameObject.Instantiate(proto);
                go.transform.parent = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 2) + "/tab2/" + j + "/" + k + "/Tips");
                go.name = k.ToString();
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }

            string str = GATextManager.Instance.GetByID("260029");
            // The config string must hold at least two ';'-separated parts. Part 0 is the maximum
            // number of times the pop-up is shown, and it goes through Convert.ToInt32, which
            // throws on text that is not a number. Part 1 turns pop-ups off when it is "0".
            string[] imessage = str.Split(new char[] { ';' });
            isShowPopVar = imessage[1].Equals("0") ? false : true;
            iShowPopCountVar = Convert.ToInt32(imessage[0]);
            // The shown count is only loaded when the key already exists; otherwise
            // iCurrentShowPopCountVar keeps its current value.
            if (PlayerPrefs.HasKey("friend table show pop count"))
            {
                iCurrentShowPopCountVar = PlayerPrefs.GetInt("friend table show pop count");
            }
        }



        /// <summary>
        /// Always clears every tip first, so at most one tip is visible at a time. The label path
        /// is built from the current table type, mode and pay-way selections, so those fields must
        /// be set before this runs.
        /// </summary>
        private void Func_ShowTip(int index)
        {
            Func_HideTip();

            // The pop-up quota is counted in memory: each call that gets past this check adds one
            // to iCurrentShowPopCountVar.
            if (!isShowPopVar || iCurrentShowPopCountVar > iShowPopCountVar)  
            {
                return;
            }
            iCurrentShowPopCountVar++;

            string ps1 = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar +
                        "/tab2/" + friendTableChooseModeIndexVar + "/" + payCostwayVar + "/Toggle/Background/Label").
                         GetComponent<UILabel>().text;
            // Substring(1) drops the first character of the cost label, so a label of "x5" gives
            // "5". A label shorter than one character would throw here.
            string ps2 = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar +
                        "/tab3/" + friendTableChooseModeIndexVar + "/" + partSelectVar + "/Toggle/Background/Label/cost").
                        GetComponent<UILabel>().text.Substring(1);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar +
                        "/tab2/" + friendTableChooseModeIndexVar + "/" + payCostwayVar + "/Tips/" + index + "/Label").
                        GetComponent<UILabel>().text = GATextManager.Instance.GetByID("280125", ps1, ps2);

            // When the stripped cost is "0", the text is still written but the tip is hidden
            // again. The hide timer below is armed anyway.
            if (ps2.Equals("0"))
            {
                Func_HideTip();
            }
            else
            {
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar +
                        "/tab2/" + friendTableChooseModeIndexVar + "/" + payCostwayVar + "/Tips").gameObject.SetActive(true);
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar +
                        "/tab2/" + friendTableChooseModeIndexVar + "/" + payCostwayVar + "/Tips/" + index).gameObject.SetActive(true);
            }

            // Removing the handler before adding it keeps exactly one subscription, however many
            // times a tip is shown before the timer runs out.
            Main.updateEvent -= Func_TipHide;
            Main.updateEvent += Func_TipHide;
            iWaitForSecondsTime = 0;
        }

        /// <summary>
        /// Runs on every Main.updateEvent tick, so the delay is counted in ticks, not seconds.
        /// After ShowTip resets the counter to 0, the hide fires on the tick where the counter has
        /// reached 300. The handler also unsubscribes itself if the view has been destroyed, so it
        /// never touches the cleared UI.
        /// </summary>
        private void Func_TipHide()
        {
            if (_view == null)
            {
                Main.updateEvent -= Func_TipHide;
                return;
            }
            if (iWaitForSecondsTime >= 300)
            {
                Func_HideTip();
                Main.updateEvent -= Func_TipHide;
            }
            iWaitForSecondsTime++;
        }



        /// <summary>
        /// Walks the same grid shape as Func_InitTip, so both must agree on the "- 8" row count and
        /// the special-row rule. Under each slot k it hides the child named k, which is a tip that
        /// Func_InitTip created.
        /// </summary>
        private void Func_HideTip()
        {
            int i = 0;
            int j = 0;
            int horizontal = 3;
            int vertical = friendTableSvrInfolistVar.Count - 8;
            for (i = 0; i < vertical; i++)
            {
                for (j = 0; j < horizontal; j++)
                {
                    //有玩家数的创建界面缺失tips
                    if (i != textKeyManagerVar.iSpecialThreeItemsIndexVar)
                    {
                        if (j == horizontal - 1)
                        {
                            continue;
                        }
                    }
                    for (int k = 1; k <= 2; k++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i + "/tab2/" + j + "/" + k + "/Tips/" + k).gameObject.SetActive(false);
                    }
                }
            }
            // `i` again holds the value it had after the loop, so these lines reach the same three
            // extra rows, at column 0, that Func_InitTip filled.
            j = 0;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i + "/tab2/" + j + "/" + 1 + "/Tips/" + 1).gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i + "/tab2/" + j + "/" + 2 + "/Tips/" + 2).gameObject.SetActive(false);

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 1) + "/tab2/" + j + "/" + 1 + "/Tips/" + 1).gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 1) + "/tab2/" + j + "/" + 2 + "/Tips/" + 2).gameObject.SetActive(false);

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 2) + "/tab2/" + j + "/" + 1 + "/Tips/" + 1).gameObject.SetActive(false);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + (i + 2) + "/tab2/" + j + "/" + 2 + "/Tips/" + 2).gameObject.SetActive(false);
        }


        //---------------------------------------------------------------------
        //------------------------朋友房间--------------------------------------
        // btn ----->>>    事件触发
        //---------------------------------------------------------------------

        private void Func_CloseKeyCode(GameObject go)
        {
            // While all six digits are entered, a join is already under way, so closing the keypad
            // is refused.
            if (friendcodeVar.Count == 6)
            {
                return;
            }
            FriendPanelVar.Find("KeyCode").gameObject.SetActive(false);
        }

        private void Func_OpenStore(GameObject go)
        {
            if (openstoreVar != null)
            {
                openstoreVar();
            }
        }

        private void Func_OpenWebPage(GameObject g)
        {
            string userid = ClientMessageEvent.g_client.GetMyUserId();
            string md5userpsw = ClientMessageEvent.g_client.GetMyMd5UserPsw();
            string url = GATextManager.Instance.GetByID("130156") + "?userid=" + userid + "&userpsw=" + md5userpsw;
            Main.instance.OpenWebPage(GATextManager.Instance.GetByID("130155"), url, "关闭");
        }

        private void Func_ShowRuleHelp(GameObject go)
        {
            GameFacade.Instance.SendNotification("open help", "FriendTable");
        }


        /// <summary>
        /// Funcs the show record list.
        /// 获取所有的历史战绩记录
        /// </summary>
        /// <param name="go">Go.</param>
        private void Func_ShowRecordList(GameObject go)
        {
            // The request is started before the UI is locked, and the mask and loading indicator
            // share one key string so they can be released together. A positive return value also
            // triggers a login to the friend room hall through the RoomProxy.
            int iRet = (int)FrdGameRecList.StartGetGameRecList();
            GARoomProxy.iReconnectFriendHallStateVar = 1;
            GAUIMask.InstanceVar.Func_Lock("RecordMediatorget all record", 59);
            GAUILoading.InstanceVar.Func_Show("RecordMediatorget all record");
            if (iRet > 0)
            {
                GARoomProxy roomProxy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                roomProxy.Func_LoginFriendRoomHall();
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        ///  刷新视图数据
        /// </summary>
        public void Func_RefreshRoomOnline()
        {
            // Called every frame. Time.deltaTime builds up in refroomtimerVar until it passes 180
            // seconds; only then does the rest run, and the timer restarts from 0.
            if (refroomtimerVar <= 180.0f)  //3分钟
            {
                refroomtimerVar += Time.deltaTime;
                return;
            }

            int index = 0;
            refroomtimerVar = 0;
            if (WheelPanelVar.gameObject.activeSelf)
            {
                int activecount = 0;
                // Counts the active items in the wheel room grid. If there are more visible
                // entries than rooms in gameroomlistVar, the method stops here.
                for (int i = 0; i < WheelPanelVar.Find("SelectRoomScroll/UiGrid").childCount; i++)
                {
                    GameObject o = WheelPanelVar.Find("SelectRoomScroll/UiGrid").GetChild(i).gameObject;
                    if (o.activeSelf)
                    {
                        activecount++;
                    }
                }
                if (activecount > gameroomlistVar.Count)
                {
                    return;
                }
                for (int i = 0; i < WheelPanelVar.Find("SelectRoomScroll/UiGrid").childCount; i++)
                {
                    GameObject go = WheelPanelVar.Find("SelectRoomScroll/UiGrid/" + (1 + i)).gameObject;
                    // Item names are expected to be 1-based numbers, so "1" maps to index 0.
                    // int.Parse throws on a name that is not a number.
                    index = int.Parse(go.name) - 1;
                    if (index >= gameroomlistVar.Count)
                    {
                        return;
                    }
                }
            }
            if (NormalPanelVar.gameObject.activeSelf)
            {
                if (NormalPanelVar.Find("SelectRoomScroll").gameObject.activeSelf)
                {
                    int activecount = 0;
                    for (int i = 0; i < NormalPanelVar.Find("SelectRoomScroll/UiGrid").childCount; i++)
                    {
                        GameObject o = NormalPanelVar.Find("SelectRoomScroll/UiGrid/").GetChild(i).gameObject;
                        if (o.activeSelf)
                        {
                            activecount++;
                        }
                    }
                    if (activecount > gameroomlistVar.Count)
                    {
                        return;
                    }

                    for (int i = 0; i < NormalPanelVar.Find("SelectRoomScroll/UiGrid").childCount; i++)
                    {
                        GameObject go = NormalPanelVar.Find("SelectRoomScroll/UiGrid/").GetChild(i).gameObject;
                        index = int.Parse(go.name) - 1;
                        if (index >= gameroomlistVar.Count)
                        {
                            return;
                        }
                    }
                }
                else if (NormalPanelVar.Find("SelectRoomScroll1").gameObject.activeSelf)
                {
                    // This scroll view compares the total child count, not only the active
                    // children, with the room list size.
                    if (NormalPanelVar.Find("SelectRoomScroll1/UiGrid").childCount > gameroomlistVar.Count)
                    {
                        return;
                    }
                    for (int i = 0; i < NormalPanelVar.Find("SelectRoomScroll1/UiGrid").childCount; i++)
                    {
                        GameObject go = NormalPanelVar.Find("SelectRoomScroll1/UiGrid/").GetChild(i).gameObject;
                        index = int.Parse(go.name) - 1;
                        if (index >= gameroomlistVar.Count)
                        {
                            return;
                        }
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        private void Func_SetMaskShow(bool bshow)
        {
            _view.transform.Find("Mask").gameObject.SetActive(bshow);
        }
        //---------------------------------------------------------------------
        private void Func_SetObjPanekDepth(GameObject obj)
        {
            // Sets the object's panel depth to two above the Mask panel, so it draws on top of the
            // mask. Nothing changes when either object has no UIPanel.
            if (obj.GetComponent<UIPanel>() != null && _view.transform.Find("Mask").GetComponent<UIPanel>() != null)
            {
                obj.GetComponent<UIPanel>().depth = _view.transform.Find("Mask").GetComponent<UIPanel>().depth + 2;
            }
        }
        //---------------------------------------------------------------------
        private void Func_SetFriendRecord(bool bshow)
        {
            FriendPanelVar.Find("Record").gameObject.SetActive(bshow);
        }
        private void Func_SetFriendTable(bool show)
        {
            FriendPanelVar.Find("CreatTable").gameObject.SetActive(show);
        }
        private void Func_SetFriendKeyCode(bool bshow)
        {
            FriendPanelVar.Find("KeyCode").gameObject.SetActive(bshow);
        }
        /// <summary>
        /// Appends one digit and redraws the slots. Reaching exactly six digits starts the join.
        /// The coroutine runs on Main.instance, not on this view.
        /// </summary>
        private void Func_InputKeyCodeNum(string num)
        {
            friendcodeVar.Add(num);
            Func_KeyCodeInput();
            if (friendcodeVar.Count == 6)
            {
                if (joinfriendtableVar != null)
                {
                    Main.instance.StartCoroutine(Func_WaiteJoinFriendRoom());
                }
            }
        }
        /// <summary>
        /// friendKeycodeVar must hold six slot transforms. Slots below the current count show their
        /// digits and the rest are blanked, so the same call serves add, delete and clear.
        /// </summary>
        private void Func_KeyCodeInput()
        {
            int i;
            for (i = 0; i < 6; i++)
            {
                if (i < friendcodeVar.Count)
                {
                    friendKeycodeVar[i].FindChild("Label").GetComponent<UILabel>().text = friendcodeVar[i];
                }
                else
                {
                    friendKeycodeVar[i].FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
        //--------------------------------------------------------------------
        private void Func_InputKeyCodeDelete()
        {
            // Deleting with no digits does nothing, so an empty code never causes RemoveAt(-1).
            if (friendcodeVar.Count > 0)
            {
                friendcodeVar.RemoveAt(friendcodeVar.Count - 1);
                Func_KeyCodeInput();
            }
        }
        //---------------------------------------------------------------------
        private void Func_InputKeyCodeReinput()
        {
            friendcodeVar.Clear();
            Func_KeyCodeInput();
        }
        //--------------------------------------------------------------------
        private void Func_KeyCodeBtnEvent(GameObject go)
        {
            // The pressed key is found from the name of the button's first child: "0"–"9" are
            // digits, "11" deletes the last digit and "12" clears them all. Any other name is
            // ignored. With six digits entered, every key, delete included, is ignored.
            if (friendcodeVar.Count == 6)
            {
                return;
            }
            string name = go.transform.GetChild(0).name;
            switch (name)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    Func_InputKeyCodeNum(name);
                    break;
                case "11":
                    Func_InputKeyCodeDelete();
                    break;
                case "12":
                    Func_InputKeyCodeReinput();
                    break;
            }
        }
        //---------------------------------------------------------------------
        public void Func_CreatFriendRecordLits(string gameid)
        {
            // Rebuilds the list from scratch: old items are destroyed, the grid is moved back to
            // its top position, and one item is cloned for each record stored under gameid.
            Func_DectoryFriendRecordListItem();
            int counter = 0;
            GameObject proto = FriendPanelVar.Find("Record/HistoricalRecord/Item").gameObject;
            FriendPanelVar.Find("Record/HistoricalRecord/ScrollView/Grid").localPosition = new Vector3(0, 199f, 0);
            if (GARoomProxy.friendgamerecoVar[gameid] != null)
            {
                for (int i = 0; i < GARoomProxy.friendgamerecoVar[gameid].Count; i++)
                {
                    GameObject go = GameObject.Instantiate(proto);
                    go.transform.parent = FriendPanelVar.Find("Record/HistoricalRecord/ScrollView/Grid");
                    // Item names are padded to four digits from the current list size, so the 7th
                    // item (count 6) is named "0006" and count 42 gives "0042". From 1000 on, the
                    // number is used as it is.
                    if (_friendrecordlistVar.Count.ToString().Length == 1)
                    {
                        go.name = "000" + _friendrecordlistVar.Count;
                    }
                    else if (_friendrecordlistVar.Count.ToString().Length == 2)
                    {
                        go.name = "00" + _friendrecordlistVar.Count;
                    }
                    else if (_friendrecordlistVar.Count.ToString().Length == 3)
                    {
                        go.name = "0" + _friendrecordlistVar.Count;
                    }
                    else
                    {
                        go.name = _friendrecordlistVar.Count + "";
                    }
                    go.transform.localScale = Vector3.one;  //初始化固定数值
                    go.transform.localPosition = Vector3.zero;

                    FriendGameReco frdrec = GARoomProxy.friendgamerecoVar[gameid][i];
                    Func_SetLabel(go.transform.FindChild("gameid").gameObject, frdrec.gameid);
                    Func_SetLabel(go.transform.FindChild("room_num/text").gameObject, frdrec.room_num);

                    // Keeps only the text before the first full-width comma '，', closes it with
                    // ")" if none is present, and then swaps "(0" for "(1". For example, "X(0，Y"
                    // becomes "X(0", then "X(0)", then "X(1)".
                    string[] roomInfoArray = frdrec.room_info.Split(new char[] { '，' });

                    string roomInfo = string.Empty;
                    roomInfo += roomInfoArray[0];
                    if (!roomInfo.Contains(")"))
                    {
                        roomInfo += ")";
                    }
                    Func_SetLabel(go.transform.FindChild("room_info/text").gameObject, roomInfo.Replace("(0", "(1"));

                    Func_SetLabel(go.transform.FindChild("game_time/text").gameObject, frdrec.game_time);

                    // Builds one NGUI-colored line per player. game_score must have an entry for
                    // every game_user index. Positive scores get a "+" and one color, zero gets
                    // the neutral color, and negative scores get red.
                    string info = string.Empty;
                    for (int j = 0; j < frdrec.game_user.Count; j++)
                    {
                        string color;
                        if (frdrec.game_score[j] > 0)
                        {
                            color = "[197d01]+";
                        }
                        else if (frdrec.game_score[j] == 0)
                        {
                            color = "[423c38]";
                        }
                        else
                        {
                            color = "[b71216]";// back red color
                        }

                        // Player names are cut to at most 12 characters; shorter names stay whole.
                        // The owner and winner tags are added when the seat index matches the loop
                        // index j.
                        int w = 12;
                        if (frdrec.game_user[j].Length < w)
                        {
                            w = frdrec.game_user[j].Length;
                        }
                        info = info + "[423c38]" + frdrec.game_user[j].Substring(0, w) + "[-]";
                        if (frdrec.room_owner_site == j)
                        {
                            info = info + "[bc7e26]" + "(房主)" + "[-]";
                        }
                        if (frdrec.winner_site == j)
                        {
                            info = info + "[bc7e26]" + "(大赢家)" + "[-]";
                        }
                        // A line looks like "[423c38]name[-]" followed by any tags, then
                        // "[423c38]:[-]   [197d01]+5[-]" and a newline, for a score of 5.
                        info = info + "[423c38]" + ":" + "[-]" + "   " + color + frdrec.game_score[j] + "[-]" + "\n";
                    }

                    Func_SetLabel(go.transform.FindChild("room_owner/text").gameObject, info);
                    _friendrecordlistVar.Add(go);
                    counter++;
                }
            }
            //设置滚动条的开关
            if (counter <= 1)
            {
                FriendPanelVar.Find("Record/HistoricalRecord/contentBody").GetComponent<UIDragScrollView>().enabled = false;
            }
            else
            {
                FriendPanelVar.Find("Record/HistoricalRecord/contentBody").GetComponent<UIDragScrollView>().enabled = true;
            }
            FriendPanelVar.Find("Record/HistoricalRecord").gameObject.SetActive(true);
            // repositionNow makes the UIGrid lay out the new children, and the scroll bar is set
            // back to the start of the list.
            FriendPanelVar.Find("Record/HistoricalRecord/ScrollView/Grid").GetComponent<UIGrid>().repositionNow = true;
            FriendPanelVar.Find("Record/HistoricalRecord/Scroll Bar").GetComponent<UIScrollBar>().value = 0.0f;
        }
        //---------------------------------------------------------------------
        private void Func_SetLabel(GameObject g, string txt)
        {
            // MarkAsChanged makes NGUI rebuild the label with the new text.
            UILabel label = g.GetComponent<UILabel>();
            label.text = txt;
            label.MarkAsChanged();
        }
        //---------------------------------------------------------------------
        private void Func_DectoryFriendRecordListItem()
        {
            // Every item created by Func_CreatFriendRecordLits is tracked in _friendrecordlistVar,
            // so this removes all of them before the list is refilled.
            for (int i = 0; i < _friendrecordlistVar.Count; i++)
            {
                GameObject.Destroy(_friendrecordlistVar[i]);
            }
            _friendrecordlistVar.Clear();
        }
        //---------------------------------------------------------------------
        private void Func_SetWxHeadIcon()
        {
            GameObject g_head = FriendPanelVar.Find("BottomLeft/WxHeadIcon").gameObject;
            string img = FriendTable.GetWxUserImage();
            // The default texture is set first, so the default avatar shows until a web image
            // arrives or when none is loaded.
            if (g_head.GetComponent<UITexture>())
            {
                g_head.GetComponent<UITexture>().mainTexture = defaultHeadIconVar;
            }

            // A web load starts only when an image string exists and contains no "-".
            if (img != null && !img.Contains("-"))
            {
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(g_head, img);
            }
        }
        //----------------------------------------------------------------------
        private void Func_SetWxUserName()
        {
            string username = FriendTable.GetWxUserName();
            GameObject label = FriendPanelVar.Find("BottomLeft/WxUserID/text").gameObject;
            // All spaces are removed from the name before it is shown.
            label.GetComponent<UILabel>().text = username.Replace(" ", string.Empty);
        }
        //----------------------------------------------------------------------
        public void Func_UpdateWxInfo()
        {
            // Both setters use panel paths under the view, so they only run while the view exists.
            if (_view != null)
            {
                Func_SetWxUserName();
                Func_SetWxHeadIcon();
            }
        }
        //----------------------------------------------------------------------
        public void Func_SetDiamonds()
        {
            if (_view != null)
            {
                int diamonds = GameClient.GetMyDiamond();
                GameObject label = FriendPanelVar.Find("BottomLeft/Diamonds/bg/text").gameObject;
                label.GetComponent<UILabel>().text = diamonds.ToString();
            }
        }

        /// <summary>
        /// StartCoroutine runs this body at once up to the first yield, so the join delegate is
        /// called in the same frame as the sixth digit. The coroutine then finishes one frame
        /// later. It does nothing if the view is already gone.
        /// </summary>
        IEnumerator Func_WaiteJoinFriendRoom()
        {
            while (true)
            {
                if (_view == null)
                {
                    break;
                }
                this.joinfriendtableVar(friendcodeVar);
                yield return null;
                break;
            }
        }

        //等待获取微信数据返回
        private void Func_SendWxAuthorization(GameObject go)
        {
            // With WeChat installed, the alert carries a callback that asks for WeChat
            // authorization. Without it, an information-only alert is shown.
            if (Main.instance.IsInstallWechat())
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                     new AlertInfo(GATextManager.Instance.GetByID("260008"),
                         GATextManager.Instance.GetByID("280001"),
                         GATextManager.Instance.GetByID("130012"),
                         this.Func_SendWxAuthorizationCall,
                         true));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow message",
                     new AlertInfo(GATextManager.Instance.GetByID("280051"),
                        GATextManager.Instance.GetByID("280052"),
                        GATextManager.Instance.GetByID("280053")));
            }

            // The refresh button is greyed out and its collider turned off in both cases.
            // Func_DelaySetFlushBtn turns it back on.
            WxHeadbFlushbtnVar.GetComponent<UISprite>().spriteName = "刷新-灰";
            WxHeadbFlushbtnVar.GetComponent<BoxCollider>().enabled = false;
            Main.instance.StartCoroutine(Func_DelaySetFlushBtn());

        }

        /// <summary>
        /// Puts the refresh button back to its normal sprite and turns its collider on 15 seconds
        /// later, unless the view was destroyed in the meantime.
        /// </summary>
        IEnumerator Func_DelaySetFlushBtn()
        {
            yield return new WaitForSeconds(15f);

            if (_view == null)
            {
                yield break;
            }
            else
            {
                WxHeadbFlushbtnVar.GetComponent<UISprite>().spriteName = "刷新-标准";
                WxHeadbFlushbtnVar.GetComponent<BoxCollider>().enabled = true;
                yield break;
            }
        }

        /// <summary>
        /// The notification's "refreshWxInfo" argument goes along with the WeChat auth request that
        /// this alert callback starts.
        /// </summary>
        private void Func_SendWxAuthorizationCall()
        {
            GameFacade.Instance.SendNotification("openwechatauth", "refreshWxInfo");
        }

        private void Func_BackOffGameListPanelFromFriendHall(GameObject go)
        {
            // The delegate is optional; when it is not set, the back button does nothing.
            if (leaveFriendHallVar != null)
            {
                leaveFriendHallVar();
            }
        }

    }
}
