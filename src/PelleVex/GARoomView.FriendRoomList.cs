/*
 * Builds the friend-room list in the room view and serves the buttons on each row.
 * Func_ShowFriendRoomList reads the current rooms from FrdCenterClient and makes the grid's child
 * count match the list, reusing, adding or destroying row objects. Func_UpdateFriendRoomListInfo
 * fills each row from one of two templates, chosen by gamestate. Each button's Label holds the
 * room number, and the click handlers read it back to join, invite, fetch a user list or fetch
 * scores. Fetches show cached data when info_step is high enough; otherwise they lock a mask and
 * send a request, and Func_ShowFtbRoomUserList or Func_ShowRoomScores releases the mask. The score
 * panel can delete its record through a confirm alert or save a screen capture as a PNG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using XLua;

namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Makes the grid children match the room list in one of three ways. If the grid is empty,
        /// a row is added for each room. If it has between one and list-count children, those rows
        /// are updated in place by index and the rest are added. If it has more children than
        /// rooms, the first list-count rows are updated and the extra rows are destroyed.
        /// </summary>
        public void Func_ShowFriendRoomList()
        {
            // The connect-failure panel is hidden first so it does not stay on top of a list that
            // has now loaded.
            Func_HideConnectFail();
            List<FriendRoomObj> localFriendRoomList = FrdCenterClient.GetCurFriendRoomList();
            if(localFriendRoomList != null && localFriendRoomList.Count>0)
            {
                // With no existing rows, every row is new; the index argument is -1 because
                // Func_UpdateFriendRoomListInfo ignores it when isUpdate is false.
                if(ftabRoomGridVar.childCount == 0)
                {
                    for (int i = 0; i < localFriendRoomList.Count; i++)
                    {
                        Func_UpdateFriendRoomListInfo(localFriendRoomList[i],false,-1);
                    }
                }else if(ftabRoomGridVar.childCount>0 && ftabRoomGridVar.childCount<= localFriendRoomList.Count)
                {
                    // After this loop curSeenIndex is childCount - 1, so the next loop starts at
                    // the first room with no row. Example: 2 children and 4 rooms update rows 0
                    // and 1, then add rows for rooms 2 and 3.
                    int curSeenIndex = 0;
                    for (int i = 0; i < ftabRoomGridVar.childCount; i++)
                    {
                        Func_UpdateFriendRoomListInfo(localFriendRoomList[i], true, i);
                        curSeenIndex = i;
                    }

                    // The index passed here is not used, because isUpdate is false; new rows are
                    // appended to the end of the grid.
                    for (int i = curSeenIndex+1; i < localFriendRoomList.Count; i++)
                    {
                        Func_UpdateFriendRoomListInfo(localFriendRoomList[i], false, i);
                    }
                }
                else if(ftabRoomGridVar.childCount>localFriendRoomList.Count)
                {
                    int curSeenIndex = 0;
                    // The child count is read before anything is destroyed, so the bounds of the
                    // removal loop stay fixed.
                    int oldSeenCount = ftabRoomGridVar.childCount;
                    for (int i = 0; i < localFriendRoomList.Count; i++)
                    {
                        Func_UpdateFriendRoomListInfo(localFriendRoomList[i], true, i);
                        curSeenIndex = i;
                    }
                    // Runs from the last child down to the first surplus one, so lower indices
                    // stay valid. Example: 5 children and 3 rooms update rows 0 to 2, leave
                    // curSeenIndex at 2, then destroy children 4 and 3.
                    for (int i = oldSeenCount - 1; i >= curSeenIndex+1; i--)
                    {
                        NGUITools.Destroy(ftabRoomGridVar.GetChild(i).gameObject);
                    }
                }
                // Reposition lays the rows out again after rows were added or removed.
                ftabRoomGridVar.GetComponent<UIGrid>().Reposition();
                // With 1 to 4 rows the list fits without scrolling, so dragging is turned off.
                // With 5 or more it gets momentum and spring.
                if ( ftabRoomGridVar.childCount > 0 && ftabRoomGridVar.childCount < 5 )
                {
                    GameRoomListVar.Find("ScrollViewList").GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.None;
                }
                else
                {
                    GameRoomListVar.Find("ScrollViewList").GetComponent<UIScrollView>().dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                }
                // The scrollbar is reset to 0 so each refresh starts at the beginning of the list.
                GameRoomListVar.Find("RoomListBar").GetComponent<UIScrollBar>().value = 0;
                // Removing the handler before adding it keeps a single subscription, however many
                // times the list is refreshed.
                GameRoomListVar.Find("ScrollViewList").GetComponent<UIScrollView>().onDragFinished -= Func_OnScrollviewDragFinish;
                GameRoomListVar.Find("ScrollViewList").GetComponent<UIScrollView>().onDragFinished += Func_OnScrollviewDragFinish;
                GameRoomListVar.Find("NoRoom").gameObject.SetActive(false);
            }else
            {
                // A null or empty room list destroys all rows and shows the NoRoom placeholder
                // instead.
                if(ftabRoomGridVar.childCount>0)
                {
                    NGUITools.DestroyChildren(ftabRoomGridVar);
                }
                GameRoomListVar.Find("NoRoom").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// After a drag ends with 1 to 4 rows, this puts the scrollbar back at 0 to match the
        /// drag-disabled state. With 0 rows or 5 or more it does nothing.
        /// </summary>
        void Func_OnScrollviewDragFinish()
        {
            if ( ftabRoomGridVar.childCount>0 && ftabRoomGridVar.childCount < 5 )
            {
                GameRoomListVar.Find("RoomListBar").GetComponent<UIScrollBar>().value = 0;
            }
        }

        /// <summary>
        /// With isUpdate true, the row at index is reused. Otherwise a copy of the BaseRoomVar
        /// template is added to the grid and index is ignored. Every row holds Base_0, used for
        /// gamestate 0, and Base_1, used for every other state. Only the chosen one is filled, and
        /// only that one is left active at the end.
        /// </summary>
        void Func_UpdateFriendRoomListInfo(FriendRoomObj fobj,bool isUpdate,int index)
        {
            GameObject curGameObject = null;
            if(isUpdate)
            {
                curGameObject = ftabRoomGridVar.GetChild(index).gameObject;
            }else
            {
                curGameObject = NGUITools.AddChild(ftabRoomGridVar.gameObject, BaseRoomVar.gameObject);
            }

            Transform[] tfBase = new Transform[2];
            tfBase[0] = curGameObject.transform.Find("Base_0");
            tfBase[1] = curGameObject.transform.Find("Base_1");

            Transform curFBase;
            // Gamestate 0 is a room not yet started. The owner gets the invite button and others
            // get the join button. The room number is written into both Labels so the click
            // callbacks can read it back.
            if(fobj.gamestate == 0)
            {
                curFBase = tfBase[0];
                GameObject inviteObj = curFBase.Find("btn_Invite/Sprite").gameObject;
                GameObject joinObj = curFBase.Find("btn_Join/Sprite").gameObject;

                inviteObj.transform.Find("Label").GetComponent<UILabel>().text = fobj.room_num;
                joinObj.transform.Find("Label").GetComponent<UILabel>().text = fobj.room_num;

                inviteObj.SetActive(fobj.myIsRoomOwner);
                joinObj.SetActive(!fobj.myIsRoomOwner);

                // The callbacks are attached to the Sprite children, so the GameObject they
                // receive is the Sprite whose "Label" child holds the room number.
                EffectButtonEvent.Get(inviteObj).SetTarget(inviteObj, inviteObj, ButtonEvent.Trigger.OnClick);
                EffectButtonEvent.Get(inviteObj).SetPlayTweenFinishCallBackWithObj(Func_SendInviteFriend);
                EffectButtonEvent.Get(inviteObj).ToggleHuXiEffect(false);
                inviteObj.SetActive(false);
                EffectButtonEvent.Get(joinObj).SetTarget(joinObj, joinObj, ButtonEvent.Trigger.OnClick);
                EffectButtonEvent.Get(joinObj).SetPlayTweenFinishCallBackWithObj(Func_SendJoinRoomFromList);
                EffectButtonEvent.Get(joinObj).ToggleHuXiEffect(false);
            }else
            {
                // In any non-zero state, gamestate 1 shows the user-list button and the "playing"
                // marker. Gamestate 2 or more shows the log button and the winner line. Example:
                // gamestate 3 gives log button and bigwinner shown, playing hidden. A negative
                // gamestate also lands here and leaves both buttons hidden.
                curFBase = tfBase[1];
                GameObject showUserObj = curFBase.Find("btn_user/Sprite").gameObject;
                GameObject showLogObj = curFBase.Find("btn_ShowLog/Sprite").gameObject;
                showUserObj.transform.Find("Label").GetComponent<UILabel>().text = fobj.room_num;
                showLogObj.transform.Find("Label").GetComponent<UILabel>().text = fobj.room_num;
                showUserObj.SetActive(fobj.gamestate == 1);
                showLogObj.SetActive(fobj.gamestate >= 2);

                curFBase.Find("playing").gameObject.SetActive(fobj.gamestate == 1);

                Debug.Log("fobj.gamestate:"+ fobj.gamestate+",active:"+ curFBase.Find("playing").gameObject.activeSelf);

                // The winner text is only built for finished states; for other states the label is
                // hidden just below, so it is not rebuilt.
                if ( fobj.gamestate >= 2 )
                {
                    Main.instance.DealUILabelClamp( curFBase.Find( "bigwinner/Label" ).GetComponent<UILabel>() , GATextManager.Instance.GetByID( "350087" , fobj.winner_username ) , 2);
                }

                curFBase.Find( "bigwinner" ).gameObject.SetActive( fobj.gamestate >= 2 );

                EffectButtonEvent.Get(showUserObj).SetTarget(showUserObj, showUserObj, ButtonEvent.Trigger.OnClick);
                EffectButtonEvent.Get(showUserObj).SetPlayTweenFinishCallBackWithObj(Func_SendGetFtbRoomUserList);
                EffectButtonEvent.Get(showUserObj).ToggleHuXiEffect(false);
                EffectButtonEvent.Get(showLogObj).SetTarget(showLogObj, showLogObj, ButtonEvent.Trigger.OnClick);
                EffectButtonEvent.Get(showLogObj).SetPlayTweenFinishCallBackWithObj(Func_SendGetRoomScore);
                EffectButtonEvent.Get(showLogObj).ToggleHuXiEffect(false);
            }

            // bg_waiting exists under both templates and also carries the room number, so clicking
            // the row body joins through Func_OnClickRoomInfo in any state.
            GameObject waitObj = curFBase.Find("bg_waiting").gameObject;
            waitObj.transform.Find("Label").GetComponent<UILabel>().text = fobj.room_num;
            // Rows are reused across refreshes, so removing the handler before adding it keeps one
            // handler per row.
            UIEventListener.Get(waitObj).onClick -= Func_OnClickRoomInfo;
            UIEventListener.Get(waitObj).onClick += Func_OnClickRoomInfo;
            // The row object is named after its room number.
            curGameObject.name = fobj.room_num;
            curFBase.Find( "RoomNumber/num" ).GetComponent<UILabel>().text = fobj.room_num;

            // The number's vertical offset depends on ownership only in state 0, where the owner
            // marker is also shown. This code never moves the number under Base_1.
            if(fobj.gamestate == 0)
            {
                if(fobj.myIsRoomOwner)
                {
                    curFBase.Find( "RoomNumber/num" ).transform.localPosition = new Vector3( 0 , 8 , 0);
                }else
                {
                    curFBase.Find( "RoomNumber/num" ).transform.localPosition = new Vector3( 0 , -3 , 0);
                }
            }

            curFBase.Find( "RoomNumber/fangzhu" ).gameObject.SetActive(fobj.myIsRoomOwner);

            curFBase.Find( "GameType" ).GetComponent<UILabel>().text = fobj.gamename;
            string strMyScore = string.Empty;
            // Text uses NGUI colour tags, [rrggbb] to start and [-] to end. State 0 shows only the
            // maximum game count in "turn", plus current/maximum members. Example: state 1 at game
            // 3 of 8 gives "[5ac23b]3[-][908686]/8[-]". States 2 and up show the whole fraction in
            // one colour. A negative state leaves the text empty.
            if(  fobj.gamestate == 0)
            {
                strMyScore = fobj.game_count_max+"";
                curFBase.Find("member").GetComponent<UILabel>().text = "[5ac23b]"+(fobj.cur_user_count+"")+"[-][6B2909]/"+fobj.user_count_max+"[-]";
            }else if(fobj.gamestate == 1)
            {
                strMyScore = "[5ac23b]"+(fobj.cur_game_count + "") + "[-][908686]/" + fobj.game_count_max+"[-]";
            }else if(fobj.gamestate >= 2)
            {
                strMyScore = "[908686]" + (fobj.cur_game_count + "") + "/" + fobj.game_count_max+ "[-]";
            }
            curFBase.Find("turn").GetComponent<UILabel>().text = strMyScore;
            // Only the template for the current state stays visible. The row itself is activated
            // in case the instantiated template or a reused row was inactive.
            tfBase[0].gameObject.SetActive(fobj.gamestate == 0);
            tfBase[1].gameObject.SetActive(!(fobj.gamestate == 0));
            curGameObject.SetActive(true);
        }

        /// <summary>
        /// Stores the room number and copy type on the share proxy, then calls function with the
        /// button's name, "btn_Invite", under which GARoomMediator shares that room.
        /// </summary>
        void Func_SendInviteFriend(GameObject go)
        {
            // Setting the proxy fields before calling function means the handler reads this room's
            // number and copy type when it shares.
            if (go != null && function != null)
            {
                GAShareProxy tempShareProxy = GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy;
                tempShareProxy.copyTypeVar = 2;
                tempShareProxy.roomNumVar = go.transform.Find("Label").GetComponent<UILabel>().text;
                function.Invoke(go.transform.parent.name);
            }
        }

        /// <summary>
        /// Sends the room number stored in the button Label as a join request.
        /// </summary>
        void Func_SendJoinRoomFromList(GameObject go)
        {
            if(go != null)
            {
                sendJoinRoomVar(go.transform.Find("Label").GetComponent<UILabel>().text);
            }
        }

        /// <summary>
        /// Handles clicks on a row's bg_waiting area; its Label holds the same room number, so this
        /// is also a join request.
        /// </summary>
        void Func_OnClickRoomInfo(GameObject go)
        {
            if ( go != null && sendJoinRoomVar != null )
            {
                sendJoinRoomVar( go.transform.Find( "Label" ).GetComponent<UILabel>().text );
            }
        }


        /// <summary>
        /// Remembers the clicked button so Func_ShowFtbRoomUserList can line the arrow up with its
        /// height later. If info_step is 1 or more, the user data is already on the client and is
        /// shown at once. Otherwise, or if the room is not known, the mask is locked and a request
        /// is sent.
        /// </summary>
        void Func_SendGetFtbRoomUserList(GameObject go)
        {
            if (go != null)
            {
                tjianTou = go.transform;
                //请求
                string needUserInfoRoomNum = go.transform.Find("Label").GetComponent<UILabel>().text;
                FriendRoomObj tempObj = RenvoVio.BaseCom.FrdCenterClient.GetFriendRoomByRoomNum(needUserInfoRoomNum);
                if(tempObj != null)
                {
                    if(tempObj.info_step>=1)
                    {
                        Func_ShowFtbRoomUserList(needUserInfoRoomNum);
                    }else
                    {
                        Func_ShowGetFriendHallListMask();
                        sendGetRoomUserListVar(needUserInfoRoomNum);
                    }
                }else
                {
                    Func_ShowGetFriendHallListMask();
                    sendGetRoomUserListVar(needUserInfoRoomNum);
                }
            }           
        }

        /// <summary>
        /// The mask is released first, so every call, early returns included, frees the lock taken
        /// by Func_ShowGetFriendHallListMask. Up to 5 seat slots, named "0" to "4", are filled from
        /// site_username; slots at or beyond the name count are hidden. Example: 3 names fill slots
        /// 0 to 2 and hide 3 and 4. headurl is indexed with the same i, so it needs at least as
        /// many entries as names.
        /// </summary>
        public void Func_ShowFtbRoomUserList(string roomnum)
        {
            Func_UnLockGetFriendHallListMask();
            if (String.IsNullOrEmpty(roomnum))
            {
                return;
            }
            var friendroom = RenvoVio.BaseCom.FrdCenterClient.GetFriendRoomByRoomNum(roomnum);
            if (friendroom != null)
            {
                var headurl = friendroom.site_userimg;
                var names = friendroom.site_username;

                Transform userNames = GameRoomListVar.transform.Find("userInfo/wxinfo");

                if (headurl != null && names.Length>0 && names != null && names.Length > 0)
                {
                    GameObject tempJTO = GameRoomListVar.Find("userInfo/jiantou").gameObject;
                    // Only the arrow's y changes; tjianTou must already have been set by a click
                    // in Func_SendGetFtbRoomUserList.
                    tempJTO.transform.position = new Vector2(tempJTO.transform.position.x,tjianTou.position.y);
                    for (int i = 0; i < 5; i++)
                    {
                        if (i < names.Length)
                        {
                            Main.instance.DealUILabelClamp(userNames.Find(i + "/wxnick").GetComponent<UILabel>(), names[i] , 2);
                            // A head image is only loaded when its URL is non-empty and longer
                            // than 10 characters; otherwise the slot keeps whatever texture it
                            // had.
                            if (!String.IsNullOrEmpty(headurl[i]) && headurl[i].Length > 10)
                            {
                                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(userNames.Find(i + "/Sprite").gameObject, headurl[i]);
                            }
                            userNames.Find(i.ToString()).gameObject.SetActive(true);
                        }
                        else
                        {
                            userNames.Find(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                    GameRoomListVar.Find("userInfo").gameObject.SetActive(true);
                }



                // Clicking the bg under userInfoVar closes the panel through Func_OnClickUserinfo.
                // The remove-then-add pattern keeps one handler.
                UIEventListener.Get(userInfoVar.Find("bg").gameObject).onClick -= Func_OnClickUserinfo;
                UIEventListener.Get(userInfoVar.Find("bg").gameObject).onClick += Func_OnClickUserinfo;

                // The panel is opened for any room that is found, even when the name and URL check
                // above skipped filling the slots.
                GameRoomListVar.Find("userInfo").gameObject.SetActive(true);
            }
            else
            {
                // A room number the client does not know hides the panel rather than showing stale
                // entries.
                GameRoomListVar.Find("userInfo").gameObject.SetActive(false);
            }


          
        }


        /// <summary>
        /// Locks input under the key "getfriendHallInfo" and shows loading under the same key, so
        /// Func_UnLockGetFriendHallListMask can undo both. The coroutine runs on Main.instance.
        /// Each call starts its own 30-second timer, and none is stopped when the reply arrives.
        /// </summary>
        void Func_ShowGetFriendHallListMask()
        {
            GAUIMask.InstanceVar.Func_Lock("getfriendHallInfo",99);
            GAUILoading.InstanceVar.Func_Show("getfriendHallInfo");
            Main.instance.StartCoroutine(Func_StartTimeGetFriendHallListMask());
        }

        void Func_UnLockGetFriendHallListMask()
        {
            GAUIMask.InstanceVar.Func_UnLock("getfriendHallInfo");
            GAUILoading.InstanceVar.Func_Hide("getfriendHallInfo");
        }

        /// <summary>
        /// This is a fallback: the mask is released after 30 seconds even if no reply ever calls a
        /// show method.
        /// </summary>
        IEnumerator Func_StartTimeGetFriendHallListMask()
        {
            yield return new WaitForSeconds(30);
            Func_UnLockGetFriendHallListMask();
        }

        void Func_OnClickUserinfo(GameObject go)
        {
            GameRoomListVar.Find("userInfo").gameObject.SetActive(false);
        }

        /// <summary>
        /// Uses the same cache-or-request flow as the user list, but with a stricter threshold:
        /// info_step must be above 1. Example: with info_step 1 the user list comes from cache, but
        /// scores are still requested.
        /// </summary>
        void Func_SendGetRoomScore(GameObject go)
        {
            if(go!=null)
            {
                string needScoreRoomNum = go.transform.Find("Label").GetComponent<UILabel>().text;
                FriendRoomObj tempObj = RenvoVio.BaseCom.FrdCenterClient.GetFriendRoomByRoomNum(needScoreRoomNum);
                if(tempObj!=null)
                {
                    if(tempObj.info_step>1)
                    {
                        Func_ShowRoomScores(needScoreRoomNum);
                    }else
                    {
                        Func_ShowGetFriendHallListMask();
                        sendGetRoomScoreVar(needScoreRoomNum);
                    }
                }else
                {
                    Func_ShowGetFriendHallListMask();
                    sendGetRoomScoreVar(needScoreRoomNum);
                }
            }
        }

        /// <summary>
        /// Releases the mask first, like Func_ShowFtbRoomUserList. An empty or unknown room returns
        /// without opening the panel. The panel shows header info, cost, and up to 5 seats with
        /// scores, and the room number is attached to the delete button.
        /// </summary>
        public void Func_ShowRoomScores(string roomnum)
        {
            Func_UnLockGetFriendHallListMask();

            if (string.IsNullOrEmpty(roomnum))
            {
                return;
            }
            var friendroom = RenvoVio.BaseCom.FrdCenterClient.GetFriendRoomByRoomNum(roomnum);

            if (friendroom == null)
            {
                return;
            }
            FriendScoreVar.gameObject.SetActive(true);

            Transform tfScore = FriendScoreVar.Find("score");


            GameObject btnClose = FriendScoreVar.Find("score/btnExit").gameObject;
            EffectButtonEvent.SetButtonCallBack(btnClose, false, Func_CloseFriendScore);
            InputMng.instance.Add(btnClose, Func_CloseFriendScore);

			tfScore.Find( "topinfo/gametype") .GetComponent< UILabel >().text = friendroom.gamename;
			tfScore.Find( "topinfo/roomnum" ).GetComponent< UILabel >().text = GATextManager.Instance.GetByID("350092" , friendroom.room_num);
			tfScore.Find( "topinfo/gamecount" ).GetComponent< UILabel >().text = GATextManager.Instance.GetByID("350093" , friendroom.game_count_max.ToString());
            string setAppTime = string.Empty;
            // Convert.ToDateTime parses with the current culture and only the time of day is
            // shown. An empty end_time leaves the time blank. A string that cannot be parsed
            // throws FormatException before the rest of the panel is filled.
            if(!string.IsNullOrEmpty(friendroom.end_time))
            {
                DateTime dt = Convert.ToDateTime(friendroom.end_time);
                setAppTime = dt.ToString("HH:mm:ss");
            }

			tfScore.Find( "topinfo/endtime" ).GetComponent< UILabel >().text = GATextManager.Instance.GetByID( "350094" , setAppTime);
			tfScore.Find( "btminfo/fangzhu" ).GetComponent< UILabel >().text = GATextManager.Instance.GetByID( "350095" , string.Empty );
			tfScore.Find( "btminfo/fangzhu/name" ).GetComponent< UILabel >().text = friendroom.owner_uname;
			Main.instance.DealUILabelClamp( tfScore.Find( "btminfo/fangzhu/name" ).GetComponent< UILabel >() , friendroom.owner_uname , 2 );


            // Func_DeleteCurrentRecord reads this parameter back to know which record to remove.
            EffectButtonEvent.Get(tfScore.Find("btminfo/btnDeleate").gameObject).parameter = roomnum;

            GameObject btnShare = tfScore.Find( "btminfo/btnshare" ).gameObject;
            btnShare.transform.Find( "Label").GetComponent< UILabel >().text = "保存图片";

            // cost_way picks the cost text. Values 0 and 1 show the full createroom_cost with
            // different texts. Value 2 shows the cost divided by user_count_max; for example, 12
            // split over 4 players gives 3. Any other value leaves the label as it was last set.
            switch (friendroom.cost_way)
            {
                case 0:
                    tfScore.Find("btminfo/costway/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("340009", friendroom.createroom_cost.ToString());
                    break;

                case 1:
                    tfScore.Find("btminfo/costway/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("340010", friendroom.createroom_cost.ToString());
                    break;

                case 2:
                    tfScore.Find("btminfo/costway/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("340011", (friendroom.createroom_cost / friendroom.user_count_max).ToString());
                    break;
            }

			tfScore.Find( "btminfo/gamecount" ).GetComponent< UILabel >().text = GATextManager.Instance.GetByID( "350093" , friendroom.game_count_max.ToString() );

            // Every head is reset to this default texture before any web load, so a seat reused
            // from an earlier room does not keep the old picture.
            Texture defaulticon = tfScore.Find("defaulticon").GetComponent<UITexture>().mainTexture;
            
            Transform tfCenter = tfScore.Find( "centerInfo" );

            // Seats below user_count_max are shown; for example, 3 gives seats 0 to 2 and hides 3
            // and 4. The site_* arrays are read at each shown index, so they need at least
            // user_count_max entries.
            for (int i = 0; i < 5; i++)
            {
                Transform headsprite = tfCenter.Find(i.ToString());

                if (i < friendroom.user_count_max)
                {
                    headsprite.gameObject.SetActive(true);
                    //胜负平
                    if (i == friendroom.winner_site)
                    {
                        headsprite.Find("bg0/left").GetComponent<UISprite>().spriteName = "黄左";
                        headsprite.Find("bg0/right").GetComponent<UISprite>().spriteName = "黄右";
                        headsprite.Find("bigwinner").gameObject.SetActive(true);
                    }
                    else
                    {
                        headsprite.Find("bg0/left").GetComponent<UISprite>().spriteName = "灰左";
                        headsprite.Find("bg0/right").GetComponent<UISprite>().spriteName = "灰右";
                        headsprite.Find("bigwinner").gameObject.SetActive(false);
                    }

                    headsprite.Find( "head/Sprite" ).gameObject.GetComponent< UITexture >().mainTexture = defaulticon;
                    // An empty URL or "-" keeps the default texture.
                    if ( !string.IsNullOrEmpty( friendroom.site_userimg[i] ) && friendroom.site_userimg[i] != "-")
                    {
                        GALoadWebTexture.InstanceVar.Func_LoadTexture2D(headsprite.Find("head/Sprite").gameObject, friendroom.site_userimg[i]);
                    }
                    headsprite.Find("head/wxnick").GetComponent<UILabel>().text = friendroom.site_username[i];
					Main.instance.DealUILabelClamp( headsprite.Find("head/wxnick").GetComponent<UILabel>(), friendroom.site_username[i] , 2);
                    headsprite.Find("head/uid").GetComponent<UILabel>().text = "ID:" + friendroom.site_userid[i];
                    // The owner marker goes on the seat whose user id equals owner_uid.
                    if (friendroom.owner_uid== friendroom.site_userid[i])
                    {
                        headsprite.Find("fanzhu").gameObject.SetActive(true);
                    }
                    else
                    {
                        headsprite.Find("fanzhu").gameObject.SetActive(false);
                    }


                    GameObject winObj = headsprite.Find("score/win").gameObject;
                    GameObject loseObj = headsprite.Find("score/lose").gameObject;
                    winObj.gameObject.SetActive(false);
                    loseObj.gameObject.SetActive(false);
                    
                    // A score of 0 or more goes in the win label and a negative one in the lose
                    // label, so a zero counts as a win. Example: -5 shows "-5" in lose. Both
                    // labels are hidden first so only one is ever visible.
                    if(friendroom.site_score[i]>=0)
                    {
                        winObj.gameObject.SetActive(true);
                        winObj.GetComponent<UILabel>().text = friendroom.site_score[i]+"";
                    }else
                    {
                        loseObj.gameObject.SetActive(true);
                        loseObj.GetComponent<UILabel>().text = friendroom.site_score[i] + "";
                    }
                }
                else
                {
                    headsprite.gameObject.SetActive(false);
                }
            }
        }

        public void Func_CloseFriendScore(GameObject go)
        {
            FriendScoreVar.gameObject.SetActive(false);
        }
        /// <summary>
        /// Stores the room number from the button parameter so the confirm callback knows which
        /// record to remove, then opens a confirm alert. A button with no parameter does nothing.
        /// </summary>
        public void Func_DeleteCurrentRecord(GameObject go)
        {
            if(EffectButtonEvent.Get(go).parameter == null)
            {
                return;
            }
            currentRecoreRoomNumber = EffectButtonEvent.Get(go).parameter.ToString();
			GameFacade.Instance.SendNotification( "AlertMediatorshow_message_public" , new AlertInfo( GATextManager.Instance.GetByID( "350096" ) , GATextManager.Instance.GetByID( "350097" ) , GATextManager.Instance.GetByID( "350098" ) , GATextManager.Instance.GetByID( "350099" ) , Func_AlertCancle_CallBack , Func_AlertConfirm_CallBack, BtnColor.red, BtnColor.green,true ) );
        }


        /// <summary>
        /// On confirm, the room is removed from the client and the list is rebuilt. The rebuild
        /// takes the branch that destroys the extra row, or the empty-list branch. The stored
        /// number is then cleared and the score panel closed.
        /// </summary>
        void Func_AlertConfirm_CallBack()
		{
            if(currentRecoreRoomNumber != string.Empty)
            {
                RenvoVio.BaseCom.FrdCenterClient.ReMoveFriendRoom(currentRecoreRoomNumber);
                Func_ShowFriendRoomList();
                currentRecoreRoomNumber = string.Empty;
                FriendScoreVar.gameObject.SetActive(false);
            }
		}

		void Func_AlertCancle_CallBack()
		{
		}

        /// <summary>
        /// The capture runs as a coroutine on Main.instance so it can wait for the end of the
        /// frame.
        /// </summary>
        public void Func_ShareCurrentRecord(GameObject go)
        {
            Camera tempCamera = FriendScoreVar.Find("camerScore").GetComponent<Camera>();
            Main.instance.StartCoroutine(Func_DelayCaptureCamera(tempCamera, "desktop"));
        }

        /// <summary>
        /// Waiting for end of frame lets rendering finish first. The rect is the full width and the
        /// middle two-thirds of the screen height. Example: at 1920x1080, y is 180 and height is
        /// 720. ReadPixels counts y from the bottom, but the margins are equal, so the same band is
        /// read either way. The PNG is written to the cache path, and the callback gets a success
        /// flag.
        /// </summary>
        IEnumerator Func_DelayCaptureCamera(Camera cam, string act)
        {
            yield return new WaitForEndOfFrame();
            byte[] bytes = Func_CaptureCamera(cam, new Rect(0, Screen.height / 6, Screen.width, Screen.height * 4 / 6));
            string sPhotoCallBackPath = GAManager.SaveImageToCachePath() + "20170616173030" + ".png";
            GAManager.Instance.CoroutineExecute("UploadPng", GAManager.Instance.Func_SavePicture(bytes, sPhotoCallBackPath, Func_SavePhotoDeskTopCallBack ));
        }

        private byte[] Func_CaptureCamera(Camera camera, Rect rect)
        {
            // Renders the camera into a temporary texture the size of the screen, so that the rect
            // lies inside it, and reads the rect back. ReadPixels reads from RenderTexture.active,
            // so the texture must be made active first.
            RenderTexture _targetRT = new RenderTexture(Screen.width, Screen.height, 0);
            camera.targetTexture = _targetRT;
            camera.Render();
            RenderTexture.active = _targetRT;
            // RGB24 drops alpha. The texture size is the rect size truncated to whole pixels.
            Texture2D tempTexture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            tempTexture.ReadPixels(rect, 0, 0);
            tempTexture.Apply();
            // Clearing targetTexture makes the camera render to its normal target again, and
            // clearing active restores the default read target. Destroying the render texture
            // releases it.
            camera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(_targetRT);
            byte[] bytes = tempTexture.EncodeToPNG();
            return bytes;
        }


        /// <summary>
        /// The two alerts share the same title and button text ids and differ only in the message
        /// id, chosen by the save result.
        /// </summary>
        private void Func_SavePhotoDeskTopCallBack(bool state)
        {
            if (state == true)
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160017"), GATextManager.Instance.GetByID("160018"), Func_AlertMatchEnd_CallBack));
            }
            else
            {
                GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160016"), GATextManager.Instance.GetByID("160034"), GATextManager.Instance.GetByID("160018"), Func_AlertMatchEnd_CallBack));
            }
        }

        private void Func_AlertMatchEnd_CallBack()
        {

        }

        /// <summary>
        /// Returns at once if _view is null. Otherwise it hides the refresh button, clears all rows
        /// and hides NoRoom, so only the failure message and reconnect button show. Its loading
        /// indicator is turned off, and Func_ShowFriendRoomList hides this panel again on its next
        /// run.
        /// </summary>
        public void Func_ShowConnectFriendHallFail()
        {
            if (_view == null)
            {
                return;
            }
            FriendPanelVar.Find("GameRoomList/btnFlushRoomList").gameObject.SetActive(false);
            if (ftabRoomGridVar.childCount > 0)
            {
                NGUITools.DestroyChildren(ftabRoomGridVar);
            }
            GameRoomListVar.Find("NoRoom").gameObject.SetActive(false);
            connectFriendHallfailVar.Find("btnReconect").gameObject.SetActive(true);
            connectFriendHallfailVar.Find("Label").gameObject.SetActive(true);
            connectFriendHallfailVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350100");
            Func_ShowConnectFriendHallFailLoading(false);
            connectFriendHallfailVar.gameObject.SetActive(true);
        }
    }
}
