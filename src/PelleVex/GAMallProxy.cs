/*
 * Runs the mall screens against a support server: it requests goods pages, goods details, shipping
 * addresses, exchange pre-checks and exchanges, orders, courier info, scan exchanges and currency
 * conversions. Each request method builds a list of string parameters and passes a callback to
 * SupportConnect.SendToSupportServer; most also lock the UI mask and show loading under NAME, and
 * their callbacks undo that first. Every callback treats '1' as success and parses msg, split on
 * ';' or ',', into model objects that it broadcasts as PureMVC notifications, while '0' raises an
 * alert. Static fields such as goodsexchange, detail, ordersinfo and orderid carry state between
 * calls, so later requests send what earlier callbacks or other code stored. InitMall and
 * FlickInitMall start the flows: the first waits for the mediator to finish loading, the second
 * chains a detail request.
 */
using System.Collections.Generic;
using System;
using RenvoVio.GameHall;
using RenvoVio.BaseCom;
using PureMVC.Patterns;
using PelleVex;

namespace PelleVex
{
    /// <summary>
    /// PureMVC proxy. Instance fields hold list browsing state, and static fields persist across
    /// instances and calls.
    /// </summary>
    public class GAMallProxy : Proxy
    {
        /// <summary>
        /// Registration name for the facade and also the key for every mask lock and loading show
        /// here, except the resend flow, which uses its own key.
        /// </summary>
        public const string NAME = "MallProxy";
        /// <summary>
        /// Goods parsed from the most recent list reply. Each list callback clears and refills it,
        /// and the same list object is passed in MallMediatorGetGoodsList, so receivers see later
        /// clears.
        /// </summary>
        public static List<Goods> GoodListVar = new List<Goods>();                  //可兑换奖品
        public static Dictionary<string, Goods> AllGoodListVar = new Dictionary<string, Goods>();      //全部兑换奖品缓存

        /// <summary>
        /// Exchange in progress. Request methods read id, style, prizevalue and num plus a
        /// style-specific field from it. The exchange callbacks overwrite those fields with the six
        /// ';' values of the reply.
        /// </summary>
        public static Goods_Exchange goodsexchange = new Goods_Exchange();
        /// <summary>
        /// Most recent detail parsed by any of the three detail callbacks, which all use the same
        /// 23-field layout.
        /// </summary>
        public static Detail detail = new Detail();

        /// <summary>
        /// Stays null until Get() retrieves the AddressProxy from the facade.
        /// </summary>
        public AddressProxy addressproxyVar = null;                         //省市区数据代理

        /// <summary>
        /// Holds the address just sent by Send_Goods_Address_Modify, so its callback can report
        /// those values without reparsing the reply.
        /// </summary>
        public ReceivingInfo recinfoVar = new ReceivingInfo();                           //收货地址对象

        /// <summary>
        /// Filled by the courier-info callback. Its notification carries no payload, so receivers
        /// read this field.
        /// </summary>
        public static ExpressInfo expressinfo = new ExpressInfo();
        public static Supermarket supermarket = new Supermarket();

        /// <summary>
        /// Filled by the pre-check callback and sent as the payload of the panel notifications that
        /// follow it.
        /// </summary>
        public static OrdersInfo ordersinfo = new OrdersInfo();

        /// <summary>
        /// Page index taken from field 2 of a list reply; fewpages comes from field 3.
        /// </summary>
        public static int pages = 1;
        public static int fewpages = 0;
        /// <summary>
        /// Set true after a list load and false after a reward detail load, which tells the two
        /// ways of reaching a detail apart.
        /// </summary>
        public static bool exchange = true;
        /// <summary>
        /// These three values form the CMD_MALL_LIST parameters in the order category, sorting,
        /// page. InitMall and FlickInitMall reset them to "-1", "0" and 1.
        /// </summary>
        public int currindexVar = 1;
        public string sortingVar = string.Empty;
        public string categoryVar = string.Empty;

        /// <summary>
        /// Set by the detail request, InitRewards and FlickInitMall. The choice callbacks prefix
        /// failure messages with it, and the flick list callback requests its detail.
        /// </summary>
        public static string _currDetailID = string.Empty; //当前查询的礼品ID

        /// <summary>
        /// Set true by the two init requests and false by page requests; nothing in this class
        /// reads it.
        /// </summary>
        public static bool timeout = false;
        public static string QRCODE;

        /// <summary>
        /// Order number stored by the pre-check callback (style "0") and the scan callback, and
        /// sent by ResendVerificationCode.
        /// </summary>
        public static string orderid = string.Empty;
        public static string ordercode = string.Empty;
        public static string shoplevel = "0";
        /// <summary>
        /// When non-empty, Send_Goods_Exchange_Check sends this in place of
        /// goodsexchange.prizevalue. InitMall clears it.
        /// </summary>
        public static string award_id = string.Empty;

        /// <summary>
        /// Written by Send_Goods_Address_Modify and read by its callback. As a single field, it
        /// reflects the latest modify request sent.
        /// </summary>
        private bool isModifyVar = false;

        /// <summary>
        /// isAward is set by InitRewards and isFlick by the QR code callback.
        /// GetInitGoods_ListCallBack resets both.
        /// </summary>
        public static bool isAward = false;
        public static bool isFlick = false;
        /// <summary>
        /// Copy of field 2 of the latest list reply.
        /// </summary>
        public int lastcurrindexVar = 0;
        public bool isrefreshVar = false;
        /// <summary>
        /// One entry per parsed goods item, holding that page number as a string. For example, page
        /// 2 with three items adds "2" three times.
        /// </summary>
        public List<string> pagelistVar = new List<string>();

