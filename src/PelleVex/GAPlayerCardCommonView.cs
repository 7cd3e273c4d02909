/*
 * Fills in a player info card from a GameMember. Func_InitView resets every direct child card.
 * ShowCard fills the card whose child name matches the site. The base class supplies _view,
 * _friendCardVar and _gameproxyVar. The proxy turns a site into a table seat for looking up the
 * player's sex, head image and VIP data.
 */
using System;
using UnityEngine;
using XLua;
using RenvoVio.BaseCom;

namespace PelleVex
{
    [Hotfix]
    public class GAPlayerCardCommonView : GAPlayerCardViewBase
    {

        public GAPlayerCardCommonView(UIAsset asset) : base(asset)
        {
        }

        /// <summary>
        /// After the base setup, each direct child card shows its money area and hides the kick-out
        /// and both ban buttons.
        /// </summary>
        protected override void Func_InitView()
        {
            base.Func_InitView();
            
            foreach (Transform var in _friendCardVar)
            {
                var.Find("dou").gameObject.SetActive(true);
                var.Find("btn_kickout").gameObject.SetActive(false);
                var.Find("btn_canclebanned").gameObject.SetActive(false);
                var.Find("btn_banned").gameObject.SetActive(false);
            }
        }
		
		//显示玩家卡片
		public override void ShowCard(int site,GameMember gm)
		{
            _view.gameObject.SetActive(true);
            // Cards are children named by site number, so site 3 uses child "3"; a missing child
            // leaves go null, and the accesses below then throw.
            var go = _friendCardVar.Find(site.ToString());
            // With a null member the view is activated but this card is left as it was.
            if (gm != null)
			{
                go.gameObject.SetActive(true);

                var label_name = go.Find("Label_name").GetComponent<UILabel>();
                label_name.text = gm.username;

                var label_id = go.Find("Label_id").GetComponent<UILabel>();
                var label_agid = go.Find("Label_AgentId").GetComponent<UILabel>();
                label_agid.text = string.Empty;
                // The user ID is shown only at a friend table, while the agent ID label is always
                // cleared.
                if (_gameproxyVar.IsFriendTable)
                {
                    label_id.text = "ID:" + gm.iUserID;
                }
				else
				{
                    label_id.text = string.Empty;
                }

                Debug.Log("RenvoVio.BaseCom.GlobalVar.GAME_ID:" + RenvoVio.BaseCom.GlobalVar.GAME_ID);

                //扎金花模块下有,豆
                
                    go.Find("dou").gameObject.SetActive(false); 
                    go.Find("icon_bg").gameObject.SetActive(true);
                // The money area is hidden first and shown again only for GAME_ID zjh or sh, yet
                // its label below is filled for every game.
                switch (RenvoVio.BaseCom.GlobalVar.GAME_ID)
                {
                    case "zjh":
                    case "sh":
                        go.Find("dou").gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
                                
                var label_diamond = go.Find("dou/Label").GetComponent<UILabel>();
                label_diamond.text = gm.getCurMoney().ToString();

                var headImage = go.Find("icon").GetComponent<UITexture>();

                var m_gameTable = RenvoVio.GameHall.TableMessageEvent.m_gameTable;
                // Without a current game table, the frame, sex sprite, head image and VIP badge
                // keep what they showed before.
                if (m_gameTable!=null)
				{
                    // GetSeat turns the display site into the table seat used for the lookup.
                    int seat = _gameproxyVar.GetSeat(site);
                    var m_tableSite = m_gameTable.GetTableSiteByDSite(seat);
                    //图片框
                    go.Find("pframe").gameObject.SetActive(false);
                    go.Find("icon_bg").gameObject.SetActive(true);
                    if (m_tableSite.m_player.userSex == 1)//男
                    {
                        (go.Find("icon_bg").GetComponent<UISprite>()).spriteName = "男框";
                    }
                    else
                    {
                        (go.Find("icon_bg").GetComponent<UISprite>()).spriteName = "女框";
                    }

                    string headStr = m_tableSite.m_player.head_img.ToString();
                    // An eight-character head ID gets a leading zero before the icon lookup, so
                    // 12345678 becomes 012345678.
                    if (headStr.Length == 8) {
                        headStr="0"+headStr;
                    }
					var headTex =GAHeadPortraitView.Func_FindHeadIconToID(headStr);
                    headImage.mainTexture = headTex;

                    //vip
                    var vip = go.Find("vip_icon").GetComponent<UISprite>();
                    var viptxt = go.Find("vip_icon/viplv").GetComponent<UILabel>();
                    // The VIP level comes from the proxy's member for this seat, not from gm,
                    // while the badge style follows the table-site player's isVIPShow.
                    viptxt.text = _gameproxyVar.GetGameMember(_gameproxyVar.GetSeat(site)).m_vipLvl.ToString();
                    // Only the exact string 1 picks vipbg with a dark text colour; any other
                    // value, null included, gives vipbg_black with white text.
                    if (string.Equals(m_tableSite.m_player.isVIPShow, "1"))
                    {
                        vip.spriteName = "vipbg";
                        viptxt.color = new Color32((byte)0x69, (byte)0x46, (byte)0x37, (byte)0xff);
                    }
                    else
                    {
                        vip.spriteName = "vipbg_black";
                        viptxt.color = new Color32((byte)0xff, (byte)0xff, (byte)0xff, (byte)0xff);
                    }
                }
             }

		}
    }
}
