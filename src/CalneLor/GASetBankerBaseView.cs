/*
 * Runs the stake-selection overlay shown before a mahjong round. It shows one choice panel
 * (banker, non-banker, friend-table or la options) based on proxy state, runs a countdown, and
 * reports the player's pick as a list of ints through dBanker. Func_InitView must run after
 * construction and before any other call, because it resolves the proxies, panel transforms and
 * per-seat Element slots. Once the local choice is made, by click or by the auto timer, _isSelect
 * turns true. That single flag stops the countdown, makes the auto picks no-ops and lets queued
 * per-seat results from ReceiveZuoLaPaoTiInfo be drawn. Func_ShowInfo later schedules HideView,
 * which clears the seat bubbles and fires alertFinish.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelleVex;
using Common;

namespace CalneLor
{
    /// <summary>
    /// Not a MonoBehaviour, so it borrows Main.instance to run coroutines and Main.updateEvent for
    /// per-frame progress updates.
    /// </summary>
    public class GASetBankerBaseView
    {
        /// <summary>
        /// 玩家设置后回调
        /// </summary>
        public System.Action<List<int>> dBanker;
        /// <summary>
        /// Raised by HideView after the seat bubbles are cleared; that is the delayed step
        /// scheduled by Func_ShowInfo.
        /// </summary>
        public System.Action alertFinish;
        /// <summary>
        /// Widgets of one seat's status bubble. pos is the anchor Func_SetPosition aligns the title
        /// and message against, and it is shown alone, with no text, while that seat is still
        /// choosing.
        /// </summary>
        public class Element
        {
            public Transform parent;
            public UISprite bg;
            public UILabel title;
            public UILabel msg;
            public Transform pos;
        }
        /// <summary>
        /// The four choice panels; Func_ShowUI activates one per round. Each has a "progress" bar
        /// and a "progress/Label" child that the countdown writes to.
        /// </summary>
        private Transform _normal;
        private Transform _normalFriend;
        private Transform _banker;
        private Transform _labanker;
        /// <summary>
        /// _wait holds the final result bubbles and _waiting the pending or preview ones. Both have
        /// children named "0", "1", ... by seat index.
        /// </summary>
        private Transform _wait;
        private Transform _waiting;

        private GAMahjongGameProxy _gProxy;
        private GAGameProxy gameProxy;
        private GABankerProxy _proxy;
        /// <summary>
        /// Every hide path also sets this flag, so it doubles as the stop signal for the countdown
        /// coroutine and the auto-pick callbacks, and it gates Func_ShowTip.
        /// </summary>
        private bool _isSelect = false;//是否已选择
        private float _time = 1;//状态显示时间
        private float _curTime = 1;//当前剩余时间
        private float _curStartTime = 0.0f;//当前开始时间
        /// <summary>
        /// Set when Func_ShowUI runs before a game room exists; only Func_InitView reads it,
        /// replaying Func_ShowUI once.
        /// </summary>
        private bool _isShow = false;
        /// <summary>
        /// Indexed by seat number: waits[i] and waitings[i] are the bubbles built from the children
        /// named i.
        /// </summary>
        private List<Element> waits = new List<Element>();
        private List<Element> waitings = new List<Element>();
        /// <summary>
        /// Result strings of the form "seat,type,..." held until the local choice is made, then
        /// drained in arrival order by Func_ShowTip.
        /// </summary>
        private Queue<string> messages = new Queue<string>();

        private GameObject _view;
        /// <summary>
        /// Only finds and hides the "setbanker" child; the proxies and panels stay null until
        /// Func_InitView.
        /// </summary>
        public GASetBankerBaseView(Transform root)
        {
            _view = root.Find("setbanker").gameObject;
            _view.SetActive(false);
        }

        /// <summary>
        /// Binds every button of a panel to one handler per panel; the handler tells the buttons
        /// apart by GameObject name.
        /// </summary>
        public void Func_InitView()
        {
            _proxy = (GameFacade.Instance.RetrieveProxy("BankerProxy")) as GABankerProxy;
            _gProxy = (GameFacade.Instance.RetrieveProxy("MahjongGameProxy")) as GAMahjongGameProxy;
            gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

            _normal = _view.transform.Find("normal");
            _normal.gameObject.SetActive(false);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_pao10").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_pao20").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_liang5").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_sa5").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_liang10").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normal.Find("btn_none").gameObject, true, Func_ClickXian);

            _normalFriend = _view.transform.Find("normalfriend");
            // The pao0..pao2 values are not fixed: Func_ShowUI relabels these buttons from
            // GetPaos, and Func_ClickXian reads the value back from the same index.
            EffectButtonEvent.SetButtonCallBack(_normalFriend.Find("btn_pao0").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normalFriend.Find("btn_pao1").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normalFriend.Find("btn_pao2").gameObject, true, Func_ClickXian);
            EffectButtonEvent.SetButtonCallBack(_normalFriend.Find("btn_none").gameObject, true, Func_ClickXian);
            
            _banker = _view.transform.Find("banker");
            _banker.gameObject.SetActive(false);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_zuo10").gameObject, true, Func_ClickZhuang);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_zuo20").gameObject, true, Func_ClickZhuang);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_zuo30").gameObject, true, Func_ClickZhuang);
            // A btn_sa5 also exists in _normal but is bound to Func_ClickXian, so the same name
            // sends [10,0,5] here and [10,5] there.
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_lia5").gameObject, true, Func_ClickZhuang);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_sa5").gameObject, true, Func_ClickZhuang);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_lia10").gameObject, true, Func_ClickZhuang);
            EffectButtonEvent.SetButtonCallBack(_banker.Find("btn_sa10").gameObject, true, Func_ClickZhuang);

            _labanker = _view.transform.Find("labanker");
            _labanker.gameObject.SetActive(false);
            EffectButtonEvent.SetButtonCallBack(_labanker.Find("btn_la18").gameObject, true, Func_ClickLa);
            EffectButtonEvent.SetButtonCallBack(_labanker.Find("btn_la64").gameObject, true, Func_ClickLa);
            EffectButtonEvent.SetButtonCallBack(_labanker.Find("btn_bula").gameObject, true, Func_ClickLa);
            EffectButtonEvent.SetButtonCallBack(_labanker.Find("btn_la128").gameObject, true, Func_ClickLa);

            _wait = _view.transform.Find("wait");
            _wait.gameObject.SetActive(false);
            _waiting = _view.transform.Find("waiting");
            _waiting.gameObject.SetActive(false);

            // Cleared first so a second Func_InitView call rebuilds the slots instead of appending
            // duplicates.
            waits.Clear();
            waitings.Clear();
            // Iterates _wait's child count and looks up the same index in _waiting, so _waiting
            // needs at least as many children. List position equals child name, which the
            // seat-indexed lookups rely on.
            for (int i = 0; i < _wait.childCount; i++)
            {
                Element element = new Element();
                element.parent = _wait.Find(i.ToString());
                element.parent.gameObject.SetActive(false);
                element.bg = element.parent.Find("bg").GetComponent<UISprite>();
                element.title = element.parent.Find("Label_title").GetComponent<UILabel>();
                element.msg = element.parent.Find("Label_msg").GetComponent<UILabel>();
                element.pos = element.parent.Find("pos");
                waits.Add(element);

                Element element1 = new Element();
                element1.parent = _waiting.Find(i.ToString());
                element1.parent.gameObject.SetActive(false);
                element1.bg = element1.parent.Find("bg").GetComponent<UISprite>();
                element1.title = element1.parent.Find("Label_title").GetComponent<UILabel>();
                element1.msg = element1.parent.Find("Label_msg").GetComponent<UILabel>();
                element1.pos = element1.parent.Find("pos");
                waitings.Add(element1);
            }

            // Replays a Func_ShowUI that was deferred for lack of a room. The flag is cleared
            // first so that call can set it again if the room is still missing.
            if (_isShow)
            {
                _isShow = false;
                Func_ShowUI();
            }
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void Func_ShowUI()
        {
            if (_view == null)
            {
                return;
            }
            RenvoVio.BaseCom.GameRoom roomInfo = RenvoVio.BaseCom.GameClient.GetCurGameRoom();

            // Returns before touching the proxies, leaving the view as it was until a later
            // Func_InitView replays the show.
            if (_view == null || roomInfo == null)
            {
                _isShow = true;
                return;
            }
            _view.SetActive(true);
            // Resetting the flag re-arms the auto-pick callbacks and the countdown for this round.
            _isSelect = false;

            int time = _proxy._curWaitTime;
            string set = _proxy._curSet;

            _wait.gameObject.SetActive(false);
            _waiting.gameObject.SetActive(false);

            // Friend tables always use _normalFriend. Otherwise _curSet "0" shows the banker panel
            // with a banker auto-pick, "1" the normal panel, and any other value the la panel. All
            // cases except the banker one auto-pick 0.
            if (gameProxy.IsFriendTable)
            {
                _normalFriend.gameObject.SetActive(true);
                string[] strsPaos = GetPaos;
                // Hides all three pao buttons first, then shows one per GetPaos entry. With two
                // entries btn_pao2 stays hidden; with an empty array no pao button is shown.
                for (int i = 0; i < 3; i++)
                {
                    Transform item = _normalFriend.Find("btn_pao" + i);
                    item.gameObject.SetActive(false);
                }
                if (strsPaos != null)
                {
                    for (int i = 0; i < strsPaos.Length; i++)
                    {
                        Transform item = _normalFriend.Find("btn_pao" + i);
                        item.gameObject.SetActive(true);
                        item.Find("Label").GetComponent<UILabel>().text = "跑" + strsPaos[i];
                    }
                }

                // Two timers of the same length: the coroutine only animates the countdown, while
                // CoroutineManager fires the auto-pick, which does nothing if the player already
                // chose.
                Main.instance.StartCoroutine(Func_WaitForTime(time));
                PelleVex.CoroutineManager.Instance.Play(time, Func_AutoXian);
            }
            else if (set.Equals("0"))
            {
                Main.instance.StartCoroutine(Func_WaitForTime(time));
                PelleVex.CoroutineManager.Instance.Play(time, Func_AutoZhuang);
                _banker.gameObject.SetActive(true);
            }
            else if (set.Equals("1"))
            {
                _normal.gameObject.SetActive(true);
                Main.instance.StartCoroutine(Func_WaitForTime(time));
                PelleVex.CoroutineManager.Instance.Play(time, Func_AutoXian);
            }
            else
            {
                Func_InitLa();
                _labanker.gameObject.SetActive(true);
                Main.instance.StartCoroutine(Func_WaitForTime(time));
                PelleVex.CoroutineManager.Instance.Play(time, Func_AutoXian);
            }

        }

        /// <summary>
        /// Recomputed on each read. It takes the second entry of the friend table's special play
        /// ways (0 when the list has fewer than two), maps 4, 5 or 6 to a comma-separated text
        /// resource, and returns an empty array for any other value.
        /// </summary>
        private string[] GetPaos
        {
            get
            {
                string[] paos = new string[0];
                List<int> spePlayWays = RenvoVio.BaseCom.FriendTable.GetSpePlayWays();
                int zFrom = 0;
                if (spePlayWays != null && spePlayWays.Count > 1)
                {
                    zFrom = spePlayWays[1];
                }
                switch (zFrom)
                {
                    case 4:
                        paos = GATextManager.Instance.GetByID("280133").Split(',');
                        break;
                    case 5:
                        paos = GATextManager.Instance.GetByID("280134").Split(',');
                        break;
                    case 6:
                        paos = GATextManager.Instance.GetByID("280135").Split(',');
                        break;
                }

                return paos;
            }
        }

        /// <summary>
        /// 初始化拉
        /// </summary>
        private void Func_InitLa()
        {
            if (_view == null)
            {
                return;
            }
            // Each la button is shown only when the matching _laState entry is "1" and is labelled
            // from _laMsg at the same index; both arrays need at least three entries.
            Transform btn_la18 = _labanker.Find("btn_la18");
            Transform btn_la64 = _labanker.Find("btn_la64");
            Transform btn_la128 = _labanker.Find("btn_la128");

            btn_la18.gameObject.SetActive(_proxy._laState[0].Equals("1"));
            UILabel l = btn_la18.Find("Label").GetComponent<UILabel>();
            l.text = "拉" + _proxy._laMsg[0];
            btn_la64.gameObject.SetActive(_proxy._laState[1].Equals("1"));
            UILabel l1 = btn_la64.Find("Label").GetComponent<UILabel>();
            l1.text = "拉" + _proxy._laMsg[1];
            btn_la128.gameObject.SetActive(_proxy._laState[2].Equals("1"));
            UILabel l2 = btn_la128.Find("Label").GetComponent<UILabel>();
            l2.text = "拉一半" + _proxy._laMsg[2];
        }
        #region 事件处理
        /// <summary>
        /// 自动庄
        /// </summary>
        void Func_AutoZhuang()
        {
            // Runs from the CoroutineManager timer; the flag check makes it a no-op after a manual
            // pick or any hide.
            if (_isSelect)
            {
                return;
            }
            if (dBanker != null && _view != null)
            {
                _isSelect = true;
                // The auto banker pick is a single 10, the same list btn_zuo10 sends.
                List<int> data = new List<int>();
                data.Add(10);
                dBanker(data);
                Func_ShowWaitingTip();
            }
        }
        /// <summary>
        /// 自动闲
        /// </summary>
        void Func_AutoXian()
        {
            if (_isSelect)
            {
                return;
            }
            if (dBanker != null && _view != null)
            {
                _isSelect = true;
                List<int> data = new List<int>();
                // The auto non-banker pick sends 0, the same as btn_none or btn_bula.
                data.Add(0);
                dBanker(data);
                Func_ShowWaitingTip();
            }
        }
        /// <summary>
        /// 点击庄
        /// </summary>
        void Func_ClickZhuang(GameObject go)
        {
            List<int> data = new List<int>();
            // The button name selects the list: single picks send one number and combined picks
            // three, e.g. btn_lia10 sends [10,0,10]. A name not listed sends an empty list.
            switch (go.name)
            {
                case "btn_zuo10":
                    data.Add(10);
                    break;
                case "btn_zuo20":
                    data.Add(20);
                    break;
                case "btn_zuo30":
                    data.Add(30);
                    break;
                case "btn_lia5":
                    data.Add(5);
                    data.Add(0);
                    data.Add(5);
                    break;
                case "btn_sa5":
                    data.Add(10);
                    data.Add(0);
                    data.Add(5);
                    break;
                case "btn_lia10":
                    data.Add(10);
                    data.Add(0);
                    data.Add(10);
                    break;
                case "btn_sa10":
                    data.Add(20);
                    data.Add(0);
                    data.Add(10);
                    break;
            }
            // Unlike the auto picks, clicks do not check _isSelect. The waiting tip is drawn even
            // with no callback attached, but then _isSelect stays false and queued results are not
            // drained.
            if (dBanker != null)
            {
                _isSelect = true;
                dBanker(data);
            }
            Func_ShowWaitingTip();
        }
        /// <summary>
        /// 点击闲
        /// </summary>
        void Func_ClickXian(GameObject go)
        {
            List<int> data = new List<int>();
            // Combined picks send two values here, e.g. btn_liang10 sends [10,10]. Friend-table
            // buttons parse the GetPaos entry at their own index, so the label shown and the value
            // sent come from the same text.
            switch (go.name)
            {
                case "btn_pao10":
                    data.Add(10);
                    break;
                case "btn_pao20":
                    data.Add(20);
                    break;
                case "btn_liang5":
                    data.Add(5);
                    data.Add(5);
                    break;
                case "btn_sa5":
                    data.Add(10);
                    data.Add(5);
                    break;
                case "btn_liang10":
                    data.Add(10);
                    data.Add(10);
                    break;
                case "btn_none":
                    data.Add(0);
                    break;
                case "btn_pao0":
                    data.Add(Convert.ToInt32(GetPaos[0]));
                    break;
                case "btn_pao1":
                    data.Add(Convert.ToInt32(GetPaos[1]));
                    break;
                case "btn_pao2":
                    data.Add(Convert.ToInt32(GetPaos[2]));
                    break;
            }
            if (dBanker != null)
            {
                _isSelect = true;
                dBanker(data);
            }
            Func_ShowWaitingTip();
        }
        /// <summary>
        /// 点击拉
        /// </summary>
        void Func_ClickLa(GameObject go)
        {
            List<int> data = new List<int>();
            string name = go.name;
            int la = 0;
            // The three la buttons send the _laMsg value at their index parsed as an int, the same
            // text Func_InitLa put on their labels. Any other button, such as btn_bula, sends 0.
            if (name.Equals("btn_la18"))
            {
                la = Convert.ToInt32(_proxy._laMsg[0]);
                data.Add(la);
            }
            else if (name.Equals("btn_la64"))
            {
                la = Convert.ToInt32(_proxy._laMsg[1]);
                data.Add(la);
            }
            else if (name.Equals("btn_la128"))
            {
                la = Convert.ToInt32(_proxy._laMsg[2]);
                data.Add(la);
            }
            else
            {
                data.Add(0);
            }
            if (dBanker != null)
            {
                _isSelect = true;
                dBanker(data);
            }
            Func_ShowWaitingTip();
        }

        #endregion

        /// <summary>
        /// 显示已经选择的状态
        /// </summary>
        public void Func_ShowWaitingTip()
        {
            // Draws one bubble per seat in _proxy.SelectState: seats still choosing get an empty
            // pending bubble, and seats with a recorded choice get a semi-transparent preview.
            // Results already queued are then drawn by Func_ShowTip.
            GAMahjongGameProxy proxy = (GameFacade.Instance.RetrieveProxy("MahjongGameProxy")) as GAMahjongGameProxy;
            // Compared with each seat below to mark the banker's row as type 0 and the others as
            // type 1.
            GAPlayerSite bankerSite = proxy.BankerPositiion;

            _view.SetActive(true);
            _waiting.gameObject.SetActive(true);
            _wait.gameObject.SetActive(true);

            // Indexes waits and waitings by the raw site number, unlike Func_ShowTip, which remaps
            // the seat through GetSeat.
            foreach (KeyValuePair<GAPlayerSite, string> kv in _proxy.SelectState)
            {
                int key = (int)kv.Key;
                waits[key].parent.gameObject.SetActive(false);
                // Status values "8" and "9" both mean still choosing. The bubble shows only the
                // pos marker, at a fixed width of 127 and full opacity.
                if (kv.Value == "8" || kv.Value == "9")
                {//正在选择
                    Element element = waitings[key];

                    element.bg.gameObject.SetActive(true);
                    element.parent.gameObject.SetActive(true);
                    element.msg.gameObject.SetActive(false);
                    element.title.gameObject.SetActive(false);
                    element.pos.gameObject.SetActive(true);
                    element.bg.width = 127;

                    UIPanel panel = element.parent.GetComponent<UIPanel>();
                    if (panel != null) panel.alpha = 1;
                    continue;
                }
                GABankerInfo bankerInfo = null;
                // A seat whose status is neither 8 nor 9 but has no BankerInfos entry gets no
                // bubble at all.
                if (!_proxy.BankerInfos.ContainsKey(kv.Key)) continue;
                bankerInfo = _proxy.BankerInfos[kv.Key];

                // Builds the "seat,type,zuo,pao,ti" format that ReceiveZuoLaPaoTiInfo also
                // delivers, so both paths share Func_ShowZuoLaPaoTiInfo.
                string message = key + ",";
                if (bankerInfo.La != string.Empty)
                {
                    if (bankerSite == kv.Key)
                    {
                        message += "0,";
                    }
                    else
                    {
                        message += "1,";
                    }
                    message += bankerInfo.Zuo + "," + bankerInfo.Pao + "," + bankerInfo.Ti;
                }
                else
                {
                    // This branch appends only one field after the type, so the message has three
                    // fields. Func_ShowZuoLaPaoTiInfo reads infos[3] and infos[4] only when they
                    // are present.
                    message += "2,";
                    message += bankerInfo.La;
                }

                Element element1 = waitings[key];
                element1.bg.gameObject.SetActive(true);
                element1.parent.gameObject.SetActive(true);
                element1.msg.gameObject.SetActive(true);
                element1.title.gameObject.SetActive(true);
                element1.pos.gameObject.SetActive(false);
                UIPanel panel1 = element1.parent.GetComponent<UIPanel>();
                // Alpha 0.35 marks this as a preview; Func_ShowTip later hides this pending slot
                // and draws the final result in the waits slot.
                if (panel1 != null) panel1.alpha = 0.35f;
                Func_ShowZuoLaPaoTiInfo(element1, message);
            }

            // Drains any results that arrived before the local choice, now that _isSelect may be
            // true.
            Func_ShowTip();
        }

        /// <summary>
        /// 隐藏 界面
        /// </summary>
        public void Func_Hide()
        {
            // _normal doubles as an initialised check, since Func_InitView assigns all panels
            // together.
            if (_normal != null)
            {
                _normalFriend.gameObject.SetActive(false);
                _normal.gameObject.SetActive(false);
                _banker.gameObject.SetActive(false);
                _labanker.gameObject.SetActive(false);
                _wait.gameObject.SetActive(false);
                _waiting.gameObject.SetActive(false);
                // Setting the flag stops the countdown coroutine at its next tick and turns a
                // pending auto-pick into a no-op.
                _isSelect = true;
            }

            if (_view != null)
            {
                _view.SetActive(false);
            }
        }

        /// <summary>
        /// 关闭下注界面
        /// </summary>
        public void Func_HideBankerWindow()
        {
            // Hides only the choice panels; the bubbles and the root view stay as they are.
            if (_normal != null)
            {
                _normalFriend.gameObject.SetActive(false);
                _normal.gameObject.SetActive(false);
                _banker.gameObject.SetActive(false);
                _labanker.gameObject.SetActive(false);
                _isSelect = true;
            }
        }

        public void ReceiveZuoLaPaoTiInfo(string info)
        {
            // Queued rather than drawn, so other seats' results stay hidden until this player has
            // chosen; Func_ShowTip decides.
            messages.Enqueue(info);
            Func_ShowTip();
        }
        private void Func_ShowTip()
        {
            // With nothing chosen yet, messages stay queued; Func_ShowWaitingTip calls this again
            // after the choice.
            if (_isSelect)
            {
                while (messages.Count > 0)
                {
                    string message = messages.Dequeue();
                    string[] infos = message.Split(',');
                    // Each result hides that seat's pending bubble and draws the final one in
                    // waits.
                    int site = GetSeat(infos[0]);
                    waitings[site].parent.gameObject.SetActive(false);
                    Func_ShowZuoLaPaoTiInfo(waits[site], message);
                }
            }
        }
        private int GetSeat(string seat)
        {
            // Remaps seats for two-seat tables: when SelectState has exactly two entries, seat 1
            // uses the slot and layout of seat 2. E.g. "1" returns 2 with two entries and 1 with
            // four.
            int site = Convert.ToInt32(seat);
            if (_proxy.SelectState.Count == 2 && site == 1)
            {
                site = 2;
            }
            return site;
        }

        /// <summary>
        /// 显示庄跑拉提信息
        /// </summary>
        public void Func_ShowZuoLaPaoTiInfo(Element e, string info)
        {
            // Plays the tip sound on every call, including each preview bubble drawn by
            // Func_ShowWaitingTip.
            MahjongSoundPlay.Instance.PlayGameEffectSound(MahjongSoundPlay.EffectType.ZuoPaoTip);
            // Needs at least three fields. Pao and ti are optional and default to empty, which
            // never equals "0", so short messages fail the all-zero checks.
            string[] infos = info.Split(',');
            int site = GetSeat(infos[0]);
            string msg_type = infos[1];
            string msg_zuo = string.Empty;
            string msg_pao = string.Empty;
            string msg_zuo_la_ti = string.Empty;
            string msg_la = string.Empty;
            UILabel t = e.title;
            UILabel m = e.msg;
            UISprite b = e.bg;
            e.parent.gameObject.SetActive(true);
            msg_zuo = infos[2];
            msg_pao = infos.Length > 3 ? infos[3] : string.Empty;
            msg_zuo_la_ti = infos.Length > 4 ? infos[4] : string.Empty;

            // Friend tables skip the combination texts: a row shows the table-wide pao info for a
            // banker with a nonzero zuo, the pao value for others, and 没事 otherwise, including
            // every type 2 row.
            if (gameProxy.IsFriendTable)
            {
                if (msg_pao.Equals("0") && msg_zuo_la_ti.Equals("0") && msg_zuo.Equals("0"))
                {
                    t.text = "没事";
                    m.text = string.Empty;
                }
                else if (msg_type == "0")
                {
                    if (msg_zuo != "0")
                    {
                        t.text = "座 " + _gProxy.friendTablePaoInfo;
                        m.text = string.Empty;
                    }
                    else
                    {
                        t.text = "没事";
                        m.text = string.Empty;
                    }
                }
                else if (msg_type == "1")
                {
                    if (msg_pao != "0")
                    {
                        t.text = "跑 " + msg_pao;
                        m.text = string.Empty;
                    }
                    else
                    {
                        t.text = "没事";
                        m.text = string.Empty;
                    }
                }
                else
                {
                    t.text = "没事";
                    m.text = string.Empty;
                }
            }
            else if (msg_type.Equals("0"))
            {
                // Order matters for banker rows. E.g. "0,0,20,0,10" misses the 5, 30 and 10
                // checks, then matches ti 10 and shows 仨幺 with 座20提10 before the plain 座 20 case
                // is reached.
                if (msg_zuo.Equals("5"))
                {
                    t.text = "俩 5";
                    m.text = "座5提5";
                }
                else if (msg_zuo.Equals("30"))
                {
                    t.text = "座 30";
                    m.text = string.Empty;
                }
                else if (msg_zuo.Equals("10"))
                {
                    if (msg_zuo_la_ti.Equals("0"))
                    {
                        t.text = "座 10";
                        m.text = string.Empty;
                    }
                    else if (msg_zuo_la_ti.Equals("5"))
                    {
                        t.text = "仨 5";
                        m.text = "座10提5";
                    }
                    else
                    {
                        t.text = "俩幺";
                        m.text = "座10提10";
                    }
                }
                else if (msg_zuo_la_ti.Equals("10") || msg_pao.Equals("10"))
                {
                    t.text = "仨幺";
                    m.text = "座20提10";
                }
                else if (msg_zuo.Equals("20"))
                {
                    t.text = "座 20";
                    m.text = string.Empty;
                }
                else
                {
                    t.text = "没事";
                    m.text = string.Empty;
                }
            }
            else if (msg_type.Equals("1"))
            {
                // Non-banker rows: a pao other than 5 or 10, and not both pao and ti "0", falls to
                // the last branch and shows 跑 20.
                if (msg_pao.Equals("0") && msg_zuo_la_ti.Equals("0"))
                {
                    t.text = "没事";
                    m.text = string.Empty;
                }
                else if (msg_pao.Equals("5"))
                {
                    t.text = "俩 5";
                    m.text = "跑5提5";
                }
                else if (msg_pao.Equals("10"))
                {
                    if (msg_zuo_la_ti.Equals("0"))
                    {
                        t.text = "跑 10";
                        m.text = string.Empty;
                    }
                    else if (msg_zuo_la_ti.Equals("5"))
                    {
                        t.text = "仨 5";
                        m.text = "跑10提5";
                    }
                    else
                    {
                        t.text = "俩幺";
                        m.text = "跑10提10";
                    }
                }
                else
                {
                    t.text = "跑 20";
                    m.text = string.Empty;
                }
            }
            else if (msg_type.Equals("2"))
            {
                // Type 2 carries la in the third field; a type outside 0 to 2 leaves both labels
                // with their previous text.
                msg_la = infos[2];
                if (msg_la.Equals("0"))
                {
                    t.text = "没事";
                    m.text = string.Empty;
                }
                else
                {
                    t.text = "拉 " + msg_la;
                    m.text = string.Empty;
                }
            }
            // Layout runs after the text is set because it measures the label widths.
            Func_SetPosition(site, b, t, m, e.pos);
        }

        public void Func_ShowInfo()
        {
            if (_view == null)
            {
                return;
            }
            // Forces the chosen state if the player never picked, so every seat's bubble is drawn
            // before the panels close.
            if (!_isSelect)
            {
                _isSelect = true;
                Func_ShowWaitingTip();
            }

            _normalFriend.gameObject.SetActive(false);
            _normal.gameObject.SetActive(false);
            _banker.gameObject.SetActive(false);
            _labanker.gameObject.SetActive(false);

            // HideView runs after 8 units of the CoroutineManager timer, the same units
            // Func_ShowUI passes as the wait time.
            PelleVex.CoroutineManager.Instance.Play(8, HideView);
        }
        private void Func_SetPosition(int seat, UISprite bg, UILabel title, UILabel msg, Transform pos)
        {
            // Aligns the bubble text by seat: seats 0 and 2 centre on pos, seat 1 starts at pos,
            // and seat 3 ends at pos.
            Vector3 basePosition = pos.localPosition;
            int width = 0;
            if (title.text != string.Empty)
            {
                width += title.width;
            }
            if (msg.text != string.Empty)
            {
                width += msg.width;
            }
            // Only labels with non-empty text count toward the width, so an empty msg does not
            // widen the bubble.
            if (seat == 0 || seat == 2)
            {
                // Example at seat 0 with title width 60 and msg width 80: width 140, x 70, title
                // at pos.x - 70, msg at title.x + 63, background 227. An odd width drops the half
                // through integer division.
                int x = width / 2;
                Vector3 titlePosition = title.transform.localPosition;
                titlePosition.x = basePosition.x - x;
                title.transform.localPosition = titlePosition;
                if (msg.text != string.Empty)
                {
                    Vector3 msgPosition = msg.transform.localPosition;
                    msgPosition.x = titlePosition.x + title.width + 3;
                    msg.transform.localPosition = msgPosition;
                }
            }
            else if (seat == 1)
            {
                Vector3 titlePosition = title.transform.localPosition;
                titlePosition.x = basePosition.x;
                title.transform.localPosition = titlePosition;
                if (msg.text != string.Empty)
                {
                    Vector3 msgPosition = msg.transform.localPosition;
                    msgPosition.x = titlePosition.x + title.width + 3;
                    msg.transform.localPosition = msgPosition;
                }
            }
            else if (seat == 3)
            {
                // Seat 3 puts msg at pos and the title msg.width + 3 to its left; with no msg the
                // title sits at pos.
                if (msg.text != string.Empty)
                {
                    Vector3 msgPosition = msg.transform.localPosition;
                    msgPosition.x = basePosition.x;
                    msg.transform.localPosition = msgPosition;

                    Vector3 titlePosition = title.transform.localPosition;
                    titlePosition.x = msgPosition.x - msg.width - 3;
                    title.transform.localPosition = titlePosition;
                }
                else
                {
                    Vector3 titlePosition = title.transform.localPosition;
                    titlePosition.x = basePosition.x;
                    title.transform.localPosition = titlePosition;
                }
            }
            // The background width is the text width plus 87 for every seat, even one outside 0 to
            // 3 whose labels are left where they were.
            bg.width = width + 87;
        }

        private void HideView()
        {
            if (_view == null)
            {
                return;
            }
            // Marks the round as chosen so a running countdown or auto-pick stops, but leaves the
            // root view active for the alertFinish receiver to handle.
            _isSelect = true;
            _wait.gameObject.SetActive(false);
            _waiting.gameObject.SetActive(false);
            if (alertFinish != null)
            {
                alertFinish();
            }
        }

        /// <summary>
        /// 阀值时间
        /// </summary>
        private IEnumerator Func_WaitForTime(int time)
        {
            _time = time;
            _curTime = time;
            // Start time for Func_UpdateProgress; realtimeSinceStartup is not affected by
            // Time.timeScale.
            _curStartTime = Time.realtimeSinceStartup;
            _normalFriend.Find("progress/Label").GetComponent<UILabel>().text = time + "秒";
            _normal.Find("progress/Label").GetComponent<UILabel>().text = time + "秒";
            _banker.Find("progress/Label").GetComponent<UILabel>().text = time + "秒";
            _labanker.Find("progress/Label").GetComponent<UILabel>().text = time + "秒";
            // Removing before adding keeps a single subscription even if an earlier countdown is
            // still hooked.
            Main.updateEvent -= Func_UpdateProgress;
            Main.updateEvent += Func_UpdateProgress;

            // Runs time - 1 one-second waits, e.g. 9 for time 10, checking once per second whether
            // a choice ended the countdown early.
            for (int i = time - 1; i > 0; i--)
            {
                if (_isSelect)
                {
                    Main.updateEvent -= Func_UpdateProgress;
                    break;
                }
                yield return new WaitForSeconds(1);
            }

            // Unhooks the progress update when time runs out without a choice; the
            // CoroutineManager auto-pick makes the selection itself.
            if (!_isSelect)
            {
                Main.updateEvent -= Func_UpdateProgress;
            }
        }

        /// <summary>
        /// 进度更新
        /// </summary>
        void Func_UpdateProgress()
        {
            if (_view == null)
            {
                return;
            }
            // Subtracting one extra second makes the remaining time reach zero after time - 1
            // seconds, matching the coroutine loop. E.g. time 10 with 3.2 s elapsed gives 5.8, bar
            // value 0.58, label 6秒.
            _curTime = _time - (Time.realtimeSinceStartup - this._curStartTime) - 1;//1s偏移量
            float value = _curTime / _time;

            // Writes to all four panels, hidden ones included, so whichever panel is active shows
            // the same countdown.
            _normalFriend.Find("progress").GetComponent<UIProgressBar>().value = value;
            _normal.Find("progress").GetComponent<UIProgressBar>().value = value;
            _banker.Find("progress").GetComponent<UIProgressBar>().value = value;
            _labanker.Find("progress").GetComponent<UIProgressBar>().value = value;

            // Once the remaining time is zero or below, the label holds at 0秒 while the computed
            // bar value goes below 0.
            if (_curTime > 0)
            {
                _normalFriend.Find("progress/Label").GetComponent<UILabel>().text = (int)Math.Ceiling(this._curTime) + "秒";
                _normal.Find("progress/Label").GetComponent<UILabel>().text = (int)Math.Ceiling(this._curTime) + "秒";
                _banker.Find("progress/Label").GetComponent<UILabel>().text = (int)Math.Ceiling(this._curTime) + "秒";
                _labanker.Find("progress/Label").GetComponent<UILabel>().text = (int)Math.Ceiling(this._curTime) + "秒";
            }
            else
            {
                _normalFriend.Find("progress/Label").GetComponent<UILabel>().text = 0 + "秒";
                _normal.Find("progress/Label").GetComponent<UILabel>().text = 0 + "秒";
                _banker.Find("progress/Label").GetComponent<UILabel>().text = 0 + "秒";
                _labanker.Find("progress/Label").GetComponent<UILabel>().text = 0 + "秒";
            }
        }

        public void Func_HideAndWait()
        {
            // Hides the choice panels without touching _isSelect, so a pending auto-pick can still
            // fire and the bubbles stay visible.
            if (_view != null)
            {
                _normalFriend.gameObject.SetActive(false);
                _normal.gameObject.SetActive(false);
                _banker.gameObject.SetActive(false);
                _labanker.gameObject.SetActive(false);
            }
        }
    }
}
