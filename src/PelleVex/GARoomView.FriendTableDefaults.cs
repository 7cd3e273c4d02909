/*
 * Fills in the friend-table creation panel. It applies a comma-separated preset to the toggles,
 * labels and shared selection fields of the current game type and mode, steps through the Di
 * values, switches game types, and keeps dependent option toggles linked. The fields
 * lastfriendtabletypeVar and friendTableChooseModeIndexVar choose every UI path under
 * CreatTable/MainBK/Detail. Func_getRealIndexRight maps that pair to the index used in diVar,
 * lIteratorVar and lDefaultDiVar. Func_SelectGameMode sets the type and picks a mode toggle before
 * calling Func_SelectFriendGameID. The Di arrows and Func_SelectGameDefault share lIteratorVar, so
 * the arrows step on from wherever the preset left the position.
 */
using System;
using UnityEngine;
using RenvoVio.BaseCom;
using XLua;


namespace PelleVex
{
    public partial class GARoomView : GAViewBase
    {
        /// <summary>
        /// Applies the preset string s to the panel of the current type and mode. The layout of s,
        /// read from the end, is: option numbers, cost way, part, then NoItem, Admission and GPS
        /// flags. For example, "3,5,1,2,1,0,1" has 7 fields, so icostWayStep is 2. Options 3 and 5
        /// check toggles 2 and 4, cost way 1 checks toggle 0 and part 2 checks toggle 1. NoItem is
        /// on, Admission is off and GPS is on. lPlayWayVar ends as [3,5,1,2]. When b is true, the
        /// built-in default Di is used instead of the saved one.
        /// </summary>
        void Func_SelectGameDefault(string sGameid, string s, bool b)
        {
            Debug.LogWarning("s = ========================= " + s + "gameid = " + sGameid);
            // This index selects the per-type-and-mode entry in diVar, lDefaultDiVar and
            // lIteratorVar. The same call is repeated later as rightindex, so both give the same
            // value.
            int iIndext = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
            int i = 0;
            int num = 3;
            string[] sarray = s.Split(new char[1] { ',' });
            int icostWayStep = 0;
            // Option numbers fill the fields before the last five, so their count is Length - 5.
            // With 5 or fewer fields there are no options, and the cost way and part come from
            // fields 0 and 1.
            if (sarray.Length >= 6) {
                icostWayStep = sarray.Length - 5;
            }
            // Shows only the tab_special and tab_club child that matches the chosen mode and hides
            // its siblings. The third child (i == 2) is used only by the special three-item type.
            // Types at or above iSpecialIndexVar touch only child 0.
            for (i = 0; i < num; i++) {
                if (lastfriendtabletypeVar != textKeyManagerVar.iSpecialThreeItemsIndexVar && i == (num - 1)) {
                    continue;
                }else if (lastfriendtabletypeVar >= textKeyManagerVar.iSpecialIndexVar && i > 0) {
                   continue ;
                }
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + i).gameObject.SetActive(i == friendTableChooseModeIndexVar ? true : false);
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_club/" + i).gameObject.SetActive(i == friendTableChooseModeIndexVar ? true : false);
            }

