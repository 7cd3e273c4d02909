/*
 * Holds per-seat banker values and the local player's banker selection. Func_InitBanker and
 * Func_InitBankerTwo parse a prefixed comma string into four or two seats, replace BankerInfos and
 * notify the seat info display. Func_UpdateMsg stores the wait state, wait time and set from a
 * server message, keeps six extra fields when the set is "2", and on state "0" hides player info
 * and shows the banker setting view. Func_GetString renders one seat's nonzero values as tagged
 * text, and SendBankInfo joins CurSelect into an "I"-prefixed action for GameClient.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PelleVex;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;

namespace CalneLor
{
    public class GABankerInfo
    {
        public GAPlayerSite _site;
        private string _zuo = string.Empty;
        private string _la = string.Empty;
        private string _pao = string.Empty;
        private string _ti = string.Empty;
        /// <summary>
        /// Parameters come in the order zuo, pao, ti, la, which is also each seat's field order in
        /// the init messages.
        /// </summary>
        public GABankerInfo(GAPlayerSite site, string zuo, string pao, string ti,string la)
        {
            this._site = site;
            this._zuo = zuo;
            this._la = la;
            this._pao = pao;
            this._ti = ti;
        }

        public string Zuo
        {
            get { return this._zuo; }
        }

        public string La
        {
            get { return this._la; }
        }

        public string Pao
        {
            get { return this._pao; }
        }

        public string Ti
        {
            get { return this._ti; }
        }
    }

    public class GABankerProxy : Proxy
    {
        public new const string NAME = "BankerProxy";
        /// <summary>
        /// Wait state, set and wait time are overwritten by each Func_UpdateMsg call.
        /// </summary>
        public string _curWaitState = string.Empty;
        public string _curSet = string.Empty;
        public int _curWaitTime;
        private Dictionary<GAPlayerSite, GABankerInfo> _bankerInfos;
        private Dictionary<GAPlayerSite, string> selectState;
        private List<int> _curSelect;
        /// <summary>
        /// Three values each, from message fields 3 to 5 and 6 to 8.
        /// </summary>
        public List<string> _laMsg;
        public List<string> _laState;

        public GABankerProxy()
            : base(NAME)
        {
            this._bankerInfos = new Dictionary<GAPlayerSite, GABankerInfo>();
            this.selectState = new Dictionary<GAPlayerSite, string>();
            this._curSelect = new List<int>();
            this._laMsg = new List<string>();
            this._laState = new List<string>();
        }

        public Dictionary<GAPlayerSite, GABankerInfo> BankerInfos { get { return _bankerInfos; } }

        public Dictionary<GAPlayerSite, string> SelectState { get { return selectState; } }

        /// <summary>
        /// Inserts or overwrites, so each seat holds only its latest state.
        /// </summary>
        public void Func_AddSelectState(GAPlayerSite playerSite, string val) 
        {
            if (selectState.ContainsKey(playerSite)) 
            {
                selectState[playerSite] = val;
            } 
            else 
            {
                selectState.Add(playerSite, val);
            }
        }

        /// <summary>
        /// Keyed by info._site; a later info for the same seat replaces the earlier one.
        /// </summary>
        public void Func_AddBankerInfo(GABankerInfo info) 
        {
            if (_bankerInfos.ContainsKey(info._site))
            {
                _bankerInfos[info._site] = info;
            }
            else 
            {
                _bankerInfos.Add(info._site, info);
            }
        }

        public void Func_UpdateMsg(string msg) 
        {
            // Layout: state, wait time, set, then six more fields when set is "2"; e.g.
            // "1,15,2,a,b,c,x,y,z" gives state "1", time 15, _laMsg a,b,c and _laState x,y,z.
            string[] splitMsg = msg.Split(',');
            this._curWaitState = splitMsg[0];
            this._curWaitTime = Convert.ToInt32(splitMsg[1]);
            this._curSet = splitMsg[2];
            // For state "-1" or any set other than "2", the previous _laMsg and _laState stay as
            // they were.
            if (!splitMsg[0].Equals("-1")&&this._curSet.Equals("2")) 
            {
                this._laMsg.Clear();
                this._laMsg.Add(splitMsg[3]);
                this._laMsg.Add(splitMsg[4]);
                this._laMsg.Add(splitMsg[5]);
                this._laState.Clear();
                this._laState.Add(splitMsg[6]);
                this._laState.Add(splitMsg[7]);
                this._laState.Add(splitMsg[8]);
            }
            if (splitMsg[0].Equals("0")) 
            {
                SendNotification("DeskPlayerInfoMediatorhide info");
                SendNotification("SetBankerMediatorshow");
            }
        }

        /// <summary>
        /// 选择加注的数值
        /// </summary>
        /// <value>The cur select value.</value>
        public List<int> CurSelect
        {
            get { return this._curSelect; }
            set { this._curSelect = value;}
        }

        /// <summary>
        /// 初始化庄家信息
        /// </summary>
        /// <param name="msg">Message.</param>
        public void Func_InitBanker(string msg) 
        {
            // Drops the one-character prefix; at least 16 fields must follow, four per seat in the
            // order MySite, Right, Opposite, Left.
            msg = msg.Substring(1);
            string[] userInfoMsgs = msg.Split(',');
            // Clearing first keeps seats missing from this message from lingering.
            BankerInfos.Clear();
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.MySite,userInfoMsgs[0],userInfoMsgs[1],userInfoMsgs[2],userInfoMsgs[3]));
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Right,userInfoMsgs[4],userInfoMsgs[5],userInfoMsgs[6],userInfoMsgs[7]));
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Opposite,userInfoMsgs[8],userInfoMsgs[9],userInfoMsgs[10],userInfoMsgs[11]));
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Left,userInfoMsgs[12],userInfoMsgs[13],userInfoMsgs[14],userInfoMsgs[15]));
            SendNotification("DeskPlayerInfoMediatorupdate banker info");
        }

        /// <summary>
        /// Two-seat form: eight fields, first group for MySite and second for Opposite.
        /// </summary>
        public void Func_InitBankerTwo(string msg) 
        {
            msg = msg.Substring(1);
            string[] userInfoMsgs = msg.Split(',');
            BankerInfos.Clear();
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.MySite,userInfoMsgs[0],userInfoMsgs[1],userInfoMsgs[2],userInfoMsgs[3]));
            Func_AddBankerInfo(new GABankerInfo(GAPlayerSite.Opposite,userInfoMsgs[4],userInfoMsgs[5],userInfoMsgs[6],userInfoMsgs[7]));
            SendNotification("DeskPlayerInfoMediatorupdate banker info");
        }

        /// <summary>
        /// Non-banker text shows Pao, Ti and La, banker text shows Zuo, Pao and Ti; "0" values are
        /// skipped, e.g. Pao "2", Ti "0", La "1" gives "    跑：[9f8345]2[-]    拉：[9f8345]1[-]". The
        /// seat must be in BankerInfos or the indexer throws KeyNotFoundException.
        /// </summary>
        public string Func_GetString(GAPlayerSite site,bool isBanker) 
        {
            string msg = string.Empty;
            if (!isBanker) 
            {
                if (!_bankerInfos[site].Pao.Equals("0"))
                {
                    msg = "    跑：[9f8345]" + _bankerInfos[site].Pao + "[-]";
                }
                if (!_bankerInfos[site].Ti.Equals("0"))
                {
                    msg = msg + "    提：[9f8345]" + _bankerInfos[site].Ti + "[-]";
                }
                if (!_bankerInfos[site].La.Equals("0"))
                {
                    msg = msg + "    拉：[9f8345]" + _bankerInfos[site].La + "[-]";
                }
            }
            else 
            {
                if (!_bankerInfos[site].Zuo.Equals("0"))
                {
                    msg = "    座：[9f8345]" + _bankerInfos[site].Zuo + "[-]";
                }
                if (!_bankerInfos[site].Pao.Equals("0"))
                {
                    msg = msg + "    跑：[9f8345]" + _bankerInfos[site].Pao + "[-]";
                }
                if (!_bankerInfos[site].Ti.Equals("0"))
                {
                    msg = msg + "    提：[9f8345]" + _bankerInfos[site].Ti + "[-]";
                }
            }
            return msg;
        }


        /// <summary>
        /// One value is sent bare, several are comma-joined with the trailing comma cut, e.g. [1,3]
        /// with set "2" sends "I21,3"; an empty CurSelect adds nothing after the set.
        /// </summary>
        public void SendBankInfo() 
        {
            string selectMsg = string.Empty;
            if (this._curSelect.Count == 1) 
            {
                int da = this._curSelect[0];
                selectMsg = da.ToString();
            }
            else 
            {
                foreach (int dd in this._curSelect) 
                {
                    selectMsg = selectMsg + dd.ToString() + ",";
                }
                int len = selectMsg.Length;
                if (selectMsg.EndsWith(","))
                {
                    selectMsg = selectMsg.Remove(len - 1);
                }
            }
            Common.GAGameProxy gameProxy = Facade.RetrieveProxy("GameProxy") as Common.GAGameProxy;
            // At friend tables the set is forced to "1" and stays so in _curSet.
            if (gameProxy.IsFriendTable) 
            {
                this._curSet = "1";
            }
            string msg = "I" + this._curSet + selectMsg;
            GameClient.sendPlayAction(msg);
        }
    }
}