        /// <summary>
        /// Second parameter of CMD_EXM_PXTODOU; nothing in this class assigns it.
        /// </summary>
        public static string EXPxToDouID = string.Empty;

        protected static int _count = 0;

        private PlayerProxy proxy;
        /// <summary>
        /// Mediator fetched in the init callbacks and kept so LoadFinish can unsubscribe from the
        /// same instance.
        /// </summary>
        private GAMallMediator media;
        /// <summary>
        /// base(NAME) registers the proxy under "MallProxy" for facade retrieval.
        /// </summary>
        public GAMallProxy()
            : base(NAME)
        {

        }
             
        /// <summary> 请求商品列表 </summary>
        public void Send_Goods_List_Message(string _category, string _sorting)
        {
			// The parameters come from the instance fields, not the arguments. Callers set
			// categoryVar, sortingVar and currindexVar on this proxy first.
			List<string> pad = new List<string>() { categoryVar,sortingVar,currindexVar.ToString()};
            // No mask lock here. GetGoods_ListCallBack starts by sending MallMediatorfinishData
            // instead.
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_LIST, pad, GetGoods_ListCallBack);
            timeout = false;
        }

        /// <summary> 请求商品明细 </summary>
        public void Send_Goods_Detail_Message(string ItemID)
        {
            // Locked under NAME; GetGoods_DetailCallBack unlocks under the same key.
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<string> pad = new List<string>();
            // Stored before sending so the choice-exchange callbacks can tag failures with this id
            // later.
            _currDetailID = ItemID;
            pad.Add(ItemID);
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_DETAIL, pad, GetGoods_DetailCallBack);
        }

        /// <summary> 请求收货地址列表 </summary>
        public void Send_Goods_Address_List()
        {
            // Sends a null parameter list and takes no mask lock, so its callback does not unlock
            // one.
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_ADDRESS_LIST, null, GetGoods_Address_ListCallBack);
        }

        /// <summary> 请求收货地址修改 </summary>
        public void Send_Goods_Address_Modify(string id, string p, string city, string area, string street, string name, string phone)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();
            // A new object each call, so the ReceivingInfo sent with an earlier notification is
            // not changed by this request.
            recinfoVar = new ReceivingInfo();

            // An id of "0" means a new address, and any other id edits an existing one. The
            // callback uses this to choose between the New and Modify notifications.
            if (id == "0")
            {
                isModifyVar = false;
            }
            else
            {
                isModifyVar = true;
            }

            // Seven parameters: id, province, city, area, street, name, phone. The address list
            // reply uses the same order.
            pad.Add(id);
            pad.Add(p);
            pad.Add(city);
            pad.Add(area);
            pad.Add(street);
            pad.Add(name);
            pad.Add(phone);

            // Local copy of what was sent. On a new address the callback replaces id with the id
            // returned in msg.
            recinfoVar.id = id;
            recinfoVar.provinces = p;
            recinfoVar.city = city;
            recinfoVar.area = area;
            recinfoVar.address = street;
            recinfoVar.name = name;
            recinfoVar.phone = phone;

            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_ADDRSET_MODIFY, pad, GetGoods_Goods_Address_ModifyCallBack);
        }

        /// <summary> 请求删除收货地址 </summary>
        public void Send_Goods_Address_Delete(string id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();

            pad.Add(id);
            // The callback forwards the success msg unchanged as the MallMediatorDeleteAddress
            // payload.
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_ADDRSET_DELETE, pad, GetGoods_Address_DeleteCallBack);
        }

        /// <summary> 兑换奖励 </summary>
        public void Send_Goods_Exchange()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();
            // The first four parameters are shared by all exchange requests: id, style,
            // prizevalue, num.
            pad.Add(goodsexchange.id);
            pad.Add(goodsexchange.style);
            pad.Add(goodsexchange.prizevalue);
            pad.Add(goodsexchange.num);

            // Styles "3", "1", "8", "9" and "0" send "0" as the fifth parameter, and any other
            // style sends inputvalues. For example, style "2" with inputvalues "x" sends [id, "2",
            // value, num, "x"].
            if (goodsexchange.style == "3" || goodsexchange.style == "1" || goodsexchange.style == "8" || goodsexchange.style == "9")
            {
                pad.Add("0");
            }
            else if (goodsexchange.style == "0")
            {
                pad.Add("0");
            }
            else
            {
                pad.Add(goodsexchange.inputvalues);
            }
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_EXCHANGE, pad, Get_Goods_Exchange_CallBack);
        }

        /// <summary> 兑换奖励 </summary>
        public void Send_Goods_LandMarkChoice_Exchange()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();
            pad.Add(goodsexchange.id);
            pad.Add(goodsexchange.style);
            pad.Add(goodsexchange.prizevalue);
            pad.Add(goodsexchange.num);

            // Only style "0" appends extra parameters: "0", LandMarks1 and LandMarks2, giving
            // seven. Other styles send just the four shared ones.
            if (goodsexchange.style == "0")
            {
                pad.Add("0");
                pad.Add(goodsexchange.LandMarks1);
                // LandMarks2 is set to "0" before it is added, so any value stored there earlier
                // is not sent.
                goodsexchange.LandMarks2 = "0";
                if (goodsexchange.LandMarks2 == string.Empty)
                {
                }
                pad.Add(goodsexchange.LandMarks2);
            }
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_EXCHANGE, pad, Get_Goods_LandMarkChoice_Exchange_CallBack);
        }
        /// <summary>
        /// Parses the six-field reply into goodsexchange and refreshes role info. It then opens the
        /// choice list unless the input value carries the "-" marker.
        /// </summary>
        internal void Get_Goods_LandMarkChoice_Exchange_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // The reply needs at least six ';' fields, or indexing throws
                // IndexOutOfRangeException.
                string[] tmpArray = msg.Split(';');
                //请求id
                goodsexchange.id = tmpArray[0];
                //返回类型（0：实物，1：虚拟）
                goodsexchange.style = tmpArray[1];
                //请求兑换奖励信息（如果实物为productid;type 虚拟值为productid;type;phone）
                goodsexchange.prizevalue = tmpArray[2];
                //请求兑换数量
                goodsexchange.num = tmpArray[3];
                //运费
                goodsexchange.freight = tmpArray[4];
                // 请求输入框输入信息（省市区4-4-2-xxx）（实物或虚拟是会员卡、话费是缴费号）
                goodsexchange.inputvalues = tmpArray[5];

                //修改账户金额信息
                SendNotification(MediatorEventGlobal.UpdateRoleInfo);
                // Drops the first two characters of inputvalues and splits the rest on '~'. For
                // example, "ab-" becomes ["-"], and "ab1~2" becomes ["1","2"]. Remove throws if
                // inputvalues has fewer than two characters.
                string[] xanduArray = ((string)goodsexchange.inputvalues.Remove(0,2)).Split('~');
                // Returns without opening the choice list only when the remainder is exactly "-",
                // with no '~' in it.
                if(xanduArray[0] == "-" && xanduArray.Length == 1)
                {
                    return;
                }
                //通知界面打开请求兑换界面
                SendNotification(MediatorEventGlobal.MallMediatorShowChoiceListShopPage);
            }

            if (re_result == '0')
            {
                // Failure text is tagged with the current detail id. For example, id "15" and msg
                // "none left" give "15;none left".
                string callBackString = _currDetailID + ";" + msg;
                SendNotification(MediatorEventGlobal.MallMediatorRefreshInventory, callBackString);
            }
        }

        /// <summary> 兑换奖励 </summary>
        public void Send_Goods_ShopChoice_Exchange()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();
            pad.Add(goodsexchange.id);
            pad.Add(goodsexchange.style);
            pad.Add(goodsexchange.prizevalue);
            pad.Add(goodsexchange.num);

            // Style "0" adds ShopID as a fifth parameter, and other styles send only the four
            // shared ones.
            if (goodsexchange.style == "0")
            {
                pad.Add(goodsexchange.ShopID);
            }
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_EXCHANGE, pad, Get_Goods_ShopChoice_Exchange_CallBack);
        }
        /// <summary>
        /// Uses the same six-field parse as the other exchange callbacks, then opens the shop
        /// confirm panel.
        /// </summary>
        internal void Get_Goods_ShopChoice_Exchange_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                string[] tmpArray = msg.Split(';');
                //请求id
                goodsexchange.id = tmpArray[0];
                //返回类型（0：实物，1：虚拟）
                goodsexchange.style = tmpArray[1];
                //请求兑换奖励信息（如果实物为productid;type 虚拟值为productid;type;phone）
                goodsexchange.prizevalue = tmpArray[2];
                //请求兑换数量
                goodsexchange.num = tmpArray[3];
                //运费
                goodsexchange.freight = tmpArray[4];
                // 请求输入框输入信息（省市区4-4-2-xxx）（实物或虚拟是会员卡、话费是缴费号）
                goodsexchange.inputvalues = tmpArray[5];

                // Unlike the landmark and plain exchange callbacks, no UpdateRoleInfo is sent
                // here.
                SendNotification(MediatorEventGlobal.MallMediatorShowEntityShopConfirmPanel);
            }
            if (re_result == '0')
            {
                string callBackString = _currDetailID + ";" + msg;
                SendNotification(MediatorEventGlobal.MallMediatorRefreshInventory, callBackString);
            }
        }

        /// <summary>兑换预请求</summary>
        public void Send_Goods_Exchange_Check()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();

            pad.Add(goodsexchange.id);
            pad.Add(goodsexchange.style);
            // A stored award_id overrides prizevalue and is written back into goodsexchange, so
            // later requests send it too.
            if (award_id == string.Empty)
            {
                pad.Add(goodsexchange.prizevalue);
            }
            else
            {
                goodsexchange.prizevalue = award_id;
                pad.Add(goodsexchange.prizevalue);
            }
            pad.Add(goodsexchange.num);
            // The fifth parameter is ShopID for style "0" and inputvalues for every other style.
            if (goodsexchange.style == "0")
            {
                pad.Add(goodsexchange.ShopID);
            }
            else
            {
                pad.Add(goodsexchange.inputvalues);
            }
            // Styles "3", "1" and "8" add name, phone and address, for eight parameters; all
            // others send five. The pre-check callback routes these three styles to
            // MallMediatorGenerateorders.
            if (goodsexchange.style == "3" || goodsexchange.style == "1" || goodsexchange.style == "8")
            { pad.Add(goodsexchange.name); pad.Add(goodsexchange.phone); pad.Add(goodsexchange.address); }

            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_PRECHECK, pad, Get_Goods_Exchange_Check_CallBack);
        }

        /// <summary> 获取订单列表 </summary>
        public void Send_Goods_Order_List()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // Null parameters; the reply lists every order in one message.
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_ORDER_LIST, null, Get_Goods_Order_List_CallBack);
        }

        /// <summary> 获取快递信息 </summary>
        public void Send_Goods_Express_Info(string id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();

            pad.Add(id);
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_EXPRESS_INFO, pad, Get_Goods_Express_Info_CallBack);
        }

        public void Send_QRCODE(string id)
        {
        }

        /// <summary> 扫码兑换 </summary>
        public void Send_Goods_Scan_Exchange(string SupermarketID, string PrizeID, string num)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();

            // Takes supermarket id, prize id and count from the arguments rather than from
            // goodsexchange.
            pad.Add(SupermarketID);
            pad.Add(PrizeID);
            pad.Add(num);
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_SHGOODS_EXCHANGE, pad, Get_Goods_Scan_Exchange_CallBack);
        }

        /// <summary> 金币兑换卡券 </summary>
        public void Send_EXm_Main(string param = "")
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = null;
            // A non-empty param is sent as the only parameter, and the reply goes to the Diamond
            // callback. The empty default sends null and uses the plain callback. A null argument
            // also takes the first branch, since null differs from string.Empty.
            if (param != string.Empty)
            {
                pad = new List<string>();
                pad.Add(param);
                SupportConnect.SendToSupportServer(DataCommand.CMD_EXM_MAIN, pad, GetEXm_Main_Diamond_CallBack);
            }
            else
            {
                SupportConnect.SendToSupportServer(DataCommand.CMD_EXM_MAIN, pad, GetEXm_Main_CallBack);
            }

        }

        /// <summary> 余额兑换乐豆 </summary>
        public void Send_EXm_PxToDou(string typeCode)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> pad = new List<string>();
            // The order is typeCode, then EXPxToDouID.
            pad.Add(typeCode);
            pad.Add(EXPxToDouID);
            SupportConnect.SendToSupportServer(DataCommand.CMD_EXM_PXTODOU, pad, GetEXm_PxToDou_CallBack);

        }
        /// <summary>
        /// The request did not lock the mask, so this callback never unlocks it.
        /// </summary>
        internal void GetGoods_Address_ListCallBack(char re_result, string msg)
        {
            // Created first so the "-" reply (no addresses) still sends an empty list.
            List<ReceivingInfo> addlist = new List<ReceivingInfo>();
            if (re_result == '1')
            {
                if (msg == "-")
				{
                    SendNotification(MediatorEventGlobal.MallMediatorGetAdresLlist, addlist);
                    return;
                }
				// One ';' record per address, each with seven ',' fields in the order the modify
				// request sends. A record with fewer fields throws IndexOutOfRangeException.
				string[] result = msg.Split(';');
                for (int i = 0; i < result.Length; i++)
                {
                    ReceivingInfo rc = new ReceivingInfo();
                    string[] str = result[i].Split(',');
                    rc.id = str[0];
                    rc.provinces = str[1];
                    rc.city = str[2];
                    rc.area = str[3];
                    rc.address = str[4];
                    rc.name = str[5];
                    rc.phone = str[6];
                    addlist.Add(rc);
                }

                SendNotification(MediatorEventGlobal.MallMediatorGetAdresLlist, addlist);
            }

            if (re_result == '0')
            {
                // Failure alert: text fetched by ID "260008" plus the server message.
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetGoods_Goods_Address_ModifyCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            if (re_result == '1')
            {
                if (isModifyVar)
                {
                    SendNotification(MediatorEventGlobal.MallMediatorModifyAddress, recinfoVar);
                }
                else
                {
                    // For a new address, the success msg is the id assigned by the server,
                    // replacing the "0" that was sent.
                    recinfoVar.id = msg;
                    SendNotification(MediatorEventGlobal.MallMediatorNewAddress, recinfoVar);
                }                
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void GetGoods_Address_DeleteCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            if (re_result == '1')
            {
                SendNotification(MediatorEventGlobal.MallMediatorDeleteAddress, msg);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// First list load for InitMall. It parses the page like GetGoods_ListCallBack, then waits
        /// for the mediator to finish loading before main data is initialised.
        /// </summary>
        public void GetInitGoods_ListCallBack(char re_result, string msg)
        {
            // Flags and lists are reset before the result is checked, so a failed reply also
            // leaves them empty.
            isAward = false;
            isFlick = false;
            pagelistVar.Clear();
            GoodListVar.Clear();

            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            if (re_result == '1')
            {
                exchange = true;
                // Reply layout: fields 0 and 1 are not read, field 2 is the page, field 3 is
                // fewpages, and each field from 4 on is a goods record. A "-" at field 4 means no
                // goods. int.Parse throws on a non-numeric page.
                string[] result = msg.Split(';');
                pages = int.Parse(result[2]);
                fewpages = int.Parse(result[3]);
                lastcurrindexVar = int.Parse(result[2]);
                if (result[4] == "-")
                { 
                }
                else
                {
                    // Each record holds id, name, value, type, icon and rating, then optional
                    // sales value and sales timer, separated by ','.
                    for (int i = 4; i < result.Length; i++)
                    {
                        Goods goods = new Goods();
                        string[] str = result[i].Split(',');
                        goods.PrizeID = str[0];
                        goods.PrizeName = str[1];
                        goods.PrizeValue = str[2];
                        goods.PrizeType = str[3];
                        goods.PrizeIcon = str[4];
                        // A rating of "0" gives an empty Frequency. "95" gives "[333333]好评 95 %".
                        if (str[5] == "0")
						{
                            goods.Frequency = string.Empty;
                        }
						else
						{
                            goods.Frequency = "[333333]好评 " + str[5] + " %";
                        }

                        // Six fields leave both sales values empty, seven set only SalesValue, and
                        // eight or more set both.
                        if (str.Length > 6)
                        {
                            goods.SalesValue = str[6];
                            goods.SalesTimer = str.Length > 7 ? str[7] : string.Empty;
                        }
                        else
                        {
                            goods.SalesValue = string.Empty;
                            goods.SalesTimer = string.Empty;
                        }

                        pagelistVar.Add(pages.ToString());
                        GoodListVar.Add(goods);
                    }
                }
                // Removing the handler before adding it keeps a single subscription when this runs
                // repeatedly, because removing an absent delegate does nothing in C#. If the
                // mediator is not registered, `as` yields null and the next line throws.
                media = GameFacade.Instance.RetrieveMediator(GAMallMediator.NAME) as GAMallMediator;
                media.loadFinishWithName -= this.LoadFinish;
                media.loadFinishWithName += this.LoadFinish;

                // Sent after subscribing, so a load finish triggered by showing the UI still
                // reaches LoadFinish.
                SendNotification(MediatorEventGlobal.MallMediatorShowUI);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Same subscribe-and-show sequence as the list init, without parsing msg.
        /// </summary>
        internal void GetInit_Address_ListCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                media = GameFacade.Instance.RetrieveMediator(GAMallMediator.NAME) as GAMallMediator;
                media.loadFinishWithName -= this.LoadFinish;
                media.loadFinishWithName += this.LoadFinish;

                SendNotification(MediatorEventGlobal.MallMediatorShowUI);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }


        /// <summary>
        /// Unsubscribes itself, so each subscription fires MallMediatorInitMainData once.
        /// </summary>
        void LoadFinish(string name)
        {
            media.loadFinishWithName -= this.LoadFinish;
            SendNotification(MediatorEventGlobal.MallMediatorInitMainData);
        }

        /// <summary>
        /// Handles paging replies. MallMediatorfinishData is sent first, whatever the result.
        /// </summary>
        internal void GetGoods_ListCallBack(char re_result, string msg)
        {
            SendNotification(MediatorEventGlobal.MallMediatorfinishData);
            if (re_result == '1')
            {
                string[] result = msg.Split(';');
                pages = int.Parse(result[2]);
                fewpages = int.Parse(result[3]);
                // Page 1 restarts pagelistVar, and later pages append to it. GoodListVar is
                // cleared every time, so it holds only the current page.
                if (pages == 1)
                {
                    pagelistVar.Clear();
                }
                for (int j = 0;j < pagelistVar.Count;j++)
                {
                    if (pagelistVar[j] == pages.ToString())
                    {

                    }
                }
                GoodListVar.Clear();
                lastcurrindexVar = int.Parse(result[2]);
                // Same record layout as GetInitGoods_ListCallBack, so changes to the format must
                // be made in all three list callbacks.
                if (result[4] == "-")
                {

                }
                else
                {
                    for (int i = 4; i < result.Length; i++)
                    {
                        Goods goods = new Goods();
                        string[] str = result[i].Split(',');
                        goods.PrizeID = str[0];
                        goods.PrizeName = str[1];
                        goods.PrizeValue = str[2];
                        goods.PrizeType = str[3];
                        goods.PrizeIcon = str[4];
                        if (str[5] == "0")
						{
                            goods.Frequency = string.Empty;
                        }
						else
						{
                            goods.Frequency = "[333333]好评 " + str[5] + " %";
                        }

                        if (str.Length > 6)
                        {
                            goods.SalesValue = str[6];
                            goods.SalesTimer = str.Length > 7 ? str[7] : string.Empty;
                        }
                        else
                        {
                            goods.SalesValue = string.Empty;
                            goods.SalesTimer = string.Empty;
                        }

                        pagelistVar.Add(pages.ToString());
                        GoodListVar.Add(goods);
                    }
                }

                // The static list itself is passed, not a copy.
                SendNotification(MediatorEventGlobal.MallMediatorGetGoodsList, GoodListVar);
            }

            if (re_result == '0')
            {
                // The failure alert carries a second text and RefPage as its action, which reloads
                // page 1.
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, GATextManager.Instance.GetByID("260005"), RefPage));
            }
        }

        /// <summary>
        /// Resets to page 1, tells the mediator to update its page display, and re-requests with
        /// the current category and sorting in the same order as Send_Goods_List_Message.
        /// </summary>
        void RefPage()
        {
            List<string> lst = new List<string>();
            currindexVar = 1;
            SendNotification(MediatorEventGlobal.MallMediatorSetCurrPage);
            lst.Add(categoryVar);
            lst.Add(sortingVar);
            lst.Add(currindexVar.ToString());
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_LIST, lst, GetGoods_ListCallBack);
            timeout = false;
        }

        /// <summary>
        /// Parses one ',' list of at least 23 fields (indices 0 to 22) into a new Detail. The QR
        /// code and reward callbacks use the same layout and must change with it.
        /// </summary>
        internal void GetGoods_DetailCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            if (re_result == '1')
            {
                string[] result = msg.Split(',');
                Detail dt = new Detail();

                dt.PrizeID = result[0];
                dt.PrizeName = result[1];
                dt.PrizeValue = result[2];
                dt.PrizeType = result[3];

                dt.LImageVersion = result[4];
                dt.SImageVersion = result[5];
                dt.BImageVersion = result[6];
                dt.DImageVersion = result[7];

                dt.Sales = result[8];
                dt.Inventory = result[9];
                dt.Clicks = result[10];
                dt.SalesValue = result[11];
                dt.SalesTimer = result[12];
                dt.SalesRemainingTimer = result[13];

                dt.PrizeVirtual = result[14];

                dt.Note = result[15];
                dt.ShareNote = result[16];
                dt.ShareReward = result[17];

                dt.SupplierID = result[18];
                dt.Evaluation = result[19];
                // Unlike list items, the rating has no "好评" word. "88" becomes "[333333]88 %", and
                // "0" becomes empty.
                if(result[20] == "0")
                    dt.Frequency = string.Empty;
                else
                    dt.Frequency = "[333333]" + result[20] + " %";
                

                dt.LimitOfdays = result[21];
                dt.AgreementPrice = result[22];
                // Kept in the static field and also sent as the notification payload.
                detail = dt;
                SendNotification(MediatorEventGlobal.MallMediatorDetail, dt);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
          }


        /// <summary>
        /// On success the six reply fields replace goodsexchange. MallMediatorGetGoodsExchange has
        /// no payload, so receivers read that static.
        /// </summary>
        internal void Get_Goods_Exchange_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                string[] tmpArray = msg.Split(';');
                //请求id
                goodsexchange.id = tmpArray[0];
                //返回类型（0：实物，1：虚拟）
                goodsexchange.style = tmpArray[1];
                //请求兑换奖励信息（如果实物为productid;type 虚拟值为productid;type;phone）
                goodsexchange.prizevalue = tmpArray[2];
                //请求兑换数量
                goodsexchange.num = tmpArray[3];
                //运费
                goodsexchange.freight = tmpArray[4];
                // 请求输入框输入信息（省市区4-4-2-xxx）（实物或虚拟是会员卡、话费是缴费号）
                goodsexchange.inputvalues = tmpArray[5];

                //修改账户金额信息
                SendNotification(MediatorEventGlobal.UpdateRoleInfo);
                SendNotification(MediatorEventGlobal.MallMediatorGetGoodsExchange);
            }

            if (re_result == '0')
            {
                string callBackString = _currDetailID + ";" + msg;
                // Failure shows an alert with a second text and CloseAlertPanel as its action,
                // instead of the inventory refresh used by the choice callbacks.
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, GATextManager.Instance.GetByID("260005"), CloseAlertPanel));
            }
        }

        void CloseAlertPanel()
        {

        }

        /// <summary>
        /// Pre-check reply: ',' fields id, style, order number, consumptionPangXie,
        /// remainingPangXie and remainingKLDou, followed by style-specific fields. The style then
        /// picks the panel to open.
        /// </summary>
        internal void Get_Goods_Exchange_Check_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                string[] tmpStr = msg.Split(',');
                ordersinfo.id = tmpStr[0];
                ordersinfo.style = tmpStr[1];
                ordersinfo.ordernumber = tmpStr[2];
                ordersinfo.consumptionPangXie = tmpStr[3];
                ordersinfo.remainingPangXie = tmpStr[4];


                ordersinfo.remainingKLDou = tmpStr[5];
                // For style "0", the order number is kept for ResendVerificationCode. Field 6 is
                // parsed as a count, and any parse or index error counts as 0. A positive count
                // takes shopdata from field 8, otherwise field 7. For example, "...,2,a,b" gives
                // "b".
                if (tmpStr[1] == "0")
                {
                    orderid = tmpStr[2];
                    int fav = 0;
                    try {
                         fav = int.Parse(tmpStr[6]);
                    }
                    catch {
                        fav = 0;
                    }
                    if (fav > 0)
                    {
                        ordersinfo.shopdata = tmpStr[8];
                    }
                    else
                    {
                        ordersinfo.shopdata = tmpStr[7];
                    }
                }
                else if (tmpStr[1] == "9" && tmpStr.Length >= 9)
                {
                    ordersinfo.WXHBValue = tmpStr[8];
                }
                SendNotification(MediatorEventGlobal.UpdateRoleInfo);
                // Style "0" opens the entity shop panel, "1", "3" and "8" generate orders, and
                // "2", "4", "5", "6" and "9" open the virtual success panel. Any other style sends
                // only UpdateRoleInfo.
                switch (ordersinfo.style)
                {
                    case "0":
                        SendNotification(MediatorEventGlobal.MallMediatorEntityShopSuccessfulPanel, ordersinfo);
                        break;
                    case "1":
                        SendNotification(MediatorEventGlobal.MallMediatorGenerateorders, ordersinfo);
                        break;
                    case "2":
                        SendNotification(MediatorEventGlobal.MallMediatorShowVirtualSuccessfulPanel, ordersinfo);
                        break;
                    case "3":
                        SendNotification(MediatorEventGlobal.MallMediatorGenerateorders, ordersinfo);
                        break;
                    case "8":
                        SendNotification(MediatorEventGlobal.MallMediatorGenerateorders, ordersinfo);
                        break;
                    case "4":
                        SendNotification(MediatorEventGlobal.MallMediatorShowVirtualSuccessfulPanel, ordersinfo);
                        break;
                    case "5":
                        SendNotification(MediatorEventGlobal.MallMediatorShowVirtualSuccessfulPanel, ordersinfo);
                        break;
                    case "6":
                        SendNotification(MediatorEventGlobal.MallMediatorShowVirtualSuccessfulPanel, ordersinfo);
                        break;
                    case "9":
                        SendNotification(MediatorEventGlobal.MallMediatorShowVirtualSuccessfulPanel, ordersinfo);
                        break;
                }
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        void JumpToMainPage()
        {
            SendNotification(MediatorEventGlobal.MallMediatorShowMainPanel);
        }

        /// <summary>
        /// A reply of "-" still sends an empty order list. Otherwise each ';' record needs ten ','
        /// fields.
        /// </summary>
        internal void Get_Goods_Order_List_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                List<OrdersItem> orders = new List<OrdersItem>();
                if (msg == "-")
                {
                }
				else
				{
					string[] result = msg.Split(';');
					for (int i = 0; i < result.Length; i++)
					{
						string[] str = result[i].Split(',');
						OrdersItem oi = new OrdersItem();
						oi.OrdersID = str[0];
						// "-" means no order number; text ID "120142" is shown in its place.
						if (str[1] == "-")
						{
							oi.OrdersNumber = GATextManager.Instance.GetByID("120142");
						}
						else
						{
							oi.OrdersNumber = str[1];
						}
						oi.PrizeID = str[2];
						oi.PrizeName = str[3];
						oi.PrizeValue = str[4];
						oi.PrizeNum = str[5];
						oi.OrdersTime = str[6];
						oi.OrdersState = str[7];
						oi.Channel = str[8];
						oi.OrdersIcon = str[9];
						orders.Add(oi);
					}
				}
                SendNotification(MediatorEventGlobal.MallMediatorShowOrderListPanel, orders);

            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        internal void Get_Goods_Express_Info_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // Four ';' fields: order id, courier company, courier id and note.
                string[] str = msg.Split(';');

                expressinfo.OrdersID = str[0];
                expressinfo.CourierCompany = str[1];
                expressinfo.CourierID = str[2];
                expressinfo.OrderNote = str[3];

                SendNotification(MediatorEventGlobal.MallMediatorGet_Goods_Express_Info);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// QR code detail. It sets isFlick and uses the shared 23-field detail layout. It also
        /// copies the prize name into goodsexchange.name, which the pre-check sends for styles "1",
        /// "3" and "8". ShowUI is sent before the detail notification.
        /// </summary>
        internal void Get_Send_QRCODE_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                isFlick = true;
                string[] result = msg.Split(',');
                Detail dt = new Detail();

                dt.PrizeID = result[0];
                dt.PrizeName = result[1];
                dt.PrizeValue = result[2];
                dt.PrizeType = result[3];

                dt.LImageVersion = result[4];
                dt.SImageVersion = result[5];
                dt.BImageVersion = result[6];
                dt.DImageVersion = result[7];

                dt.Sales = result[8];
                dt.Inventory = result[9];
                dt.Clicks = result[10];
                dt.SalesValue = result[11];
                dt.SalesTimer = result[12];
                dt.SalesRemainingTimer = result[13];

                dt.PrizeVirtual = result[14];

                dt.Note = result[15];
                dt.ShareNote = result[16];
                dt.ShareReward = result[17];

                dt.SupplierID = result[18];
                dt.Evaluation = result[19];
                goodsexchange.name = dt.PrizeName;
                if(result[20] == "0")
                    dt.Frequency = string.Empty;
                else
                    dt.Frequency = "[333333]" + result[20] + " %";

                dt.LimitOfdays = result[21];
                dt.AgreementPrice = result[22];
                detail = dt;
                SendNotification(MediatorEventGlobal.MallMediatorShowUI);
                SendNotification(MediatorEventGlobal.MallMediatorDetail, dt);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Only field 6 of the ',' reply is read, so it needs at least seven fields. The value
        /// becomes orderid for resending codes.
        /// </summary>
        internal void Get_Goods_Scan_Exchange_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                string[] tmpStr = msg.Split(',');
                orderid = tmpStr[6];
                SendNotification(MediatorEventGlobal.UpdateRoleInfo);
                SendNotification(MediatorEventGlobal.MallMediatorShowScanningSuccessfulPanel);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// 金币兑换卡券
        /// </summary>
        internal void GetEXm_Main_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // The raw msg is forwarded unparsed; the mediator interprets it.
                SendNotification(MediatorEventGlobal.MallMediatorbeantocard, msg);
            }
            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// 金币兑换卡券（乐享送）
        /// </summary>
        internal void GetEXm_Main_Diamond_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // Raw msg forwarded for the param branch of Send_EXm_Main.
                SendNotification(MediatorEventGlobal.MallMediatorbeantodiamond, msg);
            }
            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// 余额兑换乐豆
        /// </summary>
        internal void GetEXm_PxToDou_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // The success alert carries CloseBeanPage as its action and a trailing true flag.
                // The refresh notification is sent straight after, without waiting for the alert.
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, GATextManager.Instance.GetByID("260005"), CloseBeanPage, true));
                SendNotification(MediatorEventGlobal.MallMediatorRefreshCarbEXUserInfo);

            }
            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        void CloseBeanPage()
        {
            // Role info is refreshed before returning to the main panel.
            SendNotification(MediatorEventGlobal.UpdateRoleInfo);
            SendNotification(MediatorEventGlobal.MallMediatorShowMainPanel);
        }

        public void Get()
        {
            // The area config value seeds the AddressProxy. If that proxy is not registered, `as`
            // yields null and InitData throws.
            string area = GAConfigManager.instance.Get(GAConfigManager.ConfigLib.area);

            addressproxyVar = Facade.RetrieveProxy(AddressProxy.NAME) as AddressProxy;
            addressproxyVar.InitData(area);
        }

        public void InitMall()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);

            // Clears award_id and resets paging to page 1, sorting "0" and category "-1" for the
            // first list request.
            award_id = string.Empty;
            currindexVar = 1;
            sortingVar = "0";
            categoryVar = "-1";
            List<string> lst = new List<string>();
            lst.Add(categoryVar);
            lst.Add(sortingVar);
            lst.Add(currindexVar.ToString());
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_LIST, lst, GetInitGoods_ListCallBack);
            // Set true here; later page requests set it back to false.
            timeout = true;
        }

        /// <summary>
        /// Loads a reward's detail. isAward is set before sending, and only the first ',' element
        /// of goodsid is used, so "5,6" requests "5".
        /// </summary>
        public void InitRewards(string goodsid)
        {
            isAward = true;
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);
            string[] awardtemp = goodsid.Split(',');
            List<string> pad = new List<string>();
            _currDetailID = awardtemp[0];
            pad.Add(_currDetailID);
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_DETAIL, pad, GetInitRewardsCallBack);
        }

        void GetInitRewardsCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);

            // Marks the detail as reached through a reward by setting exchange to false, then
            // parses the shared 23-field layout.
            if (re_result == '1')
            {
                exchange = false;
                string[] result = msg.Split(',');
                Detail dt = new Detail();

                dt.PrizeID = result[0];
                dt.PrizeName = result[1];
                dt.PrizeValue = result[2];
                dt.PrizeType = result[3];

                dt.LImageVersion = result[4];
                dt.SImageVersion = result[5];
                dt.BImageVersion = result[6];
                dt.DImageVersion = result[7];

                dt.Sales = result[8];
                dt.Inventory = result[9];
                dt.Clicks = result[10];
                dt.SalesValue = result[11];
                dt.SalesTimer = result[12];
                dt.SalesRemainingTimer = result[13];

                dt.PrizeVirtual = result[14];

                dt.Note = result[15];
                dt.ShareNote = result[16];
                dt.ShareReward = result[17];

                dt.SupplierID = result[18];
                dt.Evaluation = result[19];
                if(result[20] == "0")
                    dt.Frequency = string.Empty;
                else
                    dt.Frequency = "[333333]" + result[20] + " %";

                dt.LimitOfdays = result[21];
                dt.AgreementPrice = result[22];
                detail = dt;
                // ShowUI precedes MallMediatorAwardInitData, as in the QR code flow.
                SendNotification(MediatorEventGlobal.MallMediatorShowUI);
                SendNotification(MediatorEventGlobal.MallMediatorAwardInitData, dt);
            }
            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        public void ResendVerificationCode()
        {
            // Locks under the key "FlickingProxy" with an extra 30 argument, and the callback
            // unlocks under the same key.
            GAUIMask.InstanceVar.Func_Lock("FlickingProxy", 30);
            GAUILoading.InstanceVar.Func_Show("FlickingProxy");

            List<string> list = new List<string>(1);
            // Sends the orderid stored by the pre-check or scan callback, or an empty string if
            // neither has stored one.
            list.Add(orderid);

            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_RESEND_VERIFICATIONCODE,
                list, this.ResendVerificationCodeCallBack);
        }

        void ResendVerificationCodeCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("FlickingProxy");
            GAUILoading.InstanceVar.Func_Hide("FlickingProxy");

            if (re_result == '1')
            {
                // Success shows the fixed text "140018" instead of the server message.
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public,
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("140018")));
            }
            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public,
                    new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// Same reset as InitMall except award_id is kept. The list reply then chains a detail
        /// request for the given id.
        /// </summary>
        public void FlickInitMall(string id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);

            currindexVar = 1;
            sortingVar = "0";
            categoryVar = "-1";
            List<string> lst = new List<string>();
            lst.Add(categoryVar);
            lst.Add(sortingVar);
            lst.Add(currindexVar.ToString());
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_LIST, lst, FlickGetInitGoods_ListCallBack);
            
            timeout = true;
            // Stored after the send call; FlickGetInitGoods_ListCallBack reads it to request the
            // detail.
            _currDetailID = id;
        }

        public void FlickInitData(string id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<string> list = new List<string>();
            list.Add(id);

            // Fetches a detail by QR code id; the reply goes to Get_Send_QRCODE_CallBack.
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_GET_QRCODE,
                list, this.Get_Send_QRCODE_CallBack);
        }

        /// <summary> 请求卡券选择地址联动信息 </summary>
        public void ShopAddr_Select(string level, string id)
        {
            // Level and id of the address selection, sent without a mask lock.
            List<string> pad = new List<string>();
            pad.Add(level);
            pad.Add(id);
            SupportConnect.SendToSupportServer(DataCommand.CMD_MALL_SHOPADDR_SELECT, pad, ShopAddr_Select_CallBack);
        }

        public void ShopAddr_Select_CallBack(char re_result, string msg)
        {
            // Success forwards the raw msg. A failed reply produces no notification and no alert.
            if (re_result == '1')
            {
                SendNotification(MediatorEventGlobal.MallMediatorShopAdrCallBack, msg);
                
            }
            else
            {

            }
        }

        /// <summary>
        /// Parses the page like GetInitGoods_ListCallBack but leaves isAward and isFlick as they
        /// are and does not subscribe LoadFinish. On success it requests the detail for
        /// _currDetailID, which locks the mask again.
        /// </summary>
        public void FlickGetInitGoods_ListCallBack(char re_result, string msg)
        {
            pagelistVar.Clear();
            GoodListVar.Clear();
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                exchange = true;
                string[] result = msg.Split(';');
                pages = int.Parse(result[2]);
                fewpages = int.Parse(result[3]);
                lastcurrindexVar = int.Parse(result[2]);
                if (result[4] == "-")
                {
                }
                else
                {
                    for (int i = 4; i < result.Length; i++)
                    {
                        Goods goods = new Goods();
                        string[] str = result[i].Split(',');
                        goods.PrizeID = str[0];
                        goods.PrizeName = str[1];
                        goods.PrizeValue = str[2];
                        goods.PrizeType = str[3];
                        goods.PrizeIcon = str[4];
                        if (str[5] == "0")
                            goods.Frequency = string.Empty;
                        else
                            goods.Frequency = "[333333]好评 " + str[5] + " %";

                        if (str.Length > 6)
                        {
                            goods.SalesValue = str[6];
                            goods.SalesTimer = str.Length > 7 ? str[7] : string.Empty;
                        }
                        else
                        {
                            goods.SalesValue = string.Empty;
                            goods.SalesTimer = string.Empty;
                        }

                        pagelistVar.Add(pages.ToString());
                        GoodListVar.Add(goods);
                    }
                }
                Send_Goods_Detail_Message(_currDetailID);
            }

            if (re_result == '0')
            {
                SendNotification(MediatorEventGlobal.AlertMediator_Message_Public, new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
    }
}
