/*
 * Drives the hall's room-selection panels. Func_EnterRoom stores the room type and suite count,
 * then reloads the room list from GameRoomList. It then dispatches on the suite count followed by
 * the room type, which opens the normal list, the wheel panel, the invitation flow or the
 * top-price match. Wheel rows are filled from that list with award digits, award icon, tag, online
 * count and entry price. Func_SetPanelShow leaves only the named panel active, and the slider
 * coroutines wait one frame before positioning. Other helpers show download progress, update tips,
 * the friend and club panels and a web page.
 */
using UnityEngine;
using System.Collections;
using System;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using System.Collections.Generic;
using LitJson;

namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        #region 变量和常量
        /// <summary>
        /// 刷新初级场场次
        /// </summary>
        public void Func_InitWheelRoomListUI()
        {
            // A list that is already loaded is reused. Otherwise the list for room type 2 and
            // suite count 4 is fetched, the same pair that reaches this method through key "42" in
            // Func_EnterRoom.
            if (gameroomlistVar.Count == 0)
            {
                gameroomlistVar = RenvoVio.BaseCom.GameRoomList.GetGameRoomList(int.Parse("2"), int.Parse("4"));
            }
            //底分
            string[] mul = GATextManager.Instance.GetByID("260033").Split(';');
            //彩条颜色
            string[] color = GATextManager.Instance.GetByID("260034").Split(';');
            // There is one row per prepared transform, and rows beyond the list are hidden. color
            // is indexed by row, so text 260034 needs an entry for every filled row whose award
            // type is 0, 1 or 2.
            for (int i = 0; i < _wheelroomlistVar.Count; i++)
            {
                Transform temp = _wheelroomlistVar[i];
                if (i < gameroomlistVar.Count)
                {
                    // Fills the five digit slots and the award icon under reward_icon; see
                    // Func_WheelJackpotConversion.
                    Func_WheelJackpotConversion(gameroomlistVar[i].match_award_max.ToString(), temp.FindChild("reward_icon"), gameroomlistVar[i].match_award_type);
                    temp.gameObject.SetActive(true);
                    // score shows the shortened amount and score/text the full number, e.g. 25000
                    // as "2.5万" and "25000".
                    temp.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].match_award_max);
                    temp.Find("score/text").GetComponent<UILabel>().text = gameroomlistVar[i].match_award_max.ToString(); ;
                    temp.Find("gameid").GetComponent<UILabel>().text = gameroomlistVar[i].gameid;
                    temp.Find("roomid").GetComponent<UILabel>().text = gameroomlistVar[i].room_id.ToString();

                    temp.Find("text1").GetComponent<UILabel>().text = gameroomlistVar[i].match_award_type.ToString();
                    //显示哪种场游戏标签
                    GameObject fjc = temp.Find("RoomName_dou").gameObject;
                    GameObject panxiechang = temp.Find("RoomName_crab").gameObject;
                    GameObject zuanshichang = temp.Find("RoomName_zuan").gameObject;
                    fjc.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("快乐豆场");
                    panxiechang.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("螃蟹场");
                    zuanshichang.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("钻石场");
                    // All three tags are hidden first so a row filled again never keeps an old
                    // tag. An award type other than 0, 1 or 2 leaves all three hidden.
                    fjc.SetActive(false);
                    panxiechang.SetActive(false);
                    zuanshichang.SetActive(false);

                    switch (gameroomlistVar[(int)i].match_award_type)
                    {
                        case 0:
                            fjc.SetActive(true);
                            fjc.transform.Find("Sprite").GetComponent<UISprite>().color = Func_GetColor((color[i]));
                            break;
                        case 1:
                            panxiechang.SetActive(true);
                            panxiechang.transform.Find("Sprite").GetComponent<UISprite>().color = Func_GetColor(color[i]);
                            break;
                        case 2:
                            zuanshichang.SetActive(true);
                            zuanshichang.transform.Find("Sprite").GetComponent<UISprite>().color = Func_GetColor(color[i]);
                            break;
                    }

                    // Both the label and its object follow the GameRoomList.show_online_count
                    // flag.
                    if (RenvoVio.BaseCom.GameRoomList.show_online_count)
                    {
                        temp.Find("online").GetComponent<UILabel>().enabled = true;
                        temp.Find("online").gameObject.SetActive(true);
                    }
                    else
                    {
                        temp.Find("online").GetComponent<UILabel>().enabled = false;
                        temp.Find("online").gameObject.SetActive(false);
                    }
                    temp.Find("online/text").GetComponent<UILabel>().text = gameroomlistVar[i].user_count.ToString();
                    //比赛门票数

                    if (gameroomlistVar[i].match_join_cost == 0)  //免费场
                    {
                        // Entry price is checked in order. A zero join cost comes first. Next,
                        // holding at least one match ticket for this game and room shows the
                        // ticket count. Otherwise the join cost is shown, shortened by
                        // Func_TransformTextUnit and followed by a suffix.
                        temp.Find("roomtitles").GetComponent<UILabel>().text = "免费场"; //比赛金额
                        temp.Find("roomtitles/text").gameObject.SetActive(false);
                        temp.Find("tickets").GetComponent<UISprite>().alpha = 0;
                        temp.Find("tickets/text").GetComponent<UILabel>().text = "0";  //门票数
                    }
                    else if (RenvoVio.BaseCom.MyTableInfo.GetMatchTicket(gameroomlistVar[i].gameid, gameroomlistVar[i].room_id) >= 1)  //门票场
                    {
                        temp.Find("roomtitles").gameObject.SetActive(false);
                        temp.Find("tickets").gameObject.SetActive(true);
                        int _tix = RenvoVio.BaseCom.MyTableInfo.GetMatchTicket(gameroomlistVar[i].gameid, gameroomlistVar[i].room_id);
                        temp.Find("tickets/text").GetComponent<UILabel>().text = _tix.ToString(); //门票数
                    }
                    else //普通场
                    {
                        temp.Find("roomtitles").gameObject.SetActive(true);
                        temp.Find("roomtitles").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].match_join_cost) + "豆"; //比赛金额
                        temp.Find("tickets").gameObject.SetActive(false);
                        temp.Find("tickets/text").GetComponent<UILabel>().text = "0"; //门票数
                    }

                    // IsShow is checked last, so it can hide a row that was filled and shown
                    // above.
                    if (!gameroomlistVar[i].IsShow)
                    {
                        temp.gameObject.SetActive(false);
                    }
                    else
                    {
                        temp.gameObject.SetActive(true);
                    }
                }
                else
                {
                    temp.gameObject.SetActive(false);
                }
            }
            Main.instance.StartCoroutine(Func_WheelSlider());

            //设置轮盘页面标题
            if (room_typeVar != string.Empty && suite_countVar != string.Empty)
            {
                // The key joins suite count, room type and gamecsvVar in that order. The indexer
                // throws if roomconfiglistVar has no such entry.
                string key = suite_countVar + room_typeVar + gamecsvVar;
                WheelPanel_titelVar.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName(GARoomProxy.roomconfiglistVar[key].game_titel);
                WheelPanel_titelVar.GetComponent<UITexture>().MakePixelPerfect();
                GALobbyView.Func_Setbackground2(GARoomProxy.roomconfiglistVar[key].game_titel + "_bk");
            }
        }
        /// <summary>
        /// 刷新轮盘滚动条
        /// </summary>
        IEnumerator Func_WheelSlider()
        {
            yield return 0;
            // Yielding 0 waits one frame. The slider's value is then assigned to itself, after the
            // row changes above and any reset made by the caller.
            Wheel_SliderVar.GetComponent<UISlider>().value = Wheel_SliderVar.GetComponent<UISlider>().value;
        }
        void Func_InitUpdatetips(float size)
        {
            // The dictionary lookup throws if gametypeVar is not a key of gameroomListVar.
            GAGameItemData gameitem = GARoomProxy.gameroomListVar[gametypeVar];
            GamePanelVar.Find("Updatetips").gameObject.SetActive(true);
            GamePanelVar.Find("Updatetips/Icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName(gameitem.game_icon);
            GamePanelVar.Find("Updatetips/text/text").GetComponent<UILabel>().text = "【" + gameitem.game_name + "】";
            // Size is shown with one decimal, e.g. 12.34 as "12.3 M". Zero or a negative size
            // shows "0 M".
            if (size > 0.0f)
            {
                GamePanelVar.Find("Updatetips/text1/text").GetComponent<UILabel>().text = size.ToString("0.0") + " M";
            }
            else
            {
                GamePanelVar.Find("Updatetips/text1/text").GetComponent<UILabel>().text = "0 M";
            }
            // The lock is taken under the name "RoomMediator", not under this view's own name.
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 10);
        }
        /// <summary>
        /// 游戏房间金额单位转换字符串
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        string Func_TransformTextUnit(double var)
        {
            // The unit is chosen by the length of the default string form, so a decimal point or
            // minus sign counts. 9999 stays "9999", 25000 becomes "2.5万" and 123456789 becomes
            // "1.23456789亿". 1234.5 is six characters long and so becomes "0.12345万".
            int count = var.ToString().Length;
            if (count < 5)
            {
                return var.ToString();
            }
            else if (count >= 5 && count < 9)
            {
                double var1 = var / 10000;
                return var1.ToString() + "万";
            }
            else
            {
                double var2 = var / 100000000;
                return var2.ToString() + "亿";
            }
        }
        #endregion
        #region 邀请新人拿TP和RMB
        void Func_InitInvitationUI()
        {

        }
        public void Func_CloseInvitationPanel(GameObject go)
        {
        }
        void Func_InvitationSubmitBtnEvent(GameObject go)
        {

        }
        void Func_Invitation_PasteEvent(GameObject go)
        {

        }
        public void Func_Set_Invitation_Paste(string str)
        {

        }
        #endregion
        #region 轮盘滚动条事件
        public void Func_TicketEventToWhell(string roomid)
        {
            // Raises showregistrationPanelVar for every wheel row whose roomid label matches, not
            // only the first.
            foreach (Transform trans in _wheelroomlistVar)
            {
                if (trans.Find("roomid").GetComponent<UILabel>().text == roomid)
                {
                    if (showregistrationPanelVar != null) showregistrationPanelVar(trans.gameObject);
                }
            }
        }
        /// <summary>
        /// 转盘奖池乱码字母数字转换
        /// </summary>
        /// <param name="meoney"></param>
        /// <param name="tra"></param>
        void Func_WheelJackpotConversion(string meoney, Transform tra, int awardType)
        {
            // Example: 25000 becomes "2.5万", which is four characters, so Array is 1. Slot "1"
            // shows the 28×28 "骰子" sprite as padding, and slots "2" to "5" show "2", ".", "5" and
            // "万". A string of five or more characters leaves no padding, and only its first five
            // characters are shown.
            string str = Func_TransformTextUnit(double.Parse(meoney));
            int count1 = str.Length;
            int Array = 5 - count1;
            int Arrayint = 0;
            for (int i = 0; i < 5; i++)
            {
                GameObject tempGameObj = tra.FindChild((i + 1).ToString()).gameObject;
                if (i < Array)
                {
                    tempGameObj.GetComponent<UISprite>().enabled = true;
                    tempGameObj.GetComponent<UISprite>().spriteName = "骰子";
                    tempGameObj.GetComponent<UISprite>().width = 28;
                    tempGameObj.GetComponent<UISprite>().height = 28;
                    tempGameObj.transform.Find("text").GetComponent<UILabel>().enabled = false;
                }
                else
                {
                    tempGameObj.GetComponent<UISprite>().enabled = false;
                    tempGameObj.transform.Find("text").GetComponent<UILabel>().enabled = true;
                    tempGameObj.transform.Find("text").GetComponent<UILabel>().text = str.Substring(Arrayint++, 1);
                }
            }
            UITexture storexTex = tra.FindChild("6").GetComponent<UITexture>();
            UISprite storexSpr = tra.FindChild("6").GetComponent<UISprite>();
            // Child "6" holds the award icon. Types 0 and 2 use the sprite and hide any texture.
            // Type 1 shows the texture, adding a UITexture the first time. Other types leave the
            // icon as it was.
            switch (awardType)
            {
                case 0:
                    if (storexTex != null)
                    {
                        storexTex.enabled = false;
                    }
                    storexSpr.enabled = true;
                    storexSpr.spriteName = "奖励_快乐豆";
                    break;
                case 1:
                    if (storexTex != null)
                    {
                        storexTex.enabled = true;
                    }
                    else
                    {
                        storexTex = tra.FindChild("6").gameObject.AddComponent<UITexture>();
                    }
                    storexTex.enabled = true;
                    storexTex.depth = 6;
                    storexTex.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                    storexTex.MakePixelPerfect();
                    storexSpr.enabled = false;
                    break;
                case 2:
                    if (storexTex != null)
                    {
                        storexTex.enabled = false;
                    }
                    storexSpr.enabled = true;
                    storexSpr.spriteName = "奖励_钻石";
                    break;
            }
        }
        #endregion

        #region 游戏房间
        public void Func_GetGameRoomList()
        {
            // Both strings must be set, or the current list is kept. The call passes room type
            // first and suite count second.
            if (room_typeVar != string.Empty && suite_countVar != string.Empty)
            {
                gameroomlistVar = RenvoVio.BaseCom.GameRoomList.GetGameRoomList(int.Parse(room_typeVar), int.Parse(suite_countVar));
            }
        }
        /// <summary>
        /// 房间类型选择
        /// </summary>
        /// <param name="go"></param>
        void Func_RoomTypeSelectBtnEvent(GameObject go)
        {
            // The clicked row is kept in currroomVar. Its type and site labels become the room
            // type and suite count passed to Func_EnterRoom.
            currroomVar = go.transform;
            Func_RoomTypeSelectBackCall();
        }
        void Func_RoomTypeSelectBackCall()
        {
            room_typeVar = currroomVar.Find("type").GetComponent<UILabel>().text;
            suite_countVar = currroomVar.Find("site").GetComponent<UILabel>().text;
            Func_EnterRoom(room_typeVar, suite_countVar);
        }
        public void Func_EnterRoom(string roomtype, string suitecount)
        {
            room_typeVar = roomtype;
            suite_countVar = suitecount;
            Func_GetGameRoomList();

            // roomtypeselect is raised only when the room type is not "3", the suite count is not
            // "0", and the key is neither "34" nor "44".
            if (roomtypeselect != null)
            {
                if (room_typeVar != "3" && suite_countVar != "0" && suite_countVar + room_typeVar != "34" && suite_countVar + room_typeVar != "44")
                {
                    roomtypeselect();
                }
            }
            // The key is the suite count followed by the room type, so suite "4" and type "1" give
            // "41". Single-character keys match only when one of the two strings is empty.
            switch (suite_countVar + room_typeVar)
            {
                //新手场
                case "41":
                    {
                        if (room_typeVar != string.Empty)
                        {
                            // Replaces the list loaded above with the "lr" list for this game, or
                            // "lrmj" when the game is "hhmj". It then appends the game's own rooms
                            // for the same room type.
                            string movieMeter = "lrmj";
                            if (gameidVar != "hhmj")
                            {
                                movieMeter = "lr" + gameidVar;
                            }
                            gameroomlistVar = RenvoVio.BaseCom.GameRoomList.GetGameRoomList(movieMeter, int.Parse(room_typeVar));
                        }
                        if (gameidVar != string.Empty && suite_countVar != string.Empty)
                        {
                            gameroomlistVar.AddRange(RenvoVio.BaseCom.GameRoomList.GetGameRoomList(gameidVar, int.Parse(room_typeVar)));
                        }
                        GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloHide");
                        Func_InitNormalRoomListUI();
                    }
                    break;
                //中级场
                case "50":
                case "40": //初级场
                case "20":
                case "30":
                case "31":
                case "21":
                    {
                        GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloHide");
                        Func_InitNormalRoomListUI();
                    }
                    break;
                //比赛场
                case "1":
                    {

                    }
                    break;
                //初级轮盘
                case "42":
                    {
                        GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloHide");
                        Func_ShowWheelPanel();
                    }
                    break;
                //邀请有礼
                case "43":
                    {
                        PlayerProxy pp = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
                        // With a bound phone the invitation panel is opened. Without one, an alert
                        // is shown whose second button leads to Func_ShwoBangding.
                        if (pp.MyInfo.IsBindingPhoneVar)
                        {
                            Func_ShowInvitationPanel();
                            Func_InitInvitationUI();
                        }
                        else
                        {
                            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), "为了您的帐号安全，请完善资料", "返回", "去绑定", Func_CloseAlert, Func_ShwoBangding, BtnColor.red, BtnColor.green, true));
                        }
                    }
                    break;
                //钻石比赛场
                case "44":
                case "34":
                    {
                        GARoomProxy myroompxoy = GameFacade.Instance.RetrieveProxy("RoomProxy") as GARoomProxy;
                        // The list needs at least one room. The first room's game and id are
                        // stored on the room proxy before "toppricematch" is sent.
                        myroompxoy.gameidVar = gameroomlistVar[(int)0].gameid;
                        myroompxoy.roomidVar = gameroomlistVar[(int)0].room_id.ToString();
                        GameFacade.Instance.SendNotification("toppricematch");
                    }
                    break;
                //配牌房
                case "6":
                    {

                    }
                    break;
                //挖坑房
                case "7":
                    {

                    }
                    break;
            }
        }
        void Func_ShwoBangding()
        {
            GABindingNumMediator bindingnumber = GameFacade.Instance.RetrieveMediator("BindingNumMediator") as GABindingNumMediator;
            // Opens the binding screen by notification, with "L" as the body.
            GameFacade.Instance.SendNotification("BindingNumMediatorshow binding", "L");
        }

        void Func_CloseAlert()
        {

        }
        /// <summary>
        /// 进入房间到选择座位事件处理
        /// </summary>
        /// <param name="go">相应房间边框</param>
        void Func_EnterRoomBtnEvent(GameObject go)
        {
            if (enterroomVar != null)
            {
                // Room and game ids are read back from the labels written when the list was
                // filled. tickets stays empty when the row has no tickets child.
                string roomid = go.transform.Find("roomid").GetComponent<UILabel>().text;
                string gameid = go.transform.Find("gameid").GetComponent<UILabel>().text;
                string tickets = string.Empty;
                if (go.transform.Find("tickets"))
                {
                    tickets = go.transform.Find("tickets").GetComponent<UILabel>().text;
                }
                else
                {
                    tickets = string.Empty;
                }
                enterroomVar(roomid, gameid, tickets);
            }
        }
        void Func_EnterRoomCallBack()
        {
            // Unlocks the UI camera before raising enterroomVar. The ids come from the row stored
            // in currgameroomVar rather than from a clicked object.
            Func_SetUICamera(true);
            if (enterroomVar != null)
            {
                string roomid = currgameroomVar.transform.Find("roomid").GetComponent<UILabel>().text;
                string gameid = currgameroomVar.transform.Find("gameid").GetComponent<UILabel>().text;
                string tickets = string.Empty;

                if (currgameroomVar.transform.Find("tickets"))
                {
                    tickets = currgameroomVar.transform.Find("tickets").GetComponent<UILabel>().text;
                }
                else
                {
                    tickets = string.Empty;
                }
                enterroomVar(roomid, gameid, tickets);
            }
        }
        #endregion
        #region 主菜单界面事件
        public void Func_ShowMainPanel()
        {
            if (showtask_and_ticketsVar != null)
            {
                showtask_and_ticketsVar(true);
            }
            Func_SetPanelShow("MainPanel");
            if (MainPanel_SliderVar == null)
            {
                return;
            }
            // Positioning is done a frame later inside the coroutine. A missing slider skips it.
            Main.instance.StartCoroutine(Func_MainPanel_SliderSetVal(MainPanel_SliderVar.gameObject));
        }
        IEnumerator Func_MainPanel_SliderSetVal(GameObject go)
        {
            yield return 0;

            if (MainPanel_SliderVar == null)
            {
                yield break;
            }
            float value = 0.0f;
            GameObject backdanji = MainPanel_SliderVar.foreground.gameObject;
            if (backdanji == null)
            {
                yield break;
            }
            Vector3 vec3 = backdanji.transform.localPosition;
            // The handle's travel is the background's x scale minus the handle's. For example, 400
            // and 100 give 300, so a value of 0.2 puts the handle at x 60.
            float weith = MainPanel_SliderVar.backgroundWidget.transform.localScale.x - backdanji.transform.localScale.x; ;


            // go is the slider's own object, so the branch depends on its name: 0.2, 0.4, 0.8, or
            // 0.6 for any other name.
            if (go.name == "Button_jinru")
            {
                value = 0.2f; MainPanel_SliderVar.value = value;
                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
            else if (go.name == "Button_duju")
            {
                value = 0.4f; MainPanel_SliderVar.value = value;
                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
            else if (go.name == "Button_paihang")
            {
                value = 0.8f; MainPanel_SliderVar.value = value;
                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
            else
            {
                value = 0.6f; MainPanel_SliderVar.value = value;
                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
        }
        public void Func_ShowGameListPanel()
        {
            if (_view == null)
            {
                return;
            }
            if (showtask_and_ticketsVar != null)
            {
                showtask_and_ticketsVar(false);
            }
            string on_off = GATextManager.Instance.GetByID("260036");
            // The friend button is hidden only when text 260036 is exactly "0".
            FriendBtnVar.gameObject.SetActive(on_off.Equals("0") ? false : true);

            GameFacade.Instance.SendNotification("LobbyMediatortop menu active1", true);
            GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloHide");
            Main.instance.StartCoroutine(Func_GamePanel_SliderSetVal(GamePanel_SliderVar.gameObject));
            GALobbyView.Func_Backbackground1();
            Func_SetPanelShow("GamePanel");
        }
        IEnumerator Func_GamePanel_SliderSetVal(GameObject go)
        {
            yield return 0;

            if (GamePanel_SliderVar == null)
            {
                yield break;
            }

            float value = 0.0f;
            GameObject backdanji = GamePanel_SliderVar.foreground.gameObject;
            if (backdanji == null)
            {
                yield break;
            }
            Vector3 vec3 = backdanji.transform.localPosition;
            float weith = GamePanel_SliderVar.backgroundWidget.transform.localScale.x - backdanji.transform.localScale.x; ;

            // This slider has only two positions: 0.2 for "Button_jinru" and 0.4 otherwise. It
            // uses the same travel rule as the main panel.
            if (go.name == "Button_jinru")
            {
                value = 0.2f; GamePanel_SliderVar.value = value;

                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
            else
            {
                value = 0.4f; GamePanel_SliderVar.value = value;

                vec3.x = weith * value;
                backdanji.transform.localPosition = vec3;
            }
        }
        public void Func_ShowSecondPanel()
        {
            Func_SetPanelShow("NormalPanel");
            // Registers the back button with InputMng so that it returns to the main panel.
            InputMng.instance.Add(SecondPanel_BackOffVar.gameObject, Func_BackOffMainPanel);
        }
        /// <summary>
        /// 显示输赢转盘界面
        /// </summary>
        public void Func_ShowWheelPanel()
        {
            InputMng.instance.Add(Wheel_BackOffVar.gameObject, Func_BackOffMainPanel);
            // The preference defaults to 1 and is saved as 0 below. Func_ShowWheel_Rules therefore
            // runs only until the first visit has been saved.
            float isforbid = PlayerPrefs.GetFloat("RoomMediatorrules", 1);
            if (isforbid > 0)
            {
                Func_ShowWheel_Rules(null);
            }
            Func_InitWheelRoomListUI();
            // The coroutine started in Func_InitWheelRoomListUI reassigns the slider value a frame
            // after this reset.
            Wheel_SliderVar.GetComponent<UISlider>().value = 0;
            Func_SetPanelShow("WheelPanel");
            PlayerPrefs.SetFloat("RoomMediatorrules", 0);
            PlayerPrefs.Save();
        }
        /// <summary>
        /// 显示邀请有礼面板
        /// </summary>
        public void Func_ShowInvitationPanel()
        {
        }
        /// <summary>
        /// 设置那个界面显示，那个界面隐藏
        /// </summary>
        /// <param name="panelname"></param>
        public void Func_SetPanelShow(string panelname)
        {
            // Panels other than the named one are hidden, so an unknown name hides them all and a
            // null dictionary changes nothing. A panel's SelectRoomScroll, where present, gets
            // MomentumAndSpring drag when shown and Momentum when hidden.
            if (_panelVar != null)
            {
                foreach (KeyValuePair<string, Transform> de in _panelVar)
                {
                    if (de.Key == panelname)
                    {
                        Transform wheel = de.Value.FindChild("SelectRoomScroll");
                        if (wheel != null)
                        {
                            if (wheel.GetComponent<UIScrollView>() != null)
                            {
                                wheel.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                            }
                        }
                        de.Value.gameObject.SetActive(true);
                    }
                    else
                    {
                        Transform wheel = de.Value.FindChild("SelectRoomScroll");
                        if (wheel != null)
                        {
                            if (wheel.GetComponent<UIScrollView>() != null)
                            {
                                wheel.GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.Momentum;
                            }
                        }
                        de.Value.gameObject.SetActive(false);
                    }
                }
            }
        }
        IEnumerator Func_Yanshi(string name)
        {
            yield return new WaitForSeconds(0.8f);
        }

        #endregion
        #region 游戏下载相关函数

        /// <summary>
        /// 通过roomid 获取轮盘房间对象
        /// </summary>
        /// <param name="roomid"></param>
        /// <returns></returns>
        public Transform Func_GetRoomObj(string roomid)
        {
            // Returns the first wheel row whose roomid label equals roomid, or null if none does.
            foreach (Transform trans in _wheelroomlistVar)
            {
                if (trans.Find("roomid").GetComponent<UILabel>().text == roomid)
                {
                    return trans;
                }
            }
            return null;
        }
        /// <summary>
        /// 更新进度条
        /// </summary>
        void Func_UpdateProgress()
        {
            // Shows the progress bar beside the current game item, then moves blackforceVar to
            // local position zero and shows it.
            currgameitemVar.parent.Find("progress").gameObject.SetActive(true);
            blackforceVar.localPosition = Vector3.zero;
            blackforceVar.gameObject.SetActive(true);
            currgameitemVar.parent.Find("progress").GetComponent<UIProgressBar>().value = GAAssetsManager.Instance.curUpdateProgress;
            // The index is shown one-based: curUpdateIndex 0 with totalUpdateCount 3 reads "1" and
            // "3".
            currgameitemVar.parent.Find("progress/molecular").GetComponent<UILabel>().text = (GAAssetsManager.Instance.curUpdateIndex + 1).ToString();
            currgameitemVar.parent.Find("progress/denominator").GetComponent<UILabel>().text = GAAssetsManager.Instance.totalUpdateCount.ToString();
        }
        #endregion
        /// <summary>
        /// 大厅界面显隐
        /// </summary>
        /// <param name="bactive"></param>
        public void Func_Active(bool bactive)
        {
            _view.SetActive(bactive);
            // The head icon is refreshed only when the view is made visible.
            if (bactive && _view != null)
            {
                Func_SetWxHeadIcon();
            }
        }
        /// <summary>
        /// 刷房间列表
        /// </summary>
        public void Func_Refresh_RoomList()
        {
            // Nothing is refreshed while the main panel is showing.
            if (MainPanelVar.gameObject.activeSelf)
            {
                return;
            }
            Func_GetGameRoomList();

            // Dispatch here uses the room type alone. "0" redraws the normal list only if its
            // panel is visible, "2" reopens the wheel panel, and "1" or any other type does
            // nothing.
            switch (room_typeVar)
            {
                //常规场
                case "0":
                    {
                        if (NormalPanelVar.gameObject.activeSelf)
                        {
                            Func_InitNormalRoomListUI();
                        }
                    }
                    break;
                //记分场
                case "1":
                    {

                    }
                    break;
                //积分场
                case "2":
                    {
                        Func_ShowWheelPanel();
                    }
                    break;
            }
        }
        /// <summary>
        /// 显隐UICamera
        /// </summary>
        /// <param name="show"></param>
        void Func_SetUICamera(bool show)
        {
            if (show)
            {
                GAGameCamera.InstanceVar.Func_UnLockUICamera();
            }
            else
            {
                GAGameCamera.InstanceVar.Func_LockUICamera();
            }
        }


        /// <summary>
        /// 时间格式化
        /// </summary>
        /// <param name="timestr"></param>
        /// <returns></returns>
        private static string Func_format_datatime(string timestr)
        {
            try
            {
                // Parses with Convert.ToDateTime and rewrites the time as year-month-day
                // hours:minutes:seconds on a 24-hour clock. Text that fails to parse is returned
                // unchanged.
                DateTime time = Convert.ToDateTime(timestr);
                timestr = time.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch { }
            return timestr;
        }

        /// <summary>
        /// 显示好友页面
        /// </summary>
        void Func_ShowFriendPanel(GameObject go)
        {
            // The back button registered here returns to the game list panel. The table info
            // callback is raised only if it is set.
            InputMng.instance.Add(FriendPanel_BackOffVar.gameObject, Func_BackOffGameListPanel);
            if (creatfriendtableinfoVar != null)
            {
                creatfriendtableinfoVar();
            }
        }
        public void Func_Clickjubaopen(GameObject go)
        {
            string var = GATextManager.Instance.GetByID("260035");
            // Text 260035 is split on ';' and its second entry is the page address, so it needs at
            // least two entries. The user id, the value from GetMyMd5UserPsw and yh_code are
            // appended as query parameters.
            string[] str = var.Split(';');
            string userid = RenvoVio.GameHall.ClientMessageEvent.g_client.GetMyUserId();
            string userpsw = RenvoVio.GameHall.ClientMessageEvent.g_client.GetMyMd5UserPsw();
            string yhcode = RenvoVio.BaseCom.FriendYhCode.yh_code;
            string url = str[1] + "?userid=" + userid + "&userpsw=" + userpsw + "&yhcode=" + yhcode;

            string told = GATextManager.Instance.GetByID("330020", yhcode);
            string desc = GATextManager.Instance.GetByID("330021");
            string returnurls = str[1] + "?yhcode=" + yhcode;
            Texture2D iconurl = (Texture2D)GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_10");
            // The page title is text 330020 formatted with the yh code, and "关闭" is passed as the
            // last argument.
            Main.instance.OpenWebPage(GATextManager.Instance.GetByID("330020", yhcode), url, "关闭");
        }
        /// <summary>
        /// 俱乐部
        /// </summary>
        /// <param name="go"></param>
        public void Func_ClickCLub(GameObject go)
        {
            openClubVar();
        }

    }
}