            // The last three fields are read as on/off flags, and any nonzero value turns the
            // toggle on.
            int vi = Convert.ToInt32(sarray[sarray.Length - 3]);

            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/NoItem/Toggle").GetComponent<UIToggle>().value = vi != 0 ? true : false;
            vi = Convert.ToInt32(sarray[sarray.Length - 2]);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/Admission/Toggle").GetComponent<UIToggle>().value = vi != 0 ? true : false;
            vi = Convert.ToInt32(sarray[sarray.Length - 1]);
            // GPS is forced off whenever Func_getClubData returns 0, whatever the preset says.
            if (Func_getClubData() == 0)
            {
                vi = 0;
            }
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab_special/" + friendTableChooseModeIndexVar + "/GPS/Toggle").GetComponent<UIToggle>().value = vi != 0 ? true : false;
            // The club widgets are refreshed here, after the special toggles are set and before
            // the Di and option toggles are rebuilt.
            Func_setClub(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
            Func_setClubBtnAndTip(lastfriendtabletypeVar);
            Func_setClubShowOrHide();


            int j = 0;
            int curDi = 0;
            int rightindex = 0;

            // The Di value comes from the defaults when b is set. Otherwise it comes from the
            // value saved under "last friend table di" plus the index, and falls back to the
            // default if nothing is saved.
            if (b)
            {
                curDi = lDefaultDiVar[iIndext];
            }
            else
            {
                rightindex = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                if (PlayerPrefs.HasKey("last friend table di" + rightindex))
                {
                    curDi = PlayerPrefs.GetInt("last friend table di" + rightindex);
                }
                else {
                    curDi = lDefaultDiVar[iIndext];
                }
            }

            // Moves the shared iterator to the position of curDi in the allowed Di list, so the
            // left and right arrows step from it. If curDi is not in the list, lIteratorVar keeps
            // its old position, but the label still shows curDi.
            foreach (var l in diVar[iIndext])
            {
                if (l == curDi)
                {
                    lIteratorVar[iIndext] = j;
                    break;
                }
                j++;
            }
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab0/DiFen/Label").GetComponent<UILabel>().text = curDi.ToString();
            // lPlayWayVar is rebuilt from scratch. It collects the option numbers in preset order
            // and then appends the cost way and part.
            lPlayWayVar.Clear();
            // Clears all three part toggles, then checks the one matching the preset. The preset
            // value is 1-based, so 1 maps to toggle 0. partSelectVar keeps the same 0-based value.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab3/" + friendTableChooseModeIndexVar + "/0/Toggle").GetComponent<UIToggle>().Set(false,true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab3/" + friendTableChooseModeIndexVar + "/1/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab3/" + friendTableChooseModeIndexVar + "/2/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab3/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[icostWayStep +1])-1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
            partSelectVar = Convert.ToInt32(sarray[icostWayStep + 1]) - 1;
            // The cost-way toggles are reset the same way. payCostwayVar is set before
            // Func_SelectCostWay is called with the checked toggle's object.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab2/" + friendTableChooseModeIndexVar + "/0/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab2/" + friendTableChooseModeIndexVar + "/1/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab2/" + friendTableChooseModeIndexVar + "/2/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab2/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[icostWayStep]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
            payCostwayVar = Convert.ToInt32(sarray[icostWayStep]) - 1;
            Func_SelectCostWay(FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab2/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[icostWayStep]) - 1) + "/Toggle").gameObject);

            // Each game id first clears its own range of option toggles and then checks the
            // toggles named by the preset. Ids that are not listed get no option toggles changed
            // and add no option numbers to lPlayWayVar.
            switch (sGameid)
            {
                case "hhmj":
                case "lrmcmj":
                    // Clears toggles 0 to 12. The "mcmj" test cannot match inside this case, so no
                    // index is remapped here.
                    for (i = 0; i < 13; i++)
                    {
                        int itoggleindex = i;
                        if (sGameid.Equals("mcmj")) {
                            if (i < 2) {
                                itoggleindex = i + 10;
                            }
                        }
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    // Each option number is 1-based, so option 4 checks toggle 3 and adds 4 to
                    // lPlayWayVar.
                    for (i = 0; i < icostWayStep; i++)
                    {
                        int itoggleindex = Convert.ToInt32(sarray[i]) - 1;
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "mcmj":
                    // For this id, loop positions 0 and 1 become toggles 10 and 11. The clear pass
                    // therefore covers toggles 2 to 14, and toggles 10 and 11 are cleared twice.
                    for (i = 0; i < 15; i++)
                    {
                        int itoggleindex = i;
                        if (sGameid.Equals("mcmj"))
                        {
                            if (i < 2)
                            {
                                itoggleindex = i + 10;
                            }
                        }
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    // The same remap applies to preset options. Option 1 checks toggle 10, option
                    // 2 checks toggle 11 and option 3 checks toggle 2. lPlayWayVar still receives
                    // the raw option number.
                    for (i = 0; i < icostWayStep; i++)
                    {
                        int itoggleindex = Convert.ToInt32(sarray[i]) - 1;
                        if (sGameid.Equals("mcmj"))
                        {
                            if (itoggleindex < 2)
                            {
                                itoggleindex += 10;
                            }
                        }
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "ysmj":
                case "lrysmj":
                    for (i = 0; i < 14; i++)
                    {
                        int itoggleindex = i;
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        int itoggleindex = Convert.ToInt32(sarray[i]) - 1;
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex+ "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "lrmj":
                    // Only toggles 3 to 6 are cleared for this id, while preset options can check
                    // any index.
                    for (i = 0; i < 4; i++)
                    {
                        int itoggleindex = i + 3;
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + itoggleindex + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }

                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "jzd":
                    for (i = 0; i < 6; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    // Toggle 2 controls children 3 to 5 and tabletips_top. When toggle 2 is
                    // checked they are shown. When it is unchecked, toggle 3 is checked and then
                    // all of them are hidden. Func_HideTip(GameObject) repeats this rule when the
                    // user clicks the item.
                    if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + 2 + "/Toggle").GetComponent<UIToggle>().value)
                    {
                        for (i = 3; i < 6; i++)
                        {
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i).gameObject.SetActive(true);
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + "tabletips_top").gameObject.SetActive(true);
                        }
                    }
                    else {
                        for (i = 3; i < 6; i++)
                        {
                            if (i == 3)
                            {
                                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                            }
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i).gameObject.SetActive(false);
                            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + "tabletips_top").gameObject.SetActive(false);
                        }
                    }
                    break;
                case "jzdfive":
                    for (i = 0; i < 3; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "jzdfour":
                    for (i = 0; i < 5; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "ddz":
                    for (i = 0; i < 6; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "tdhmj":
                    for (i = 0; i < 2; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
                case "wangsan":
                    for (i = 0; i < 5; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }
                    for (i = 0; i < icostWayStep; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + (Convert.ToInt32(sarray[i]) - 1) + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                        lPlayWayVar.Add(Convert.ToInt32(sarray[i]));
                    }
                    break;
               
            }
            // The cost way and part are appended last as raw 1-based numbers, after any option
            // numbers.
            lPlayWayVar.Add(Convert.ToInt32(sarray[icostWayStep]));
            lPlayWayVar.Add(Convert.ToInt32(sarray[icostWayStep + 1]));

            // A tip is shown only for a cost way other than the first (0-based index above 0).
            if (payCostwayVar>0) {
                Func_ShowTip(payCostwayVar);
            }
        }

        /// <summary>
        /// Tints the arrow's background while it is held. On release it restores white and steps
        /// the Di position back by one, wrapping to the end. With 4 values and position 0, the new
        /// position is 3, and the label shows diVar[index][3]. The tip is hidden on both press and
        /// release.
        /// </summary>
        void Func_ChangeDiLeft(GameObject go, bool isPress) {
            if (isPress)
            {
                go.transform.parent.Find("Background").GetComponent<UISprite>().color = new Color(1.0f, 235 / 255f, 142 / 255f);
            }
            else {
                go.transform.parent.Find("Background").GetComponent<UISprite>().color = Color.white;
                int iRindex = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                // lIteratorVar is shared with Func_SelectGameDefault and Func_ChangeDiRight, so
                // the step starts from the last preset or arrow position.
                lIteratorVar[iRindex]--;
                if (lIteratorVar[iRindex] < 0) {
                    lIteratorVar[iRindex] = diVar[iRindex].Count - 1;
                }
                int i = diVar[iRindex][lIteratorVar[iRindex]];
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab0/DiFen/Label").GetComponent<UILabel>().text = i.ToString();
            }
            Func_HideTip();
        }
        /// <summary>
        /// Works like Func_ChangeDiLeft but moves forward. With 4 values and position 3, the
        /// position wraps to 0.
        /// </summary>
        void Func_ChangeDiRight(GameObject go, bool isPress) {

            if (isPress)
            {

                go.transform.parent.Find("Background").GetComponent<UISprite>().color = new Color(1.0f, 235 / 255f, 142 / 255f);
            }
            else {
                go.transform.parent.Find("Background").GetComponent<UISprite>().color = Color.white;
                int iRindex = Func_getRealIndexRight(lastfriendtabletypeVar, friendTableChooseModeIndexVar);
                lIteratorVar[iRindex]++;
                if (lIteratorVar[iRindex] >= diVar[iRindex].Count) {
                    lIteratorVar[iRindex] = 0;
                }
                int i = diVar[iRindex][lIteratorVar[iRindex]];
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab0/DiFen/Label").GetComponent<UILabel>().text = i.ToString();
                go.transform.parent.Find("Background").GetComponent<UISprite>().color = Color.white;
            }
            Func_HideTip();
        }

        /// <summary>
        /// Switches to the game type named by the clicked item's parent, then checks a mode toggle
        /// in that type's tab0 and passes it to Func_SelectFriendGameID.
        /// </summary>
        void Func_SelectGameMode(GameObject go) {
            string gameid = go.transform.Find("id").GetComponent<UILabel>().text;

            int i = 0;
            // Hides Detail children 0 through Count - 6 of friendTableSvrInfolistVar. With 9
            // entries, children 0 to 3 are hidden.
            int num = friendTableSvrInfolistVar.Count - 5;
            for (i = 0; i < num; i++)
            {
                FriendPanelVar.Find("CreatTable/MainBK/Detail/" + i).gameObject.SetActive(false);
            }

            // The parent object's name must be an integer. Convert.ToInt32 throws on anything
            // else. The value becomes the current type and the Detail child to show.
            int parse = Convert.ToInt32(go.transform.parent.name);

            lastfriendtabletypeVar = parse;
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + parse).gameObject.SetActive(true);

            // The detail-tip button appears only for the two type indices in
            // iArrayDetailTipIndexVar.
            if (parse == textKeyManagerVar.iArrayDetailTipIndexVar[0] || parse == textKeyManagerVar.iArrayDetailTipIndexVar[1])
            {
                FriendPanel_BtnDetailTipVar.gameObject.SetActive(true);
            }
            else
            {
                FriendPanel_BtnDetailTipVar.gameObject.SetActive(false);
            }

            // A per-type switch string of "-1" lets the saved mode under "last friend table mode"
            // override the configured default. Any other value always uses the configured default.
            string gameconfig = GATextManager.Instance.GetByID(textKeyManagerVar.sArrayDefaultModeOnOffVar[parse]);
            string[] choosemodeList = GATextManager.Instance.GetByID(textKeyManagerVar.sDefaultModeValueVar).Split(new char[]{ ';'});
            // Both mode toggles are cleared before the chosen one is checked, so only one is left
            // on.
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + parse + "/tab0/0/Toggle").GetComponent<UIToggle>().Set(false, true);
            FriendPanelVar.Find("CreatTable/MainBK/Detail/" + parse + "/tab0/1/Toggle").GetComponent<UIToggle>().Set(false, true);
            GameObject defaultModeToggle = null;
            // The mode list is split on ';' and indexed by type + 1, and each entry is 1-based.
            // For example, with list "x;2;1" and type 0, entry 1 is "2", so mode toggle 1 is
            // chosen.
            int defaultindex=Convert.ToInt32(choosemodeList[parse+1])-1;
           
            if (gameconfig.Equals("-1"))
            {
                if (PlayerPrefs.HasKey("last friend table mode" + lastfriendtabletypeVar))
                {   
                    defaultindex = PlayerPrefs.GetInt("last friend table mode" + lastfriendtabletypeVar);
                }
            }
            defaultModeToggle = FriendPanelVar.Find("CreatTable/MainBK/Detail/" + parse + "/tab0/" + defaultindex + "/Toggle").gameObject;
            if (defaultModeToggle != null)
            {
                defaultModeToggle.GetComponent<UIToggle>().Set(true, true);
                Func_SelectFriendGameID(defaultModeToggle);
            }

           
           
        
        }

        /// <summary>
        /// Calls Func_SetFriendKeyCode with true.
        /// </summary>
        public void Func_ShowKeyCode() {
            Func_SetFriendKeyCode(true);
        }

        void Func_InitKeyCode() {
            Func_InputKeyCodeReinput();
        }

        void Func_CloseTableCode(GameObject go) {
            Func_SetFriendTable(false);
        }

        /// <summary>
        /// The clicked object's parent name must parse as an integer. That number is passed to the
        /// Func_ShowTip(int) overload.
        /// </summary>
        void Func_ShowTip(GameObject go) {

            int tmp = Convert.ToInt32(go.transform.parent.name);
            Func_ShowTip(tmp);
        }

        /// <summary>
        /// Keeps linked option toggles consistent after a click, then hides the tip. The clicked
        /// item is identified by its parent object's name.
        /// </summary>
        void Func_HideTip(GameObject go) {

            int i = 0;
            // This applies only to the special three-item type in the JZD mode, when the clicked
            // item is iSpecialItemIndexVar. It reapplies the rule from Func_SelectGameDefault:
            // checking toggle 2 shows children 3 to 5 and tabletips_top, and unchecking it hides
            // them.
            if (lastfriendtabletypeVar == textKeyManagerVar.iSpecialThreeItemsIndexVar
                && friendTableChooseModeIndexVar == textKeyManagerVar.iModeJZDIndexVar && go.transform.parent.name.Equals("" + textKeyManagerVar.iSpecialItemIndexVar))
            {

                if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + 2 + "/Toggle").GetComponent<UIToggle>().value)
                {
                    for (i = 3; i < 6; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i).gameObject.SetActive(true);
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + "tabletips_top").gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (i = 3; i < 6; i++)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + i).gameObject.SetActive(false);
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + "tabletips_top").gameObject.SetActive(false);
                    }
                }
            }

            // For this type, item [1] depends on item [0]. Unchecking item [0] also unchecks item
            // [1]. Checking item [1] also checks item [0]. The same pair of toggles can therefore
            // never end with [1] on and [0] off.
            if (lastfriendtabletypeVar == textKeyManagerVar.iYanShanWangSanIndexVar )
            {
                if (go.transform.parent.name.Equals("" + textKeyManagerVar.iSpecialItemsIndexVar[0]))
                {
                    if (!FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + textKeyManagerVar.iSpecialItemsIndexVar[0] + "/Toggle").GetComponent<UIToggle>().value)
                    {
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + textKeyManagerVar.iSpecialItemsIndexVar[1] + "/Toggle").GetComponent<UIToggle>().Set(false, true);
                    }

                }
                else if (go.transform.parent.name.Equals("" + textKeyManagerVar.iSpecialItemsIndexVar[1]))
                {
                    if (FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + textKeyManagerVar.iSpecialItemsIndexVar[1] + "/Toggle").GetComponent<UIToggle>().value)
                        FriendPanelVar.Find("CreatTable/MainBK/Detail/" + lastfriendtabletypeVar + "/tab1/" + friendTableChooseModeIndexVar + "/" + textKeyManagerVar.iSpecialItemsIndexVar[0] + "/Toggle").GetComponent<UIToggle>().Set(true, true);
                }
            }
			// Whichever branch ran, the tip is hidden at the end through the overload that takes
			// no arguments.
			Func_HideTip();
        }

      
    }
}
