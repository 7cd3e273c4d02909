/*
 * Drives the room view's game list: it fills a fixed set of list slots from the room proxy's game
 * data, and when an icon is clicked it checks that game's resources, downloads them if needed,
 * then loads its room list. Each item keeps its game type, config name and background name in
 * hidden labels, so the click path reads everything back from the clicked icon rather than from
 * the proxy. The selection runs Func_SelectGameEvent, then Func_SelectGameCallBack,
 * Func_SetConfig, Func_CheckUpdateListCallback and finally Func_UpdateFinish. These steps share
 * currgameitemVar, myEnumA, gameidVar, gametypeVar and isUpdateVar, and Func_UpdateFinish releases
 * the input, mask and camera locks taken earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using UE = UnityEngine;

/// <summary>
/// 房间UI界面
/// </summary>
namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        public UE.GameObject Root { get { return _view; } }

        private UE.GameObject moz_award;

        #region Func

        public void Func_ShowShareAward()
        {
            string _switch = GATextManager.Instance.GetByID("260038");
            if (_switch != "0" && _switch != "2")
            {
                btnShareAwardVar.SetActive(false);
                return;
            }
            if (GameClient.hall_userinfo[9] == 1)
            {
                btnShareAwardVar.SetActive(false);
                return;
            }
            btnShareAwardVar.SetActive(false);
        }

        public void Func_RefreshPupMsgCount()
        {
            // The array must hold at least five entries or indexing throws; of those, only index 1
            // changes the UI, driving the gold button's tip badge and the award tips flag.
            int[] pup_msgcountArr = MyTableInfo.pup_msgcount;
            for (int j = 0; j < 5; j++)
            {
                int _count = pup_msgcountArr[j];
                if (j == 1)
                {
                    if (_count > 0)
                    {
                        ishowAwardTipsVar = true;
                        GameFacade.Instance.SendNotification("deal lobby messagebox", null);

                        FriendPanelVar.Find("btn_gold").Find("tip").gameObject.SetActive(true);
                        // Func_SetTtpText caps the badge, so a count of 150 is shown as "99".
                        Func_SetTtpText(FriendPanelVar.Find("btn_gold"), _count.ToString());

                        //领取提示
                        Main.instance.StartCoroutine(Func_SetAwradTips());
                    }
                    else
                    {
                        ishowAwardTipsVar = false;
                        FriendPanelVar.Find("btn_gold").Find("tip").gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Run as a coroutine through Main.instance; moz_award is made active before the
        /// five-second wait starts.
        /// </summary>
        public IEnumerator Func_SetAwradTips()
        {
            moz_award.SetActive(true);
            yield return new UE.WaitForSeconds(5);
        }
        /// <summary>
        /// Per-frame handler on Main.updateEvent that adds frame time to awardtimerVar; because the
        /// check runs before the add, the gold tip hides on the first frame after the total reaches
        /// 6 seconds.
        /// </summary>
        void Func_TimeAwardUpdata()
        {
            if (awardtimerVar >= 6 && _goldTipVar.activeSelf)
            {
                _goldTipVar.SetActive(false);
            }
            awardtimerVar += UE.Time.deltaTime;

        }

        public void Func_DectroyUpdateEvent()
        {
            Main.updateEvent -= (this.Func_TimeAwardUpdata);
        }
        /// <summary>
        /// Returns true only when the two times are at least one whole day apart in either order,
        /// since Duration makes the span positive: 23 hours 59 minutes gives Days 0 and false, 25
        /// hours gives Days 1 and true.
        /// </summary>
        public bool Func_DateDiff(DateTime DateTime1, DateTime DateTime2)
        {
            TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
            TimeSpan ts = ts1.Subtract(ts2).Duration();
            if (ts.Days > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private void Func_SetTtpText(UE.Transform go, string text)
        {
            go.Find("tip").gameObject.SetActive(true);
            // int.Parse throws on text that is not a whole number, so callers must pass a numeric
            // count.
            if (int.Parse(text) > 99)
            {
                text = "99";
            }
            go.Find("tip/Label").GetComponent<UILabel>().text = text;
        }

        /// <summary>
        /// Only forwards the pressed object's name to the function delegate when
        /// GAStoreProxy.CanSumitForm allows it; a null delegate is silently skipped.
        /// </summary>
        private void Func_onPress(UE.GameObject go)
        {
            if (!GAStoreProxy.CanSumitForm())
            {
                return;
            }
            if (function != null)
            {
                function(go.name);
            }
        }

        /// <summary>
        /// Removing a handler that was never added leaves a C# event unchanged, so this is harmless
        /// to call more than once.
        /// </summary>
        public void Func_RemoveEvent()
        {
            Main.updateEvent -= (this.Func_RefreshRoomOnline);
            Main.updateEvent -= (this.Func_UpdateProgress);
        }

        /// <summary>
        /// The order matters: the view is activated and the game list panel shown before the items
        /// are filled, and the base show runs last.
        /// </summary>
        public void Func_ShowUI()
        {
            if (_view == null)
            {
                return;
            }

            _view.SetActive(true);
			
            Func_ShowGameListPanel();
            Func_InitGameTypeListUI();

            base.Func_Show();
        }
        /// <summary>
        /// 点击返回游戏大厅显示
        /// </summary>
        /// <param name="go"></param>
        private void Func_BackOffMainPanel(UE.GameObject go)
        {
            if (backoffmainpanelVar != null)
            {
                backoffmainpanelVar();
            }

            // With exactly one room type there is no type choice to return to, so the back button
            // goes to the game list instead of the main panel.
            if (gameroomtypelistVar.Count == 1)
            {
                Func_ShowGameListPanel();
            }
            else
            {
                Func_ShowMainPanel();
            }
			
            // The same game-type list is checked in Func_UpdateFinish; both must be kept in step
            // when a game is added.
            if (gametypeVar == GameId_Type.G_ID_HHWW_POKER.ToString() ||
                gametypeVar == GameId_Type.G_ID_HHWW_FARM.ToString() ||
                gametypeVar == GameId_Type.G_ID_JSLM_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_ZJP_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_RLYJ_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_JLSHBY_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_HSNWF_MAHJONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_YSMJ_MAHJONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_MCMJ_MAJHONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_TDHMJ_MAJHONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_JZDSTWO_WINNING.ToString())
            {
                GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloShow");
            }

            // The gift package panel is shown or hidden from the static RechargeItem_Yh.pup_window
            // flag whenever the player leaves for the lobby or the game list.
            if (RechargeItem_Yh.pup_window == true)
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorshow");
            }
            else
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
            }

        }
        private void Func_BackOffGameListPanel(UE.GameObject go)
        {
            Func_ShowGameListPanel();
            if (RechargeItem_Yh.pup_window == true)
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorshow");
            }
            else
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
            }
        }
        private void Func_Show_RulesPanel(UE.GameObject go)
        {
            // The rules key is the text of the clicked object's "text" label.
            string _key = go.transform.Find("text").GetComponent<UILabel>().text;
            Func_SetRulesPanel(_key);
        }
        private void Func_SetRulesPanel(string key)
        {
        }
        private void Func_ShowWheel_Rules(UE.GameObject go)
        {
            // The close button is registered with InputMng each time the rules are opened, and its
            // handler only hides the "center" child again.
            InputMng.instance.Add(Wheel_RulesCloseVar.gameObject, Func_HideWheel_Rules);
            WheelPanelVar.Find("center/Panel/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("230110");
            WheelPanelVar.Find("center").gameObject.SetActive(true);
        }

        private void Func_CloseUpdatePanel(UE.GameObject go)
        {
            // Undoes the input stop and the "RoomMediator" mask lock taken in Func_SetConfig; the
            // unlock key must match the lock key.
            InputMng.instance.Start();
            GamePanelVar.Find("Updatetips").gameObject.SetActive(false);
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
        }

        private void Func_DownLoadStart(UE.GameObject go)
        {
            // isUpdateVar makes Func_UpdateFinish send the closing alert that pairs with the alert
            // opened at the end of this method.
            isUpdateVar = true;
            GAAssetsManager.Instance.StartUpdate(Func_UpdateFinish);
            Func_CloseUpdatePanel(go);
            // Removing before adding keeps Func_UpdateProgress subscribed once even if a download
            // is started twice.
            Main.updateEvent -= (this.Func_UpdateProgress);
            Main.updateEvent += (this.Func_UpdateProgress);
            GameFacade.Instance.SendNotification("AlertMediatorshowmanualtweenalert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("130028"), true));
        }

        public void Func_HideWheel_Rules(UE.GameObject go)
        {
            WheelPanelVar.Find("center").gameObject.SetActive(false);
        }

     
        public void Func_HideRulesPanel(UE.GameObject go)
        {

        }

        private void Func_ShowRegistrationPanel(UE.GameObject go)
        {
            if (showregistrationPanelVar != null)
                showregistrationPanelVar(go);
        }

        /// <summary>
        /// 设置游戏列表
        /// </summary>
        public void Func_InitGameTypeListUI()
        {
            if (_view == null)
            {
                return;
            }
            //添加好友
			string swhich = GATextManager.Instance.GetByID("260036");
            // Any value other than "0" shows the friend button.
            FriendBtnVar.gameObject.SetActive(swhich.Equals("0") ? false : true);

            int _myVipGrade = GameClient.GetMyVipGrade();
            // The cast yields null if the proxy is missing or of another type, and the next line
            // would then throw.
            PlayerProxy _playerProxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            int _myLv = _playerProxy.MyInfo.LevelVar;

            foreach (KeyValuePair<string, GAGameItemData> kvp in GARoomProxy.gameroomListVar)
            {
                // A game_state other than "-1" maps the game to a list slot chosen by ui_pos;
                // ui_pos must be a valid integer index into gamelistVar or this throws.
                if (kvp.Value.game_state != "-1")
                {
                    UE.Transform _item = gamelistVar[int.Parse(kvp.Value.ui_pos)];
                    // Each slot starts hidden, so a WINDOWS_Address of "0" leaves it hidden.
                    _item.gameObject.SetActive(false);
                    if (kvp.Value.WINDOWS_Address == "0")
                    {
                        continue;
                    }

                    int _gradeLimit;
                    // A limit that fails to parse leaves 0, which every level passes; for example
                    // level 5 with grade limit "8" hides the item, while an empty limit shows it
                    // when the VIP limit is also met.
                    int.TryParse(kvp.Value.gameswitch_grade_limit, out _gradeLimit);
                    int _vipLimit;
                    int.TryParse(kvp.Value.gameswitch_vipgrade_limit, out _vipLimit);
                    _item.gameObject.SetActive(_myLv >= _gradeLimit && _myVipGrade >= _vipLimit);

                    UE.Transform _icon = _item.Find("game_icon");
                    // State "1" is fully opaque and clickable, state "0" is drawn at 40% alpha
                    // with its collider off, and any other state leaves the icon as it was.
                    if (kvp.Value.game_state == "1")
                    {
                        _icon.GetComponent<UITexture>().color = new UE.Color(1f, 1f, 1f, 1f);
                        _icon.GetComponent<UE.Collider>().enabled = true;
                    }
                    if (kvp.Value.game_state == "0")
                    {
                        _icon.GetComponent<UITexture>().color = new UE.Color(1f, 1f, 1f, 0.4f);
                        _icon.GetComponent<UE.Collider>().enabled = false;
                    }
                    Func_SetGameItem(_item.gameObject, kvp.Value);
                }
                else if (kvp.Value.game_type.Equals("buyu"))
                {
                    Func_SetGameItem(btn_buyuVar, kvp.Value);
                    if (FriendPanelVar != null)
                    {
                        Func_SetGameItem(FriendPanelVar.Find("buyu").gameObject, kvp.Value);
                    }
                    bool _showBuyu = !GATextManager.Instance.GetByID("260042").Equals("0");
                    FriendPanelVar.Find("buyu").gameObject.SetActive(_showBuyu);
                    btn_buyuVar.SetActive(_showBuyu);
                }
                else
                {
                    // Other "-1" games have their slot hidden.
                    gamelistVar[int.Parse(kvp.Value.ui_pos)].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置游戏Item
        /// </summary>
        /// <param name="data"></param>
        private void Func_SetGameItem(UE.GameObject go, GAGameItemData data)
        {
            // The "watie" overlay is shown exactly when the game is in state "0", matching the
            // dimmed icon set by the caller.
            if (data.game_state == "0")
            {
                go.transform.Find("game_icon/watie").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("game_icon/watie").gameObject.SetActive(false);
            }
            if(data.game_type.Equals("buyu"))
            {
                // Buyu items get no texture; all others load theirs by game_icon name.
                go.transform.Find("game_icon").GetComponent<UITexture>().mainTexture = null;
            }
            else
            {
                go.transform.Find("game_icon").GetComponent<UITexture>().mainTexture =
                GATextureResManager.InstanceVar.Func_GetCurTextureByName(data.game_icon);
            }
             go.transform.Find("game_icon").GetComponent<UITexture>().MakePixelPerfect();
            go.transform.Find("progress").gameObject.SetActive(false);
            go.transform.Find("game_icon/loading_icon").gameObject.SetActive(false);
            go.transform.Find("game_icon/game_name").GetComponent<UILabel>().text = data.game_name;
            // These hidden labels carry the type, config name and background name that
            // Func_SelectGameEvent, Func_SelectGameCallBack and Func_UpdateFinish read back from
            // the clicked icon.
            go.transform.Find("game_icon/type").GetComponent<UILabel>().text = data.game_type;
            go.transform.Find("game_icon/game_csv").GetComponent<UILabel>().text = data.game_csv;
            go.transform.Find("game_icon/bkname").GetComponent<UILabel>().text = data.bk_name;

            UE.GameObject _gameicon = go.transform.Find("game_icon").gameObject;
            // A click on game_icon plays the button tween and, when it ends, calls
            // Func_SelectGameEvent with the game_icon object itself, so later code treats its
            // parent as the list item.
            EffectButtonEvent.Get(_gameicon.gameObject).SetTarget(_gameicon.gameObject, _gameicon.gameObject, ButtonEvent.Trigger.OnClick);
            EffectButtonEvent.Get(_gameicon.gameObject).SetPlayTweenFinishCallBackWithObj(Func_SelectGameEvent);
        
        }
               
        private void Func_SelectGameEvent(UE.GameObject go)
        {
            string _type = go.transform.Find("type").GetComponent<UILabel>().text;
            // These four types open the friend table creation callback instead of the version
            // check.
            if (_type.Equals("mengcun_mahjong") || _type.Equals("yanshan_mahjong") ||
                _type.Equals("wangsan") || _type.Equals("tdh_mahjong"))
            {
                if (creatfriendtableinfoVar != null)
                {
                    creatfriendtableinfoVar();
                }
                return;
            }

            // An icon under an object named "buyu" only shows a message and never starts a version
            // check.
            if (go.transform.parent.name.Equals("buyu"))
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public",
                    new AlertInfo(GATextManager.Instance.GetByID("130210"), GATextManager.Instance.GetByID("130211"), GATextManager.Instance.GetByID("130212")));
                return;
            }

            if (gameroomlistVar != null)
            {
                gameroomlistVar.Clear();
            }
            // Stored for Func_SelectGameCallBack and Func_UpdateFinish, which read its labels and
            // its parent's progress bar.
            currgameitemVar = go.transform;
            GameFacade.Instance.SendNotification("check version", go);
            if (!go.transform.parent.name.Equals("buyu"))
            {
                GameFacade.Instance.SendNotification("PackageGiftMediatorHide");
            }
        }

        public void Func_SelectGameCallBack()
        {
            // The UI camera stays locked until Func_UpdateFinish unlocks it.
            GAGameCamera.InstanceVar.Func_LockUICamera();
            string _configlib = currgameitemVar.Find("game_csv").GetComponent<UILabel>().text;
            string _gidType = currgameitemVar.Find("type").GetComponent<UILabel>().text;
            GARoomProxy.SelectGameTypeVar = _gidType;
            Func_SetConfig(_configlib, _gidType);
        }
        /// <summary>
        /// 设置当前更新资料列表
        /// </summary>
        public void Func_SetConfig(string configlib,string gid_type)
        {
            string _gidTye=string.Empty;
            // A trailing "_djs" is stripped so that "G_ID_X_djs" parses as "G_ID_X"; a string of
            // exactly four characters, even "_djs" itself, is kept unchanged.
            if(gid_type.Length>4)
            {
                string _dj = gid_type.Substring(gid_type.Length - 4, 4);
                if(_dj=="_djs")
                {
                    _gidTye = gid_type.Substring(0, gid_type.Length - 4);
                }
                else
                {
                    _gidTye = gid_type;
                }
            }
            else
            {
                _gidTye=gid_type;
            }

            // This value is compared with GameId_Type names in Func_BackOffMainPanel and
            // Func_UpdateFinish.
            gametypeVar =_gidTye.ToString();
            // the game list's game_type (a GameId_Type name) picks the help's page
            if(gametypeVar.Equals("mahjong"))
            {
                GARoomProxy.SelectGameTypeVar = "-1";
            }
            else if(gametypeVar.Equals("YSMJ"))
            {
                 GARoomProxy.SelectGameTypeVar = "-15";
            }
            else if(gametypeVar.Equals("MCMJ"))
            {
                GARoomProxy.SelectGameTypeVar = "-17";
            }
            else
            {
                GARoomProxy.SelectGameTypeVar="";
            }
            gamecsvVar=configlib;
            // Enum.Parse throws ArgumentException when the config name or the stripped type is not
            // a member name of its enum.
            myEnumA =(GAConfigManager.ConfigLib)Enum.Parse(typeof(GAConfigManager.ConfigLib), configlib);			
            myEnumB =(GameId_Type)Enum.Parse(typeof(GameId_Type), _gidTye.ToString());
            gameidVar = GlobalVar.GetGameID(myEnumB);
            // The game ID derived from the type is passed to XDataMessage before the update check
            // starts.
            XDataMessage.InitGameID(gameidVar);

            GAAssetsManager.Instance.CheckUpdateList(Func_CheckUpdateListCallback);
            // Input is stopped, the mask locked and the loading view shown until
            // Func_CheckUpdateListCallback or Func_UpdateFinish releases them.
            InputMng.instance.Stop();
            GAUIMask.InstanceVar.Func_Lock("RoomMediator", 10);
            GAUILoading.InstanceVar.Func_Show("RoomMediator");
        }
        /// <summary>
        /// 更新获取到当前需要更新文件回调
        /// </summary>
        /// <param name="update"></param>
        private void Func_CheckUpdateListCallback(bool update, int sizeSum)
        {
            GAUILoading.InstanceVar.Func_Hide("RoomMediator");
            if (update)
            {
                // On a local-area network the download starts without asking.
                if (UE.Application.internetReachability == UE.NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    Func_DownLoadStart(GameUpdateDownBtnVar.gameObject);
                }
                else
                {
                    // sizeSum is divided by 1024 before the 2.5 threshold: 3072 gives 3.0 and
                    // shows the update prompt, 2048 gives 2.0 and downloads at once.
                    float size = sizeSum * 1f / 1024f;
                    if (size > 2.5f)
                    {
                        Func_InitUpdatetips(size);
                    }
                    else
                    {
                        Func_DownLoadStart(GameUpdateDownBtnVar.gameObject);
                    }
                }

            }
            else
            {
                // With nothing to update, the room list is loaded from the current config and the
                // finish step runs directly, with isUpdateVar cleared so no download alert is
                // closed.
                string _configlib = GAConfigManager.instance.GetCur((uint)myEnumA);
                GameRoomList.InitRoomList(_configlib, gameidVar);
                gameroomtypelistVar = GameRoomList.GetRoomTypeList();
                isUpdateVar = false;
                Func_UpdateFinish();
            }
        }
        /// <summary>
        /// 游戏更新完成回调
        /// </summary>
		private void Func_UpdateFinish()
        {
            // Reloads the room list here as well, because after a download this is the first point
            // where the new config is current.
            string _configlib = GAConfigManager.instance.GetCur((uint)myEnumA);                
            GameRoomList.InitRoomList(_configlib, gameidVar);

            gameroomtypelistVar = GameRoomList.GetRoomTypeList();
		    InputMng.instance.Start();
            GAUIMask.InstanceVar.Func_UnLock("RoomMediator");
            GAGameCamera.InstanceVar.Func_UnLockUICamera();
            Main.updateEvent -= (this.Func_UpdateProgress);

            if (gameidVar == GameId_Type.G_ID_SSC.ToString()
                || gameidVar == GameId_Type.G_ID_SIGNIN.ToString())
            {
                FriendBtnVar.gameObject.SetActive(false);
            }
            
            // These two game IDs skip the room type list and enter room "0" directly.
            if (gameidVar == "dwkp" || gameidVar == "hhdz")
            {
                enterroomVar("0", gameidVar,string.Empty);
            }
            else
            {
                // The background name comes from the clicked item's hidden "bkname" label.
                string _bkName = currgameitemVar.transform.Find("bkname").GetComponent<UILabel>().text;
                GALobbyView.Func_Setbackground1(_bkName);  
                Func_ShowMainPanel();
                
                GameFacade.Instance.SendNotification("LobbyMediatortop menu active1", false);
                Func_InitRoomTypeListUI();
            }

		
            if (gametypeVar == GameId_Type.G_ID_HHWW_POKER.ToString() ||
                gametypeVar == GameId_Type.G_ID_HHWW_FARM.ToString() ||
                gametypeVar == GameId_Type.G_ID_JSLM_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_ZJP_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_RLYJ_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_JLSHBY_FISH.ToString() ||
                gametypeVar == GameId_Type.G_ID_HSNWF_MAHJONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_YSMJ_MAHJONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_MCMJ_MAJHONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_TDHMJ_MAJHONG.ToString() ||
                gametypeVar == GameId_Type.G_ID_JZDSTWO_WINNING.ToString())
            {
                GameFacade.Instance.SendNotification("LobbyMediatorSetMajhongHeloShow");
            }

            // blackforceVar is put back under GamePanelVar at its origin and hidden.
            blackforceVar.parent = GamePanelVar;
            blackforceVar.localPosition=UE.Vector3.zero;
            blackforceVar.gameObject.SetActive(false);

            // currgameitemVar is the game_icon, so its parent is the list item whose "progress"
            // child Func_SetGameItem also hides.
            currgameitemVar.parent.Find("progress").gameObject.SetActive(false);
            // Sends the same alert text with false, pairing with the true sent in
            // Func_DownLoadStart when the download began.
            if (isUpdateVar == true)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshowmanualtweenalert", new GAAlertTweenInfo(GATextManager.Instance.GetByID("130028"), false));
            }
        }

        #endregion
    }
}
