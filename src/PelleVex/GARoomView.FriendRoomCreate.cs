/*
 * Handles the friend-room screens of the room view. Agent-button clicks are turned into GameFacade
 * notifications, and the friend panel is shown with its tip, agent buttons and room list. Creating
 * a room reads the NGUI toggles of the create page into GARoomProxy.ftablesvrinfoVar and then
 * invokes the creatfriendtableVar callback. Func_CreatFriendRoom relies on Func_GetToggleList
 * filling lPlayWayVar earlier in the same call, and saves the choices to PlayerPrefs under keys
 * built from Func_getRealIndexRight. Func_SetfriendTableSvrInfolist separately maps display slots
 * onto the server game list and adds two derived entries.
 */
using System;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        #region Methods

        ///点击代理名片
        public void Func_ClickAgentCard(GameObject go)
        {
           // Each agent handler only posts a notification through GameFacade, and the string alone
           // selects what reacts to it, so changing the text changes which page opens.
           GameFacade.Instance.SendNotification("AgentCodeMediatorshow card"); 
        }
        ///点击代理码
        public void Func_ClickAgentCode(GameObject go)
        {
            GameFacade.Instance.SendNotification("AgentCodeMediatorshow code");
        }
        ///点击我是代理
        public void Func_ClickIamAgent(GameObject go)
        {
            GameFacade.Instance.SendNotification("AgentCodeMediatorshow i am agent");
        }
        ///点击检验是否达到要求打钱
        public void Func_ClickCheckRealAgent(GameObject go)
        {
            GameFacade.Instance.SendNotification("AgentCodeMediatorshow check real agent", null);
        }
        /// <summary>
        /// 加入好有房按钮
        /// </summary>
        /// <param name="go"></param>
        public void Func_JoinIn(GameObject go)  
        {
            // The close button is registered with InputMng first, so the back input is routed to
            // Func_CloseKeyCode while the key-code page is open.
            InputMng.instance.Add(FriendPanel_KeyCode_CloseBtnVar.gameObject,Func_CloseKeyCode);  //注册返回按钮
            GameRoomListVar.Find("userInfo").gameObject.SetActive(false);
            // The key-code page is shown before Func_InitKeyCode runs.
            Func_ShowKeyCode();
            Func_InitKeyCode();
        }

        /// <summary>
        /// 通过好友房创建房间
        /// </summary>
        /// <param name="go"></param>
        public void Func_CreatFriendRoom(GameObject go)
        {
            // Built as a comma-separated list: each selected index plus one, then three 0/1 flags
            // for no-item, admission and GPS.
            string sPlayWay=string.Empty;
            // Without a callback nothing is read, saved or hidden, so a click with no callback
            // leaves the create page open.
            if (creatfriendtableVar != null)
            {
                // Must run first: it rebuilds lPlayWayVar and writes the selections into
                // GARoomProxy.ftablesvrinfoVar, and the saving below reads lPlayWayVar.
                Func_GetToggleList();
                PlayerPrefs.SetInt("last friend table type",lastfriendtabletypeVar);
                PlayerPrefs.SetInt("last friend table mode" + lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                var ilastKey = 0;
                // The per-mode PlayerPrefs keys below use this combined index of table type and
                // mode, so they are keyed per game variant rather than per tab.
                ilastKey = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                // The base score is parsed from the label text. Convert.ToInt32 throws on
                // non-numeric text, which stops the method before the callback runs.
                PlayerPrefs.SetInt("last friend table di" + ilastKey, Convert.ToInt32(FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab0/DiFen/Label").GetComponent<UILabel>().text));
                // lPlayWayVar here also holds the payment and player-count indices that
                // Func_GetToggleList appends after its play-way copy. Example: play ways {0,2},
                // payment 1, players 0 give "1,3,2,1".
                foreach (var pw in lPlayWayVar)
                {
                    if (sPlayWay.Equals(string.Empty))
                    {
                        // Compound assignment evaluates pw + 1 as an integer before concatenating,
                        // so index 2 becomes "3", not "21".
                        sPlayWay += pw + 1;
                    }
                    else
                    {
                        sPlayWay += ",";
                        sPlayWay += pw + 1;
                    }
                }
                // For example, no-item on, admission off and GPS on extend "1,3" to "1,3,1,0,1".
                sPlayWay += "," +
                            (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/"+friendTableChooseModeIndexVar+"/NoItem/Toggle")
                                .GetComponent<UIToggle>()
                                .value
                                ? 1
                                : 0);
                sPlayWay += "," +
                            (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/"+friendTableChooseModeIndexVar+"/Admission/Toggle")
                                .GetComponent<UIToggle>()
                                .value
                                ? 1
                                : 0);
                sPlayWay += "," +
                            (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/"+friendTableChooseModeIndexVar+"/GPS/Toggle")
                                .GetComponent<UIToggle>()
                                .value
                                ? 1
                                : 0);
                PlayerPrefs.SetString("last friend table play way" + ilastKey,sPlayWay);
                PlayerPrefs.SetInt("friend table show pop count",iCurrentShowPopCountVar);
                // Stores the combined index itself, as text, under a key that also contains that
                // index.
                PlayerPrefs.SetString("Big Version need friend table update" + ilastKey, string.Empty + ilastKey);
                PlayerPrefs.Save();
                // The create page is hidden before the callback runs, so anything the callback
                // shows is not covered by it.
                FriendPanelVar.Find("CreatTable").gameObject.SetActive(false);
                creatfriendtableVar();
            }
        }

        /// <summary>
        /// 创建好友房 返回好友房大厅页面
        /// </summary>
        /// <param name="go"></param>
        private void Func_CloseCrearFriendTable(GameObject go)  
        {
            // The pop count is saved on cancel as well as on create, so it persists whichever way
            // the page is left.
            PlayerPrefs.SetInt("friend table show pop count",iCurrentShowPopCountVar);
            PlayerPrefs.Save();
            Func_ShowFriendPanelUI();
        }

        /// <summary>
        /// 显示好友房提示框
        /// </summary>
        private void Func_ShowFriendTableTip()
        {
            // Guards against calls after the view is gone, because every step below touches panel
            // objects.
            if (_view == null)
            {
                return;
            }
            // Hidden first so that every early return below leaves the tip hidden.
            FriendPanel_BackOffVar.Find("tips").gameObject.SetActive(false);//先隐藏提示
            var str = GATextManager.Instance.GetByID("260037");
            // An empty text entry leaves the tip hidden. A non-empty one must have at least four
            // ';' fields, or the indexing below throws.
            if (str != string.Empty)
            {
                var strList = str.Split(';');//数据格式 显示开关；显示次数；显示时间间隔；显示内容
                // Any first field other than "0" turns the tip on.
                var bIsShow = strList[0] == "0" ? false : true;
                var iShowCount = Convert.ToInt32(strList[1]);
                var iShowTimeSpace = Convert.ToInt32(strList[2]);
                var sContent = strList[3];
                if (bIsShow)
                {
                    var iHasShowCount = PlayerPrefs.GetInt("FriendTableHallTipCount", 0);
                    var sTimeHasShow = PlayerPrefs.GetString("FriendTableHallTipPreShowTime", string.Empty);
                    // The stored count starts at 0 and the check is strict, so with a limit of 2
                    // the tip appears at counts 0, 1 and 2, which is three times in total.
                    if (iHasShowCount > iShowCount)
                    {
                        return;//不显示
                    }
                    // The first display has no stored time and skips the interval check.
                    if (sTimeHasShow != string.Empty)
                    {
                        var sTime = Convert.ToDateTime(sTimeHasShow);
                        // The value returned by DateConvert.DateDiffReturnSecond is compared
                        // against the third field, using the time that was written on the last
                        // display.
                        var iTimeSpace = DateConvert.DateDiffReturnSecond(sTime,DateTime.Now);
                        if (iTimeSpace<iShowTimeSpace)
                        {
                            return;//时间没到底 不显示
                        }
                    }
                    FriendPanel_BackOffVar.Find("tips").gameObject.SetActive(true);//显示提示
                    FriendPanel_BackOffVar.Find("tips/Label").GetComponent<UILabel>().text = sContent;//显示内容
                    // Count and time are written only when the tip is actually displayed, so
                    // suppressed calls do not use up the quota.
                    PlayerPrefs.SetInt("FriendTableHallTipCount",iHasShowCount+1);
                    // Stored as DateTime.ToString text and read back above with
                    // Convert.ToDateTime, so both depend on the current culture's date format.
                    PlayerPrefs.SetString("FriendTableHallTipPreShowTime", DateTime.Now.ToString());
                    PlayerPrefs.Save();
                }
                else
                {
                    FriendPanel_BackOffVar.Find("tips").gameObject.SetActive(false);//隐藏提示
                }

            }
        }

        /// <summary>
        /// 显示好有房面板
        /// </summary>
        public void Func_ShowFriendPanelUI()    
        {
            // Same guard as the tip: panel objects are unavailable once the view is gone.
            if (_view == null)
            {
                return;
            }
            Func_ShowFriendTableTip();//显示好友房提示
            FriendBtnVar.gameObject.SetActive(false);//隐藏好友房按钮

            //显示按钮
            var sBtnOnOffText = GATextManager.Instance.GetByID("260035");
            var strList = sBtnOnOffText.Split(';');
            var sTgCode = RenvoVio.BaseCom.FriendYhCode.yh_code;
            FriendPanelVar.Find("titel").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("打牌吧titel");
            FriendPanelVar.Find("titel").GetComponent<UITexture>().MakePixelPerfect();
            if (GATextManager.Instance.GetByID("260032").Equals("0"))
            {
                FriendPanel_ShareAgentCardBtnVar.gameObject.SetActive(false);
                FriendPanel_AgentCodeBtnVar.gameObject.SetActive(false);
                FriendPanel_IamAgentBtnVar.transform.parent.gameObject.SetActive(false);
                FriendPanel_IamAgentBtnVar.gameObject.SetActive(false);
            }
            else
            {
                FriendPanel_ShareAgentCardBtnVar.gameObject.SetActive(true);
                var sUserTGCode = string.IsNullOrEmpty(RenvoVio.BaseCom.FriendYhCode.tg_code);
                FriendPanel_AgentCodeBtnVar.gameObject.SetActive(sUserTGCode);//如果没有填写过推广码就显示填写推广界面
                FriendPanel_IamAgentBtnVar.transform.parent.gameObject.SetActive(!sUserTGCode);//如果填写过推广码就显示是填写推广界面
                FriendPanel_IamAgentBtnVar.gameObject.SetActive( !sUserTGCode);
            }
            // Reset on every show so that the agent view fetches its data again the next time it
            // opens.
            GAAgentCodeView.isAllreadyGetDataVar = false;//还没有获取数据
            Func_SetPanelShow("FriendPage");
            // Of the create, key-code and main pages, only the main page is left active, whichever
            // sub-page was open before.
            FriendPanelVar.Find("CreatTable").gameObject.SetActive(false);
            FriendPanelVar.Find("KeyCode").gameObject.SetActive(false);
            FriendPanelVar.Find("MainBK").gameObject.SetActive(true);
            GALobbyView.Func_SetBottomSidebar(false);//隐藏底部
            GALobbyView.Func_SetTopSidebar(false);//隐藏顶部
            Func_SetDiamonds();//设置钻石
            Func_SetWxHeadIcon();   //设置头象
            Func_SetWxUserName();   //设置昵称
            // The refresh sprite and its collider are restored together, so the head-refresh
            // button is clickable again each time the panel opens.
            WxHeadbFlushbtnVar.GetComponent<UISprite>().spriteName = "刷新";
            WxHeadbFlushbtnVar.GetComponent<BoxCollider>().enabled = true;
            Func_ShowFriendRoomList(); //设置房间列表
            CheckRedDiamond();
        }

        /// <summary>
        /// 创建好友房方法
        /// </summary>
        /// <param name="go"></param>
        public void Func_CreateFriendTable(GameObject go)   
        {
            Func_InitFriendTableSettings();
        }

        /// <summary>
        /// 获取各大type的选择额索引,一个子玩法中一个不能被选择,注意打关系
        /// </summary>
        private void Func_GetToggleList()
        {
            // Reads the create page's toggles into lPlayWayVar and GARoomProxy.ftablesvrinfoVar.
            // Toggle paths follow Detail/<table type>/<tab>/<mode index>/<option index>/Toggle, so
            // a missing node makes Find return null and the call throws.
            int i = 0;
            lPlayWayVar.Clear();
            FriendTableSvrInfo tableinfo = Func_GetFriendCurrentTable(GARoomProxy.ftablesvrinfoVar.game_id);
            // Each game has its own count of play-way toggles. An id without a case adds no play
            // ways but still fills the payment, player, score and flag fields below.
            switch (tableinfo.gameid)
            {
                case "hhmj":
                    for (i = 0; i < 13; i++)
                    {
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "lrmj":
                    for (i = 0; i < 9; i++)
                    {
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "jzd":
                    for (i = 0; i < 6; i++)
                    {
                        // This game also requires the option node itself to be active, so hidden
                        // options are skipped even if their toggle stays checked.
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value && FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i).gameObject.activeSelf)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "tdhmj":
                    for (i = 0; i < 2; i++)
                    {
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "jzdfive":
                    for (i = 0; i < 3; i++)
                    {
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "jzdfour":
                    for (i = 0; i < 5; i++)
                    {
                        if (FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab1/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle").GetComponent<UIToggle>().value)
                        {
                            lPlayWayVar.Add(i);
                        }
                    }
                    break;
                case "ddz":// 斗地主
                    for (i = 0; i < 6; i++)
                    {
                        if(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/"+friendTableChooseModeIndexVar+"/" + i + "/Toggle").GetComponent<UIToggle>().value){
                            lPlayWayVar.Add(i);
                        }
                    }
                break;
                case "ysmj":
                for (i = 0; i < 14; i++)
                {
                    if(FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab1/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle").GetComponent<UIToggle>().value)
                    {
                        lPlayWayVar.Add(i);
                    }
                }
                break;
                case "mcmj":
                // Toggles 10 and 11 are read first and stored as 0 and 1. Example: 11 checked and
                // active, plus toggle 3, gives [1, 3]. The same index can therefore appear twice
                // if both toggle 1 and toggle 11 are checked.
                for (i = 10; i < 12; i++)
                {
                    var gametoggle = FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab1/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle").gameObject;
                    if (gametoggle.GetComponent<UIToggle>().value)
                    {
                        var index = i;
                        if (i>9)
                        {
                            index = i-10;
                        }
                        if (gametoggle.activeInHierarchy)
                        {
                            lPlayWayVar.Add(index);
                        }
                    }
                }
                // For this game, options 0–9 and 12–14 count only when their toggle is active in
                // the hierarchy, and they keep their own index.
                for (i = 0; i < 10; i++)
                {
                    var gametoggle = FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab1/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle").gameObject;
                    if (gametoggle.GetComponent<UIToggle>().value)
                    {
                        var index = i;
                        if (gametoggle.activeInHierarchy)
                        {
                            lPlayWayVar.Add(index);
                        }
                    }
                }
                for (i = 12; i < 15; i++)
                {
                    var gametoggle = FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab1/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle").gameObject;
                    if (gametoggle.GetComponent<UIToggle>().value)
                    {
                        var index = i;
                        if (gametoggle.activeInHierarchy)
                        {
                            lPlayWayVar.Add(index);
                        }
                    }
                }
                break;
                case "wangsan": //王三麻将
                for (i = 0; i < 5; i++)
                {
                    if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().value)
                    {
                        lPlayWayVar.Add(i);
                    }
                }
                break;
            }

            // Copied before the payment and player indices are appended below, so playway_select
            // holds only play-way choices while lPlayWayVar goes on to hold both.
            var iList = new List<int>();

            for (var i1 = 0; i1 < lPlayWayVar.Count; i1++)
            {
                iList.Add(lPlayWayVar[i1]);
            }

            GARoomProxy.ftablesvrinfoVar.playway_select = iList;
            // Only active, checked toggles count. If several match, the highest index wins. If
            // none match, costway_select keeps its earlier value.
            for (i = 0; i < 3; i++) //支付方式repeated里面的
            {
                var obj =
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab2/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle");
                if (obj.gameObject.activeInHierarchy)
                {
                    if (obj.GetComponent<UIToggle>().value)
                    {
                        lPlayWayVar.Add(i);
                        GARoomProxy.ftablesvrinfoVar.costway_select = i;
                    }
                }
            }
            // Same rule as payment: the last active checked toggle sets part_select, and with none
            // checked the earlier value stays.
            for (i = 0; i < 3; i++) //玩家数量配置 repeated里面的
            {
                var obj =
                    FriendPanelVar.Find("CreatTable/MainBK/Detail/"+lastfriendtabletypeVar+"/tab3/"+friendTableChooseModeIndexVar+"/"+i+"/Toggle");
                if (obj.gameObject.activeInHierarchy && obj.GetComponent<UIToggle>().value)
                {
                    lPlayWayVar.Add(i);
                    GARoomProxy.ftablesvrinfoVar.part_select = i;
                }
            }
            
            var iKey = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
            
            // The base-score choice comes from lIteratorVar at the combined type-and-mode index,
            // not from the label text that Func_CreatFriendRoom saves.
            GARoomProxy.ftablesvrinfoVar.di_select = lIteratorVar[iKey];

            GARoomProxy.ftablesvrinfoVar.disable_daoju = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/"+friendTableChooseModeIndexVar+"/NoItem/Toggle")
                            .GetComponent<UIToggle>()
                            .value;

            GARoomProxy.ftablesvrinfoVar.isReqMobile = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/"+friendTableChooseModeIndexVar+"/Admission/Toggle")
                            .GetComponent<UIToggle>()
                            .value;
            // The GPS toggle is only written into the saved play-way string. Here the GPS request
            // and GPSManager.MustOpenGps are both set to false regardless of it.
            GARoomProxy.ftablesvrinfoVar.isRegGps = false;
            GPSManager.Instance.MustOpenGps = false;
        }

        public void Func_InitFriendTableSettings()
        {
            // The create page's close button is registered so the back input returns through
            // Func_CloseCrearFriendTable, which also saves the pop count.
            InputMng.instance.Add(FriendPanel_CreatTable_CloseBtnVar.gameObject,Func_CloseCrearFriendTable);  //注册返回按钮
            GameRoomListVar.Find("userInfo").gameObject.SetActive(false);
            // Table data is set before the table is shown, and mode tabs are enabled afterwards.
            Func_SetFriendTableData();
            Func_ShowFriendTable();
            var sMainModeOnOff = GATextManager.Instance.GetByID(textKeyManagerVar.sMainModeOnOffVar);
            var sList = sMainModeOnOff.Split(';');
            var len = sList.Length;
            // Each ';' field enables the tab Grid child with the same index unless it is "0". Tabs
            // are never disabled here, so a "0" leaves that tab as the scene or an earlier call
            // set it.
            for (var i = 0; i < len; i++)
            {
                if (!sList[i].Equals("0"))
                {
                    FriendPanelVar.Find("CreatTable/MainBK/tab/Grid/" + i).gameObject.SetActive(true);
                }
            }   
        }

        private void Func_SeletcRoomDiamonds(GameObject go)
        {
            // The selected count is read from the parent object's name, so these buttons' parents
            // must be named with integers, or Convert.ToInt32 throws.
            partSelectVar = Convert.ToInt32(go.transform.parent.name);
            // Payment mode 0 hides the tip. Any other mode shows it with that mode value.
            if (payCostwayVar == 0)
            {
                Func_HideTip();
            }
            else
            {
                Func_ShowTip(payCostwayVar);
            }
        }

        /// <summary>
        /// 设置好友房配置的游戏参数
        /// </summary>
        private void Func_SetfriendTableSvrInfolist()
        {
            // Builds friendTableSvrInfolistVar in display order from the server list. Slots 0–3
            // map to entries 0–3, slot 4 to entry 6, slot 6 to entry 5, slot 8 to entry 4, and
            // slots 9–11 to entries 7–9. Slots 5 and 7 are new entries derived from the entry of
            // the slot before. A missing entry just leaves that slot out.
            var configlist = RenvoVio.BaseCom.FriendTable.GetFriendTalbeGameList();
            friendTableSvrInfolistVar.Clear();
            var friendtableGameIndex = 0;
            var friendTableConfigIndex = 0;
            // The slot count comes from a text entry. Counts above 12 stop at slot 12 through the
            // final break, and smaller counts leave the later slots out.
            var iMaxShowCount = Convert.ToInt32(GATextManager.Instance.GetByID("500046"));
            for (friendtableGameIndex = 0; friendtableGameIndex < iMaxShowCount; friendtableGameIndex++)
            {
                if (friendtableGameIndex < 2)
                {
                    if (friendtableGameIndex == 0)
                    {
                        friendTableConfigIndex = 0;
                    }
                    else
                    {
                        friendTableConfigIndex = 1;
                    }
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else if (friendtableGameIndex < 4)
                {
                    if (friendtableGameIndex == 2)
                    {
                        friendTableConfigIndex = 2;
                    }
                    else
                    {
                        friendTableConfigIndex = 3;
                    }
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else if (friendtableGameIndex < 6)
                {
                    if (friendtableGameIndex == 4)
                    {
                        friendTableConfigIndex = 6;
                        if (configlist.Count > friendTableConfigIndex)
                        {
                            friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                        }
                    }
                    else if (configlist.Count > friendTableConfigIndex)
                    {
                        var fInfo = new FriendTableSvrInfo();
                        fInfo.gameid = "yanshan_mahjong_two";
                        fInfo.gamename = "盐山二人麻将";
                        fInfo.part_num_diamond = configlist[friendTableConfigIndex].part_num_diamond;
                        fInfo.part_num_select = configlist[friendTableConfigIndex].part_num_select;
                        fInfo.playways_select = configlist[friendTableConfigIndex].playways_select;
                        friendTableSvrInfolistVar.Add(fInfo);
                    }
                }
                else if (friendtableGameIndex < 8)
                {
                    if (friendtableGameIndex == 6)
                    {
                        friendTableConfigIndex = 5;
                        if (configlist.Count > friendTableConfigIndex)
                        {
                            friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                        }
                    }
                    else if (configlist.Count > friendTableConfigIndex)
                    {
                        var fInfo = new FriendTableSvrInfo();
                        fInfo.gameid = "mengcun_mahjong_two";
                        fInfo.gamename = "孟村二人麻将";
                        fInfo.part_num_diamond = configlist[friendTableConfigIndex].part_num_diamond;
                        fInfo.part_num_select = configlist[friendTableConfigIndex].part_num_select;
                        fInfo.playways_select = configlist[friendTableConfigIndex].playways_select;
                        friendTableSvrInfolistVar.Add(fInfo);
                    }
                }
                else if (friendtableGameIndex < 9)
                {
                    // Single-slot branches follow from here: slot 8 maps to entry 4 and slots 9–11
                    // map to entries 7–9.
                    friendTableConfigIndex = 4;
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else if (friendtableGameIndex < 10)
                {
                    friendTableConfigIndex = 7;
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else if (friendtableGameIndex < 11)
                {
                    friendTableConfigIndex = 8;
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else if (friendtableGameIndex < 12)
                {
                    friendTableConfigIndex = 9;
                    if (configlist.Count > friendTableConfigIndex)
                    {
                        friendTableSvrInfolistVar.Add(configlist[friendTableConfigIndex]);
                    }
                }
                else
                {
                    // Stops the loop for any slot from 12 on, capping the list at twelve entries.
                    break;
                }
            }
        }
        #endregion
    }
}
