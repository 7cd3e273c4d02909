/*
 * Fills the create-table panel of a friend room with option toggles and manages which club a table
 * is attached to. Each setter finds a toggle by a path built from the major index x, the minor
 * index y and the item z. It writes the same text on the toggle's Background and Checkmark labels,
 * stores an index in a hidden "id" label and attaches click handlers. Func_getClubData fills the
 * cached lists lClubListDataVar and lClubListIDVar. Func_setClub, the pop-up club list and
 * Func_ClubConfirm read those lists by index and write the chosen club into
 * GARoomProxy.ftablesvrinfoVar.iClubID and iClubListIndexVar, while the GPS toggle under
 * tab_special decides whether a club slot may be selected.
 */
using UnityEngine;
using RenvoVio.BaseCom;
namespace PelleVex
{
    /// <summary>
    /// 界面相关的接口，全部在这里完成
    /// </summary>
    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// 添加房费支付方式开关项
        /// </summary>
        /// <param name="x">大类Index</param>
        /// <param name="y">小类Index</param>
        /// <param name="z">菜单Index</param>
        private  void Func_setPayWay(int x, int y, int z)
        {
           // Text keys are looked up by the index from Func_getRealIndexRight, while the scene
           // path still uses x and y directly.
           int lundex = Func_getRealIndexRight(x, y);
            // Both the unchecked and checked labels get the same text, so the option reads the
            // same in either state.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle/" + "Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sArrayCostWayVar[lundex][z]);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sArrayCostWayVar[lundex][z]);
            // The hidden id label holds z as text, so the shared click handler can tell which pay
            // way was pressed.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle/" + "id").GetComponent<UILabel>().text = "" + z;

            // Removing before adding keeps the handler from being attached twice when this setter
            // runs again for the same toggle.
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick -= Func_SelectCostWay;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick += Func_SelectCostWay;

            // The third pay way carries a player count: the first character of its localized text
            // is parsed as a number, e.g. a text starting with "4" adds 4 to lPersonNumVar. A
            // non-digit first character makes Convert.ToInt32 throw, and each call with z equal to
            // 2 appends another entry.
            if(z==2)
            {
                int personNum = System.Convert.ToInt32(GATextManager.Instance.GetByID(textKeyManagerVar.sArrayCostWayVar[lundex][z]).Substring(0, 1));
                lPersonNumVar.Add(personNum);
            }
           // The first pay way hides the tip on click, and every other pay way shows it.
           if(z==0)
           {
               UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick -= Func_HideTip;
               UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick += Func_HideTip;
           }
           else
           {
               UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick -= Func_ShowTip;
               UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab2/" + y + "/" + z + "/Toggle").gameObject).onClick += Func_ShowTip;
           }

           
        }

