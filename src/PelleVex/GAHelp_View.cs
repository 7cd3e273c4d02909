/*
 * Drives a rules help panel with three toggles whose captions and hidden id labels come from one
 * of four rows in two parallel tables, chosen by game type. Func_ShowUI takes the selected game
 * type from GARoomProxy, or the last remembered one, and passes it to Func_ShowUIDetail, which
 * sets the title, toggles, mask depth and content. A toggle click reads that toggle's id label and
 * feeds it back into Func_ShowUIDetail. There, types that parse to negative numbers hide the local
 * content and notify separate pattern mediators, while other types show a child of the scroll
 * view. The exit button raises functionVar with the button name, and the back button returns to
 * the friend-table help.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
    public class GAHelp_View : GAViewBase
    {
        private bool _isShowVar = false;

        private Action<string> functionHandlerVar;

        private GameObject _DetailVar;

        private GameObject _DetailBtnVar;

        private GameObject _DetailExitVar;

        private GameObject _DetailBackVar;

        /// <summary>
        /// Set by Func_ShowUI or Func_ShowUIFriend; Func_ShowUIDetail reads it to add the "_friend"
        /// suffix to the content name, to hide the third toggle and to decide whether the back
        /// button shows.
        /// </summary>
        private bool isFriendTableVar;

        private string detailNameVar = string.Empty;

        /// <summary>
        /// Caption text ids per row and toggle, where the row is the num picked in
        /// Func_ShowUIDetail: 0 for the "mahjong" types, 1 for "yanshan", 2 for "mengcun", 3 for
        /// "-20" and "tdh_mahjong". An empty caption hides its toggle, so rows 0 to 2 show two
        /// toggles and row 3 shows one.
        /// </summary>
        private string[][] sArrayBtnTextVar = new string[4][]
	    {
		    new string[3]
		    {
			    "2301123",
			    "2301124",
			    string.Empty
		    },
		    new string[3]
		    {
			    "2301122",
			    "2301123",
			    string.Empty
		    },
		    new string[3]
		    {
			    "2301122",
			    "2301123",
			    string.Empty
		    },
		    new string[3]
		    {
			    "2301122",
			    string.Empty,
			    string.Empty
		    }
	    };

        /// <summary>
        /// Parallel to sArrayBtnTextVar, this holds the number written into each toggle's hidden id
        /// label, which Func_OnOpenDetail reads back on click; e.g. row 1 gives -15, 15 and 16, and
        /// the third of these is never clickable because its caption is empty.
        /// </summary>
        private int[][] sArrayBtnIDVar = new int[4][]
	    {
		    new int[3]
		    {
			    0,
			    1,
			    -1
		    },
		    new int[3]
		    {
			    -15,
			    15,
			    16
		    },
		    new int[3]
		    {
			    -17,
			    17,
			    18
		    },
		    new int[3]
		    {
			    -20,
			    20,
			    20
		    }
	    };

        /// <summary>
        /// Both accessors use a compare-exchange retry loop: each pass combines or removes the
        /// handler on a snapshot and retries if another thread swapped the delegate in the
        /// meantime, so concurrent subscriptions don't overwrite one another.
        /// </summary>
        public event Action<string> functionVar
        {
            add
            {
                Action<string> action = this.functionHandlerVar;
                Action<string> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange(ref this.functionHandlerVar, (Action<string>)System.Delegate.Combine(action2, value), action);
                }
                while (action != action2);
            }
            remove
            {
                Action<string> action = this.functionHandlerVar;
                Action<string> action2;
                do
                {
                    action2 = action;
                    action = System.Threading.Interlocked.CompareExchange(ref this.functionHandlerVar, (Action<string>)System.Delegate.Remove(action2, value), action);
                }
                while (action != action2);
            }
        }
        public GAHelp_View(UIAsset asset)
            : base(asset)
        {
        }

        protected override void Func_InitView()
        {
            base.Func_InitView();
            int i = 0;
            _DetailVar = _view.transform.Find("Help_FanXing").gameObject;
            // Putting the three toggles in one nonzero group makes NGUI treat them as mutually
            // exclusive; removing the handler before adding it keeps a repeated init from
            // subscribing Func_OnOpenDetail twice.
            for (i = 1; i < 4; i++)
            {
                _DetailBtnVar = _DetailVar.transform.FindChild("Toggles/Toggle" + i).gameObject;
                _DetailBtnVar.GetComponent<UIToggle>().group = 99;
                UIEventListener.Get(_DetailBtnVar).onClick -= Func_OnOpenDetail;
                UIEventListener.Get(_DetailBtnVar).onClick += Func_OnOpenDetail;
            }
            // Starts on the first toggle; Func_ShowUIDetail later moves the selection to match the
            // type.
            _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(true);
            _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
            _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
            _DetailBackVar = _DetailVar.transform.Find("BG/btnBack").gameObject;
            _DetailExitVar = _DetailVar.transform.Find("BG/btnExit").gameObject;
            _view.SetActive(true);
            // Back and exit act when their press tween finishes, through the EffectButtonEvent
            // callbacks, not on the raw click.
            EffectButtonEvent.Get(_DetailBackVar).SetTarget(_DetailBackVar);
            EffectButtonEvent.Get(_DetailBackVar).SetPlayTweenFinishCallBackWithObj(Func_OnBackMain);
            EffectButtonEvent.Get(_DetailExitVar).SetTarget(_DetailExitVar);
            EffectButtonEvent.Get(_DetailExitVar).SetPlayTweenFinishCallBackWithObj(Func_OnClick);
        }

        /// <summary>
        /// Raises the mask at depth 30 first; Func_ShowUIDetail then moves that lock to just under
        /// the panel's own depth.
        /// </summary>
        public void Func_ShowUI(bool b)
        {
            if (_view == null)
            {
                return;
            }
            _view.SetActive(true);
            _DetailVar.SetActive(true);
            isFriendTableVar = b;
            GAUIMask.InstanceVar.Func_Lock("HelpMediator", 30);
            // The selection is consumed. An empty selection falls back to typeTempStringVar, a
            // non-empty one is stored there after use, and then it is cleared, so reopening help
            // without a new selection repeats the last type.
            string selectGameTypeVar = GARoomProxy.SelectGameTypeVar;
            if (string.IsNullOrEmpty(selectGameTypeVar))
            {
                selectGameTypeVar = GARoomProxy.typeTempStringVar;
            }
            Func_ShowUIDetail(selectGameTypeVar);
            if (!string.IsNullOrEmpty(GARoomProxy.SelectGameTypeVar))
            {
                GARoomProxy.typeTempStringVar = GARoomProxy.SelectGameTypeVar;
            }
            GARoomProxy.SelectGameTypeVar = string.Empty;
        }

        /// <summary>
        /// A type that matches no case keeps num at 0, so the "mahjong" toggle row appears, and the
        /// content name stays empty.
        /// </summary>
        public void Func_ShowUIDetail(string type)
        {
            int i = 0;
            int num = 0;
            if (_view == null)
            {
                return;
            }
            // The lock is released and taken again at depth - 1 so the mask sits just under this
            // panel, and the scroll panel is later set to depth + 1; e.g. a panel depth of 40 puts
            // the mask at 39 and the scroll content at 41.
            int depth = _view.GetComponent<UIPanel>().depth;
            GAUIMask.InstanceVar.Func_UnLock("HelpMediator");
            GAUIMask.InstanceVar.Func_Lock("HelpMediator", depth - 1);
            _view.SetActive(true);
            _DetailVar.SetActive(true);
            string text = string.Empty;
            string text2 = string.Empty;
            switch (type)
            {
                case "mahjong":
                    text = "HuangHua_4people";
                    text2 = "黄骅麻将";
                    num = 0;
                    break;
                case "mahjong_two":
                    text = "HuangHua_2people";
                    text2 = "黄骅麻将";
                    num = 0;
                    break;
                case "yanshan_mahjong":
                    text = "YanShan_4people";
                    text2 = "盐山麻将";
                    num = 1;
                    break;
                case "yanshan_mahjong_two":
                    text = "YanShan_2people";
                    text2 = "盐山麻将";
                    num = 1;
                    break;
                case "mengcun_mahjong":
                    text = "MengCun_4people";
                    text2 = "孟村麻将";
                    num = 2;
                    break;
                case "mengcun_mahjong_two":
                    text = "MengCun_2people";
                    text2 = "孟村麻将";
                    num = 2;
                    break;
                // "-1" is the first "mahjong" toggle's id. It is rewritten to "mahjong" so it
                // takes the content branch and selects toggle 1, like a direct "mahjong" request.
                case "-1":
                    num = 0;
                    type = "mahjong";
                    text = "HuangHua_4people";
                    text2 = "黄骅麻将";
                    num = 0;
                    break;
                // These ids leave text empty, because their content comes from pattern mediators
                // rather than a scroll-view child.
                case "-15":
                    text2 = "盐山麻将";
                    num = 1;
                    break;
                case "-17":
                    text2 = "孟村麻将";
                    num = 2;
                    break;
                case "-20":
                    text2 = "推倒胡";
                    num = 3;
                    break;
                // "tdh_mahjong" is shown through the TuiDaoHu pattern mediator, so type is
                // rewritten to its toggle id.
                case "tdh_mahjong":
                    type = "-20";
                    text2 = "推倒胡";
                    num = 3;
                    break;
            }
            // E.g. "yanshan_mahjong" at a friend table looks for the child
            // "YanShan_4people_friend".
            text += (isFriendTableVar ? "_friend" : string.Empty);
            GameObject gameObject = _DetailVar.transform.Find("FanXing/ScrollView").gameObject;
            // Every content child is hidden first so only the one matched below is visible.
            for (i = 0; i < gameObject.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
            // Toggles 1 to 3 map to columns 0 to 2 of the chosen row. The normal and checked
            // labels get the same caption, so the text stays the same when the toggle changes
            // state.
            for (i = 1; i < 4; i++)
            {
                _DetailVar.transform.FindChild("Toggles/Toggle" + i + "/Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(sArrayBtnTextVar[num][i - 1]);
                _DetailVar.transform.FindChild("Toggles/Toggle" + i + "/Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID(sArrayBtnTextVar[num][i - 1]);
                _DetailVar.transform.FindChild("Toggles/Toggle" + i + "/id").GetComponent<UILabel>().text = string.Empty + sArrayBtnIDVar[num][i - 1];
                if (string.IsNullOrEmpty(sArrayBtnTextVar[num][i - 1]))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle" + i).gameObject.SetActive(false);
                }
                else
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle" + i).gameObject.SetActive(true);
                }
                // At a friend table the third toggle is always hidden. For any type other than
                // "mahjong" and "mahjong_two", the second toggle also gets a different caption;
                // "-1" counts as "mahjong" here because the switch rewrote it.
                if (i == 3 && isFriendTableVar)
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle" + i).gameObject.SetActive(false);
                    if (!(type.Equals("mahjong") || type.Equals("mahjong_two")))
                    {
                        _DetailVar.transform.FindChild("Toggles/Toggle" + 2 + "/Background/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("2301125");
                        _DetailVar.transform.FindChild("Toggles/Toggle" + 2 + "/Checkmark/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("2301125");
                    }
                }
            }
            _DetailVar.SetActive(true);
            _DetailVar.transform.Find("BG/Title").GetComponent<UILabel>().text = text2;
            // The back button shows only at a friend table while Main.instance has no scene, and
            // its visibility decides below which button InputMng binds.
            if (Main.instance.scene == null && isFriendTableVar)
            {
                _DetailBackVar.SetActive(true);
            }
            else
            {
                _DetailBackVar.SetActive(false);
            }
            _DetailVar.transform.Find("FanXing/ScrollView").GetComponent<UIPanel>().depth = depth + 1;
            _DetailVar.transform.Find("FanXing/ScrollView").GetComponent<UIScrollView>().ResetPosition();
            // Type names that hold no "mahjong" and do not parse as integers take the FanXing branch.
            // Negative ids hide FanXing and show a separate pattern mediator.
            int typeId;
            // E.g. "-15" parses to -15 and takes this branch, "yanshan_mahjong" fails the first
            // test, and "-1" never gets here because the switch already rewrote it.
            if (!type.Contains("mahjong") && int.TryParse(type, out typeId) && typeId < 0)
            {
                _DetailVar.transform.Find("FanXing").gameObject.SetActive(false);
                string text3 = "normal";
                if (isFriendTableVar)
                {
                    text3 = "friendtable";
                }
                // Each id has its own mediator; the string sent is the same "friendtable" value
                // that GAHelpPaiXingYSView.Func_ShowUI compares against.
                if (type.Equals("-15"))
                {
                    GameFacade.Instance.SendNotification("HelpPaiXingYSMediatorshow", text3);
                }
                else if (type.Equals("-17"))
                {
                    GameFacade.Instance.SendNotification("HelpPaiXingMCMediatorshow", text3);
                }
                else if (type.Equals("-20"))
                {
                    GameFacade.Instance.SendNotification("HelpPaiXingTDHMediatorshow", text3);
                }
                else
                {
                    // Any other negative number shows local content under the name in text
                    // instead.
                    _DetailVar.transform.Find("FanXing").gameObject.SetActive(true);
                    gameObject.transform.Find(text).gameObject.SetActive(true);
                }
                // Whichever pattern is shown, the selection returns to toggle 1, which carries the
                // row's negative id.
                _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
                _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(true);
            }
            else
            {
                // The content branch hides all three pattern mediators so none stays shown over
                // the scroll view.
                _DetailVar.transform.Find("FanXing").gameObject.SetActive(true);
                GameFacade.Instance.SendNotification("HelpPaiXingYSMediatorHide");
                GameFacade.Instance.SendNotification("HelpPaiXingMCMediatorHide");
                GameFacade.Instance.SendNotification("HelpPaiXingTDHMediatorHide");
                // Find is null-checked here, so a type with no matching child just leaves the
                // scroll view empty.
                if (gameObject.transform.Find(text) != null)
                {
                    gameObject.transform.Find(text).gameObject.SetActive(true);
                }
                // The toggle follows the player count. "mahjong" selects toggle 1 and
                // "mahjong_two" selects toggle 2. The YanShan and MengCun four-player types select
                // toggle 2 and their two-player types select toggle 3, matching ids 15/16 and
                // 17/18 in columns 1 and 2.
                if (type.Equals("mahjong_two"))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(true);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                }
                else if (type.Equals("mahjong"))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(true);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                }
                else if (type.Equals("mengcun_mahjong") || type.Equals("yanshan_mahjong"))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(true);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                }
                else if (type.Equals("mengcun_mahjong_two") || type.Equals("yanshan_mahjong_two"))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(true);
                }
                else if (type.Equals("tdh_mahjong"))
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(true);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                }
                else
                {
                    _DetailVar.transform.FindChild("Toggles/Toggle1").GetComponent<UIToggle>().Set(true);
                    _DetailVar.transform.FindChild("Toggles/Toggle2").GetComponent<UIToggle>().Set(false);
                    _DetailVar.transform.FindChild("Toggles/Toggle3").GetComponent<UIToggle>().Set(false);
                }
                _DetailVar.transform.Find("FanXing/ScrollView").GetComponent<UIPanel>().depth = depth + 1;
                _DetailVar.transform.Find("FanXing/ScrollView").GetComponent<UIScrollView>().ResetPosition();
            }
            // Only one of back or exit is registered with InputMng, with the same handler that its
            // tween callback uses.
            if (_DetailBackVar.activeSelf)
            {
                InputMng.instance.Add(_DetailBackVar, Func_OnBackMain);
            }
            else
            {
                InputMng.instance.Add(_DetailExitVar, Func_OnClick);
            }
        }

        /// <summary>
        /// Only marks friend-table mode and shows the root; the toggles and content are not rebuilt
        /// until Func_ShowUIDetail runs.
        /// </summary>
        public void Func_ShowUIFriend()
        {
            if (_view == null)
            {
                return;
            }
            _view.SetActive(true);
            isFriendTableVar = true;
        }

        /// <summary>
        /// Returns to the friend-table help through the "open help" notification and hides the
        /// three pattern mediators.
        /// </summary>
        private void Func_OnBackMain(GameObject go)
        {
            _DetailVar.SetActive(false);
            GameFacade.Instance.SendNotification("open help", "FriendTable");
            GameFacade.Instance.SendNotification("HelpPaiXingYSMediatorHide");
            GameFacade.Instance.SendNotification("HelpPaiXingMCMediatorHide");
            GameFacade.Instance.SendNotification("HelpPaiXingTDHMediatorHide");
        }

        /// <summary>
        /// Reads the clicked toggle's id label as Func_ShowUIDetail wrote it, and a label that
        /// matches no case leaves the value 0. The enum's string form is passed back, so
        /// Func_ShowUIDetail's numeric cases match only when that form is the number itself.
        /// </summary>
        private void Func_OnOpenDetail(GameObject go)
        {
            string text = go.transform.Find("id").GetComponent<UILabel>().text;
            GameId_Type gameId_Type = (GameId_Type)0;
            switch (text)
            {
                case "规则介绍":
                    gameId_Type = (GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                    break;
                case "-1":
                    gameId_Type = (GameId_Type)(-1);
                    break;
                case "0":
                    gameId_Type = (GameId_Type)0;
                    break;
                case "1":
                    gameId_Type = (GameId_Type)1;
                    break;
                case "-15":
                    gameId_Type = (GameId_Type)(-15);
                    if (go.transform.Find("id") != null)
                    {
                        gameId_Type = (GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                    }
                    break;
                case "15":
                    gameId_Type = (GameId_Type)15;
                    break;
                case "16":
                    gameId_Type = (GameId_Type)16;
                    break;
                case "-17":
                    gameId_Type = (GameId_Type)(-17);
                    if (go.transform.Find("id") != null)
                    {
                        gameId_Type = (GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                    }
                    break;
                case "17":
                    gameId_Type = (GameId_Type)17;
                    break;
                case "18":
                    gameId_Type = (GameId_Type)18;
                    break;
                case "-20":
                    gameId_Type = (GameId_Type)(-20);
                    break;
            }
            Func_ShowUIDetail(gameId_Type.ToString());
        }

        /// <summary>
        /// Listeners get the clicked button's name, which lets them tell which button fired; with
        /// no subscribers nothing happens.
        /// </summary>
        private void Func_OnClick(GameObject go)
        {
            if (functionHandlerVar != null)
            {
                functionHandlerVar(go.name);
            }
        }

        /// <summary>
        /// Shows bg1 and hides bg; Func_OnClickRight does the reverse, so one of the two is visible
        /// after either call.
        /// </summary>
        private void Func_OnClickLeft(GameObject go)
        {
            _view.transform.Find("bg1").gameObject.SetActive(true);
            _view.transform.Find("bg").gameObject.SetActive(false);
        }

        private void Func_OnClickRight(GameObject go)
        {
            _view.transform.Find("bg").gameObject.SetActive(true);
            _view.transform.Find("bg1").gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing before the view exists.
        /// </summary>
        public void Func_SetPanelDepth(int depth)
        {
            if (_view != null)
            {
                _view.GetComponent<UIPanel>().depth = depth;
            }
        }
    }
}
