/*
 * Builds and fills the final settlement panel for a friend room once the match is over. The
 * constructor fetches the PlayerProxy. Func_InitView runs base setup and then Func_InitUI, which
 * finds the hidden "totalSettment" node and wires the back, share and save-photo buttons so that
 * each reports its name through onPressfTableButtonsVar. Func_ShowfTableEndSettleMent reads the
 * end scores from FriendTable, clones one row per seat into a grid chosen by game type, shows the
 * panel, closes the table connection and sends a notification. Func_ShareSettleMent and
 * Func_ShareButtonInit switch between a capture layout and the normal layout, so they and the show
 * method need Func_InitUI to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelleVex;
namespace VeltaVia
{
    /// <summary>
    /// 好友房总结算界面的基类
    /// </summary>
    public class GAJzdFriendTableBaseView : GAViewLocalBase
    {
        public GameObject _itemVar;

        public GameObject btnBackVar;

        public GameObject btnShareVar;

        //for SavePhotoBtn
        public GameObject btnSavePhotoVar;
        public Transform _sviewparVar;

        /// <summary>
        /// 点击退出房间
        /// </summary>
        public Action onPressExitRunningAccountVar;

        /// <summary>
        /// Starts empty in the constructor; Func_ClearItemView destroys every object listed here.
        /// </summary>
        public List<GameObject> itemViewVar;

        /// <summary>
        /// 按下桌子上的按钮
        /// </summary>
        public Action<string> onPressfTableButtonsVar;
        /// <summary>
        /// Called at the end of Func_ShareSettleMent, after the buttons are hidden and the logo is
        /// shown, when a handler is set.
        /// </summary>
        public Action initShareFinishVar;

        /// <summary>
        /// Root of the settlement panel, found under _view in Func_InitUI; every later method
        /// dereferences it.
        /// </summary>
        public Transform totalSetmentVar;
        /// <summary>
        /// Template row that Func_ShowfTableEndSettleMent clones once per seat.
        /// </summary>
        public Transform baseItemVar;
        public PlayerProxy mplayerProxyVar;

        public GAJzdFriendTableBaseView(UIAsset asset):base(asset)
        {
            itemViewVar = new List<GameObject>();
            // The "as" cast leaves this null if the proxy is missing or has another type.
            mplayerProxyVar = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
        }

        protected override void Func_InitView()
        {
            // Base setup runs first so _view exists before Func_InitUI searches its children.
            base.Func_InitView();
            Func_InitUI();
        }

        /// <summary>
        /// 初始化UI组件
        /// </summary>
        protected virtual void Func_InitUI()
        {
            // Transform.Find returns null for a missing path, so a renamed node makes the next
            // line throw.
            totalSetmentVar = _view.transform.Find("totalSettment");
            // The panel stays hidden until the end-of-game data is shown.
            totalSetmentVar.gameObject.SetActive(false);
            baseItemVar = totalSetmentVar.Find("baseitem");
            btnBackVar = totalSetmentVar.transform.Find("buttons/btnback").gameObject;
            btnShareVar = totalSetmentVar.transform.Find("buttons/btnshare").gameObject;
            btnSavePhotoVar = totalSetmentVar.transform.Find("buttons/btnSaveToPhoto").gameObject;
            totalSetmentVar = _view.transform.Find("totalSettment");
            totalSetmentVar.gameObject.SetActive(false);
            baseItemVar = totalSetmentVar.Find("baseitem");
            // Sets the starting button layout: back and save-photo visible, share hidden.
            Func_ShareButtonInit();
            // The three buttons share one tween-finish handler, which tells them apart by
            // GameObject name (e.g. "btnback").
            EffectButtonEvent.Get(btnBackVar).SetTarget(btnBackVar, btnBackVar);
            EffectButtonEvent.Get(btnBackVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            EffectButtonEvent.Get(btnShareVar).SetTarget(btnShareVar, btnShareVar);
            EffectButtonEvent.Get(btnShareVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);

            //sava phtot
            EffectButtonEvent.Get(btnSavePhotoVar).SetTarget(btnSavePhotoVar, btnSavePhotoVar);
            EffectButtonEvent.Get(btnSavePhotoVar).SetPlayTweenFinishCallBackWithObj(Func_OnPressfTableButtons);
        }

        /// <summary>
        /// 按下桌子上的按钮
        /// </summary>
        /// <param name="go"></param>
        void Func_OnPressfTableButtons(GameObject go)
        {
            // With no subscriber the press is ignored; a subscriber gets the button name, not the
            // object.
            if (this.onPressfTableButtonsVar != null)
            {
                this.onPressfTableButtonsVar(go.name);
            }
        }

        /// <summary>
        /// 按下退出按钮
        /// </summary>
        /// <param name="go"></param>
        void Func_OnPressExitRunningAccount(GameObject go, bool pressed)
        {
            // Acts only on the press-down event and ignores the release.
            if (pressed)
            {
                this.onPressExitRunningAccountVar();
            }            
        }

        public virtual void Func_ClearItemView()
        {
            // Destroys each object, then clears the list so it keeps no destroyed references.
            if (itemViewVar != null && itemViewVar.Count > 0)
            {
                for (int i = 0; i < itemViewVar.Count; i++)
                {
                    MonoBehaviour.DestroyImmediate(itemViewVar[i]);
                }
                itemViewVar.Clear();
            }
        }

        public virtual void Func_ShowfTableEndSettleMent()
        {
            RenvoVio.BaseCom.FriendEndScore datalist = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
            // With no data, or a game state of 1 or less, the panel is hidden and nothing is
            // built.
            if (datalist == null || RenvoVio.BaseCom.FriendTable.GetFriendGameState() <= 1)
            {
                Func_ClosefTableEndSettleMent();
                return;
            }
            Transform _tableitem = totalSetmentVar.Find("Panel_infolist/Grid_3");
            Transform _geoGrid = totalSetmentVar.Find("Panel_infolist/Grid_4");
            Transform _tableitemGrid = totalSetmentVar.Find("Panel_infolist/" + "Grid_5");
            // Grid_3 is the default for any game type the switch does not name.
            Transform _curGrid = _tableitem;

            RenvoVio.BaseCom.GameId_Type gameType = RenvoVio.BaseCom.GlobalVar.GetGameIdType(RenvoVio.BaseCom.GlobalVar.GAME_ID);
            // Five and Three use Grid_3, Four and Six use Grid_4, Two uses Grid_5.
            switch (gameType)
            {
                case RenvoVio.BaseCom.GameId_Type.Jzd_Five:
                case RenvoVio.BaseCom.GameId_Type.Jzd_Three:
                    _curGrid = _tableitem;
                    break;
                case RenvoVio.BaseCom.GameId_Type.Jzd_Four:
                case RenvoVio.BaseCom.GameId_Type.Jzd_Six:
                    _curGrid = _geoGrid;
                    break;
                case RenvoVio.BaseCom.GameId_Type.Jzd_Two:
                    _curGrid = _tableitemGrid;
                    break;
            }
                // Only the chosen grid is activated here; the other grids keep whatever state they
                // had.
                _curGrid.gameObject.SetActive(true);
            // At most one title sprite is active per game type: Three shows SpriteJzd_3, Five
            // SpriteDdz, Two SpriteJzd_5, Four SpriteJzd_4, Six SpriteJzd_YSWS; other types show
            // none.
            totalSetmentVar.Find("titlebg/SpriteJzd_3").gameObject.SetActive(gameType == RenvoVio.BaseCom.GameId_Type.Jzd_Three);
            totalSetmentVar.Find("titlebg/SpriteDdz").gameObject.SetActive(gameType == RenvoVio.BaseCom.GameId_Type.Jzd_Five);
            totalSetmentVar.Find("titlebg/SpriteJzd_5").gameObject.SetActive(gameType == RenvoVio.BaseCom.GameId_Type.Jzd_Two);
            totalSetmentVar.Find("titlebg/SpriteJzd_4").gameObject.SetActive(gameType == RenvoVio.BaseCom.GameId_Type.Jzd_Four);
            totalSetmentVar.Find("titlebg/SpriteJzd_YSWS").gameObject.SetActive(gameType == RenvoVio.BaseCom.GameId_Type.Jzd_Six);


            // The logo is loaded and sized now but hidden; Func_ShareSettleMent shows it.
            totalSetmentVar.Find("logo").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("jiesuan-logo");
            totalSetmentVar.Find("logo").GetComponent<UITexture>().MakePixelPerfect();
            totalSetmentVar.Find("logo").gameObject.SetActive(false);
            // Clears rows left by an earlier call, so showing the panel again does not duplicate
            // them.
            if (_curGrid.childCount > 0)
            {
                NGUITools.DestroyChildren(_curGrid);
            }
            // Award type and award target are the same for every row and also drive the award
            // caption below.
            int _award_type = datalist.award_type;
            int _award_obj = datalist.award_obj;
            // One row per score entry; the same index reads user_image, user_name, last_ranking,
            // cost_diamond, award_value and cost_reddiamond, so those arrays must be at least as
            // long as score.
            for (int i = 0; i < datalist.score.Length; i++)
            {
                // Each clone is named after its seat index, e.g. "0", "1".
                GameObject count = (GameObject)NGUITools.AddChild(_curGrid.gameObject, ((Transform)baseItemVar).gameObject);
                count.name = i.ToString();

                // Zero counts as a win for styling: a score of -3 turns on bg_0, lose and
                // score/lose, while 0 or 5 turns on bg_1, win and score/win.
                int item_score = System.Convert.ToInt32(datalist.score[i]);
                count.transform.Find("bg_0").gameObject.SetActive(item_score < 0);
                count.transform.Find("bg_1").gameObject.SetActive(item_score >= 0);
                // The owner marker appears on the row whose index equals the owner's seat.
                count.transform.Find("fangzhu").gameObject.SetActive(RenvoVio.BaseCom.FriendTable.GetRoomOwnerSite() == i);
                count.transform.Find("headbg/bg").gameObject.SetActive(true);
                //Texture

                if (!string.IsNullOrEmpty(datalist.user_image[i]) && !datalist.user_image[i].Equals("-"))
                {
                    // The head image is loaded only for a non-empty URL that is not "-"; otherwise
                    // the template texture stays.
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(count.transform.Find("headbg/Texture").gameObject, datalist.user_image[i], -1);
                }
                count.transform.Find("lose").gameObject.SetActive(item_score < 0);
                count.transform.Find("win").gameObject.SetActive(item_score >= 0);
                // Name and uid labels are written under "win/" or "lose/" to match the branch made
                // visible above.
                string _bc_Name_Win_head = item_score < 0 ? "lose/" : "win/";
                count.transform.Find(_bc_Name_Win_head + "name").GetComponent<UILabel>().text = datalist.user_name[i];
                // The ID label is shown only when the seat lookup finds a seat that holds a
                // player.
                RenvoVio.BaseCom.TableSite ts = RenvoVio.BaseCom.FriendTable.GetTableSiteByDSite(i);
                if (ts != null && ts.m_player != null)
                {
                    count.transform.Find(_bc_Name_Win_head + "uid").gameObject.SetActive(true);
                    count.transform.Find(_bc_Name_Win_head + "uid").GetComponent<UILabel>().text = "ID:" + ts.m_player.iUserID;
                }
                else
                {
                    count.transform.Find(_bc_Name_Win_head + "uid").gameObject.SetActive(false);
                }
                count.transform.Find("score/lose").gameObject.SetActive(item_score < 0);
                count.transform.Find("score/win").gameObject.SetActive(item_score >= 0);
                // A score of 5 shows "+5" and -5 shows "-5" from ToString, while 0 shows "0" in
                // the win label.
                if (item_score > 0)
                {
                    count.transform.Find("score/win").GetComponent<UILabel>().text = "+" + datalist.score[i];
                }
                else if (item_score < 0)
                {

                    count.transform.Find("score/lose").GetComponent<UILabel>().text = datalist.score[i].ToString();
                }
                else
                {
                    count.transform.Find("score/win").GetComponent<UILabel>().text = datalist.score[i].ToString();
                }
                // A last_ranking of 1 marks the big winner; more than one row can have it.
                bool isBigWiner = datalist.last_ranking[i] == 1;
                count.transform.Find("bigWinner").gameObject.SetActive(isBigWiner);
                int cost_diamond = datalist.cost_diamond[i];
                int award_value = datalist.award_value[i];
                int cost_reddiamond = datalist.cost_reddiamond[i];
                // The ordinary diamond sprite is kept unless only red diamonds were spent: diamond
                // 0 and red 2 gives red_diamond_s and "-2"; diamond 3 and red 2 gives the ordinary
                // sprite and "-5"; a total of 0 gives "0".
                string index = "钻石";
                int index1 = cost_diamond + cost_reddiamond;
                if (cost_diamond == 0 && cost_reddiamond!=0)
                {
                    index = "red_diamond_s";
                }
                count.transform.Find("cost/bg1/icon").GetComponent<UISprite>().spriteName = index;
                count.transform.Find("cost/bg1/icon").GetComponent<UISprite>().MakePixelPerfect();
                if (index1 != 0)
                    count.transform.Find("cost/bg1/Label1").GetComponent<UILabel>().text = "-" + index1;
                else
                    count.transform.Find("cost/bg1/Label1").GetComponent<UILabel>().text = index1.ToString ();
                
                // The award area is shown only when award_value is positive; award_type 1 shows
                // iconpx and 0 shows iconzs, and award_obj 1, 2 or 4 picks the owner, big winner
                // or random tag.
                count.transform.Find("cost/bg2/Label2").GetComponent<UILabel>().text = "+" + award_value;
                count.transform.Find("cost/bg2/iconpx").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");
                count.transform.Find("cost/bg2/iconpx").gameObject.SetActive(_award_type == 1);
                count.transform.Find("cost/bg2/iconzs").gameObject.SetActive(_award_type == 0);
                count.transform.Find("cost/bg2/Award_FangZhu").gameObject.SetActive(_award_obj == 1);
                count.transform.Find("cost/bg2/Award_DaYingJia").gameObject.SetActive(_award_obj == 2);
                count.transform.Find("cost/bg2/Award_SuiJi").gameObject.SetActive(_award_obj == 4);
                count.transform.Find("cost/bg2").gameObject.SetActive(award_value > 0);
                count.transform.Find("cost").gameObject.SetActive(true);
                // Both code labels start hidden, so a row without a proxy code shows neither.
                count.transform.Find("code").gameObject.SetActive(false);
                count.transform.Find("AgentCode").gameObject.SetActive(false);
                if (datalist.proxy_code != null && !String.IsNullOrEmpty(datalist.proxy_code[i] ))
                {
                    // A code containing "s" in either case goes to AgentCode with its first
                    // character dropped, e.g. "S123" shows "123"; any other code is shown whole in
                    // "code".
                    if (datalist.proxy_code[i].ToLower().Contains("s"))
                    {
                        count.transform.Find("AgentCode").GetComponent<UILabel>().text = datalist.proxy_code[i].Substring(1);
                        count.transform.Find("AgentCode/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350085");
                        count.transform.Find("code").gameObject.SetActive(false);
                        count.transform.Find("AgentCode").gameObject.SetActive(true);
                    }
                    else
                    {
                        count.transform.Find("code").GetComponent<UILabel>().text = datalist.proxy_code[i];
                        count.transform.Find("code/Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350053");
                        count.transform.Find("code").gameObject.SetActive(true);
                        count.transform.Find("AgentCode").gameObject.SetActive(false);
                    }
                }

                // cost_way 0 shows the cost box only on the owner's row, and 1 only on rows ranked
                // 1; other values leave cost/bg1 as the template has it.
                if (datalist.cost_way == 0)
                {//房主支付
                    if (i == RenvoVio.BaseCom.FriendTable.GetRoomOwnerSite())
                    {
                        count.transform.Find("cost/bg1").gameObject.SetActive(true);
                    }
                    else
                    {
                        count.transform.Find("cost/bg1").gameObject.SetActive(false);
                    }
                }
                else if (datalist.cost_way == 1)
                {
                    if (datalist.last_ranking[i] == 1)
                    {
                        count.transform.Find("cost/bg1").gameObject.SetActive(true);

                    }
                    else
                    {
                        count.transform.Find("cost/bg1").gameObject.SetActive(false);
                    }
                }
                count.SetActive(true);
            }
            // Asks UIGrid to lay out the new rows again on its next update.
            _curGrid.GetComponent<UIGrid>().repositionNow = true;
            // Award caption: 1, 2 or 4 picks the text ID; other positive values keep the label's
            // previous text.
            string awardType = _award_type == 0 ? "钻石" : PelleVex.GATextManager.Instance.GetByID("260009");
            if (_award_obj == 1)
            {
                totalSetmentVar.transform.Find("awardinfo/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330011", awardType);
            }
            else if (_award_obj == 2)
            {
                totalSetmentVar.transform.Find("awardinfo/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330010", awardType);
            }
            else if (_award_obj == 4)
            {
                totalSetmentVar.transform.Find("awardinfo/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("330012", awardType);
            }
            // The award line is hidden when there is no award target (0 or negative).
            totalSetmentVar.transform.Find("awardinfo").gameObject.SetActive(_award_obj > 0);
            // Room line with table ID; the total line shows played/max games, e.g. "3/8", followed
            // by the base score.
            totalSetmentVar.transform.Find("roomid").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310005", RenvoVio.BaseCom.FriendTable.GetCurFriendTableId());
            totalSetmentVar.transform.Find("total/Label").GetComponent<UILabel>().text = PelleVex.GATextManager.Instance.GetByID("310006")+
                RenvoVio.BaseCom.FriendTable.GetGameCount().ToString() + "/" + RenvoVio.BaseCom.FriendTable.GetMaxGameCount()+
                "        底分:" + RenvoVio.BaseCom.FriendTable.GetCurDifen();
            totalSetmentVar.transform.Find("time").GetComponent<UILabel>().text = datalist.room_ex_time;
            // Restores the normal button layout in case an earlier share left it in capture mode.
            Func_ShareButtonInit();
            totalSetmentVar.gameObject.SetActive(true);

            // The table connection is closed only after the panel is filled and shown.
            RenvoVio.BaseCom.FriendTable.GameOverToCloseConnect();

            GameFacade.Instance.SendNotification("openluckybox", LuckyType.ToPlayEffect);
        }

        /// <summary>
        /// Only hides the panel; built rows remain until the next show clears them.
        /// </summary>
        public virtual void Func_ClosefTableEndSettleMent()
        {
            totalSetmentVar.gameObject.SetActive(false);
        }
        public virtual void Func_ShareSettleMent()
        {
            // Capture layout: buttons and mask hidden and logo shown before initShareFinishVar
            // runs, so a screenshot taken in the callback shows none of the buttons.
            btnBackVar.SetActive(false);
            btnShareVar.SetActive(false);
            btnSavePhotoVar.SetActive(false);
            totalSetmentVar.Find("logo").gameObject.SetActive(true);
            totalSetmentVar.Find("bg/mask").gameObject.SetActive(false); if (initShareFinishVar != null) initShareFinishVar();
        }

        /// <summary>
        /// Normal layout, the reverse of Func_ShareSettleMent: back and save-photo visible, share
        /// hidden, logo hidden, mask shown, save label set.
        /// </summary>
        public virtual void Func_ShareButtonInit()
        {
            btnBackVar.SetActive(true);
            btnShareVar.SetActive(false);
            btnSavePhotoVar.SetActive(false);
            totalSetmentVar.Find("logo").gameObject.SetActive(false);
            totalSetmentVar.Find("bg/mask").gameObject.SetActive(true);
            btnShareVar.SetActive(false);
            btnSavePhotoVar.SetActive(true);
            btnSavePhotoVar.transform.Find("Label").GetComponent<UILabel>().text = "保存图片";
        }

        /// <summary>
        /// Runs only the base view setup, without the Func_InitUI lookups and button wiring.
        /// </summary>
        public void bsy()
        {
            base.Func_InitView();
        }
    }
}
