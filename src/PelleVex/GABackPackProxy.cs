/*
 * Manages an item backpack for a PureMVC front end: it requests data from a support server,
 * rebuilds a static dictionary of GAItemInfo from UserBox goods, and reports to mediators through
 * notifications. Each action (refresh, use, give check, give, buy, exchange) locks the UI mask and
 * shows loading under NAME, then sends a command with a list of string arguments. Its callback
 * unlocks and hides them first, then branches on the '1' or '0' result and splits msg on commas.
 * currentOpeatorID carries the item id from a request into its callback, and _dekaron holds the
 * give limits parsed by the check. After a success, RefreshLocalData rebuilds _items from UserBox,
 * either directly or through a handler passed to the alert, without a new server request.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using GameClient = RenvoVio.GameHall.GameClient;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;

namespace PelleVex
{
    /// <summary>
    /// Registered with PureMVC under NAME. The item, limit and give fields are static, so every
    /// instance shares them.
    /// </summary>
    public class GABackPackProxy : Proxy
    {
        public const string NAME = "BackPackProxy";
        /// <summary>
        /// Keyed by the UserBox index as a string, the same key that ids passed to the actions are
        /// looked up with.
        /// </summary>
        public static Dictionary<string, GAItemInfo> _items = new Dictionary<string, GAItemInfo>();
        public static ItemUserType _usertype = ItemUserType.user;
        /// <summary>
        /// Filled field by field from the give-check reply and handed as-is to the mediator in the
        /// ShowGiveNum notification.
        /// </summary>
        public static DekaronData _dekaron = new DekaronData();
        public static String _givename = String.Empty;
        public static String _givenum = String.Empty;
        public static String _giveid = "2";

        public enum ItemUserType
        {
            user = 0,
            give = 1,
            synthesis = 2
        }

        /// <summary>
        /// The count fields stay strings as received and are parsed with int.Parse only at the
        /// point of comparison.
        /// </summary>
        public class DekaronData
        {
            public String ItemNumber;           //玩家的道具数量
            public String SpecifiedNumber;      //指定数量
            public String MinQuantity;          //最少数量
            public String MaxQuantity;          //最多数量
            public String AlreadySent;          //已经赠送数量
            public int VIPLimit;                //赠送VIP限制
        }

        /// <summary>
        /// Written by the give, buy and exchange requests. The give callbacks read it back to find
        /// the item name, so it must still hold that request's id when the reply arrives.
        /// </summary>
        private string currentOpeatorID = "0";

        public GABackPackProxy() : base(NAME)
        {
        }

        /// <summary>
        /// 请求初始数据
        /// </summary>
        public void RefreshData()
        {
            // The same lock/show pair opens every request. The matching callback must call
            // Func_UnLock and Func_Hide with NAME on every result, or the mask stays on.
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // No arguments are sent. GetInitDataCallBack does not use msg on success, because
            // ParsingData reads from UserBox instead.
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_REFRESH, null, GetInitDataCallBack);
        }
        /// <summary>
        /// 获取数据返回
        /// </summary>
        /// <param name="re_result"></param>
        /// <param name="msg"></param>
        internal void GetInitDataCallBack(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // Results other than '1' and '0' match neither branch, so only the unlock and hide
            // run.
            if (re_result == '1') //成功
            {
                ParsingData();
                SendNotification("BackPackMediatorDataInit", _items);
            }
            if (re_result == '0') //失败
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        private void RefreshLocalData()
        {
            // Same work as a successful refresh, but it makes no server round trip.
            ParsingData();
            SendNotification("BackPackMediatorDataInit", _items);
        }
        /// <summary>
        /// 使用
        /// </summary>
        /// <param name="id"></param>
        public void UseBox(String id, String type)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);

            // Argument order is "1", item id, "1", type. The leading value selects the operation:
            // the other calls on this command send "0", "2" or "3" first, and the give check sends
            // only the id.
            List<String> list = new List<string>();
            list.Add("1");
            list.Add(id);
            list.Add("1");
            list.Add(type);
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_USEBOX, list, UseBoxCallBack);
        }

        public void UseBoxCallBack(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1') //成功
            {
                // Only fields 3 and 4 are used. A reply with fewer than five fields fails at the
                // index.
                String[] ss = msg.Split(',');
                int num = Convert.ToInt32(ss[3]);
                int num2 = Convert.ToInt32(ss[4]);
                String ss2 = String.Empty;
                // Example: ",,,500,0" gives TransformTextUnit(500)+"钻石". If both counts are above
                // 0, the second assignment wins and only "快乐豆" is shown. If both are 0, ss2 stays
                // empty.
                if (num > 0)
                    ss2 = UnitConvert.TransformTextUnit(num) + "钻石";
                if (num2 > 0)
                    ss2 = UnitConvert.TransformTextUnit(num2) + "快乐豆";
                // CloseUseBoxPage is handed to the alert so the page closes and data refreshes
                // from there, not here.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100110",ss2),CloseUseBoxPage)); 
            }
            if (re_result == '0') //失败
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        /// <summary>
        /// 暂时处理方式
        /// </summary>
        private void CloseUseBoxPage()
        {
            // Closes the page first, then rebuilds _items and notifies the mediator, then asks for
            // role info to update.
            SendNotification("BackPackMediatorclose use box page");
            RefreshLocalData();
            SendNotification("update role info");
        }
        #region 赠送申请
        /// <summary>
        /// 赠送检查
        /// </summary>
        /// <param name="id"></param>
        public void GiveCheck(String id)
        {
            currentOpeatorID = id;
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<String> list = new List<string>();
            list.Add(id);
            // A one-element list holding only the id, on the same command as use, give, buy and
            // exchange.
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_USEBOX, list, IsGiveCheckCallBack);
        }

        internal void IsGiveCheckCallBack(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1') //成功
            {
                // Looked up before msg is parsed. If the id is not in _items, the lookup throws
                // before any field is read.
                GAItemInfo fr = _items[currentOpeatorID];
                String[] ss = msg.Split(',');
                // Reply order is item count, required count, minimum, maximum, already sent, VIP
                // limit. All six fields must be present.
                _dekaron.ItemNumber = ss[0];
                _dekaron.SpecifiedNumber = ss[1];
                _dekaron.MinQuantity = ss[2];
                _dekaron.MaxQuantity = ss[3];
                _dekaron.AlreadySent = ss[4];
                _dekaron.VIPLimit = Convert.ToInt32(ss[5]);

                int vipLevel = GameClient.GetMyVipGrade();
                // A VIP grade below the limit stops here, and the counts are never checked.
                if (vipLevel < _dekaron.VIPLimit)
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100120",fr.g_nameVar,_dekaron.VIPLimit.ToString())));
                    return;
                }

                 // Both counts must be integer text, or int.Parse throws.
                 int itemnum = int.Parse(_dekaron.ItemNumber);
                 int specifiednum = int.Parse(_dekaron.SpecifiedNumber);
                // Example: owned 3, required 5 gives the 100074 alert with "5". Owned 10, required
                // 5 goes on to the maximum check.
                if (itemnum >= specifiednum)
                {
                    // The same two locals are reused. From here itemnum is the maximum and
                    // specifiednum is the already-sent count, so the 100075 alert shows the
                    // maximum.
                    itemnum = int.Parse(_dekaron.MaxQuantity);
                    specifiednum = int.Parse(_dekaron.AlreadySent);
                    if (itemnum > specifiednum)
                    {
                        // Example: maximum 20, already sent 12 opens the give-number input. Sent
                        // 20 shows the alert instead.
                        SendNotification("BackPackMediatorShowGiveNum", _dekaron);
                    }
                    else
                    {
                        SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100075",itemnum.ToString(),fr.g_nameVar)));
                    }
                }
                else
                {
                    SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100074",specifiednum.ToString(),fr.g_nameVar)));
                } 
            }
            if (re_result == '0') //失败
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        #endregion

        #region 赠送好友
        /// <summary>
        /// 赠送给好友
        /// </summary>
        public void GiveFriends(String id)
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<String> list = new List<string>();
            // Set again for GiveFriendsCallBack, which reads it for the item name.
            currentOpeatorID = id;
            list.Add("0");
            list.Add(id);
            // _givenum and _givename are sent as they stand at call time. No code in this class
            // assigns them.
            list.Add(_givenum);
            list.Add(_givename);
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_USEBOX, list, GiveFriendsCallBack);
        }

        internal void GiveFriendsCallBack(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1') //成功
            {
                GAItemInfo fr = _items[currentOpeatorID];
                String[] ss = msg.Split(',');
                // Only the second field, the given count, is used. The reply must have at least
                // two fields.
                String num = ss[1];
                // Sent before the alert, so the mediator can keep the recipient name whatever
                // happens after the alert.
                SendNotification("BackPackMediatorSaveFriendInfo", _givename);
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("100076",num,fr.g_nameVar),CloseGivePage));
            }
            if (re_result == '0') //失败
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        #endregion
        #region 购买 / 兑换信息
        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="id"></param>
        public void SendBuy(String id)
        {
            currentOpeatorID = id;
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<String> list = new List<string>();
            currentOpeatorID = id;
            // Buy sends "2", id and a fixed quantity of "1".
            list.Add("2");
            list.Add(id);
            list.Add("1");
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_USEBOX, list, SendBuyCallback);
        }

        private void SendBuyCallback(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1') //成功
            {
                // The item is found by the id in the reply, not by currentOpeatorID.
                String[] ss = msg.Split(',');
                String id = ss[0];
                String num = ss[1];
                GAItemInfo fr = _items[id];

                // Rebuilds first so the mediator has the new counts, then asks for role info
                // before the alert.
                RefreshLocalData();
                SendNotification("update role info");
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100138"), GATextManager.Instance.GetByID("100149", num, fr.g_nameVar)));
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        /// <summary>
        /// 兑换
        /// </summary>
        public void SendExplain(String id)
        {
            currentOpeatorID = id;
            GAUIMask.InstanceVar.Func_Lock(NAME, 99);
            GAUILoading.InstanceVar.Func_Show(NAME);

            List<String> list = new List<string>();
            // Read to get group_numVar, so the id must already be in _items or this throws before
            // the request is sent.
            GAItemInfo item = _items[id];
            currentOpeatorID = id;
            list.Add("3");
            list.Add(id);
            // The group count goes as the third argument after "3" and the id.
            list.Add(item.group_numVar.ToString());
            SupportConnect.SendToSupportServer(DataCommand.SUPPORT_USEBOX, list, SendExplainCallback);
        }
        // 成功反回格式 合成出道具id，合成数量(此时为材料道具组合个数),使用的道具id，2种道具，材料ID,提示合成的道具.
        private void SendExplainCallback(char re_result, String msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1') //成功
            {
                // Needs at least seven fields: 5 is the material item id and 6 is the text put
                // into the 100151 alert.
                String[] ss = msg.Split(',');
                String id = ss[0];
                String num = ss[1];
                String str1 = ss[6];
              
                GAItemInfo fr = _items[id];
                // Both lookups run before the refresh, so they read the old _items entries.
                GAItemInfo cailiao = _items[ss[5]];

                RefreshLocalData();
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("100138"), GATextManager.Instance.GetByID("100151", str1, cailiao.g_nameVar)));
            }
            else
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
        #endregion
        
        /// <summary>
        /// Passed to the give alert. It closes the give page, then rebuilds the item data.
        /// </summary>
        private void CloseGivePage()
        {
            SendNotification("BackPackMediatorCloseGivePage");
            RefreshLocalData();
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        public void ParsingData()
        {
            // Cleared first so each call rebuilds the dictionary from UserBox in full.
            _items.Clear();
            List<UserBoxGoods> list = UserBox.GetBoxGoodsList();
            // Thirteen text ids, indexed by each good's index, so index must be 0 to 12.
            String[] datamapping = new String[] {
            "100125","100126","100127","100128","100129","100130","100131","100132","100133","100134","100135","100136","100137"};
            for (int i = 0; i < list.Count; i++)
            {
                GAItemInfo item = new GAItemInfo();
                item.indexVar = list[i].index.ToString();
                // Each text entry must hold name and description separated by ';'. Without a ';',
                // ss[1] throws.
                String[] ss = GATextManager.Instance.GetByID(datamapping[list[i].index]).Split(';');
                item.g_nameVar = ss[0];
                item.describeVar = ss[1];
                item.all_numVar = list[i].all_num.ToString();
                // A total of 0 blanks the two sub-counts and dates, whatever UserBox holds.
                if (item.all_numVar == "0")
                {
                    item.ex1_numVar =  String.Empty;
                    item.ex2_numVar =  String.Empty;
                    item.ex1_dateVar =  String.Empty;
                    item.ex2_dateVar =  String.Empty;
                }
                else
                {
                    item.ex1_numVar = list[i].ex1_num.ToString();
                    item.ex2_numVar = list[i].ex2_num.ToString();
                    item.ex1_dateVar = list[i].ex1_date;
                    item.ex2_dateVar = list[i].ex2_date;
                }
                
                item.buy_price_moneyVar = list[i].buy_price_money;
                item.buy_price_diamondVar = list[i].buy_price_diamond;
                item.group_numVar = list[i].group_num;
                // The first item in list order is always marked usable. The rest take can_use from
                // UserBox.
                if (i == 0)
                {
                    item.can_useVar = 1;
                }
                else
                {
                    item.can_useVar = list[i].can_use;
                }
                item.can_buyVar = list[i].can_buy;
                item.can_sendVar = list[i].can_send;
                item.can_explainVar = list[i].can_explain;
                item.has_logVar = list[i].has_log;
                // Dictionary.Add throws on a repeated index, so indexes must be unique within the
                // list.
                _items.Add(item.indexVar, item); 
            }
        }
    }
}
