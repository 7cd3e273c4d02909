/*
 * Runs per-seat GPS warning widgets on a game table. Each child of the view is named with a seat
 * number and holds yellow and red lights plus left and right tip panels. SetParnet moves a child
 * under a seat object and stores a GPSwarning record keyed by seat. ActiveSite and FlushPlayer
 * switch seats on or off and then call UpdataWarning. UpdataWarning lights yellow for a player
 * with no location and otherwise runs CheckWarning, which lights red when the pairwise distance
 * records hold any warnings. Out removes a departing seat from the other records. SetWarningPart
 * fills the tip panel with either the no-signal text or the names of nearby players.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
namespace PelleVex
{
    public class GPSView:GAViewBase
    {
        public delegate void PressBtnWarning(GameObject go ,bool ispress);
        /// <summary>
        /// Keyed by seat number, and each record's _nSite equals its key because SetParnet stores
        /// them that way.
        /// </summary>
        protected Dictionary<int, GPSwarning> _GPSwarningVar;
        protected Dictionary<int, int> _Show_siteVar;
        public GPSView(UIAsset asset)
            : base(asset)
        {
           
            _GPSwarningVar = new Dictionary<int, GPSwarning>();
            _Show_siteVar = new Dictionary<int, int>();
        }
        public event PressBtnWarning pressBtnWarningVar;
        protected override void Func_InitView()
        {
            base.Func_InitView();
            // Every child of the view must contain Effect_light_yellow and Effect_light_red, or
            // Find returns null and reading .gameObject throws.
            for(int i=0;i<_view.transform.childCount;i++)
            {
                GameObject root = _view.transform.GetChild(i).gameObject;
                UIEventListener.Get(root.transform.Find("Effect_light_yellow").gameObject).onPress += PressBtnBoxEvent;
                UIEventListener.Get(root.transform.Find("Effect_light_red").gameObject).onPress += PressBtnBoxEvent;
            }
        }
        public void SetParnet(GameObject sObj, string sInfo)
        {
            // sInfo is "seat,side": "2,0" attaches seat 2 with its tips on the left, and any other
            // second field such as "2,1" uses the right tip.
            string[] sSplit = sInfo.Split(new char[1] { ',' });
            int insite = Convert.ToInt32(sSplit[0]);
            // The call is ignored when no child is named after the seat.
            if (GetGameobject(insite) == null)
                return;
            GameObject obj = GetGameobject(insite);
            obj.transform.parent = sObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            GPSwarning temp = new GPSwarning();
            temp._target = obj;
            temp._Yellow_light = obj.transform.Find("Effect_light_yellow").transform;
            temp._Red_light = obj.transform.Find("Effect_light_red").transform;
            temp._Tip_left = obj.transform.Find("Tip_Left").transform;
            temp._Tip_right = obj.transform.Find("Tip_Right").transform;
            temp._bleft = (sSplit[1] == "0" ? true : false);
            temp._bActive = false;
            temp._bOpen = false;
            temp._nSite = insite;
            temp._target.gameObject.SetActive(true);
            // Calling again for the same seat replaces the record, so its active flag, open flag
            // and stored pairs start fresh.
            if (!_GPSwarningVar.ContainsKey(insite))
            {
                _GPSwarningVar.Add(insite, temp);
            }
            else
            {
                _GPSwarningVar[insite] = temp;
            }
        }
        private GameObject GetGameobject(int nIndex)
        {
            for (int i = 0; i < _view.transform.childCount; i++)
            {
                GameObject obj =(_view.transform.GetChild(i).gameObject);
                // Child names are parsed as integers, so a child with a non-numeric name throws a
                // FormatException here.
                if(nIndex == Convert.ToInt32(obj.name))
                {
                    return _view.transform.GetChild(i).gameObject;
                }
            }
            return null;
        }
        /** 
         *@brief 按了预警按键
        */
        protected void PressBtnBoxEvent(GameObject go, bool press)
        {
            if (go != null)
            {
                this.pressBtnWarningVar(go,press);
            }
        }
        /** 
         *@brief
        根据桌面上有几人显示当前物体或不显示(含自己)
        */
        public void ActiveSite(int nsite, bool bActive)
        {
            // Unknown seats are ignored and cause no refresh.
            if (_GPSwarningVar.ContainsKey(nsite))
            {
                _GPSwarningVar[nsite]._bActive = bActive;
                UpdataWarning();
            }
        }
        /** 
         *@brief 
          刷新指定位置玩家
        */
        public void FlushPlayer(string sSites,bool bActive)
        {
            // sSites is a comma list such as "1,3,", which affects seats 1 and 3; empty entries
            // and unknown seats are skipped, and one refresh follows in every case.
            string[] sSplit = sSites.Split(new char[1] { ',' });
            foreach (string sitTemp in sSplit)
            {
                if (!string.IsNullOrEmpty(sitTemp) && _GPSwarningVar.ContainsKey(Convert.ToInt32(sitTemp)))
                    _GPSwarningVar[Convert.ToInt32(sitTemp)]._bActive = bActive;
            }
            UpdataWarning();
        }
        //更新告警处理
        private void UpdataWarning()
        {
            // Values are GPSwarning objects, so their fields can change during this loop without
            // changing the dictionary itself. Active seats with a player get their lights
            // recomputed, and inactive seats are passed to Out.
            foreach(KeyValuePair<int,GPSwarning> iterCheck in _GPSwarningVar)
            {
                GPSwarning gpsCheck = iterCheck.Value;
                if(gpsCheck!=null)
                {
                    if(gpsCheck._bActive)
                    {
                        TableSite player = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gpsCheck._nSite);
                        if (player != null)
                        {
                            string[] sSplit = player.m_player.gps_info.Split(new char[1] { ',' });
                            // Counts as "no location" when the first two fields are both "0", or
                            // when the whole string is exactly "1,0,0"; the yellow light is shown
                            // and the red one hidden.
                            if ((sSplit[0] == "0" && sSplit[1] == "0") || player.m_player.gps_info == "1,0,0")
                            {
                                OnOffLight(gpsCheck._Yellow_light.gameObject, true);
                                OnOffLight(gpsCheck._Red_light.gameObject, false);
                            }
                            else
                            {
                                CheckWarning(gpsCheck._nSite,player.m_player.gps_info,iterCheck);
                                OnOffLight(gpsCheck._Yellow_light.gameObject, false);
                            }
                        }
                       
                    }
                    else
                    {
                        Out(gpsCheck._nSite);
                    }
                }
            }
        }

        /// <summary>
        /// Compares one active seat against every other active seat that it does not already report
        /// through HaveSame. It uses gps_info fields 1 and 2 as the two coordinates on each side.
        /// Only in room type 5, and only with a GPS_proxy registered, does it record the result and
        /// set the lights.
        /// </summary>
        public void CheckWarning(int nSite,string gps_info,KeyValuePair<int, GPSwarning> iterCheck)
        {
            foreach (KeyValuePair<int, GPSwarning> iterWarning in _GPSwarningVar)
            {
                GPSwarning gpsWarning = iterWarning.Value;
                if(gpsWarning!=null && gpsWarning._bActive && gpsWarning._nSite!=nSite && !iterCheck.Value.HaveSame(gpsWarning._nSite))
                {
                    TableSite player = TableMessageEvent.m_gameTable.GetTableSiteByDSite(gpsWarning._nSite);
                    if (player != null)
                    {
                        string[] sSplit = player.m_player.gps_info.Split(new char[1] { ',' });
                        // A partner is skipped when either of its coordinate fields is "0", so no
                        // distance is computed against a player with no position.
                        if (sSplit[1] != "0" && sSplit[2] != "0")
                        {
                            string[] sOne = gps_info.Split(new char[1] { ',' });
                            string[] sTwo = player.m_player.gps_info.Split(new char[1] { ',' });
                            double dis = GPSManager.Instance.GetDistance(
                                    Convert.ToDouble(sOne[1]), Convert.ToDouble(sOne[2]), Convert.ToDouble(sTwo[1]), 
                                    Convert.ToDouble(sTwo[2]));
                        
                            GameRoom room = GameClient.GetCurGameRoom();

                            if(room!=null && room.room_Type == 5)
                            {
                                GPS_proxy gps_proxy = GameFacade.Instance.RetrieveProxy("GPS_proxy") as GPS_proxy;

                                if(gps_proxy!=null)
                                {
                                    int nTemp = 0;
                                    // With safe_distance 100, a distance of 80 gives true (a
                                    // warning) and a distance of 120 gives false; both results are
                                    // passed to add for the partner seat.
                                    bool bReportWarning = (dis <= gps_proxy.safe_distance ? true : false);
                                    iterCheck.Value.add(bReportWarning, gpsWarning._nSite, player.m_player.username);
                                    nTemp = iterCheck.Value.WarningCount();
                                    // The red light follows whether the seat has any stored
                                    // warnings, and the yellow light is cleared because this seat
                                    // has a position.
                                    bool bRed = (nTemp != 0 ? true : false);
                                    if (nTemp != 0)
                                    {
                                        OnOffLight(iterCheck.Value._Red_light.gameObject, bRed);
                                    }
                                    else
                                    {
                                        OnOffLight(iterCheck.Value._Red_light.gameObject, bRed);
                                    }
                                    OnOffLight(iterCheck.Value._Yellow_light.gameObject, false);

                                }
                            }
                        }

                    }
                }
            }
        }
        //刷新发送警告的状态
        public void Out(int nSite)
        {
            // For a seat that has left, every other record that still lists it gets add(false,
            // nSite, empty name). Such a record turns off both of its lights when its warning
            // count falls to zero. The departing seat's own record loses both lights, has its tips
            // hidden, and is cleared.
            foreach (KeyValuePair<int, GPSwarning> iterwarning in _GPSwarningVar)
            {
                if (iterwarning.Value != null && iterwarning.Value._nSite != nSite && iterwarning.Value.HaveSame(nSite))
                {
                    iterwarning.Value.add(false, nSite, string.Empty);
                    if (iterwarning.Value.WarningCount() == 0)
                    {
                        OnOffLight(iterwarning.Value._Red_light.gameObject, false);
                        OnOffLight(iterwarning.Value._Yellow_light.gameObject, false);
                        // This hides the tip panel of the departing seat nSite, not the tip panel
                        // of the record being updated.
                        HidePart(nSite);
                    }
                    TableSite player = TableMessageEvent.m_gameTable.GetTableSiteByDSite(iterwarning.Key);
                    if (player != null)
                    {
                        string[] sSplit = player.m_player.gps_info.Split(new char[1] { ',' });
                        // The same no-location test as in UpdataWarning, which puts the remaining
                        // player's yellow light back on.
                        if ((sSplit[0] == "0" && sSplit[1] == "0") || player.m_player.gps_info == "1,0,0")
                        {
                            OnOffLight(iterwarning.Value._Yellow_light.gameObject, true);
                            OnOffLight(iterwarning.Value._Red_light.gameObject, false);
                        }
                    }
                }
                else
                {
                    if(iterwarning.Value._nSite == nSite)
                    {
                        OnOffLight(iterwarning.Value._Yellow_light.gameObject, false);
                        OnOffLight(iterwarning.Value._Red_light.gameObject, false);
                        HidePart(nSite);
                        iterwarning.Value.ClearaLL();
                    }
                }
            }
        }
        //设置两种状态位置
        public void OnOffLight(GameObject gameObject,bool bOn)
        {
            if (gameObject != null)
                gameObject.SetActive(bOn);
        }
        //隐藏提示框
        public void HidePart(int nSite)
        {
            // Hides the seat's tip panel on its configured side, together with each of the panel's
            // direct children.
            if (_GPSwarningVar.ContainsKey(nSite) && _GPSwarningVar[nSite]._nSite == nSite)
            {
                
                Transform target = null;
                if (_GPSwarningVar[nSite]._bleft)
                {
                    target = _GPSwarningVar[nSite]._Tip_left;
                }
                else
                {
                    target = _GPSwarningVar[nSite]._Tip_right;
                }
                target.gameObject.SetActive(false);
                for (int i = 0; i < target.transform.childCount; i++)
                {
                    GameObject child = target.transform.GetChild(i).gameObject;
                    child.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Only resets the open flag, and only when the seat is active and go is visible, so a
        /// later SetWarningPart with bOpen true is not stopped by its same-state check.
        /// </summary>
        public void SetWarningClose(GameObject go,int nSite)
        {
            if(_GPSwarningVar.ContainsKey(nSite) && _GPSwarningVar[nSite]._nSite == nSite)
            {
                if(_GPSwarningVar[nSite]._bActive && go.activeInHierarchy)
                {
                    _GPSwarningVar[nSite]._bOpen = false;
                }
            }
        }
        public void SetWarningPart(GameObject go, int nSite, bool byellow, bool bOpen)
        {
            if (_GPSwarningVar.ContainsKey(nSite) && _GPSwarningVar[nSite]._nSite == nSite)
            {
                if (_GPSwarningVar[nSite]._bActive && go.activeInHierarchy)
                {
                    // Asking for the state the panel already has does nothing.
                    if (_GPSwarningVar[nSite]._bOpen == bOpen)
                        return;
                    // The warning count picks the panel variant: 2 warnings show Object_player2
                    // and fill Lab_player1 and Lab_player2.
                    int nSame = _GPSwarningVar[nSite].WarningCount();
                    Transform target = null;
                    if (_GPSwarningVar[nSite]._bleft)
                    {
                        target = _GPSwarningVar[nSite]._Tip_left;
                    }
                    else
                    {
                        target = _GPSwarningVar[nSite]._Tip_right;
                    }
                    target.gameObject.SetActive(bOpen);
                    // The yellow case shows the no-signal panel with its localized text. When
                    // opening while warnings exist, it hides the Object_player panel for the
                    // current count.
                    if (byellow)
                    {
                        string sShow = GATextManager.Instance.GetByID("130179");
                        target.transform.Find("Object_NoSignal").gameObject.SetActive(bOpen);
                        UILabel lableNosignal = target.transform.Find("Object_NoSignal").transform.Find("Label").GetComponent<UILabel>();
                        lableNosignal.text = sShow;
                        if (bOpen && nSame != 0)
                        {
                            target.transform.Find("Object_player" + nSame).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (bOpen)
                        {
                            target.transform.Find("Object_NoSignal").gameObject.SetActive(false);
                        }
                        string sShow = GATextManager.Instance.GetByID("130180");
                        // The red case opens the player panel for the current count, so
                        // Object_player0 must exist when the count is zero.
                        Transform root = target.transform.Find("Object_player" + nSame).transform;
                        root.gameObject.SetActive(bOpen);
                        UILabel tttttLabe = root.transform.Find("Lab_alert").GetComponent<UILabel>();
                        tttttLabe.text = sShow;

                        for (int i = 0; i < nSame; i++)
                        {
                            string sNameTemp = _GPSwarningVar[nSite].PlayerName(i);
                            string sShowTemp = "与";
                            int nLength = sNameTemp.Length;
                            // Names longer than 3 characters are cut to 3 and followed by "...",
                            // so "Alexander" shows as the prefix plus "Ale..." while "Bo" stays
                            // whole.
                            if (nLength > 3)
                            {
                                sNameTemp = sNameTemp.Substring(0, 3);
                                sShowTemp += sNameTemp;
                                sShowTemp += "...";
                            }
                            else
                            {
                                sShowTemp += sNameTemp;
                            }
                            UILabel lab_PlayerName  = root.transform.Find("Lab_player" + (i + 1)).GetComponent<UILabel>();
                            lab_PlayerName.text = sShowTemp;
                        }
                    }
                    // The new open state is stored only after the panel has been updated, and the
                    // same-state check above reads it.
                    _GPSwarningVar[nSite]._bOpen = bOpen;
                }
            }
        }
        /// <summary>
        /// Hides every seat's widget but leaves the active, open and warning state untouched.
        /// </summary>
        public void OffUI()
        {
            foreach(KeyValuePair<int, GPSwarning> temp in _GPSwarningVar)
            {
                GPSwarning tempSwarning = temp.Value;
                if(tempSwarning!=null)
                {
                    tempSwarning._target.gameObject.SetActive(false);
                }
            }

        }
    }
}
