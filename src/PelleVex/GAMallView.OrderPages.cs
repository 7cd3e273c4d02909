/*
 * Fills the mall view's order-flow panels: phone input, order confirmation, order placed, reward
 * success (virtual and physical), order list and shipping order. Each init method reads shared
 * state from GAMallProxy (detail, goodsexchange, ordersinfo, isAward, exchange), player data from
 * the "PlayerProxy" proxy and text from GATextManager, then writes labels and toggles widgets.
 * Func_InitOrderConfirmUI and Func_InitOrderUI assign _currdetailVar from GAMallProxy.detail. The
 * generate-orders and both success panels only read _currdetailVar, so one of those two must run
 * first. Func_InitOrderUI also writes the goodsexchange fields that the confirm panel later shows,
 * and item icons load asynchronously behind the shared loadingVar placeholder.
 */
using RenvoVio.BaseCom;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//商城界面
namespace PelleVex
{
    public partial class GAMallView : GAViewBase
    {
        #region 电话界面
        /// <summary>
        /// The back control depends on reward mode. With isAward set, the back object is hidden and
        /// the close button is registered with Func_BackOff_LobbyPanel. Otherwise the back object
        /// is shown and registered with Func_BackOff_SecondPanel.
        /// </summary>
        void Func_InitPhoneInputUI() //初始化电话界面
        {
            if (GAMallProxy.isAward) //实物奖励
            {
                PhoneInput_BackVar.gameObject.SetActive(false);
                InputMng.instance.Add(PhoneInput_CloseBtnVar.gameObject, Func_BackOff_LobbyPanel);
            }
            else
            {
                PhoneInput_BackVar.gameObject.SetActive(true);
                InputMng.instance.Add(PhoneInput_BackVar.gameObject, Func_BackOff_SecondPanel);
            }
            // Only styles "5" and "2" replace the hint text. Any other style keeps whatever the
            // label held from an earlier use of the panel.
            if (GAMallProxy.goodsexchange.style == "5")//热气球
            {
                PhoneInput_ticpVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120124");
            }

            if (GAMallProxy.goodsexchange.style == "2")//G话费
            {
                PhoneInput_ticpVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120121");
            }

            PlayerProxy player = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            Player _myplayer = player.MyInfo;
            // The text table entry "260018" works as a switch here. When it equals "0", the
            // input's collider is disabled, so NGUI can't focus it and the prefilled number can't
            // be edited.
            if (GATextManager.Instance.GetByID("260018") == "0")//不显示
            {
                PhoneInput_InputVar.GetComponent<Collider>().enabled = false;
            }
            else
            {
                PhoneInput_InputVar.GetComponent<Collider>().enabled = true;
            }
            // The field is prefilled with the player's stored phone, and the error marker is
            // hidden so an earlier failed attempt doesn't show.
            PhoneInput_InputVar.GetComponent<UIInput>().value = _myplayer.PhoneVar;
            PhoneInput_InputVar.Find("error").gameObject.SetActive(false);
        }
        #endregion
        #region 虚拟奖励成功界面
        /// <summary>
        /// Builds the virtual-reward success panel from _currdetailVar and GAMallProxy.ordersinfo.
        /// It reads _currdetailVar without assigning it, so the confirm or order init must already
        /// have set it.
        /// </summary>
        public void Func_InitVirtualSuccessful()//初始化虚拟奖励成功界面
        {
            string name = _currdetailVar.PrizeName;
            // Style "9" gets an extra suffix, formatted from ordersinfo.WXHBValue, appended to the
            // prize name.
            if (GAMallProxy.goodsexchange.style.Equals("9"))
            {
                name += GATextManager.Instance.GetByID("120221", GAMallProxy.ordersinfo.WXHBValue);
            }
            VirtualSuccessful_nameVar.GetComponent<UILabel>().text = name;
            VirtualSuccessful_oderidVar.Find("text").GetComponent<UILabel>().text = GAMallProxy.ordersinfo.ordernumber;
            // The submit button appears only when ShareNote is something other than the literal
            // "-".
            if (_currdetailVar.ShareNote != "-")
            {
                VirtualSuccessful_SubmitVar.gameObject.SetActive(true);
            }
            else
            {
                VirtualSuccessful_SubmitVar.gameObject.SetActive(false);
            }
            // For styles 2, 4, 5 and 6, the tips label gets the plain text and the content label
            // gets the same text ID formatted with goodsexchange.inputvalues. Style "9" clears the
            // content instead. Other styles leave both labels as they were.
            switch (GAMallProxy.goodsexchange.style)
            {
                case "2": //G话费
                    VirtualSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120123");
                    VirtualSuccessful_contentVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120123", GAMallProxy.goodsexchange.inputvalues);
                    break;
                case "4": //Q币
                    VirtualSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120117");
                    VirtualSuccessful_contentVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120117", GAMallProxy.goodsexchange.inputvalues);
                    break;
                case "5": //热气球
                    VirtualSuccessful_contentVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120126", GAMallProxy.goodsexchange.inputvalues);
                    VirtualSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120126");
                    break;
                case "6": //支付宝
                    VirtualSuccessful_contentVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120120", GAMallProxy.goodsexchange.inputvalues);
                    VirtualSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120120");
                    break;
                case "9":
                    VirtualSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120220");
                    VirtualSuccessful_contentVar.Find("text").GetComponent<UILabel>().text = string.Empty;
                    break;
            }
            string _illustrationtype = string.Empty;
            int _illustrationversion = 0;
            // LImageVersion encodes the icon. The first character picks the extension ("0" gives
            // jpg, "1" gives png, anything else an empty extension), and everything from index 2
            // on is parsed as the version. For example, "1_7" gives png with version 7, while "0"
            // or "1x" give version 0. An empty string throws at Substring, and a non-numeric tail
            // throws at int.Parse.
            if (_currdetailVar.LImageVersion.Length > 2)
            {
                _illustrationversion = int.Parse(_currdetailVar.LImageVersion.Remove(0, 2));
            }
            if (_currdetailVar.LImageVersion.Substring(0, 1) == "0") //说明图类型
            {
                _illustrationtype = "jpg";
            }
            else if (_currdetailVar.LImageVersion.Substring(0, 1) == "1")
            {
                _illustrationtype = "png";
            }
            // The loading texture is set first so the old icon isn't shown while the download for
            // the new URL is pending.
            VirtualSuccessful_IconVar.GetComponent<UITexture>().mainTexture = loadingVar;
            // The URL is url + PrizeID + "/s_0." + extension. Other panels in this file build it
            // the same way.
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(VirtualSuccessful_IconVar.gameObject, _currdetailVar.url + _currdetailVar.PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
            // In exchange mode the title comes from the text table and the back button is shown.
            // In claim mode a literal title is used and back is hidden.
            if (GAMallProxy.exchange) //判断兑换还是领奖
            {
                VirtualSuccessfulPanelVar.Find("Information/titel").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120072");
                VirtualSuccessful_BackVar.gameObject.SetActive(true);
            }
            else
            {
                VirtualSuccessfulPanelVar.Find("Information/titel").GetComponent<UILabel>().text = "领奖成功";
                VirtualSuccessful_BackVar.gameObject.SetActive(false);
            }
        }
        #endregion
        #region 订单确认界面
        /// <summary>
        /// Builds the confirmation panel and is one of the two places that assign _currdetailVar
        /// and playerVar, which later panels depend on.
        /// </summary>
        void Func_InitOrderConfirmUI()//初始化订单确认界面
        {
            _currdetailVar = GAMallProxy.detail;
            OrderConfirm_nameVar.GetComponent<UILabel>().text = _currdetailVar.PrizeName;
            PlayerProxy player = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            playerVar = player.MyInfo;
            OrderConfirm_WalletVar.Find("text").GetComponent<UILabel>().text = playerVar.PangXieVar.ToString();

            // MicroMsg is hidden on every call and re-shown only in the style "9" branch, so a
            // reused panel doesn't keep that block from an earlier order.
            OrderConfirm_accountVar.transform.parent.Find("MicroMsg").gameObject.SetActive(false);
            // Styles "0", "1", "3" and any unlisted style leave the account and tips labels
            // untouched.
            switch (GAMallProxy.goodsexchange.style)
            {
                case "0":
                    break;
                case "1":
                    break;
                case "2": //G话费
                    OrderConfirm_accountVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120044", GAMallProxy.goodsexchange.inputvalues);
                    OrderConfirm_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120122");
                    break;
                case "3":
                    break;
                case "4": //Q币
                    OrderConfirm_accountVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120046", GAMallProxy.goodsexchange.inputvalues);
                    OrderConfirm_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120116");
                    break;
                case "5": //话费(热气球)
                    OrderConfirm_accountVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120044", GAMallProxy.goodsexchange.inputvalues);
                    OrderConfirm_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120125");
                    break;
                case "6": //支付宝
                    OrderConfirm_accountVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120045", GAMallProxy.goodsexchange.inputvalues);
                    OrderConfirm_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120119");
                    break;
                case "9":
                    OrderConfirm_accountVar.GetComponent<UILabel>().text = string.Empty;
                    OrderConfirm_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120219");
                    OrderConfirm_accountVar.transform.parent.Find("MicroMsg/name").GetComponent<UILabel>().text = FriendTable.GetWxUserName();
                    OrderConfirm_accountVar.transform.parent.Find("MicroMsg").gameObject.SetActive(true);
                    // The placeholder passed in is the texture's own current mainTexture, so the
                    // head image keeps showing its existing picture until the download replaces
                    // it.
                    Func_SetWxHeadIcon(OrderConfirm_accountVar.transform.parent.Find("MicroMsg/Texture").gameObject, OrderConfirm_accountVar.transform.parent.Find("MicroMsg/Texture").GetComponent<UITexture>().mainTexture, FriendTable.GetWxUserImage());
                    break;
            }
            // goodsexchange.num is shown as-is. Func_InitOrderUI sets it to "1" on the
            // shipping-order path.
            OrderConfirm_numVar.Find("text").GetComponent<UILabel>().text = GAMallProxy.goodsexchange.num;
            if (GAMallProxy.isAward)
            {
                OrderConfirm_numVar.gameObject.SetActive(false); //实物隐藏
            }
            else
            {
                OrderConfirm_numVar.gameObject.SetActive(true); //虚拟显示
            }
            string _illustrationtype = string.Empty;
            int _illustrationversion = 0;
            if (_currdetailVar.LImageVersion.Length > 2)
            {
                _illustrationversion = int.Parse(_currdetailVar.LImageVersion.Remove(0, 2));
            }
            if (_currdetailVar.LImageVersion.Substring(0, 1) == "0") //说明图类型
            {
                _illustrationtype = "jpg";
            }
            else if (_currdetailVar.LImageVersion.Substring(0, 1) == "1")
            {
                _illustrationtype = "png";
            }
            OrderConfirm_iconVar.GetComponent<UITexture>().mainTexture = loadingVar;
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(OrderConfirm_iconVar.gameObject, _currdetailVar.url + _currdetailVar.PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
            // SalesValue must parse as an integer, or this throws. A positive value, e.g. "80",
            // shows PrizeValue and the sale price and hides the original-price block. Zero or
            // negative shows only the original price, and hides it too for isAward.
            if (int.Parse(_currdetailVar.SalesValue) > 0) //判断是否进行了特价
            {
                OrderConfirm_originalpriceVar.gameObject.SetActive(false);
                OrderConfirm_priceVar.gameObject.SetActive(true);
                OrderConfirm_priceVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.PrizeValue;
                OrderConfirm_salesVar.gameObject.SetActive(true);
                OrderConfirm_salesVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.SalesValue;
            }
            else
            {
                if (GAMallProxy.isAward)//实物奖励隐藏价格
                {
                    OrderConfirm_originalpriceVar.gameObject.SetActive(false);
                }
                else
                {
                    OrderConfirm_originalpriceVar.gameObject.SetActive(true);
                }
                // The original-price text is written even when the block is hidden, so it is
                // already filled if a later call shows it.
                OrderConfirm_originalpriceVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.PrizeValue;
                OrderConfirm_priceVar.gameObject.SetActive(false);
                OrderConfirm_salesVar.gameObject.SetActive(false);
            }
            if (GAMallProxy.exchange) //判断兑换还是领奖
            {
                OrderConfirm_SubmitVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120048");
            }
            else
            {
                OrderConfirm_SubmitVar.Find("text").GetComponent<UILabel>().text = "领奖";
            }
            // A one-character supplier ID is left-padded to two, e.g. "3" becomes "03" and looks
            // up text ID "120903". Longer IDs are used unchanged.
            string _supplierid = _currdetailVar.SupplierID;
            if (_supplierid.Length < 2)
            {
                _supplierid = "0" + _supplierid;
            }
            OrderConfirm_SupplierVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("1209" + _supplierid);
        }

        /// <summary>
        /// Puts placeholder t on the object's UITexture if it has one. It starts a download only
        /// when sUrl is non-null and contains no '-', so "-" or a dashed value keeps the
        /// placeholder.
        /// </summary>
        void Func_SetWxHeadIcon(GameObject go, Texture t, string sUrl)
        {
            string _wxurl = sUrl;
            if (go.GetComponent<UITexture>())
            {
                go.GetComponent<UITexture>().mainTexture = t;
            }
            if (_wxurl != null && !_wxurl.Contains("-"))
            {
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(go, _wxurl, 0);
            }
        }
        #endregion
        #region 生成订单界面
        /// <summary>
        /// Fills the order-placed panel from _currdetailVar and ordersinfo.ordernumber.
        /// _currdetailVar must already be set by an earlier init.
        /// </summary>
        void Func_InitGenerateOrdersUI()//初始化生成订单界面
        {
            if (_currdetailVar.ShareNote != "-")
            {
                GenerateOrders_SubmitVar.gameObject.SetActive(true);
            }
            else
            {
                GenerateOrders_SubmitVar.gameObject.SetActive(false);
            }
            string _illustrationtype = string.Empty;
            int _illustrationversion = 0;
            if (_currdetailVar.LImageVersion.Length > 2)
            {
                _illustrationversion = int.Parse(_currdetailVar.LImageVersion.Remove(0, 2));
            }
            if (_currdetailVar.LImageVersion.Substring(0, 1) == "0") //说明图类型
            {
                _illustrationtype = "jpg";
            }
            else if (_currdetailVar.LImageVersion.Substring(0, 1) == "1")
            {
                _illustrationtype = "png";
            }
            GenerateOrders_iconVar.GetComponent<UITexture>().mainTexture = loadingVar;
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(GenerateOrders_iconVar.gameObject, _currdetailVar.url + _currdetailVar.PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
            // The leading bracketed hex values are NGUI color codes that tint the name and the
            // order number.
            GenerateOrders_nameVar.GetComponent<UILabel>().text = "[909090]" + _currdetailVar.PrizeName;
            GenerateOrders_ordernumberVar.Find("text").GetComponent<UILabel>().text = "[333333]" + GAMallProxy.ordersinfo.ordernumber;
            GenerateOrders_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120114");
            GenerateOrders_tipsVar.parent.Find("severtal").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120082");
        }
        #endregion
        #region 实物奖励成功界面
        /// <summary>
        /// Fills the physical-reward success panel. It also resets getvercodetime to 0 on every
        /// entry.
        /// </summary>
        void Func_InitEntityShopSuccessfulUI()//初始化实物奖励成功界面
        {
            if (_currdetailVar.ShareNote != "-")
            {
                EntityShopSuccessful_SubmitVar.gameObject.SetActive(true);
            }
            else
            {
                EntityShopSuccessful_SubmitVar.gameObject.SetActive(false);
            }
            getvercodetime = 0;
            string _illustrationtype = string.Empty;
            int _illustrationversion = 0;
            if (_currdetailVar.LImageVersion.Length > 2)
            {
                _illustrationversion = int.Parse(_currdetailVar.LImageVersion.Remove(0, 2));
            }
            if (_currdetailVar.LImageVersion.Substring(0, 1) == "0") //说明图类型
            {
                _illustrationtype = "jpg";
            }
            else if (_currdetailVar.LImageVersion.Substring(0, 1) == "1")
            {
                _illustrationtype = "png";
            }
            PlayerProxy player = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            playerVar = player.MyInfo;

            EntityShopSuccessful_IconVar.GetComponent<UITexture>().mainTexture = loadingVar;
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(EntityShopSuccessful_IconVar.gameObject, _currdetailVar.url + _currdetailVar.PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
            EntityShopSuccessful_NameVar.GetComponent<UILabel>().text = _currdetailVar.PrizeName;

            // Masks the phone by keeping characters 0–2, inserting six asterisks and then
            // characters 9–10. For an 11-character number that shows the first three and last two.
            // A phone shorter than 11 characters throws here.
            EntityShopSuccessfulPanelVar.Find("Information/codeicon/phone").GetComponent<UILabel>().text = playerVar.PhoneVar.Substring(0, 3) + "******" + playerVar.PhoneVar.Substring(9, 2);
            EntityShopSuccessful_OderidVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120142");
            EntityShopSuccessful_tipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120137");
            // shopdata is split on ';'. Field 1 is the shop name, field 3 the address and field 4
            // the icon code, and field 0 is used in the icon URL. Field 2 isn't read here, and
            // fewer than five fields throws an index error.
            string[] _shop = GAMallProxy.ordersinfo.shopdata.Split(';');
            EntityShopSuccessful_shopnameVar.GetComponent<UILabel>().text = _shop[1];
            EntityShopSuccessful_shopaddressVar.GetComponent<UILabel>().text = _shop[3];
            EntityShopSuccessful_shopiconVar.gameObject.GetComponent<UITexture>().mainTexture = loadingVar;
            // A shop icon code of "-" means no image, so the placeholder stays. Otherwise the code
            // follows the same first-character extension and index-2 version scheme as
            // LImageVersion.
            if (_shop[4] != "-")
            {
                string _illustrationtype2 = string.Empty;
                int _illustrationversion2 = 0;
                if (_shop[4].Length > 2)
                {
                    _illustrationversion2 = int.Parse(_shop[4].Remove(0, 2));
                }
                if (_shop[4].Substring(0, 1) == "0") //说明图类型
                {
                    _illustrationtype2 = "jpg";
                }
                else if (_shop[4].Substring(0, 1) == "1")
                {
                    _illustrationtype2 = "png";
                }
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(EntityShopSuccessful_shopiconVar.gameObject, GAEntry.getIconPath + "/hall_img/shop/" + _shop[0] + "." + _illustrationtype2, _illustrationversion2);
            }
            else
            {
                EntityShopSuccessful_shopiconVar.gameObject.GetComponent<UITexture>().mainTexture = loadingVar;
            }
        }
        #endregion
        #region 订单列表界面
        /// <summary>
        /// Rebuilds the order list. It calls Func_DectoryOrderListItem first, then shows the
        /// empty-list tip or the header based on _orderitemlistVar.Count. It then clones one
        /// OrderList_IDItemVar per order under the grid and appends each clone to OrderListVar.
        /// </summary>
        void Func_InitOrderListUI()//初始化订单列表界面
        {
            Func_DectoryOrderListItem();
            if (_orderitemlistVar.Count > 0)
            {
                OrderList_ticpsVar.gameObject.SetActive(false);
                OrderList_biaoti1Var.gameObject.SetActive(true);
            }
            else
            {
                OrderList_ticpsVar.gameObject.SetActive(true);
                OrderList_biaoti1Var.gameObject.SetActive(false);
            }
            PlayerProxy player = GameFacade.Instance.RetrieveProxy("PlayerProxy") as PlayerProxy;
            playerVar = player.MyInfo;
            // The wallet text passes PangXieVar through Func_FN and appends the suffix text
            // "260009". The second-panel wallet set inside the loop uses the raw number.
            OrderList_WalletVar.Find("text").GetComponent<UILabel>().text = Func_FN(playerVar.PangXieVar.ToString()) + GATextManager.Instance.GetByID("260009");
            OrderList_PlayerIDVar.Find("text").GetComponent<UILabel>().text = playerVar.NickVar;
            for (int i = 0; i < _orderitemlistVar.Count; i++)
            {
                Transform _tmp_itemvar = GameObject.Instantiate(OrderList_IDItemVar);
                // Indices are padded to two digits, e.g. 3 becomes "03" and 12 stays "12". From
                // 100 on, names grow to three characters.
                if (i.ToString().Length < 2)
                {
                    _tmp_itemvar.name = "0" + i.ToString();
                }
                else
                {
                    _tmp_itemvar.name = i.ToString();
                }
                // After reparenting, local position and scale are reset so the clone doesn't carry
                // the template's transform. The grid repositions it later.
                _tmp_itemvar.parent = OrderList_ItemUITableVar;
                _tmp_itemvar.localPosition = Vector3.zero;
                _tmp_itemvar.localScale = Vector3.one;
                _tmp_itemvar.gameObject.SetActive(true);
                _tmp_itemvar.Find("name").GetComponent<UILabel>().text = _orderitemlistVar[i].PrizeName;
                string _illustrationtype = string.Empty;
                int _illustrationversion = 0;
                if (_orderitemlistVar[i].OrdersIcon.Length > 2)
                {
                    // Order icons use the same first-character extension and index-2 version
                    // scheme as LImageVersion. Their URL is built from GAEntry.getIconPath and
                    // PrizeID rather than the detail's url.
                    _illustrationversion = int.Parse(_orderitemlistVar[i].OrdersIcon.Remove(0, 2));
                }
                if (_orderitemlistVar[i].OrdersIcon.Substring(0, 1) == "0") //说明图类型
                {
                    _illustrationtype = "jpg";
                }
                else if (_orderitemlistVar[i].OrdersIcon.Substring(0, 1) == "1")
                {
                    _illustrationtype = "png";
                }
                _tmp_itemvar.Find("Icon").GetComponent<UITexture>().mainTexture = loadingVar;
                GALoadWebTexture.InstanceVar.Func_LoadTexture2D(_tmp_itemvar.Find("Icon").gameObject, GAEntry.getIconPath + "/jpImg/" + _orderitemlistVar[i].PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
                _tmp_itemvar.Find("amount").Find("text").GetComponent<UILabel>().text = _orderitemlistVar[i].PrizeValue + GATextManager.Instance.GetByID("260009");
                _tmp_itemvar.Find("name").Find("id").GetComponent<UILabel>().text = _orderitemlistVar[i].OrdersID;
                _tmp_itemvar.Find("ordertime").Find("text").GetComponent<UILabel>().text = _orderitemlistVar[i].OrdersTime;
                _tmp_itemvar.Find("ordernumber").Find("text").GetComponent<UILabel>().text = _orderitemlistVar[i].OrdersNumber;
                // The raw state is written first. The switch then replaces it with localized text
                // for states "0" to "5", so any other state code is displayed verbatim.
                _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = _orderitemlistVar[i].OrdersState;
                // This wallet label is refreshed once per item with the same value. With an empty
                // list it isn't updated here.
                Second_WalletVar.Find("text").GetComponent<UILabel>().text = playerVar.PangXieVar.ToString();
                switch (_orderitemlistVar[i].OrdersState)
                {
                    case "0":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120094");
                        break;
                    case "1":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120096");
                        break;
                    case "2":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120098");
                        break;
                    case "3":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120098");
                        break;
                    case "4":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120096");
                        break;
                    case "5":
                        _tmp_itemvar.Find("orderstate").Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("120096");
                        break;
                }
                UIEventListener.Get(_tmp_itemvar.gameObject).onClick = Func_SelectOrderBtnEvent;
                OrderListVar.Add(_tmp_itemvar);
            }
            // After all items are added, the grid is told to reposition on its next update. The
            // scroll view is then reset and scrolled by zero to snap it back to the top.
            OrderList_ItemUITableVar.GetComponent<UIGrid>().repositionNow = true;
            OrderListPanelVar.Find("ItemScrollView").GetComponent<UIScrollView>().ResetPosition();
            OrderListPanelVar.Find("ItemScrollView").GetComponent<UIScrollView>().Scroll(0);
        }
        /// <summary>
        /// Coroutine that animates the progress bar toward 1, moving 1% of the remaining gap each
        /// frame. For example 0, then 0.01, then 0.0199. The loop continues while the lerped value
        /// still exceeds the current one, and the bar is then set to exactly 1.
        /// </summary>
        IEnumerator Func_OrderList_ProgressBarSetVal()
        {
            // The label's maximum is the grid's child count times 0.167, e.g. 6 children gives
            // 1.002. The label shows progress times that maximum with two decimals.
            float _MaxStatus = OrderList_ItemUITableVar.childCount * 0.167f;
            OrderList_ProgressBarVar.Find("Label").GetComponent<UILabel>().text = (int)0 + "/" + _MaxStatus;
            OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value = 0;
            while (OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value < Mathf.Lerp(OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value, 1, 0.01f))
            {
                OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value = Mathf.Lerp(OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value, 1, 0.01f);
                OrderList_ProgressBarVar.Find("Label").GetComponent<UILabel>().text = (OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value * _MaxStatus).ToString("f2") + "/" + _MaxStatus;
                yield return new WaitForEndOfFrame();
            }
            OrderList_ProgressBarVar.GetComponent<UIProgressBar>().value = 1;
            OrderList_ProgressBarVar.Find("Label").GetComponent<UILabel>().text = _MaxStatus + "/" + _MaxStatus;
        }
        #endregion
        #region 订单界面
        /// <summary>
        /// Builds the shipping-order panel from the first receiving-address entry. With no entries,
        /// it opens the new-address panel and returns before touching any state.
        /// </summary>
        void Func_InitOrderUI()//初始化订单界面
        {
            if (Func_receivinflist.Count == 0)
            {
                ShowNewAddressPanel();
                return;
            }
            ReceivingInfo _receivinginfotmp = Func_receivinflist[0];
            _currdetailVar = GAMallProxy.detail;
            Order_NameVar.GetComponent<UILabel>().text = _receivinginfotmp.name;
            Order_PhoneVar.GetComponent<UILabel>().text = _receivinginfotmp.phone;
            // The address text joins the province, city and area lookups with the street address.
            // City is resolved with its province, and area with its city.
            Order_AddressVar.GetComponent<UILabel>().text = Func_GetProvinces(_receivinginfotmp.provinces) + Func_GetCity(_receivinginfotmp.city, _receivinginfotmp.provinces) + Func_GetArea(_receivinginfotmp.area, _receivinginfotmp.city) + _receivinginfotmp.address;
            Order_CommoditynameVar.GetComponent<UILabel>().text = _currdetailVar.PrizeName;
            string _illustrationtype = string.Empty;
            int _illustrationversion = 0;
            if (_currdetailVar.LImageVersion.Length > 2)
            {
                _illustrationversion = int.Parse(_currdetailVar.LImageVersion.Remove(0, 2));
            }
            if (_currdetailVar.LImageVersion.Substring(0, 1) == "0") //说明图类型
            {
                _illustrationtype = "jpg";
            }
            else if (_currdetailVar.LImageVersion.Substring(0, 1) == "1")
            {
                _illustrationtype = "png";
            }
            Order_CommodityiconVar.GetComponent<UITexture>().mainTexture = loadingVar;
            GALoadWebTexture.InstanceVar.Func_LoadTexture2D(Order_CommodityiconVar.gameObject, _currdetailVar.url + _currdetailVar.PrizeID + "/s_0." + _illustrationtype, _illustrationversion);
            // The struck-through grey price label is filled but hidden in both branches. With a
            // positive SalesValue only the sale label shows. Otherwise the original price shows
            // unless isAward, and the quantity row is toggled the same way.
            if (int.Parse(_currdetailVar.SalesValue) > 0)//判断是否进行了特价
            {
                Order_PriceVar.gameObject.SetActive(false);
                Order_PriceVar.Find("text").GetComponent<UILabel>().text = "[s][888888]" + _currdetailVar.PrizeValue;
                Order_SalesVar.gameObject.SetActive(true);
                Order_SalesVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.SalesValue;
                Order_OriginalpriceVar.gameObject.SetActive(false);
                Order_OriginalpriceVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.PrizeValue;
            }
            else
            {
                Order_PriceVar.gameObject.SetActive(false);
                Order_PriceVar.Find("text").GetComponent<UILabel>().text = "[s][888888]" + _currdetailVar.PrizeValue;
                Order_SalesVar.gameObject.SetActive(false);
                Order_SalesVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.SalesValue;
                if (GAMallProxy.isAward)
                { //实物奖励
                    Order_OriginalpriceVar.gameObject.SetActive(false);
                    OrderPanelVar.Find("Information/SettlementInfo/num").gameObject.SetActive(false);
                }
                else
                {
                    Order_OriginalpriceVar.gameObject.SetActive(true);
                    OrderPanelVar.Find("Information/SettlementInfo/num").gameObject.SetActive(true);
                }
                Order_OriginalpriceVar.Find("text").GetComponent<UILabel>().text = _currdetailVar.PrizeValue;
                // Style "8" shows a literal currency name after the price. Every other style uses
                // text "260009".
                if (GAMallProxy.goodsexchange.style.Equals("8"))
                {
                    Order_OriginalpriceVar.Find("text/text").GetComponent<UILabel>().text = "快乐豆";
                }
                else
                {
                    Order_OriginalpriceVar.Find("text/text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("260009");
                }
            }
            // These writes set up goodsexchange for the confirm panel. The charged value is
            // SalesValue when it parses above zero, otherwise PrizeValue. The quantity is fixed at
            // "1", and inputvalues holds the receiving entry's id.
            GAMallProxy.goodsexchange.id = _currdetailVar.PrizeID;
            string _supplierid = _currdetailVar.SupplierID;
            if (_supplierid.Length < 2)
            {
                _supplierid = "0" + _supplierid;
            }
            Order_SupplierVar.Find("text").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("1209" + _supplierid);
            if (int.Parse(_currdetailVar.SalesValue) > 0)
            {
                GAMallProxy.goodsexchange.prizevalue = _currdetailVar.SalesValue;
            }
            else
            {
                GAMallProxy.goodsexchange.prizevalue = _currdetailVar.PrizeValue;
            }
            GAMallProxy.goodsexchange.num = "1";
            GAMallProxy.goodsexchange.inputvalues = _receivinginfotmp.id;
            GAMallProxy.goodsexchange.phone = _receivinginfotmp.phone;
            GAMallProxy.goodsexchange.name = _receivinginfotmp.name;
            // The stored address is read back from the "address" label under the next button's
            // parent, not rebuilt from the receiving entry.
            GAMallProxy.goodsexchange.address = Order_NextBtnVar.parent.Find("address").GetComponent<UILabel>().text;
        }
        #endregion

        /// <summary>
        /// Hides only the tips marker on the circle share button. The button itself stays visible.
        /// </summary>
        public void Func_CloseCircleTips()
        {
            SharePanelVar.Find("BottomBorder/CircleBtn/tips").gameObject.SetActive(false);
        }
    }
}
