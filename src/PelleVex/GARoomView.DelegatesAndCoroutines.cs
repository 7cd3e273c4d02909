/*
 * Part of the room lobby view: it switches friend-room panels and their loading and failure
 * states, clears saved friend-table choices from PlayerPrefs, and holds coroutines that wait one
 * frame or a fixed number of seconds before laying out tables, resetting sliders, showing a panel
 * or capturing a camera image to share. Most public members first read a hotfix DelegateBridge
 * field. When it is set they pass the call to it and return, so none of the C# body runs.
 * Coroutines check _view again after their wait because the view may have been destroyed while
 * they were suspended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text;
using RenvoVio;
using RenvoVio.BaseCom;
using LitJson;
using UnityEngine;
using XLua;

namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {

        /// <summary>
        /// Signature for a room entry callback that receives the room id, the game id and a match
        /// signup string.
        /// </summary>
        public delegate void EnterRoomEvent(string roomid, string gameid, string match_signup);

        public delegate void ShowRegistrationPanelEvent(GameObject go);

        /// <summary>
        /// Signature for a join-by-invitation callback that gets the room and game ids along with
        /// the code the user typed.
        /// </summary>
        public delegate void InvitationSubmitEvent(string roomid, string gameid, string code);

        public delegate void BackOffMainPanelEvent();

        public delegate void RoomTypeSelectEvent();

        /// <summary>
        /// Shows the loading child of the friend-hall connect failure panel, or hides it and shows
        /// the reconnect button and label. Exactly one of the two states is visible at a time.
        /// </summary>
        public void Func_ShowConnectFriendHallFailLoading(bool show)
        {
            // The hotfix bridge is copied into a local first, so the null check and the call use
            // the same value.
            DelegateBridge _Hotfix0_Func_ShowConnectFriendHallFailLoading = __Hotfix0_Func_ShowConnectFriendHallFailLoading;
            if(_Hotfix0_Func_ShowConnectFriendHallFailLoading!=null)
            {
                _Hotfix0_Func_ShowConnectFriendHallFailLoading.__Gen_Delegate_Imp12(this,show);
                return;
            }
            // Without a live view the cached transforms cannot be used, so nothing changes.
            if (_view == null)
                return;

            connectFriendHallfailVar.Find("loading").gameObject.SetActive(show);
            connectFriendHallfailVar.Find("btnReconect").gameObject.SetActive(!show);
            connectFriendHallfailVar.Find("Label").gameObject.SetActive(!show);
        }

        /// <summary>
        /// Hides the connect failure panel and shows the room-list refresh button again, only while
        /// the view exists.
        /// </summary>
        public void Func_HideConnectFail()
        {
            DelegateBridge _Hotfix0_Func_HideConnectFail = __Hotfix0_Func_HideConnectFail;
            if(_Hotfix0_Func_HideConnectFail!=null)
            {
                _Hotfix0_Func_HideConnectFail.__Gen_Delegate_Imp6(this);
                return;
            }
            if (_view != null)
            {
                FriendPanelVar.Find("GameRoomList/btnFlushRoomList").gameObject.SetActive(true);
                connectFriendHallfailVar.gameObject.SetActive(false);
            }
        }
		
        /// <summary>
        /// True only while the friend panel is active in the hierarchy, which means the panel
        /// itself and all of its parents are active. A destroyed view gives false.
        /// </summary>
        public bool Func_IsFriendTable
        {
            get
            {
                DelegateBridge _Hotfix0_get_Func_IsFriendTable = __Hotfix0_get_Func_IsFriendTable;
                if(_Hotfix0_get_Func_IsFriendTable!=null)
                {
                    return _Hotfix0_get_Func_IsFriendTable.__Gen_Delegate_Imp11(this);
                }
                if (_view == null)
                    return false;

                // activeInHierarchy is used instead of activeSelf, so a friend panel whose parent
                // is hidden counts as not showing.
                if (FriendPanelVar.gameObject.activeInHierarchy)
                {
                    return true;
                }
                return false;
            }
        }

        public void Func_SetFriendPanelState(bool state)
        {
            DelegateBridge _Hotfix0_Func_SetFriendPanelState = __Hotfix0_Func_SetFriendPanelState;
            if(_Hotfix0_Func_SetFriendPanelState!=null)
            {
                _Hotfix0_Func_SetFriendPanelState.__Gen_Delegate_Imp12(this,state);
                return;
            }
            // The guard here is on the panel transform instead of _view, so this still works when
            // the panel exists without a view.
            if (FriendPanelVar == null)
                return;
            FriendPanelVar.gameObject.SetActive(state);
        }

        /// <summary>
        /// Deletes every saved friend-table choice: one type key plus mode, di and play way keys
        /// with suffixes 0 to 8, then flushes PlayerPrefs to disk.
        /// </summary>
        public void Func_DeletePlayerPrefsSave()
        {
            DelegateBridge _Hotfix0_Func_DeletePlayerPrefsSave = __Hotfix0_Func_DeletePlayerPrefsSave;
            if(_Hotfix0_Func_DeletePlayerPrefsSave!=null)
            {
                _Hotfix0_Func_DeletePlayerPrefsSave.__Gen_Delegate_Imp6(this);
                return;
            }
            var index = 0;
            // Suffixes run from 0 through 8. For example, "last friend table mode0" through "last
            // friend table mode8" are removed, and a key ending in 9 or higher is left in place.
            var maxItemCount = 9;
            if (PlayerPrefs.HasKey("last friend table type"))
            {
                PlayerPrefs.DeleteKey("last friend table type");
            }

            for (index = 0; index < maxItemCount; index++)
            {
                if (PlayerPrefs.HasKey("last friend table mode" + index))
                {
                    PlayerPrefs.DeleteKey("last friend table mode" + index);
                }
            }

            for (index = 0; index < maxItemCount; index++)
            {
                if (PlayerPrefs.HasKey("last friend table di" + index))
                {
                    PlayerPrefs.DeleteKey("last friend table di" + index);
                }
            }

            for (index = 0; index < maxItemCount; index++)
            {
                if (PlayerPrefs.HasKey("last friend table play way" + index))
                {
                    PlayerPrefs.DeleteKey("last friend table play way" + index);
                }
            }
            // Save writes the deletions out at once instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Hides both the key-code entry panel and the create-table panel under the friend panel.
        /// </summary>
        public void Func_CloseCreateAndJoinFriendTableUI()
        {
            DelegateBridge _Hotfix0_Func_CloseCreateAndJoinFriendTableUI = __Hotfix0_Func_CloseCreateAndJoinFriendTableUI;
            if(_Hotfix0_Func_CloseCreateAndJoinFriendTableUI!=null)
            {
                _Hotfix0_Func_CloseCreateAndJoinFriendTableUI.__Gen_Delegate_Imp6(this);
                return;
            }
            if (_view != null)
            {
                FriendPanelVar.Find("KeyCode").gameObject.SetActive(false);
                FriendPanelVar.Find("CreatTable").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Waits 0.6 s, then shows the gold tips under the friend panel if the flag captured at
        /// start was set and the date check allows it. It then stores the current time as the last
        /// time the tips were shown.
        /// </summary>
        IEnumerator Func_ShowAwardTipsDelay()
        {
            // The flag is read before the wait, so a change made during those 0.6 s does not
            // affect this run.
            bool tempFriend = ishowAwardTipsVar;
            yield return new WaitForSeconds(0.6f);
            if (_view != null)
            {
                bool isCanShow = true;
                // When no time has been saved yet, the tips are always allowed.
                if (PlayerPrefs.GetString("AwradTipsTime") == string.Empty)
                {
                    isCanShow = true;
                }
                else
                {
                    // The saved string comes from DateTime.Now.ToString() and is read back with
                    // Convert.ToDateTime, and both use the current culture. A string that cannot
                    // be parsed makes Convert.ToDateTime throw.
                    DateTime tempDate = Convert.ToDateTime(PlayerPrefs.GetString("AwradTipsTime"));
                    // Func_DateDiff compares the last shown time with now, and its bool result
                    // alone decides whether the tips may show.
                    isCanShow = Func_DateDiff(tempDate, DateTime.Now);
                }
                if (tempFriend && isCanShow)
                {
                    // The award timer is reset whenever the tips are allowed, even if the friend
                    // panel is hidden and nothing is shown.
                    awardtimerVar = 0;
                    if (FriendPanelVar.gameObject.activeSelf)
                    {
                        // The time is saved only here, when the tips are actually made visible, so
                        // a hidden panel does not use up the allowance.
                        FriendPanelVar.Find("btn_gold/goldtips/goldtips").gameObject.SetActive(tempFriend);
                        PlayerPrefs.SetString("AwradTipsTime", System.DateTime.Now.ToString());
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Click handler for the fast account switch button. It only invokes the callback stored in
        /// fastChangeAccountVar.
        /// </summary>
        private void Func_OnpressFastChangeAccount(GameObject go)
        {
            DelegateBridge _Hotfix0_Func_OnpressFastChangeAccount = __Hotfix0_Func_OnpressFastChangeAccount;
            if(_Hotfix0_Func_OnpressFastChangeAccount!=null)
            {
                _Hotfix0_Func_OnpressFastChangeAccount.__Gen_Delegate_Imp17(this,go);
                return;
            }
            fastChangeAccountVar();
        }

        public void Func_SetFastChangeAccount(bool active)
        {
            DelegateBridge _Hotfix0_Func_SetFastChangeAccount = __Hotfix0_Func_SetFastChangeAccount;
            if(_Hotfix0_Func_SetFastChangeAccount!=null)
            {
                _Hotfix0_Func_SetFastChangeAccount.__Gen_Delegate_Imp12(this,active);
                return;
            }
            // The button is touched only while the view exists.
            if (_view != null)
            {
                active = false;
                btnFastchangeAccountVar.SetActive(active);
            }

        }

        /// <summary>
        /// Waits until the end of the frame so the view has finished setting up before the normal
        /// room list UI is built.
        /// </summary>
        private IEnumerator Func_InitNormalRoomList()
        {
            yield return new WaitForEndOfFrame();

            if (_view != null)
            {
                Func_InitNormalRoomListUI();
            }
        }

        /// <summary>
        /// After 0.1 s, asks the second panel's UITable to reposition. If the given object has a
        /// UIProgressBar, that bar is scrolled back to 0.
        /// </summary>
        private IEnumerator Func_ResetUITable(GameObject go)
        {
            yield return new WaitForSeconds(0.1f);

            if (_view != null)
            {
                SecondPanel_UiTableVar.GetComponent<UITable>().repositionNow = true;

                // go may be null or lack a progress bar. In both cases only the table is
                // repositioned.
                if (go != null && go.GetComponent<UIProgressBar>() != null)
                {
                    go.GetComponent<UIProgressBar>().value = 0;
                }
            }
        }

        /// <summary>
        /// At the end of the frame, counts the active children of the wheel room list and sets the
        /// wheel slider from that count. For example, 2 active rooms put the slider at 0.5 and 5
        /// put it at 0.
        /// </summary>
        private IEnumerator Func_ResetWheelUITable()
        {
            yield return new WaitForEndOfFrame();

            if (_view != null)
            {
                int gameRoomListCount = 0;
                foreach (Transform go in _wheelroomlistVar)
                {
                    if (go.gameObject.activeSelf)
                    {
                        gameRoomListCount++;
                    }
                }

                if (Wheel_SliderVar.GetComponent<UISlider>() != null)
                {
                    // Three or fewer entries set the value to 0.5; more than three reset it to 0.
                    if (gameRoomListCount <= 3)
                    {
                        Wheel_SliderVar.GetComponent<UISlider>().value = 0.5f;
                    }
                    else
                    {
                        Wheel_SliderVar.GetComponent<UISlider>().value = 0;
                    }

                    // The table is repositioned only when the slider component exists, because it
                    // sits inside that check.
                    Wheel_UiTableVar.GetComponent<UITable>().repositionNow = true;
                }
            }
        }

        /// <summary>
        /// Overload that, after 0.1 s, sets the UISlider on the given object to 0. It does nothing
        /// for a null object or one without a slider.
        /// </summary>
        private IEnumerator Func_ResetWheelUITable(GameObject go)
        {
            yield return new WaitForSeconds(0.1f);

            if (_view != null)
            {
                if (go != null && go.GetComponent<UISlider>() != null)
                {
                    go.GetComponent<UISlider>().value = 0;
                }
            }
        }

        /// <summary>
        /// 用于返回底部那排的水平滚动条
        /// </summary>
        IEnumerator Func_ResetWheelUITable2(GameObject go)
        {
            // The delay is 0.1 s, and the body matches the GameObject overload of
            // Func_ResetWheelUITable.
            yield return new WaitForSeconds(0.1f);

            if (_view != null)
            {
                if (go != null && go.GetComponent<UISlider>() != null)
                {
                    go.GetComponent<UISlider>().value = 0;
                }
            }
        }

        /// <summary>
        /// At the end of the frame, activates the panel in _panelVar whose key equals name and
        /// deactivates every other panel. An unknown name hides them all.
        /// </summary>
        private IEnumerator Func_ShowPanelDelay(string name)
        {
            yield return new WaitForEndOfFrame();

            if (_view != null)
            {
                foreach (KeyValuePair<string, Transform> panel in _panelVar)
                {
                    if (panel.Key == name)
                    {
                        panel.Value.gameObject.SetActive(true);
                    }
                    else
                    {
                        panel.Value.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// After 0.5 s, sends the pre-join GPS message, then joins the friend table using the
        /// stored friend code. After that it resets the key-code entry and hides it. It does not
        /// check _view.
        /// </summary>
        IEnumerator SendReqRoomInfoDelay()
        {
            yield return new WaitForSeconds(0.5f);
            // The GPS message is sent before the join callback runs, and this order is kept on
            // purpose.
            GPSManager.Instance.SendBeforeJoin();
            joinfriendtableVar(friendcodeVar);
            Func_InitKeyCode();
            Func_SetFriendKeyCode(false);
        }

        /// <summary>
        /// 检查是不是第一次切换场景到游戏大厅
        /// </summary>
        public bool Func_isFirstMenu()
        {
            // Returns whether RoomPanel/GamePage is active in the hierarchy. It returns false when
            // there is no view.
            DelegateBridge _Hotfix0_Func_isFirstMenu = __Hotfix0_Func_isFirstMenu;
            if(_Hotfix0_Func_isFirstMenu!=null)
            {
                return _Hotfix0_Func_isFirstMenu.__Gen_Delegate_Imp11(this);
            }
            bool isfirst = false;

            if (_view != null)
            {
                return _view.transform.Find("RoomPanel/GamePage").gameObject.activeInHierarchy;
            }
            return isfirst;
        }

        /// <summary>
        /// Shows the red diamond badge with the player's count and a tip text when the count is
        /// above zero. Otherwise the badge is hidden.
        /// </summary>
        public void CheckRedDiamond()
        {
            DelegateBridge _Hotfix0_CheckRedDiamond = __Hotfix0_CheckRedDiamond;
            if(_Hotfix0_CheckRedDiamond!=null)
            {
                _Hotfix0_CheckRedDiamond.__Gen_Delegate_Imp6(this);
                return;
            }
            string str;
            if (GameClient.GetMyRedDiamond() > 0)
            {
                int count = GameClient.GetMyRedDiamond();
                str = count.ToString();
                RedDiamondVar.gameObject.SetActive(true);
                // The count is passed to GetByID as an argument for text id "100155".
                RedDiamondVar.Find("red_d").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100155",str);
                RedDiamondVar.Find("tips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("100156");
            }
            else
            {
                RedDiamondVar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Five seconds after a refresh, gives the refresh button its "刷新" sprite back and
        /// re-enables its collider so it can be clicked again.
        /// </summary>
        IEnumerator btnReconect()
        {
            yield return new WaitForSeconds(5);
            if (WxHeadbFlushbtnVar != null)
            {
                WxHeadbFlushbtnVar.GetComponent<UISprite>().spriteName = "刷新";
                WxHeadbFlushbtnVar.GetComponent<BoxCollider>().enabled = true;
            }
        }
        /// <summary>
        /// Twenty seconds later, lifts the mask that blocks getting the friend hall list.
        /// </summary>
        IEnumerator getnotices()
        {
            yield return new WaitForSeconds(20);
            Func_UnLockGetFriendHallListMask();
        }

        /// <summary>
        /// Activates the capture camera behind a locked mask, waits 0.3 s for it to render and
        /// grabs a 742×484 region as bytes. It then restores the camera and mask and sends the
        /// bytes on according to act.
        /// </summary>
        IEnumerator OnCaptureShareData(Camera cam, string act)
        {
            // The mask is locked under the key "CaptureCamera", and the same key unlocks it after
            // the capture.
            GAUIMask.InstanceVar.Func_SetMaskAlpha(1);
            GAUIMask.InstanceVar.Func_Lock("CaptureCamera", 99);
            cam.gameObject.SetActive(true);
            // The wait lets the camera render at least one frame before it is read.
            yield return new WaitForSeconds(0.3f);

            byte[] imagebytes = Func_CaptureCamera(cam, new Rect(0, 0, 742, 484));
            cam.gameObject.SetActive(false);
            GAUIMask.InstanceVar.Func_SetMaskAlpha(200);
            GAUIMask.InstanceVar.Func_UnLock("CaptureCamera");
            // "hy" sends the image to the share-to-friend notification and "desktop" sends it to
            // the save notification. Any other act captures the image and drops it.
            if (act == "hy")
            {
                GameFacade.Instance.SendNotification("open wechat share to friend", imagebytes);
            }
            else if (act == "desktop")
            {

                // PictureInfo bundles the completion callback with the image bytes.
                GameFacade.Instance.SendNotification("save picture to desktop", new PictureInfo(Func_SavePhotoDeskTopCallBack, imagebytes));
            }
        }
    }
}
