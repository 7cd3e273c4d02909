  /*
   * Builds and drives the help menu screen. On init it finds the Main panel, its List and the exit
   * button, then fills a grid with one button per rule entry by cloning a template item. An exit
   * press is reported to the owning mediator through functionVar with the pressed object's name. A
   * rule button press stores the chosen game type in GARoomProxy.SelectGameTypeVar, sends
   * "HelpMediatorshow" and hides this screen. The grid is laid out one frame later by the Reset
   * coroutine.
   */
  namespace PelleVex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class GAHelpMainView : GAViewBase
    {
        /// <summary>
        /// Raised by Func_OnClick with the pressed GameObject's name; the mediator subscribes in
        /// its Func_Init.
        /// </summary>
        public event Action<string> functionVar;
        public GAHelpMainView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// The paths Main, List, bg/btnExit and Scroll View/Grid must exist under the view. Find
        /// returns null for a missing path, and the following .gameObject or transform access then
        /// throws.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            this._mainVar = base._view.transform.Find("Main").gameObject;

            this._mainListVar = this._mainVar.transform.Find("List").gameObject;
            this._mainExitVar = this._mainVar.transform.Find("bg/btnExit").gameObject;
            // The exit button's press-finish callback goes to Func_OnClick, which passes the
            // object's name "btnExit", the name the mediator checks for.
            EffectButtonEvent.Get(_mainExitVar).SetTarget(_mainExitVar);
            EffectButtonEvent.Get(_mainExitVar).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OnClick));

            this._gridVar = this._mainListVar.transform.Find("Scroll View/Grid");

            this._ScrollVar = this._mainListVar.transform.Find("Scroll View");

            // Buttons are built while the list is still active; the list is then hidden and only
            // Main is shown, and Func_ShowUIFriend is what makes the list visible again.
            Func_create_Rule_btn();
            this._mainListVar.SetActive(false);
            this._mainVar.SetActive(true);
        }

        /// <summary>
        /// Returns early until the view exists. Shows Main with the list hidden, registers the exit
        /// button with InputMng and takes the mask lock under "HelpMediator", the key both
        /// mediators release on DESTROY.
        /// </summary>
        public void Func_ShowUI()
        {
            if (this._view == null)
            {
                return;
            }
            this._view.SetActive(true);
            this._mainListVar.SetActive(false);
            this._mainVar.SetActive(true);
            switch (GARoomProxy.SelectGameTypeVar)
            {
                case "mahjong":
                    {
                        break;
                    }
                case "mengcun_mahjong":
                    {
                        break;
                    }
                case "yanshan_mahjong":
                    {
                        break;
                    }
            }
            InputMng.instance.Add(this._mainExitVar, new Action<GameObject>(this.Func_OnClick));
            GAUIMask.InstanceVar.Func_Lock("HelpMediator", 0x18);
        }

        /// <summary>
        /// Unlike Func_ShowUI, shows the rule list as well, and neither registers the exit button
        /// nor takes the mask lock.
        /// </summary>
        public void Func_ShowUIFriend()
        {
            if (this._view == null)
            {
                return;
            }
            this._view.SetActive(true);
            this._mainVar.SetActive(true);
            this._mainListVar.SetActive(true);
        }

        /// <summary>
        /// Maps the pressed button's Label text to a game type. Two labels use the number in an
        /// "id" child label when one exists. The first compared label always reads that child, so
        /// its button needs one. A label that matches nothing leaves type at its zero value.
        /// </summary>
        private void Func_OnOpenDetail(GameObject go)
        {
            string text = go.transform.Find("Label").GetComponent<UILabel>().text;
            RenvoVio.BaseCom.GameId_Type type = 0;
            string key = text;
            if (key != null)
            {
                if (!(key == "规则介绍"))
                {
                    if (key == "黄骅麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_BINGJOE;
                    }
                    else if (key == "黄骅四人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_BINGJOE_4;
                    }
                    else if (key == "黄骅二人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_BINGJOE_2;
                    }
                    else if (key == "盐山麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_YANSHAN_MAHJONG;
                        if (go.transform.Find("id") != null)
                        {
                            // Example: an id label reading "7" gives the enum value 7; if no
                            // member has that value, ToString below yields "7".
                            type = (RenvoVio.BaseCom.GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                        }
                    }
                    else if (key == "盐山四人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_YANSHAN_MAHJONG4;
                    }
                    else if (key == "盐山二人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_YANSHAN_MAHJONG2;
                    }
                    else if (key == "孟村麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_MENGCUN_MAHJONG;
                        if (go.transform.Find("id") != null)
                        {
                            type = (RenvoVio.BaseCom.GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                        }
                    }
                    else if (key == "孟村四人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_MENGCUN_MAHJONG4;
                    }
                    else if (key == "孟村二人麻将")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_MENGCUN_MAHJONG2;
                    }
                    else if (key == "推倒胡")
                    {
                        type = RenvoVio.BaseCom.GameId_Type.REN_GAME_TuiDaoHu;
                    }
                }
                else
                {
                    type = (RenvoVio.BaseCom.GameId_Type)Convert.ToInt32(go.transform.Find("id").GetComponent<UILabel>().text);
                }
            }
            // The enum name, such as "REN_GAME_TuiDaoHu" for the last label, becomes the selected
            // game type. The body true is read by GAHelpMediator's SHOW handler as its isReconnect
            // flag, and this screen is then hidden.
            GARoomProxy.SelectGameTypeVar = type.ToString();
            GameFacade.Instance.SendNotification("HelpMediatorshow", true);
            this._view.SetActive(false);
        }

        /// <summary>
        /// Forwards the pressed object's name; with no subscriber the press is ignored.
        /// </summary>
        private void Func_OnClick(GameObject go)
        {
            if (this.functionVar != null)
            {
                this.functionVar(go.name);
            }
        }

        /// <summary>
        /// Sets the depth of the UIPanel on the view root; does nothing once the view is gone.
        /// </summary>
        public void Func_SetPanelDepth(int depth)
        {
            if (this._view != null)
            {
                this._view.GetComponent<UIPanel>().depth = depth;
            }
        }
        /// <summary>
        /// Rebuilds the grid by removing its old children and then cloning the ItemBase template
        /// once per entry.
        /// </summary>
        private void Func_create_Rule_btn()
        {
            // DestroyImmediate removes the child at once, so childCount drops on each pass;
            // Object.Destroy is deferred to the end of the frame, so with it the count would not
            // change and this loop would not end.
            while (this._gridVar.transform.childCount > 0)
            {
                UnityEngine.Object.DestroyImmediate(this._gridVar.transform.GetChild(0).gameObject);
            }
            GameObject original = this._mainListVar.transform.Find("ItemBase").gameObject;
            // Text entry "500023" must split on ';' into at least six parts, because indices 0, 2,
            // 3 and 5 are read. Those four picks only fix the number of buttons, so four are made.
            // Their labels come from the fixed name array below, by the same index.
            string[] array = GATextManager.Instance.GetByID("500023").Split(new char[]
            {
                ';'
            });
            string[] array2 = new string[]
            {
                array[0],
                array[2],
                array[3],
                array[5]
            };
            array = new string[]
            {
                "黄骅麻将",
                "盐山麻将",
                "孟村麻将",
                 "推倒胡"
            };
            int i = 0;
            string[] array3 = array2;
            for (int j = array3.Length; i < j; i++)
            {
                GameObject gameObject = NGUITools.AddChild(this._gridVar.gameObject, original);
                // Buttons are named "0" to "3", and each gets the fixed name at its index. The
                // press goes to Func_OnOpenDetail, which matches on that label text.
                gameObject.name = "" + i;
                gameObject.transform.Find("Label").GetComponent<UILabel>().text = array[i];
                EffectButtonEvent.Get(gameObject).SetTarget(gameObject);
                EffectButtonEvent.Get(gameObject).SetPlayTweenFinishCallBackWithObj(new ButtonEvent.VoidDelegatePressFinish(this.Func_OnOpenDetail));
                gameObject.SetActive(true);
            }
            // Layout is left to Reset, which runs on the next frame.
            Main.instance.StartCoroutine(Reset());
        }
        /// <summary>
        /// Waits one frame after the buttons are added. Then, if the view still exists, it resets
        /// the scroll position and sets repositionNow so UIGrid lays out the new children.
        /// </summary>
        IEnumerator Reset()
        {
            yield return 0;

            if (_view != null)
            {
                _ScrollVar.GetComponent<UIScrollView>().ResetPosition();
                UIGrid component = _gridVar.GetComponent<UIGrid>();
                component.repositionNow = true;
            }
        }

        private GameObject _btnExitVar;
        private GameObject _mainVar;

        private GameObject _mainListVar;

        private GameObject _mainExitVar;


        private Transform _gridVar;

        private Transform _ScrollVar;
    }
}