        /// <summary>
        /// 添加局数与钻石数开关项
        /// </summary>
        /// <param name="x">大类Index</param>
        /// <param name="y">小类Index</param>
        /// <param name="z">item Index</param>
        private  void Func_setRoomPay(int x, int y, int z)
        {
            // Round options come from the server table info at the mapped index rather than from
            // text keys.
            int lundex = Func_getRealIndexRight(x, y);
            // The label is the round count followed by "局", e.g. a part_num_select[z] of 8 gives
            // "8局".
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab3/" + y + "/" + z + "/Toggle/" + "Background/Label").GetComponent<UILabel>().text = friendTableSvrInfolistVar[lundex].part_num_select[z] + "局";
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab3/" + y + "/" + z + "/Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = friendTableSvrInfolistVar[lundex].part_num_select[z] + "局";
            // Stores z so Func_SeletcRoomDiamonds can read which round option was clicked.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab3/" + y + "/" + z + "/Toggle/" + "id").GetComponent<UILabel>().text = "" + z;

            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab3/" + y + "/" + z + "/Toggle").gameObject).onClick -= Func_SeletcRoomDiamonds;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab3/" + y + "/" + z + "/Toggle").gameObject).onClick += Func_SeletcRoomDiamonds;
        }

        /// <summary>
        /// 添加玩法开关项
        /// </summary>
        /// <param name="x">大类Index</param>
        /// <param name="y">小类Index</param>
        /// <param name="z">item Index</param>
        private  void Func_setPlayWay(int x, int y, int z)
        {
            int lundex =  Func_getRealIndexRight(x, y);
            // The name is looked up with the unshifted z, before the offset below changes it.
            string name = GATextManager.Instance.GetByID(textKeyManagerVar.sArraySpecialPlayWayVar[lundex][z]);
            // For x 0 and y 1 the play way toggles start at slot 3, so item 0 is written to toggle
            // 3, item 1 to toggle 4, and so on.
            if (x == 0 && y == 1)//六人跑得快玩法显示特殊处理
            {
                z += 3;
            }
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab1/" + y + "/" + z + "/Toggle/" + "Background/Label").GetComponent<UILabel>().text = name;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab1/" + y + "/" + z + "/Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = name;
            
            // Clicking any play way toggle hides the detail tip.
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab1/" + y + "/" + z + "/Toggle").gameObject).onClick -= Func_HideTip;
            UIEventListener.Get(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab1/" + y + "/" + z + "/Toggle").gameObject).onClick += Func_HideTip;
        }

        /// <summary>
        /// 增加特殊选项item
        /// </summary>
        /// <param name="x">大类Index</param>
        /// <param name="y">小类Index</param>
        private  void Func_setSpecialItem(int x, int y)
        {
            // There is one restriction block per minor index, and this method leaves it inactive.
            GameObject rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_special/" + y).gameObject;
            int lundex = Func_getRealIndexRight(x, y);
            rootGameObject.transform.Find("tabletips").GetComponent<UILabel>().text = "限 制:";
            rootGameObject.SetActive(false);

            rootGameObject.transform.Find("NoItem/" + "Toggle/" + "Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sSpecialItemOneVar[lundex]);
            rootGameObject.transform.Find("NoItem/" + "Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sSpecialItemOneVar[lundex]);
            // The three restriction toggles carry the fixed ids "0", "1" and "2", in the order
            // NoItem, Admission, GPS.
            rootGameObject.transform.Find("NoItem/" + "Toggle/" + "id").GetComponent<UILabel>().text = "0";

            rootGameObject.transform.Find("Admission/" + "Toggle/" + "Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sSpecialItemTwoVar[lundex]);
            rootGameObject.transform.Find("Admission/" + "Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sSpecialItemTwoVar[lundex]);
            rootGameObject.transform.Find("Admission/" + "Toggle/" + "id").GetComponent<UILabel>().text = "1";

            rootGameObject.transform.Find("GPS/" + "Toggle/" + "Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sBeMustOpenGPSVar[lundex]);
            rootGameObject.transform.Find("GPS/" + "Toggle/" + "Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(textKeyManagerVar.sBeMustOpenGPSVar[lundex]);
            rootGameObject.transform.Find("GPS/" + "Toggle/" + "id").GetComponent<UILabel>().text = "2";

            // Only the GPS toggle gets a handler here, so turning it on first checks whether the
            // player has any club.
            UIEventListener.Get(rootGameObject.transform.Find("GPS/Toggle").gameObject).onClick -= Func_CheckClubCount;
            UIEventListener.Get(rootGameObject.transform.Find("GPS/Toggle").gameObject).onClick += Func_CheckClubCount;
        }

        /// <summary>
        /// 创建房间界面选项的详细规则提示窗的弹出与隐藏
        /// </summary>
        /// <param name="go">奇怪的参数，传进来就行了</param>
        /// <param name="pressed">区分按下与放开</param>
        private void Func_OnClickDetailTip(GameObject go, bool pressed)
        {
            // Any open tip is hidden first, so only the detail tip for the current selection can
            // be visible.
            Func_HideTip();
            int itemY = 0;

            GameObject rootGameObject;
            

            // The tip index follows which option in tab1/0 is on: toggle 2 gives tip 2, and any
            // other case falls back to tip 0.
            rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/0/0/Toggle").gameObject;
            if (rootGameObject.GetComponent<UIToggle>().value)
            {
                itemY = 0;
            }
            else 
            {
                rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/0/2/Toggle").gameObject;
                if (rootGameObject.GetComponent<UIToggle>().value)
                {
                    itemY = 2;
                }
                else 
                {
                    itemY = 0;
                }
            }
            // The tip is shown while pressed and hidden on release, so it stays visible only for
            // the length of the hold.
            rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/DetailTip/" + lastfriendtabletypeVar + "/" + itemY).gameObject;
            if (pressed)
            {
                rootGameObject.SetActive(true);
            }
            else 
            {
                rootGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Handler for the GPS toggle. A non-null club list from FrdClub leads to the full check
        /// with b false; otherwise the toggle is turned back off and an "openfriendclub"
        /// notification with 1 is sent.
        /// </summary>
        private void Func_CheckClubCount(GameObject go)
        {
            if (FrdClub.GetClubList() != null)
            {
                Func_CheckClubCount(false);
            }
            else 
            {
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS/Toggle").GetComponent<UIToggle>().Set(false, true);
                GameFacade.Instance.SendNotification("openfriendclub", 1);
            }
        }
        /// <summary>
        /// Re-checks the player's clubs and refreshes the club slots. With no clubs and b false it
        /// shows an alert and turns the GPS toggle off, with no clubs and b true it does nothing,
        /// and with clubs it redraws the slots through Func_setClub.
        /// </summary>
        public void Func_CheckClubCount(bool b)
        {
            // Returns early when the view or the panel is missing, or when no table type is
            // selected, which -1 stands for.
            if (_view == null || FriendPanelVar == null || lastfriendtabletypeVar == -1)
            {
                return;
            }
            // Nothing is redrawn while the create-table part of the panel is hidden.
            if (FriendPanelVar.Find("CreatTable").gameObject.activeSelf == false)
            {
                return;
            }
            // Func_getClubData also fills the cached club lists when they are empty, so it has to
            // run before Func_setClub reads them.
            if (Func_getClubData() == 0)
            {
                if (!b)
                {
                   // The alert's first button calls Func_IKnow and the second calls Func_JoinClub.
                   GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("130232"), GATextManager.Instance.GetByID("130233"), GATextManager.Instance.GetByID("130234"), GATextManager.Instance.GetByID("130235")
                       ,Func_IKnow, Func_JoinClub, BtnColor.red, BtnColor.green, false)); 
                   // The GPS toggle is forced off because there is no club to attach the table to.
                   FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS/Toggle").GetComponent<UIToggle>().Set(false, true);
                   return;
                }
            }
            else
            {
                Func_setClub(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                // The inline area has three slots, so the more-clubs button appears only for four
                // or more clubs.
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_club/Button/Btn_MoreClub").gameObject.SetActive(Func_getClubData() > 3);
            }
        }
        
        /// <summary>
        /// Does nothing; it is only the callback of the alert's first button.
        /// </summary>
        private void Func_IKnow()
        { 
            
        }

        /// <summary>
        /// Opens a second alert whose confirm callback is Func_ShareCardConnfirm.
        /// </summary>
        private void Func_JoinClub()
        {
            GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(
            GATextManager.Instance.GetByID("130228"),
            GATextManager.Instance.GetByID("130229"),
            GATextManager.Instance.GetByID("130230"),
            Func_ShareCardConnfirm,
            true
            ));
        }

        private void Func_ShareCardConnfirm()
        {
            // Sends a notification by name only, with no payload.
            GameFacade.Instance.SendNotification("AgentCodeMediatorshow card");
        }

        /// <summary>
        /// Draws up to three club slots under tab_club for table type x and mode y from the cached
        /// lists.
        /// </summary>
        private void Func_setClub( int x, int y )
        {
            // Negative indices, such as a lastfriendtabletypeVar of -1, leave the slots untouched.
            if (x < 0 || y < 0)
            {
                return;
            }
            if (FriendPanelVar == null)
            {
                return;
            }

            GameObject rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_club/" + y).gameObject;
            rootGameObject.transform.Find("tabletips").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130243");
                       
            if (Func_getClubData() > 0)
            {
                int count = Func_getClubData();
                // With a count of 2, slots 0 and 1 are filled and slot 2 is hidden. With a count
                // of 5 only the first three entries appear here, and the rest are reached through
                // the more-clubs list.
                for (int i = 0; i < 3; i++)
                {
                    if (i >= count)
                    {
                        rootGameObject.transform.Find("" + i).gameObject.SetActive(false);
                        continue;
                    }
                    // Only slot 0 is preselected, and only while the GPS toggle for the same x and
                    // y is on.
                    bool isChoose = i == 0;
                    GameObject clubGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_special/" + y + "/GPS/Toggle").gameObject;
                    // With the GPS toggle off, every slot is unselected and the chosen club is
                    // cleared to ID 0 and index -1.
                    if (!clubGameObject.GetComponent<UIToggle>().value)
                    {
                        isChoose = false;
                        GARoomProxy.ftablesvrinfoVar.iClubID = 0;
                        iClubListIndexVar = -1;
                    }
                    rootGameObject.transform.Find("" + i + "/Toggle").GetComponent<UIToggle>().Set(isChoose, true);
                    // The hidden id label keeps the club ID that Func_signUpClubRoom reads when
                    // the slot is clicked.
                    rootGameObject.transform.Find("" + i + "/Toggle/id").GetComponent<UILabel>().text = "" + lClubListIDVar[i];
                    if (isChoose)
                    {
                        // Selecting slot 0 writes its ID into the table info, so the chosen club
                        // matches what is shown.
                        GARoomProxy.ftablesvrinfoVar.iClubID = System.Convert.ToInt32(lClubListIDVar[i]);
                        iClubListIndexVar = i;
                    }
                    rootGameObject.transform.Find("" + i + "/Toggle/Background/Label").GetComponent<UILabel>().text = lClubListDataVar[i];
                    rootGameObject.transform.Find("" + i + "/Toggle/Checkmark/Label").GetComponent<UILabel>().text = lClubListDataVar[i];

                    UIEventListener.Get(rootGameObject.transform.Find("" + i + "/Toggle").gameObject).onClick -= Func_signUpClubRoom;
                    UIEventListener.Get(rootGameObject.transform.Find("" + i + "/Toggle").gameObject).onClick += Func_signUpClubRoom;

                    rootGameObject.transform.Find("" + i).gameObject.SetActive(true);
                }
            }
            else 
            {
                for (int i = 0; i < 3; i++)
                {
                    rootGameObject.transform.Find("" + i).gameObject.SetActive(false);
                }
            }
            // The slot container is shown even when none of its slots are visible.
            rootGameObject.SetActive(true);
        }

        /// <summary>
        /// go is the clicked slot toggle. Picking a club turns the GPS toggle on and takes the club
        /// ID from that toggle's id label.
        /// </summary>
        private void Func_signUpClubRoom(GameObject go)
        {
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS/Toggle").GetComponent<UIToggle>().Set(true, true);
            GARoomProxy.ftablesvrinfoVar.iClubID = System.Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
        }
        /// <summary>
        /// Sets up the tip button and the more-clubs button of the club area for table type x.
        /// </summary>
        private void Func_setClubBtnAndTip(int x)
        {
            Transform rootTransform = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_club/Button");

            GameObject rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/ClubTip").gameObject;
            rootGameObject.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130224");

            // A copy of the shared ClubTip template is parented under this tab's Button/ClubTip
            // holder and named ClubTip, which is the path Func_ClickClubTip looks up.
            GameObject tipGameObjcet = UnityEngine.Object.Instantiate(rootGameObject) as GameObject;
            tipGameObjcet.name = "ClubTip";
            tipGameObjcet.transform.parent = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_club/Button/ClubTip");
            tipGameObjcet.transform.localPosition = Vector3.zero;
            tipGameObjcet.transform.localScale = Vector3.one;
            tipGameObjcet.SetActive(false);
            GameObject btngo = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_club/Button/Btn_ClubTip").gameObject;
            // onPress fires on both press and release, so the tip is shown only while the button
            // is held.
            UIEventListener.Get(btngo).onPress -= Func_ClickClubTip;
            UIEventListener.Get(btngo).onPress += Func_ClickClubTip;

            rootGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + x + "/tab_club/Button/Btn_MoreClub").gameObject;
            rootGameObject.transform.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130244");
            UIEventListener.Get(rootGameObject).onClick -= Func_ClickClubMore;
            UIEventListener.Get(rootGameObject).onClick += Func_ClickClubMore;
            // Uses the same three-slot limit as Func_CheckClubCount.
            if (Func_getClubData() > 3)
            {
                rootGameObject.SetActive(true);
            }
            else 
            {
                rootGameObject.SetActive(false);
            }
        }

        private void Func_ClickClubTip(GameObject go, bool isOnPress)
        {
            // Finds the tip copy through the button's parent at ClubTip/ClubTip and matches its
            // visibility to the press state.
            go.transform.parent.Find("ClubTip/ClubTip").gameObject.SetActive(isOnPress);
        }
        private void Func_ClickClubMore(GameObject go)
        {
            // The rows are built again on every click, before the panel is shown.
            Func_InitClubList();
            Func_ShowClubList();
        }

        /// <summary>
        /// 俱乐部列表
        /// </summary>
        private void Func_InitClubList()
        {
            // Fills the full club list panel with one row per cached club.
            FriendPanelVar.Find("CreatTable/Panel_MyClubList/Title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130245");

            GameObject rootGo = FriendPanelVar.Find("CreatTable/Panel_MyClubList/CloseBtn").gameObject;
            // The close and accept buttons run their callbacks once their tween finishes, and the
            // close button is also registered with InputMng.
            EffectButtonEvent.Get(rootGo).SetTarget(rootGo);
            EffectButtonEvent.Get(rootGo).SetPlayTweenFinishCallBackWithObj(Func_ClubClose);
            InputMng.instance.Add(rootGo, Func_ClubClose);
            rootGo = FriendPanelVar.Find("CreatTable/Panel_MyClubList/Btn_Accept").gameObject;
            EffectButtonEvent.Get(rootGo).SetTarget(rootGo);
            EffectButtonEvent.Get(rootGo).SetPlayTweenFinishCallBackWithObj(Func_ClubConfirm);

            FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList").GetComponent<UIScrollView>().disableDragIfFits = true;
            FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid").GetComponent<UIGrid>().sorting = UIGrid.Sorting.Custom;
            int count = lClubListDataVar.Count;
            GameObject baseGameObject = FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/BaseObject").gameObject;
            // Each row is a copy of BaseObject named by its index in the cached lists, which is
            // how Func_ClubListChooseIndex, Func_ClubConfirm and Func_HideClubList find it again.
            for (int i = 0; i < count; i++)
            {
                GameObject clubGameObject = UnityEngine.Object.Instantiate(baseGameObject) as GameObject;
                clubGameObject.name = "" + i;
                clubGameObject.transform.parent = FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid");
                clubGameObject.transform.localPosition = Vector3.zero;
                clubGameObject.transform.localScale = Vector3.one;
                clubGameObject.transform.Find("Toggle/id").GetComponent<UILabel>().text = lClubListIDVar[i];
                clubGameObject.transform.Find("Toggle/Background/Label").GetComponent<UILabel>().text = lClubListDataVar[i];
                clubGameObject.transform.Find("Toggle/Checkmark/Label").GetComponent<UILabel>().text = lClubListDataVar[i];
                // Every row starts unchecked, and the row matching the current club is checked
                // after the loop.
                clubGameObject.transform.Find("Toggle").GetComponent<UIToggle>().Set(false, true);

                int clubID = System.Convert.ToInt32(lClubListIDVar[i]);
                // Marks the row whose ID equals the club already set on the table; with no match,
                // iClubListIndexVar keeps its previous value.
                if (GARoomProxy.ftablesvrinfoVar.iClubID == clubID)
                {
                    iClubListIndexVar = i;
                }

                UIEventListener.Get(clubGameObject.transform.Find("Toggle").gameObject).onClick -= Func_ClubListChooseIndex;
                UIEventListener.Get(clubGameObject.transform.Find("Toggle").gameObject).onClick += Func_ClubListChooseIndex;
                clubGameObject.SetActive(true);
            }

            if (iClubListIndexVar >= 0)
            {
                FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid/" + iClubListIndexVar + "/Toggle").GetComponent<UIToggle>().Set(true, true);
            }

            // The grid is repositioned after all rows are added, and the scroll bar is set back to
            // 0.
            FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid").GetComponent<UIGrid>().repositionNow = true;
            FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubListScollBar").GetComponent<UIScrollBar>().value = 0;
        }

        private void Func_ClubListChooseIndex(GameObject go)
        {
            // go is the row's Toggle, so its parent name is the row index given in
            // Func_InitClubList.
            iClubListIndexVar = System.Convert.ToInt32(go.transform.parent.name);
        }

        private void Func_ShowClubList()
        {
            FriendPanelVar.Find("CreatTable/Panel_MyClubList").gameObject.SetActive(true);
        }

        /// <summary>
        /// Destroys the rows built by Func_InitClubList and hides the panel, so the next open
        /// builds a fresh list.
        /// </summary>
        public void Func_HideClubList()
        {
            if (FriendPanelVar == null)
            {
                return;
            }
            Transform gridTransform = FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid");
            if (gridTransform != null)
            {
                int chilCount = gridTransform.childCount;
                // Rows are found by the names "0" up to childCount minus one. Unity's Destroy
                // takes effect later in the frame, and the count is read once before the loop.
                for (int i = 0; i < chilCount; i++)
                {
                    Transform chilTransform = FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid/" + i);
                    if (chilTransform)
                    {
                        MonoBehaviour.Destroy(chilTransform.gameObject);
                    }
                }
            }
            FriendPanelVar.Find("CreatTable/Panel_MyClubList").gameObject.SetActive(false);
        }

        /// <summary>
        /// Applies the club picked in the list to the table.
        /// </summary>
        private void Func_ClubConfirm(GameObject go)
        {
            // With no row picked, the list just closes and the table keeps its current club.
            if (iClubListIndexVar == -1)
            {
                Func_HideClubList();
                return;
            }
            string idStr = FriendPanelVar.Find("CreatTable/Panel_MyClubList/ClubList/Grid/" + iClubListIndexVar + "/Toggle/id").GetComponent<UILabel>().text;
            int id = System.Convert.ToInt32(idStr);
            GARoomProxy.ftablesvrinfoVar.iClubID = id;
            // The chosen club is moved to the front of both lists in step. For example, picking
            // index 4 of five makes it entry 0 and shifts entries 0 to 3 up by one, so it lands in
            // slot 0, the only slot Func_setClub preselects.
            string data = lClubListDataVar[iClubListIndexVar];
            lClubListDataVar.RemoveAt(iClubListIndexVar);
            lClubListDataVar.Insert(0, data);
            string idval = lClubListIDVar[iClubListIndexVar];
            lClubListIDVar.RemoveAt(iClubListIndexVar);
            lClubListIDVar.Insert(0, idval);
            // The GPS toggle must be on before Func_setClub runs, because that method clears the
            // choice when the toggle is off.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS/Toggle").GetComponent<UIToggle>().Set(true, true);
            Func_setClub(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
            // The rows are destroyed only after the chosen row's id label has been read above.
            Func_HideClubList();
        }

        private void Func_ClubClose(GameObject go)
        {
            Func_HideClubList();
        }

        /// <summary>
        /// 获取俱乐部信息，若字符串不为空，则返回字符串的俱乐部信息
        /// </summary>
        /// <returns>-1-未获取到数据（则未请求，不可读取）,0-没有生成俱乐部，大于0-有俱乐部啦</returns>
        private int Func_getClubData()
        {
            // Returns the number of clubs, and when both cached lists are empty it fills them with
            // one display string and one ID per club.
            string str = string.Empty;
            int count = 0;
            PlayerProxy proxy = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            // The locally stored list is keyed by user ID, so each account reads its own entry.
            string clubkey = "local club list" + proxy.MyInfo.UserIDVar;
            if (PlayerPrefs.HasKey(clubkey))
            {
                str = PlayerPrefs.GetString(clubkey);
                // Entries are split on the separator literal. An empty stored string still splits
                // into one part, so the check below resets the count to 0 and clears both lists.
                string[] s = str.Split(new string[] { "/DaPai8Club" }, System.StringSplitOptions.None);
                count = s.Length;
                if (string.IsNullOrEmpty(str))
                {
                    count = 0;
                    lClubListDataVar.Clear();
                    lClubListIDVar.Clear();
                }
                // Lists that already hold entries are kept as they are and only empty lists are
                // refilled, so an order set by Func_ClubConfirm survives later calls.
                if (count > 0 && lClubListDataVar.Count == 0 && lClubListIDVar.Count == 0)
                {
                    lClubListDataVar.Clear();
                    lClubListIDVar.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        str = s[i];
                        lClubListDataVar.Add(str);
                        // The ID is the text between the first "(" and the first ")", e.g.
                        // "(123)name" gives "123". An entry without a ")" makes Substring throw.
                        int s1 = str.IndexOf("(");
                        int s2 = str.IndexOf(")");
                        str = str.Substring(s1 + 1, s2 - s1 - 1);
                        lClubListIDVar.Add(str);
                    }
                }
            }
            else if (FrdClub.GetClubList() == null)
            {
                count = 0;
            }
            else
            {
                count = FrdClub.GetClubList().Count;
                if (count > 0 && lClubListDataVar.Count == 0 && lClubListIDVar.Count == 0)
                {
                    lClubListDataVar.Clear();
                    lClubListIDVar.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        FrdClubObj obj = FrdClub.GetClubList()[i];
                        // Display strings are built as "(" + club name + ")" + owner name, and IDs
                        // come from club_id.
                        str = "(" + obj.club_name + ")" + obj.owner_name;
                        lClubListDataVar.Add(str);
                        lClubListIDVar.Add("" + (obj.club_id));
                    }
                }
            }
            return count;
        }

        private void Func_setClubShowOrHide()
        {
            GameObject clubGameObject = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS").gameObject;
            GameObject clubgoItem = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_club/" + friendTableChooseModeIndexVar).gameObject;
            // When text entry 260045 equals "0", both the GPS toggle and the whole club area are
            // hidden; any other value shows them.
            if (GATextManager.Instance.GetByID("260045").Equals("0"))
            {
                clubGameObject.SetActive(false);
                // The club slot's parent is the tab_club node, so its slots and its button row are
                // hidden or shown together.
                clubgoItem.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                clubGameObject.SetActive(true);
                clubgoItem.transform.parent.gameObject.SetActive(true);
            }
        }
        /// <summary>
        ///  显示开房规则详情
        /// </summary>
        /// <param name="go"></param>
        private void Func_ShowRule(GameObject go)
        {
            // Forwards the click unchanged to Func_ShowRuleHelp.
            Func_ShowRuleHelp(go);            
        }
    }
}
