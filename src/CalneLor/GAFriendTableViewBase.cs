/*
 * Builds and shows the end-of-room settlement screen for a friend table. Func_InitView runs once
 * to look up the two game proxies, cache the labels and the logo, mask and button panel under the
 * "Settlement" child, and wire the buttons. Func_InitSettlement then fills one panel per seat from
 * FriendTable.GetFriendEndScore(). Each panel holds name, ID, avatar, agent or bind code, five
 * stat counters, the cost and award rows, and the coloured final score. Func_ShowSettlement makes
 * the screen visible and closes the connection. The share and save buttons hide the mask and
 * buttons and show the logo, wait two frames, and then invoke the externally assigned share or
 * save action.
 */
using PelleVex;
using Common;
using RenvoVio.BaseCom;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalneLor
{
    /// <summary>
    /// Subclasses may override Func_InitSettlement. They rely on the protected transforms and
    /// labels cached by Func_InitView, so Func_InitView must run first.
    /// </summary>
    public class GAFriendTableViewBase : GAViewLocalBase
    {
        protected GameObject settlement;
        protected GameObject item;
        protected GameObject rankItem;
        protected Transform grid;
        protected Transform _btnPanel;
        protected Transform main;
        /// <summary>
        /// Assigned from outside and invoked two frames after the share or save button is pressed.
        /// A null value is skipped, not called.
        /// </summary>
        public Action share;
        public Action save;
        protected UITexture defaulticon;
        protected UILabel titleSprite;
        /// <summary>
        /// Title labels in the stats block alternate between these two colours: even indices get
        /// color1 and odd indices get color2.
        /// </summary>
        protected Color color1 = new Color32(94, 75, 66, 255);
        protected Color color2 = new Color32(94, 66, 67, 255);
        protected UILabel roomNumberLabel;
        protected UILabel dateLabel;
        protected UILabel gamecountLabel;
        protected UILabel baseCountLabel;
        protected GAMahjongGameProxy gProxy;
        protected GAGameProxy gameProxy;
        /// <summary>
        /// Toggled as a pair by Func_ShowSettltmentButton: when the mask and buttons show, the logo
        /// hides, and the reverse.
        /// </summary>
        GameObject logo;
        GameObject mask;
        public GAFriendTableViewBase(UIAsset asset) : base(asset)
        {
        }
    
        protected override void Func_InitView()
        {
            base.Func_InitView();

            // Both lookups use "as", so each field is null if the registered proxy has another
            // type. gameProxy.SeatCount later bounds the per-seat loop.
            gProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            gameProxy = GameFacade.Instance.RetrieveProxy("GameProxy") as GAGameProxy;

            settlement = _view.transform.Find("Settlement").gameObject;
            defaulticon = _view.transform.Find("defaulticon").GetComponent<UITexture>();
            mask = settlement.transform.Find("BackGround/mask").gameObject;
            mask.SetActive(true);
            logo = settlement.transform.Find("logo").gameObject;
            UITexture logoTT = logo.GetComponent<UITexture>();
            // The logo texture is loaded and sized here but left inactive. It only becomes visible
            // while the buttons are hidden for a share or save.
            logoTT.mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("jiesuan-logo");
            logoTT.MakePixelPerfect();
            logo.SetActive(false);

            _btnPanel = settlement.transform.Find("Buttom");
             GameObject btn_save = _btnPanel.Find("btn_save").gameObject;
            GameObject btn_wx = _btnPanel.Find("btn_wx").gameObject;
            GameObject btn_save_pc = _btnPanel.Find("btn_save_pc").gameObject;

            btn_wx.gameObject.SetActive(false);
            btn_save.gameObject.SetActive(false);
            btn_save_pc.gameObject.SetActive(false);

            // Only one of the two buttons is turned on here, depending on WeChat support.
            if (Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())
            {
                btn_wx.gameObject.SetActive(true);
            }
            else
            {
                btn_save.gameObject.SetActive(true);
            }
            // These three calls run after the WeChat check, so the view ends with only btn_save_pc
            // active, whichever branch ran above.
            btn_wx.gameObject.SetActive(false);
            btn_save.gameObject.SetActive(false);
            btn_save_pc.gameObject.SetActive(true);

            GameId_Type kfirst = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
            string title = string.Empty;
            // Any game type not listed leaves the title as the empty string.
            switch (kfirst)
            {
                case GameId_Type.HUANGHUA:
                    title = "黄骅麻将";
                    break;
                case GameId_Type.MENGCUN:
                    title = "孟村麻将";
                    break;
                case GameId_Type.YANSHAN:
                    title = "盐山麻将";
                    break;
                case GameId_Type.TDH:
                    title = "推倒胡";
                    break;
            }
            titleSprite = settlement.transform.Find("Title/Title").GetComponent<UILabel>();
            titleSprite.text = title;
            main = settlement.transform.Find("Main");
            main.gameObject.SetActive(true);
            roomNumberLabel = main.Find("info/room/number").GetComponent<UILabel>();
            dateLabel = main.Find("info/date").GetComponent<UILabel>();
            gamecountLabel = settlement.transform.Find("Title/gamecount").GetComponent<UILabel>();
            baseCountLabel = settlement.transform.Find("Title/BaseScore").GetComponent<UILabel>();
            // btn_save and btn_save_pc both route to Func_Save, so either one triggers the same
            // save action.
            EffectButtonEvent.SetButtonCallBack(btn_wx, true, Func_Share, false);
            EffectButtonEvent.SetButtonCallBack(btn_save, true, Func_Save, false);
            EffectButtonEvent.SetButtonCallBack(btn_save_pc, true, Func_Save, false);
            EffectButtonEvent.SetButtonCallBack(_btnPanel.Find("btn_back").gameObject, true, Func_Back,false);
        }

        public void Func_InitGameScore()
        {   
        }
        public void Func_ShowGameScore()
        {
        }

        /// <summary>
        /// Builds every seat panel from the end score. It must run after Func_InitView, because it
        /// uses settlement, main, logo, mask and the cached labels.
        /// </summary>
        public virtual void Func_InitSettlement()
        {
            FriendEndScore score = FriendTable.GetFriendEndScore();
            // Nothing is built when there is no end score or when the table state is at or below
            // STATE_TABLE_CLOSING. The screen is hidden instead. Func_ShowSettlement applies the
            // same guard.
            if (score == null || FriendTable.GetFriendGameState() <= (int)FriendGameState.STATE_TABLE_CLOSING)
            {
                Func_Hide();
                return;
            }

            int awardType = score.award_type;
            int awardObj = score.award_obj;
            int costWay = score.cost_way;

            // An award type of 0 uses the literal name. Any other value uses text 260009. This
            // name is inserted into the description text below.
            string awardTypeName = awardType == 0 ? "钻石" : GATextManager.Instance.GetByID("260009");
            

            GameObject lbDescript = settlement.transform.Find("lbDescript").gameObject;
            lbDescript.SetActive(false);
            logo.SetActive(false);
            mask.SetActive(true);
            // The award recipient decides the description text: 1, 2 and 4 each pick their own
            // text ID. Value 0 or any other value leaves the description hidden.
            // Func_GetTextureIcon uses the same three values.
            switch (awardObj)
            {
                case 0:
                    lbDescript.SetActive(false);
                    break;
                case 1:
                    lbDescript.SetActive(true);
                    lbDescript.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330011", awardTypeName);
                    break;
                case 2:
                    lbDescript.SetActive(true);
                    lbDescript.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330010", awardTypeName);
                    break;
                case 4:
                    lbDescript.SetActive(true);
                    lbDescript.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("330012", awardTypeName);
                    break;
            }

            

            GAMahjongGameProxy mahjongProxy = GameFacade.Instance.RetrieveProxy("MahjongGameProxy") as GAMahjongGameProxy;
            mahjongProxy.Func_InitPlayersInfo();
            // Seats run from 0 to SeatCount-1. A seat with no player under Func_GetPlayerSite(i)
            // is skipped and its panel left unchanged. The score arrays are indexed by the raw
            // seat index i.
            for (int i = 0; i < gameProxy.SeatCount; i++)
            {
                if (!mahjongProxy.Players.ContainsKey(mahjongProxy.Func_GetPlayerSite(i)))
                    continue;
                //init
                main.Find(i + "/win").gameObject.SetActive(false);
                main.Find(i + "/lose").gameObject.SetActive(false);
                Transform info = null;
                // A score of zero counts as a win here, so the "win" block is used for scores of 0
                // or more.
                if (score.score[i] >= 0)
                {
                    info = main.Find(i + "/win");
                    info.gameObject.SetActive(true);
                }
                else
                {
                    info = main.Find(i + "/lose");
                    info.gameObject.SetActive(true);
                }
                // All spaces are removed from the user name before display.
                info.Find("Name").GetComponent<UILabel>().text = score.user_name[i].Replace(" ", string.Empty);
                info.Find("ID").GetComponent<UILabel>().text = "ID:" + mahjongProxy.Players[mahjongProxy.Func_GetPlayerSite(i)].iUserID.ToString();

                Transform top = main.Find(i + "/Top");
                top.Find("AvatarBack").gameObject.SetActive(true);
                top.transform.Find("AgentCode").gameObject.SetActive(false);
                top.transform.Find("BindCode").gameObject.SetActive(false);
                // A null or empty proxy_code array hides both code badges for this seat.
                if (score.proxy_code == null || score.proxy_code != null && score.proxy_code.Length == 0)
                {
                    top.transform.Find("BindCode").gameObject.SetActive(false);
                }
                else
                {
                    {
                        if(score.proxy_code[i] != null && score.proxy_code[i] != string.Empty)
                            top.transform.Find("BindCode").gameObject.SetActive(true);
                        else
                            top.transform.Find("BindCode").gameObject.SetActive(false);

                        if (score.proxy_code[i] != null)
                        {
                            // A code containing "S" is shown as an agent code with its first
                            // character dropped, so "S123" displays "123". Any other non-null code
                            // is shown unchanged as a bind code.
                            if (score.proxy_code[i].Contains("S"))
                            {
                                top.transform.Find("BindCode").gameObject.SetActive(false);
                                top.transform.Find("AgentCode").gameObject.SetActive(true);
                                top.transform.Find("AgentCode/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350085");
                                top.transform.Find("AgentCode/val").GetComponent<UILabel>().text = score.proxy_code[i].Substring(1);
                            }
                            else
                            {
                                top.transform.Find("BindCode").gameObject.SetActive(true);
                                top.transform.Find("AgentCode").gameObject.SetActive(false);
                                top.transform.Find("BindCode/title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("350053");
                                top.transform.Find("BindCode/val").GetComponent<UILabel>().text = score.proxy_code[i];
                            }
                        }

                        
                    }
                }
                if (i == FriendTable.GetRoomOwnerSite())
                {
                    top.Find("Master").gameObject.SetActive(true);
                }
                else
                {
                    top.Find("Master").gameObject.SetActive(false);
                }
                // The default icon is set first. It stays in place whenever the image URL is empty
                // or "-", and otherwise until the web texture finishes loading.
                UITexture icon = top.Find("Avatar").GetComponent<UITexture>();
                icon.mainTexture = defaulticon.mainTexture;

                string url = score.user_image[i];
                if (!string.IsNullOrEmpty(url) && !url.Equals("-"))
                {
                    GALoadWebTexture.InstanceVar.Func_LoadTexture2D(icon.gameObject, score.user_image[i],-1,null);
                }


                Transform objs = info.Find("info");
                // Fills five stat rows. The title text ID is 280027 + j, so j = 2 reads text
                // 280029. The value comes from end_score_count[i][j].
                for (int j = 0;j < 5;j++)
                {
                    int id = Convert.ToInt32("280027");
                    id += (int)(j % 5);

                    UILabel l1 = objs.Find("Title" + j).GetComponent<UILabel>();
                    l1.text = GATextManager.Instance.GetByID(id.ToString());
                    l1.color=j % 2 == 0 ? color1 : color2;
                    objs.Find("Number" + j).GetComponent<UILabel>().text = score.end_score_count[i][j].ToString();
                }
                
                // The "Billionaire" badge is shown only for the seat with last_ranking 1.
                if (score.last_ranking[i] == 1)
                {
                    top.Find("Billionaire").gameObject.SetActive(true);
                }
                else
                {
                    top.Find("Billionaire").gameObject.SetActive(false);
                }

                Transform buttom = main.Find(i + "/Buttom");
                int cDiamond = score.cost_diamond[i];
                int cRedDiamond = score.cost_reddiamond[i];
                int costDiamondTotle = 0;
                int iAwardValue = score.award_value[i];

                buttom.Find("table").gameObject.SetActive(true);
                UITable table = buttom.Find("table").GetComponent<UITable>();
                GameObject cost = buttom.Find("table/diamonds").gameObject;
                GameObject label = cost.transform.Find("Label0").gameObject;
                GameObject label1 = cost.transform.Find("Label1").gameObject;
                label.SetActive(true);
                label1.SetActive(false);
                cost.SetActive(false);
                // The cost row depends on costWay. With 0 it shows only for the room owner. With 1
                // it shows only for the seat ranked 1. With 2 it shows for every seat. Any other
                // value keeps it hidden.
                if (costWay == 0 && i == FriendTable.GetRoomOwnerSite())
                {
                    cost.SetActive(true);
                }
                else if(costWay == 1 && score.last_ranking[i] == 1)
                {
                    cost.SetActive(true);
                }
                else if(costWay == 2)
                {
                    cost.SetActive(true); 
                }
                costDiamondTotle = cDiamond;
                string costTipIcon = "钻石";
                // Red diamonds get their own icon only when the normal diamond cost is zero. With
                // 0 and 3 the row shows the red icon and "-3". With 2 and 1 it shows the diamond
                // icon and the summed "-3".
                if (cDiamond == 0 && cRedDiamond != 0)
                {
                    costTipIcon = "红钻";
                    costDiamondTotle = cRedDiamond;
                }
                else
                {
                    costDiamondTotle = cDiamond + cRedDiamond;
                }

                cost.transform.Find("icon").GetComponent<UISprite>().spriteName = costTipIcon;
                cost.transform.Find("icon").GetComponent<UISprite>().MakePixelPerfect();

                // A total of zero displays "0" rather than "-0".
                if (costDiamondTotle == 0)
                {
                    label.GetComponent<UILabel>().text = "0";
                }
                else
                {
                    label.GetComponent<UILabel>().text = "-" + costDiamondTotle;
                }


                GameObject label3 = buttom.Find("table/diamonds0").gameObject;
                label3.SetActive(false);
                GameObject award = buttom.Find("table/award").gameObject;
                award.SetActive(false);
                // Award type 1 uses the "award" row with the common_09 texture. Type 0 uses the
                // "diamonds0" row. Either row appears only when this seat's award_value is
                // positive; other types show neither.
                if (awardType == 1)
                {
                    if (iAwardValue > 0)
                    {
                        award.transform.Find("icon").GetComponent<UITexture>().mainTexture = GATextureResManager.InstanceVar.Func_GetCurTextureByName("common_09");

                        GameObject award_l1 = award.transform.Find("Label0").gameObject;
                        GameObject award_l2 = award.transform.Find("Label1").gameObject;
                        award_l1.SetActive(false);
                        award_l2.SetActive(true);
                        award.SetActive(true);
                        award_l2.GetComponent<UILabel>().text = "+" + iAwardValue;
                        Func_GetTextureIcon(award, awardObj);
                    }
                    else
                    { 
                        award.SetActive(false);
                    }
                }else if(awardType == 0)
                {
                    if (iAwardValue > 0)
                    {
                        label3.SetActive(true);
                        GameObject label3_l1 = label3.transform.Find("Label0").gameObject;
                        GameObject label3_l2 = label3.transform.Find("Label1").gameObject;
                        label3_l1.SetActive(false);
                        label3_l2.SetActive(true);
                        label3_l2.GetComponent<UILabel>().text = "+" + iAwardValue;
                        Func_GetTextureIcon(label3, awardObj);
                    }
                }
                

                // Rows were toggled above, so the UITable is flagged to re-lay out its visible
                // children.
                table.repositionNow = true;

                // A negative score shows in the Red label. Zero shows in Green as "0". A positive
                // score shows in Green with a plus sign, so 15 becomes "+15". The Grey label stays
                // hidden in all three cases.
                if (score.score[i] < 0)
                {
                    buttom.Find("Red").gameObject.SetActive(true);
                    buttom.Find("Red").GetComponent<UILabel>().text = score.score[i].ToString();
                    buttom.Find("Green").gameObject.SetActive(false);
                    buttom.Find("Grey").gameObject.SetActive(false);
                }
                else if (score.score[i] == 0)
                {
                    buttom.Find("Green").gameObject.SetActive(true);
                    buttom.Find("Green").GetComponent<UILabel>().text = score.score[i].ToString();
                    buttom.Find("Red").gameObject.SetActive(false);
                    buttom.Find("Grey").gameObject.SetActive(false);
                }
                else
                {
                    buttom.Find("Grey").gameObject.SetActive(false);
                    buttom.Find("Green").gameObject.SetActive(true);
                    buttom.Find("Green").GetComponent<UILabel>().text = "+" + score.score[i].ToString();
                    buttom.Find("Red").gameObject.SetActive(false);
                }
            }

            roomNumberLabel.text = FriendTable.GetCurFriendTableId();
            // Convert.ToDateTime parses the string with the current culture and throws
            // FormatException on text it cannot read.
            DateTime date = Convert.ToDateTime(score.room_ex_time);
            dateLabel.text = date.ToString("yyyy-MM-dd HH:mm");
            // Shown as played over maximum, for example "3 / 8".
            gamecountLabel.text = FriendTable.GetGameCount() + " / " + FriendTable.GetMaxGameCount();
            baseCountLabel.text =  FriendTable.GetCurDifen().ToString();

        }

        /// <summary>
        /// Hides all three award badges, then shows the one matching the recipient code: 1, 2 or 4.
        /// Any other value leaves all three hidden.
        /// </summary>
        protected void Func_GetTextureIcon(GameObject g, int awardtype)
        {
            g.transform.Find("Award_FangZhu").gameObject.SetActive(false);
            g.transform.Find("Award_DaYingJia").gameObject.SetActive(false);
            g.transform.Find("Award_SuiJi").gameObject.SetActive(false);
            switch (awardtype)
            {
                case 1:
                    g.transform.Find("Award_FangZhu").gameObject.SetActive(true);
                    break;
                case 2:
                    g.transform.Find("Award_DaYingJia").gameObject.SetActive(true);
                    break;
                case 4:
                    g.transform.Find("Award_SuiJi").gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// The action is deferred through a coroutine hosted on Main.instance, so the view needs no
        /// MonoBehaviour of its own.
        /// </summary>
        void Func_Share(GameObject go)
        {
            Main.instance.StartCoroutine(Func_WaitFor2Frame(share));
        }
        void Func_Save(GameObject go)
        {
            Main.instance.StartCoroutine(Func_WaitFor2Frame(save));
        }
        /// <summary>
        /// The loading screen and the mask lock for 30 both use the "back lobby" key, the same key
        /// as the notification sent next.
        /// </summary>
        void Func_Back(GameObject go)
        {
            GAUILoading.InstanceVar.Func_Show("back lobby");
            GAUIMask.InstanceVar.Func_Lock("back lobby", 30);
            GameFacade.Instance.SendNotification("back lobby");
                        
            RenvoVio.GameHall.XDataMessage.tblMessageEvent.BackToHall();
            
        }
        /// <summary>
        /// Unlike Func_InitSettlement, this only makes the screen visible and does not fill it.
        /// Each time it passes the guard, it calls GameOverToCloseConnect.
        /// </summary>
        public void Func_ShowSettlement()
        {
            FriendEndScore score = FriendTable.GetFriendEndScore();
            if (score == null || FriendTable.GetFriendGameState() <= (int)FriendGameState.STATE_TABLE_CLOSING)
            {
                Func_Hide();
                return;
            }
            _view.SetActive(true);
            settlement.SetActive(true);
            FriendTable.GameOverToCloseConnect();
        }

        public void Func_UpdateRankInfo()
        {
        }

        void Func_CloseRank(GameObject go)
        {
        }

        /// <summary>
        /// The mask and the button panel always share one state, and the logo gets the opposite.
        /// </summary>
        public void Func_ShowSettltmentButton(bool isActive)
        {
            mask.SetActive(isActive);
            logo.SetActive(!isActive);
            _btnPanel.gameObject.SetActive(isActive);
        }



        /// <summary>
        /// Hides the buttons and shows the logo, then waits two frames before running the action.
        /// The waits give the hidden buttons and the shown logo time to render before the action
        /// runs. The coroutine never turns the buttons back on; a later call to
        /// Func_ShowSettltmentButton(true) must do that.
        /// </summary>
        IEnumerator Func_WaitFor2Frame(Action ac)
        {
            Func_ShowSettltmentButton(false);
            yield return null;
            yield return null;
           if (ac != null)
                ac();
        }

        /// <summary>
        /// The Settlement child is looked up again rather than using the cached field. This is
        /// guarded by the _view null check before the base hide runs.
        /// </summary>
        public override void Func_Hide()
        {
            if (_view != null)
                _view.transform.Find("Settlement").gameObject.SetActive(false);
            base.Func_Hide();
        }

        void Func_ButtonDown(GameObject go)
        {
        }

        void Func_ButtonUp(GameObject go)
        {
        }
    }
}
