/*
 * Builds the game view's two room-selection screens: a grid of room categories, then a list of
 * single rooms inside the chosen category. Func_InitRoomTypeListUI places each entry of
 * gameroomtypelistVar into a slot, using the GARoomProxy.roomconfiglistVar entry keyed by site
 * count, room type and gamecsvVar; with a single category it selects it and requests its rooms at
 * once. room_typeVar and suite_countVar carry the chosen category to Func_InitNormalRoomListUI,
 * which rebuilds the same key from them. For a 挑战场 category with one shown room, that method
 * enters the room directly; otherwise it fills a pool of prefab copies made by Func_CreatItemRoom
 * and removed by Func_DestroyNorList.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelleVex
{
    // *********************** 子游戏初始界面视图类 *************************//
    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Hides every category slot, then places each category into the slot its configuration
        /// names and fills that slot's labels, icons and button state. It ends by setting the main
        /// panel title and turning the UI camera on.
        /// </summary>
        public void Func_InitRoomTypeListUI()
        {
            FriendBtnVar.gameObject.SetActive(false);
            GameFacade.Instance.SendNotification("LobbyMediatorSetTipsTimeHide");
            // Binds the back-off button to Func_BackOffGameListPanel through InputMng.
            InputMng.instance.Add(MainPanel_BackOffVar.gameObject, Func_BackOffGameListPanel);

            // index walks gameroomtypelistVar in the outer loop, while j scans the slots in the
            // inner loop.
            int index = 0;

            // All slots start hidden and only those that receive a category are shown again, so
            // slots filled by an earlier call do not stay visible.
            for (int i = 0; i < _roomtypelistVar.Count; i++)
            {
                _roomtypelistVar[i].gameObject.SetActive(false);
            }

            // _csv_status keeps the last four characters of the current game item's type label, so
            // a label ending in "_djs" gives "_djs". A label shorter than four characters leaves
            // it empty, and an empty value never matches the test below.
            string _csv_status = string.Empty;
            string tempstr = currgameitemVar.Find("type").GetComponent<UILabel>().text;

            if (tempstr.Length >= 4)
            {
                _csv_status = tempstr.Substring(tempstr.Length - 4, 4);
            }

            // gradeidx outlives the loop. Afterwards it holds the slot of the last category
            // placed, or 0 if none was placed, and the single-category branch reads from it.
            int gradeidx = 0;

            while (gameroomtypelistVar.Count > index)
            {
                for (int j = 0; j < _roomtypelistVar.Count; j++)
                {
                    // Key example: site_count 4 and room_type 1 give "41" followed by gamecsvVar.
                    // Func_InitNormalRoomListUI builds the key in the same order from
                    // suite_countVar and room_typeVar.
                    string _filekey = gameroomtypelistVar[index].site_count.ToString() + gameroomtypelistVar[index].room_type.ToString() + gamecsvVar;
                    // Each category's configured ui_pos names the index of its slot in
                    // _roomtypelistVar; a category whose ui_pos names no slot is not shown.
                    if (j.ToString() == GARoomProxy.roomconfiglistVar[_filekey].ui_pos)
                    {
                        // The slot named by ui_pos is used unless the second character of
                        // gameidVar is not "4" and _csv_status is "_djs"; in that case the
                        // category goes to slot 0. Substring(1, 1) needs gameidVar to have at
                        // least two characters.
                        if (!(gameidVar.Substring(1, 1) != "4" && _csv_status == "_djs"))
                        {
                            gradeidx = j;
                        }
                        else {
                            gradeidx = 0;
                        }

                        _roomtypelistVar[gradeidx].gameObject.SetActive(true);
                        // The site and type labels also store values. room_grade is parsed back
                        // from the type label, and the single-category branch later reads both
                        // labels into room_typeVar and suite_countVar.
                        _roomtypelistVar[gradeidx].Find("site").GetComponent<UILabel>().text = gameroomtypelistVar[index].site_count.ToString();
                        _roomtypelistVar[gradeidx].Find("type").GetComponent<UILabel>().text = gameroomtypelistVar[index].room_type.ToString();
                        int room_grade = int.Parse(_roomtypelistVar[gradeidx].Find("type").GetComponent<UILabel>().text);

                        _roomtypelistVar[gradeidx].Find("icon1").GetComponent<UISprite>().spriteName = GARoomProxy.roomconfiglistVar[_filekey].iconbk;
                        // MakePixelPerfect resizes each widget to its newly assigned sprite or
                        // texture, so it follows each assignment.
                        _roomtypelistVar[gradeidx].Find("icon1").GetComponent<UISprite>().MakePixelPerfect();
                        _roomtypelistVar[gradeidx].Find("icon1/icon2").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName(GARoomProxy.roomconfiglistVar[_filekey].icon);
                        _roomtypelistVar[gradeidx].Find("icon1/icon2").GetComponent<UITexture>().MakePixelPerfect();

                        _roomtypelistVar[gradeidx].Find("text").GetComponent<UILabel>().text = GARoomProxy.roomconfiglistVar[_filekey].game_name;
                        _roomtypelistVar[gradeidx].Find("text/text").GetComponent<UILabel>().text = GARoomProxy.roomconfiglistVar[_filekey].game_ticp;
                        // A category with no rooms for its grade and site count gets the "av5"
                        // sprite and loses its collider, so it cannot be clicked.
                        if (GameRoomList.GetGameRoomList(room_grade, gameroomtypelistVar[index].site_count).Count < 1)
                        {
                            _roomtypelistVar[gradeidx].GetComponent<UISprite>().spriteName = "av5";
                            _roomtypelistVar[gradeidx].transform.GetComponent<Collider>().enabled = false;
                        }
                        else
                        {
                            // Otherwise btncolor becomes the slot sprite and the collider is
                            // enabled, but only when btncolor is longer than one character. A
                            // shorter value leaves the slot's sprite and collider as they already
                            // were.
                            if (GARoomProxy.roomconfiglistVar[_filekey].btncolor.Length > 1)
                            {
                                _roomtypelistVar[gradeidx].GetComponent<UISprite>().spriteName = GARoomProxy.roomconfiglistVar[_filekey].btncolor;
                                _roomtypelistVar[gradeidx].transform.GetComponent<Collider>().enabled = true;
                            }
                        }

                        // The break leaves the slot scan once the category is placed, so each
                        // category fills at most one slot.
                        break;
                    }
                }
                index++;
            }

            // With exactly one category there is no choice to make. Its type and site count are
            // taken from the slot it was placed in and its rooms are requested straight away.
            if (gameroomtypelistVar.Count == 1)
            {
                this.room_typeVar = _roomtypelistVar[gradeidx].Find("type").GetComponent<UILabel>().text;
                this.suite_countVar = _roomtypelistVar[gradeidx].Find("site").GetComponent<UILabel>().text;

                this.roomtypeselect();
                //初始房间
                Func_GetGameRoomList();
                // Func_tt only yields one frame and ends, so starting it on Main.instance has no
                // further effect.
                Main.instance.StartCoroutine(Func_tt());
            }

            // The title comes from the game-level entry gameroomListVar[gametypeVar], not from a
            // category configuration, so it is set even when no category was placed.
            this.MainPanel_titelVar.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName
                (GARoomProxy.gameroomListVar[gametypeVar].game_titel);
            this.MainPanel_titelVar.GetComponent<UITexture>().MakePixelPerfect();
            Func_SetUICamera(true);
        }

        /// <summary>
        /// Yields one frame and ends without doing anything else.
        /// </summary>
        private IEnumerator Func_tt()
        {
            yield return null;
        }

        /// <summary>
        /// Decides what follows the choice of a category, using the configuration key
        /// suite_countVar + room_typeVar + gamecsvVar built from the chosen slot's labels.
        /// </summary>
        public void Func_InitNormalRoomListUI()
        {
            int num = 0;
            int showidx = 0;
            // num counts the rooms with IsShow set, and showidx keeps the index of the last such
            // room, so when num is 1 showidx is that room. With no shown rooms, num is 0 and
            // showidx stays 0.
            for (int i = 0; i < gameroomlistVar.Count; i++)
            {
                if (gameroomlistVar[i].IsShow)
                {
                    num++;
                    showidx = i;
                }
            }

            // The marker test below in effect checks game_BK, since the appended "_bk" cannot
            // contain the marker.
            string _texturename = GARoomProxy.roomconfiglistVar[suite_countVar + room_typeVar + gamecsvVar].game_BK + "_bk";

            // A 挑战场 category with exactly one shown room skips the list. The room is entered at
            // once, the background becomes game_ticp without the marker plus "titel_bk", and the
            // top-menu notification is sent with true.
            if (_texturename.Contains("挑战场") && num == 1)
            {
                // The room entered is the one entry with IsShow set.
                this.enterroomVar(this.gameroomlistVar[showidx].room_id.ToString(), this.gameroomlistVar[showidx].gameid, string.Empty);
                _texturename = GARoomProxy.roomconfiglistVar[suite_countVar + room_typeVar + gamecsvVar].game_ticp;
                _texturename = _texturename.Replace("挑战场", string.Empty) + "titel_bk";
                GALobbyView.Func_Setbackground2(_texturename);
                GameFacade.Instance.SendNotification("LobbyMediatortop menu active", true);
            }
            else
            {
                // Every other case shows the room list: the second panel, the scroll view and one
                // pooled item for each shown room.
                Func_ShowSecondPanel();
                NormalScrollVar.gameObject.SetActive(true);

                Func_CreatFourNorRoom(num);

                // Title and background change only when both category fields are non-empty;
                // otherwise the panel keeps its earlier title and background.
                if (room_typeVar != string.Empty && suite_countVar != string.Empty)
                {
                    string filekey = suite_countVar + room_typeVar + gamecsvVar;

                    this.NormalPanel_titelVar.GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName
                           (GARoomProxy.roomconfiglistVar[filekey].game_titel);
                    this.NormalPanel_titelVar.GetComponent<UITexture>().MakePixelPerfect();


                    // Both tests give the same name. When game_ticp contains 挑战场, the background
                    // is game_BK with the marker removed plus "titel_bk", so "A挑战场" gives
                    // "Atitel_bk". Otherwise _texturename keeps game_BK + "_bk" from above.
                    if (GARoomProxy.roomconfiglistVar[filekey].game_ticp.Contains("麻将挑战场"))
                    {
                        _texturename = GARoomProxy.roomconfiglistVar[filekey].game_BK.Replace("挑战场", string.Empty) + "titel_bk";
                    }
                    else if (GARoomProxy.roomconfiglistVar[filekey].game_ticp.Contains("挑战场"))
                    {
                        _texturename = GARoomProxy.roomconfiglistVar[filekey].game_BK.Replace("挑战场", string.Empty) + "titel_bk";
                    }

                    GALobbyView.Func_Setbackground2(_texturename);
                }

                // On the list path the top-menu notification is sent with false, while the
                // direct-entry path sends true. refroomtimerVar is reset after either path.
                GameFacade.Instance.SendNotification("LobbyMediatortop menu active", false);
            }

            refroomtimerVar = 0f;
        }

        /// <summary>
        /// Yields one frame and ends without reading go.
        /// </summary>
        private IEnumerator Func_ItemProgressBar_ProgressBarSetVal(GameObject go)
        {
            yield return null;
        }

        /// <summary>
        /// Fills _normalthreeroomlistVar with the shown rooms in order. index counts only rooms
        /// with IsShow set, so shown rooms pack into consecutive slots, and the list needs at least
        /// as many slots as there are shown rooms.
        /// </summary>
        void Func_CreatThreeNorRoom(int room)
        {
            int index = 0;
            for (int i = 0; i < gameroomlistVar.Count; i++)
            {
                if (gameroomlistVar[i].IsShow)
                {
                    GameObject go = this._normalthreeroomlistVar[index];
                    // The object name is the room's 1-based position in gameroomlistVar, not its
                    // slot, and the title color switch below keys on it.
                    go.name = (i + 1).ToString();
                    // Clicking the first child is wired to Func_EnterRoomBtnEvent through
                    // SetPlayTweenFinishCallBackWithObj, with the HuXi effect switched off.
                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).SetTarget(go.transform.GetChild(0).gameObject,
                  go.transform.GetChild(0).gameObject, ButtonEvent.Trigger.OnClick);
                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).SetPlayTweenFinishCallBackWithObj(Func_EnterRoomBtnEvent);
                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).ToggleHuXiEffect(false);

                    //奖杯信息
                    go.transform.Find("roomtitles").GetComponent<UILabel>().text = gameroomlistVar[i].match_award_desc;

                    go.transform.Find("awardicon").gameObject.SetActive(true);
                    go.transform.Find("tawardicon").gameObject.SetActive(true);
                    // Award type 1 uses the "common_01" texture with an empty sprite, and type 0
                    // uses sprite "awardsicon0"; any other type hides both icons. Both icons are
                    // switched on first, so icons hidden on an earlier fill reappear.
                    if (gameroomlistVar[i].match_award_type == 1)//获取奖品图片
                    {
                        go.transform.Find("awardicon").GetComponent<UISprite>().spriteName = string.Empty;
                        go.transform.Find("tawardicon").GetComponent<UITexture>().mainTexture =
                             GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
                    }
                    else if (gameroomlistVar[i].match_award_type == 0)
                    {
                        go.transform.Find("awardicon").GetComponent<UISprite>().spriteName = "awardsicon" + gameroomlistVar[i].match_award_type;
                        go.transform.Find("awardicon").GetComponent<UISprite>().MakePixelPerfect();
                        go.transform.Find("tawardicon").GetComponent<UITexture>().mainTexture = null;
                    }
                    else
                    {
                        go.transform.Find("awardicon").gameObject.SetActive(false);
                        go.transform.Find("tawardicon").gameObject.SetActive(false);
                    }

                    // The names "1" to "5" each pick a title color; any other name keeps the
                    // label's current color.
                    switch (go.name)
                    {
                        case "1":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(180 / 255f, 242 / 255f, 177 / 255f);
                            break;
                        case "3":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(183 / 255f, 234 / 255f, 235 / 255f);
                            break;
                        case "2":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(213 / 255f, 211 / 255f, 233 / 255f);
                            break;
                        case "5":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(238 / 255f, 223 / 255f, 190 / 255f);
                            break;
                        case "4":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(226 / 255f, 190 / 255f, 190 / 255f);
                            break;
                    }

                    // The parent's name must parse as an integer, so a parent named "2" gives
                    // sprite "av3".
                    go.GetComponent<UISprite>().spriteName = "av" + (int.Parse(go.transform.parent.name) + 1);

                    // Rooms with base_score below 1 get the free label at size 35. For the game
                    // types in the switch below, the text is then replaced by min_input_value,
                    // leaving only the smaller font.
                    if(gameroomlistVar[i].base_score < 1)
                    {
                        go.transform.Find("score").GetComponent<UILabel>().text = "免费赚豆";
                        go.transform.Find("score").GetComponent<UILabel>().fontSize = 35;
                    }
                    else
                    {
                        go.transform.Find("score").GetComponent<UILabel>().fontSize = 44;
                    }

                    go.transform.Find("gameid").GetComponent<UILabel>().text = gameroomlistVar[i].gameid;
                    go.transform.Find("roomid").GetComponent<UILabel>().text = gameroomlistVar[i].room_id.ToString();
                    go.transform.Find("roomtitles").GetComponent<UILabel>().text = Func_GetRoomGradeName(gameroomlistVar[i].room_grade);

                    // Each listed game type writes the same formatted min_input_value; for any
                    // other type the score label keeps its earlier text.
                    switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                    {
                        case RenvoVio.BaseCom.GameId_Type.YXHZJS:
                        case RenvoVio.BaseCom.GameId_Type.BTN:
                        case RenvoVio.BaseCom.GameId_Type.JZDFIVE:
                        case RenvoVio.BaseCom.GameId_Type.JZD:
                        case RenvoVio.BaseCom.GameId_Type.JZDFOUR:
                        case RenvoVio.BaseCom.GameId_Type.WSMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.MCMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.YSMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.HHMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.TDHMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[i].min_input_value);
                                break;
                            }
                        #endregion
                    }



                    index++;
                }
            }
        }



        /// <summary>
        /// Grows the pool only when it holds fewer than num items, and then by six copies named "0"
        /// to "5" under the second panel's table. An empty pool with num 3 gets six items, and a
        /// later call with num 3 adds none. The names later choose sprites in
        /// Func_CreatFourNorRoom.
        /// </summary>
        void Func_CreatItemRoom(int num)
        {
            if (_normalroomlistVar.Count < num)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject item = UnityEngine.Object.Instantiate(NorItemprefabVar.gameObject) as GameObject;
                    item.name = i.ToString();
                    // Assigning parent keeps the world transform, so local scale and rotation are
                    // reset afterwards to fit the table.
                    item.transform.parent = SecondPanel_UiTableVar.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localEulerAngles = Vector3.zero;
                    _normalroomlistVar.Add(item);
                }
            }
        }

        /// <summary>
        /// Ensures the pool exists, then fills the item whose index equals each shown room's
        /// position in gameroomlistVar. Rooms without IsShow leave their items inactive, and the
        /// pool needs an item for every index that is shown.
        /// </summary>
        private void Func_CreatFourNorRoom(int room)
        {
            Func_CreatItemRoom(room);//创建对象  4个或者6个

            // Every item is hidden first, so rooms that are no longer shown do not keep a visible
            // item.
            for (int i = 0; i < _normalroomlistVar.Count; i++)
            {
                _normalroomlistVar[i].SetActive(false);
            }

            for (int j = 0; j < gameroomlistVar.Count; j++)
            {

                if (gameroomlistVar[j].IsShow)
                {
                    GameObject go = _normalroomlistVar[j];
                    _normalroomlistVar[j].SetActive(true);

                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).SetTarget(go.transform.GetChild(0).gameObject,
                        go.transform.GetChild(0).gameObject, ButtonEvent.Trigger.OnClick);
                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).SetPlayTweenFinishCallBackWithObj(Func_EnterRoomBtnEvent);
                    EffectButtonEvent.Get(go.transform.GetChild(0).gameObject).ToggleHuXiEffect(false);

                    // From here go is the item's first child, which holds the labels, icons and
                    // sprite; its parent is the pooled item named by its index.
                    go = go.transform.GetChild(0).gameObject;

                    go.transform.Find("title").GetComponent<UILabel>().text = Func_GetRoomGradeName(gameroomlistVar[j].room_grade);


                    //roomtitles
                    go.transform.Find("roomtitles").GetComponent<UILabel>().text = gameroomlistVar[j].match_award_desc;

                    go.transform.Find("awardicon").gameObject.SetActive(true);
                    go.transform.Find("tawardicon").gameObject.SetActive(true);


                    // Rooms with open_lptask 1 show a child named "1" whose icon depends on
                    // lp_award_type: 0, 1, or any other value. The child is created only once per
                    // item and afterwards only toggled, so its image is chosen only when it is
                    // first created.
                    if (gameroomlistVar[j].open_lptask == 1)
                    {
                        if (go.transform.Find("1") !=null)
                        {
                             go.transform.Find("1").gameObject.SetActive(true);
                        }
                        else
                        {
                            var temp = new GameObject("1");
                            temp.transform.parent = go.transform;

                            string imgname =string.Empty ;
                            if (gameroomlistVar[j].lp_award_type == 0)//宝箱
                            {
                                imgname = "宝箱icon";
                            }
                            else if (gameroomlistVar[j].lp_award_type ==1)//快乐豆
                            {
                                imgname = "快乐豆icon";
                            }
                            else                           //螃蟹
                            {
                                imgname = "螃蟹icon";
                            }

                            var img = temp.transform.gameObject.AddComponent<UITexture>();
                            img.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName(imgname);
                            // UITexture derives from UIWidget, so this sets the new texture's
                            // depth.
                            temp.transform.gameObject.GetComponent<UIWidget>().depth = 3;
                            temp.transform.localPosition = new Vector3(5, -22, 0);
                            // MakePixelPerfect sizes the widget to its texture, then the 0.8 scale
                            // set after it shrinks the result.
                            img.MakePixelPerfect();
                            temp.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        }
                    }
                    else {
                        if (go.transform.Find("1") != null)
                        {
                            go.transform.Find("1").gameObject.SetActive(false);
                        }
                    }
                    if (gameroomlistVar[j].match_award_type == 1)//获取奖品图片
                    {
                        go.transform.Find("awardicon").GetComponent<UISprite>().spriteName = string.Empty;
                        go.transform.Find("tawardicon").GetComponent<UITexture>().mainTexture =
                             GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_01");
                    }
                    else if (gameroomlistVar[j].match_award_type == 0)
                    {
                        go.transform.Find("awardicon").GetComponent<UISprite>().spriteName = "awardsicon" + gameroomlistVar[j].match_award_type;
                        go.transform.Find("awardicon").GetComponent<UISprite>().MakePixelPerfect();
                        go.transform.Find("tawardicon").GetComponent<UITexture>().mainTexture = null;
                    }
                    else
                    {
                        go.transform.Find("awardicon").gameObject.SetActive(false);
                        go.transform.Find("tawardicon").gameObject.SetActive(false);
                    }

                    // go is the first child here, so the colors key on that child's own name,
                    // which this method does not set.
                    switch (go.name)
                    {
                        case "1":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(131 / 255f, 218 / 255f, 158 / 255f);
                            break;
                        case "3":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(131 / 255f, 188 / 255f, 218 / 255f);
                            break;
                        case "2":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(209 / 255f,131  / 255f, 218 / 255f);
                            break;
                        case "5":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(218 / 255f, 209 / 255f, 131 / 255f);
                            break;
                        case "4":
                            go.transform.Find("roomtitles").GetComponent<UILabel>().color = new Color(218 / 255f, 160 / 255f, 131 / 255f);
                            break;
                    }


                    // Pooled items are named "0" to "5", so the child sprites run from "1" to "6";
                    // item "0" gets sprite "1".
                    go.GetComponent<UISprite>().spriteName = (int.Parse(go.transform.parent.name) + 1).ToString();//根据房间大小确定换哪张图片


                    if (gameroomlistVar[j].base_score < 1)
                    {
                        go.transform.Find("score").GetComponent<UILabel>().text = "免费赚豆";
                        go.transform.Find("score").GetComponent<UILabel>().fontSize = 35;
                    }
                    else
                    {
                        go.transform.Find("score").GetComponent<UILabel>().fontSize = 44;
                    }

                    go.transform.Find("gameid").GetComponent<UILabel>().text = gameroomlistVar[j].gameid;
                    go.transform.Find("roomid").GetComponent<UILabel>().text = gameroomlistVar[j].room_id.ToString();
                    // Each listed game type writes the same formatted min_input_value; other types
                    // keep the score text set above.
                    switch (GlobalVar.GetGameIdType(GlobalVar.GAME_ID))
                    {
                        case GameId_Type.YXHZJS:
                        case GameId_Type.BTN:
                        case GameId_Type.JZDFIVE:
                        case GameId_Type.JZD:
                        case GameId_Type.JZDFOUR:
                        case GameId_Type.WSMJ:
                        case GameId_Type.GZMJ:
                        case GameId_Type.NYBDD:
                        case GameId_Type.NYBD:
                        case GameId_Type.QFMJ:
                        case GameId_Type.BLMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[j].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.MCMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[j].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.YSMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[j].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.HHMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[j].min_input_value);
                                break;
                            }
                        #endregion
                        case RenvoVio.BaseCom.GameId_Type.TDHMJ:
                            #region
                            {
                                go.transform.Find("score").GetComponent<UILabel>().text = Func_TransformTextUnit(gameroomlistVar[j].min_input_value);
                                break;
                            }
                        #endregion
                    }

                    // Rooms with open_lptask 1 hide the score and replace the grade title with
                    // lp_room_name. Other rooms show the score and its first child again, which
                    // undoes an earlier hide on a reused item.
                    if (gameroomlistVar[j].open_lptask == 1)
                    {
                        go.transform.Find("score").gameObject.SetActive(false);
                        go.transform.Find("title").GetComponent<UILabel>().text=gameroomlistVar[j].lp_room_name;
                    }
                    else {
                        go.transform.Find("score").gameObject.SetActive(true);
                        go.transform.Find("score").GetChild(0).gameObject.SetActive(true);
                    }
                }
            }

            // Once the items are toggled, the table is told to lay them out again and the scroll
            // view returns to its start.
            SecondPanel_UiTableVar.GetComponent<UITable>().repositionNow = true;
            NormalPanelVar.Find("SelectRoomScroll").GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Maps grades 0 to 4 to fixed names; any other value gives an empty string, so the title
        /// is left blank.
        /// </summary>
        private string Func_GetRoomGradeName(int id)
        {
            string grade = string.Empty;
            switch (id)
            {
                case 0:
                    {
                        grade = "新手场";
                        break;
                    }
                case 1:
                    {
                        grade = "初级场";
                        break;
                    }
                case 2:
                    {
                        grade = "中级场";
                        break;
                    }
                case 3:
                    {
                        grade = "高级场";
                        break;
                    }
                case 4:
                    {
                        grade = "大师场";
                        break;
                    }
            }

            return grade;
        }

        /// <summary>
        /// Destroys every pooled room item and empties the list, so the next Func_CreatItemRoom
        /// call with num above zero builds six fresh items.
        /// </summary>
        private void Func_DestroyNorList()
        {
            for (int i = 0; i < _normalroomlistVar.Count; i++)
            {
                UnityEngine.Object.DestroyObject(_normalroomlistVar[i]);
            }

            _normalroomlistVar.Clear();
        }

        /// <summary>
        /// Works like Func_DestroyNorList, but for the wheel room items.
        /// </summary>
        private void Func_DestroyWheelList()
        {
            for (int i = 0; i < _wheelroomlistVar.Count; i++)
            {
                UnityEngine.Object.DestroyObject(_wheelroomlistVar[i]);
            }

            _wheelroomlistVar.Clear();
        }

        /// <summary>
        /// Parses an HTML-style color string such as "#RRGGBB" with ColorUtility and returns the
        /// color from the out parameter.
        /// </summary>
        private Color Func_GetColor(string htmlColor)
        {
            Color color;
            ColorUtility.TryParseHtmlString(htmlColor, out color);
            return color;
        }
    }
}
