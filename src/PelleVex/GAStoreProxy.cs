/*
 * Runs the recharge store: it loads pay-type and card tables from config, builds the purchasable
 * item lists, starts payments on several channels and handles the server replies. InitLib must run
 * before the pay-type and card tables are read. Opening the store may first show a real-name
 * prompt. It then asks the support server for the recharge list, and OnRechargeMain or
 * OnGetHallMessage rebuild dItemVar and diaondmItemVar from the static RechargeItemList data and
 * invoke getDataCallBackVar. Each payment flow stores its pending order in dPayOrderVar under a
 * channel key, so later result checks, retries and fail or cancel reports can find the same order
 * id. A success reply goes through UpdatePlayerInforCzSucess, which shows an alert and refreshes
 * the role, room and store views.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;
using UnityEngine;

namespace PelleVex
{
	/// <summary>
	/// Registered under the name "StoreProxy". Other code, including OnGetHallMessage here,
	/// retrieves it through the facade by that name.
	/// </summary>
	internal class GAStoreProxy : PureMVC.Patterns.Proxy
	{
		/// <summary>
		/// Used by GetNewOrderId. K_Base + Next(K_Base) gives an eight-digit number from 10000000
		/// to 19999999, and its trailing digits pad the order id.
		/// </summary>
		private static int K_Base = 10000000;

		/// <summary>
		/// Key of the selected item. It is set to 1000 for the month-card entry, or to the
		/// diamond-list index whose price matches the favourable offer.
		/// </summary>
		public int idsVar;

		public int idTypeVar;

		public int idcardVar;

		/// <summary>
		/// Key of the most recent entry written to dPayOrderVar. Each flow assigns it just before
		/// its Add.
		/// </summary>
		public int idOrderVar;

		/// <summary>
		/// Must match the string passed to the base constructor, because the facade looks the proxy
		/// up by this name.
		/// </summary>
		public const string NAME = "StoreProxy";

		/// <summary>
		/// Raw config lines for the pay-type table. Readcz_net_Typetable replaces this list on each
		/// read.
		/// </summary>
		public List<string> cz_net_TypetableVar = new List<string>();

		public List<string> cz_cardVar = new List<string>();

		/// <summary>
		/// Coin items keyed by display position and rebuilt by InitDouDate. Key 1000 is used for
		/// the month-card entry.
		/// </summary>
		public Dictionary<int, GAItem> dItemVar = new Dictionary<int, GAItem>();

		/// <summary>
		/// Diamond items keyed by their index in the server list, rebuilt by InitDiamondDate.
		/// </summary>
		public Dictionary<int, GAItem> diaondmItemVar = new Dictionary<int, GAItem>();

		/// <summary>
		/// Keyed by the first comma field of each cz_net_type config line.
		/// </summary>
		public Dictionary<int, GAItemPayType> dItemTypeVar = new Dictionary<int, GAItemPayType>();

		public Dictionary<int, GACzCardType> dCardtypeVar = new Dictionary<int, GACzCardType>();

		/// <summary>
		/// Pending orders keyed by channel: 0 from CzGetUpmpOrderInfo, 1 from the Baba flow, 2 from
		/// the Qe flow, and a card type id from cz_request_card. Every writer removes the old entry
		/// first, because Dictionary.Add throws on a duplicate key.
		/// </summary>
		public Dictionary<int, GAStoreOrder> dPayOrderVar = new Dictionary<int, GAStoreOrder>();

		/// <summary>
		/// Card type id of the last cz_request_card. It is copied back into idOrderVar when the
		/// card reply succeeds.
		/// </summary>
		private int _czCardtypeIdVar = -1;

		/// <summary>
		/// Set to true after a successful recharge. It is cleared whenever the store is opened
		/// again or the month-card item is set up.
		/// </summary>
		public bool isNeedUpdateDataVar;

		private int _czDelayOrderIndexVar = -1;

		private PlayerProxy playerProxyVar;

		public string _curorderVar = string.Empty;

		public string alipayUrlWindowsVar = string.Empty;

		/// <summary>
		/// Channel key that SendCzFailOrCancleToServer uses to find the order to report. The Baba,
		/// Upmp and Qe flows set it; cz_request_card does not.
		/// </summary>
		private int _curCzChannelVar = -1;

		/// <summary>
		/// Called with czTypeVar each time InitDouDate or InitDiamondDate rebuilds a non-empty
		/// list, so one store load can call it twice.
		/// </summary>
		public System.Action<int> getDataCallBackVar;

		/// <summary>
		/// Static, so this throttle state is shared by all callers of CanSumitForm.
		/// </summary>
		private static float last_sumit_form = 0f;

		private static float nextTime = last_sumit_form + 1f;

		/// <summary>
		/// Callback from OpenStoreByRechargeFavourable. OnGetHallMessage attaches it to the store
		/// mediator's finish event.
		/// </summary>
		private System.Action<bool> tempCallBackVar;

		/// <summary>
		/// Chooses the server command in SendRechargeMsg: 0 sends SendRecharge, 1 sends
		/// SendRechargeFingerGame, and any other value sends nothing. It is also appended as
		/// czdiamond to the order URLs.
		/// </summary>
		public int czTypeVar;

		/// <summary>
		/// While true, a successful recharge is handed to GAMonthCardProxy, and a fail or cancel
		/// report reopens the month-card page.
		/// </summary>
		public bool isBuyVipMonthCardVar;

		public int iCurrentViewIndexVar;

		private bool _isRechargeFavourableVar;

		/// <summary>
		/// Countdown in seconds for Qe result polling. It starts at 15 and is reset to 5 after each
		/// poll.
		/// </summary>
		private float expectTime = 15f;

		private int currSecond;

		private int nextSecond;

		/// <summary>
		/// Room grade passed to GetCurRecommendIndex when picking the recommended coin item. -1
		/// comes from Confirm.
		/// </summary>
		private int _roomgrade = -1;

		/// <summary>
		/// Set by OnGetHallMessage. It is cleared when the store list reloads or after a favourable
		/// recharge succeeds. While set, order URLs and Qe requests use RechargeItem_Yh.cz_yhid
		/// instead of the price.
		/// </summary>
		public bool isRechargeFavourableVar
		{
			get
			{
				return _isRechargeFavourableVar;
			}
			set
			{
				_isRechargeFavourableVar = value;
			}
		}

		public GAStoreProxy()
			: base("StoreProxy")
		{
			// PlayerProxy must already be registered when this proxy is built. Otherwise the "as"
			// cast leaves the field null, and getUrl fails when it reads MyInfo.
			playerProxyVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
		}

		public void InitLib()
		{
			Readcz_net_Typetable();
			ReadCz_card();
		}

		public void Readcz_net_Typetable()
		{
			// Cleared first so that a second read replaces the table; without it, Add would throw
			// on ids already present.
			dItemTypeVar.Clear();
			cz_net_TypetableVar = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.cz_net_type);
			for (int i = 0; i < cz_net_TypetableVar.Count; i++)
			{
				// Field order is 0 id, 1 description, 2 icon index, 3 button text, 4 icon url, 5
				// url. A line with fewer than six fields, or a non-numeric id or icon index,
				// throws.
				string[] array = cz_net_TypetableVar[i].Split(',');
				int num = int.Parse(array[0]);
				string url = array[5];
				string button_text = array[3];
				int icon_index = int.Parse(array[2]);
				string icon_url = array[4];
				string describe = array[1];
				GAItemPayType value = new GAItemPayType(num, describe, icon_index, button_text, icon_url, url);
				dItemTypeVar.Add(num, value);
			}
		}

		public void ReadCz_card()
		{
			dCardtypeVar.Clear();
			cz_cardVar = GAConfigManager.instance.Parse(GAConfigManager.ConfigLib.cz_card);
			foreach (string item in cz_cardVar)
			{
				// Field order is 0 id, 1 name, 2 price, 3 cptype, 4 redirect url, 5 arrange index.
				string[] array = item.Split(',');
				int num = int.Parse(array[0]);
				string name = array[1];
				int price = int.Parse(array[2]);
				string cptype = array[3];
				string redirecturl = array[4];
				int arrangeindex = int.Parse(array[5]);
				GACzCardType value = new GACzCardType(num, name, price, cptype, redirecturl, arrangeindex);
				dCardtypeVar.Add(num, value);
			}
		}

		/// <summary>
		/// Builds a fresh order id on every call. CZGetBabaOrderInfo reads it back from the
		/// returned url, so the stored order matches the one sent.
		/// </summary>
		private string getUrl(string urlhead, string price)
		{
			// UserIDVar must parse as an int, because it is embedded in the order id.
			int num = int.Parse(playerProxyVar.MyInfo.UserIDVar);
			string newOrderId = GetNewOrderId(0, num);
			// The order id must stay directly before "&czdiamond=", because CZGetBabaOrderInfo
			// slices out the text between those two markers.
			string text = urlhead + "?userid=" + playerProxyVar.MyInfo.UserIDVar + "&czprice=" + price + "&orderid=" + newOrderId + "&czdiamond=" + czTypeVar;
			if (isRechargeFavourableVar)
			{
				// Appended after czdiamond, so the order-id slice in CZGetBabaOrderInfo is not
				// affected.
				text = text + "&czyhid=" + RenvoVio.BaseCom.RechargeItem_Yh.cz_yhid;
			}
			return text;
		}

		public void CZGetBabaOrderInfo(int price)
		{
			GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100010u];
			string urlhead = asset.url;
			string url = getUrl(urlhead, price.ToString());
			// Drops any earlier channel-1 order so the Add below cannot throw.
			if (dPayOrderVar.ContainsKey(1))
			{
				dPayOrderVar.Remove(1);
			}
			int num = int.Parse(playerProxyVar.MyInfo.UserIDVar);
			// The start is the index of "&orderid=" plus its 9 characters, and the length runs up
			// to "&czdiamond=". For "...&orderid=ABC&czdiamond=0" this yields "ABC", the id getUrl
			// generated.
			string priceOrderVar = url.Substring(url.IndexOf("&orderid=") + 9, url.IndexOf("&czdiamond=") - url.IndexOf("&orderid=") - 9);
			GAStoreOrder value = new GAStoreOrder
			{
				PriceOrderVar = priceOrderVar
			};
			idOrderVar = 1;
			dPayOrderVar.Add(idOrderVar, value);
			_curCzChannelVar = 1;
			// The result arrives later and is passed to Cz_Baba_RequestAdd or
			// OnCzGetBabaOrderInfo.
			Main.instance.OpenPageUrl(url);
		}

		/// <summary>
		/// Server reply to an order request. On '1' with a comma list, field 2 holds the callback
		/// text. Its out_trade_no becomes the channel-1 order, and the whole message is forwarded
		/// through "openczbaba". Any other result code only hides the loading view.
		/// </summary>
		public void OnCzGetBabaOrderInfo(char re_result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreMediatorCZGetAlipayOrderInfo", 30));
			if (re_result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (re_result == '1' && !string.IsNullOrEmpty(msg) && !msg.Equals("-") && msg.Contains(","))
			{
				string[] array = msg.Split(',');
				string priceOrderVar = GetBabaOrderByCallBackInfo(array[2]);
				if (dPayOrderVar.ContainsKey(1))
				{
					dPayOrderVar.Remove(1);
				}
				GAStoreOrder value = new GAStoreOrder
				{
					PriceOrderVar = priceOrderVar
				};
				idOrderVar = 1;
				dPayOrderVar.Add(idOrderVar, value);
				_curCzChannelVar = 1;
				SendNotification("openczbaba", msg);
			}
		}

		/// <summary>
		/// Reads the result status in the payment callback text. Code 1 asks the server to credit
		/// the order with [1, 0, game id, order no]. Code 0 reports fail type "1", and -1 reports
		/// fail type "0". Codes 2 and 3 send nothing.
		/// </summary>
		public void Cz_Baba_RequestAdd(string order)
		{
			int babaResultCode = GetBabaResultCode(order);
			if (babaResultCode == 1)
			{
				string babaOrderByCallBackInfo = GetBabaOrderByCallBackInfo(order);
				List<string> list = new List<string>(5);
				List<string> list2 = list;
				int num = 1;
				list2.Add(num.ToString());
				List<string> list3 = list;
				int num2 = 0;
				list3.Add(num2.ToString());
				list.Add(GAEntry.instance.getCzgameid);
				list.Add(babaOrderByCallBackInfo);
				SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreProxyCz_Alipay_RequestAdd", 30));
				// The server's answer is handled by OnCzGetBabaInfo.
				SendRechargeMsg(czTypeVar, list, OnCzGetBabaInfo);
			}
			else if (babaResultCode == 0)
			{
				SendCzFailOrCancleToServer("1");
			}
			else if (babaResultCode == -1)
			{
				SendCzFailOrCancleToServer("0");
			}
		}

		/// <summary>
		/// Returns the text between the quoted out_trade_no marker and "&amp;subject=". For
		/// ...&amp;out_trade_no="123"&amp;subject=... this is 123. Both markers must be present, in
		/// that order.
		/// </summary>
		private string GetBabaOrderByCallBackInfo(string order)
		{
			string text = "&out_trade_no=\"";
			string text2 = "\"&subject=";
			int num = order.IndexOf(text);
			int num2 = order.IndexOf(text2);
			return order.Substring(num + text.Length, num2 - num - text.Length);
		}

		/// <summary>
		/// Looks only at the first ';'-separated segment. Empty input, "-" and unknown statuses all
		/// return -1, the same value as "6001".
		/// </summary>
		private int GetBabaResultCode(string msg)
		{
			int result = -1;
			if (!string.IsNullOrEmpty(msg) && msg != "-")
			{
				string[] msg2 = msg.Split(';');
				string babaResultValue = GetBabaResultValue(msg2[0], "resultStatus");
				switch (babaResultValue)
				{
				case "9000":
					result = 1;
					break;
				case "4000":
					result = 0;
					break;
				case "6001":
					result = -1;
					break;
				case "8000":
					result = 2;
					break;
				case "6002":
					result = 3;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the value for key in the segment at index. It returns an empty string for empty
		/// or "-" input.
		/// </summary>
		private string GetBabaResultMsg(int index, string msg, string key)
		{
			string empty = string.Empty;
			if (!string.IsNullOrEmpty(msg) && msg != "-")
			{
				string[] array = msg.Split(';');
				string content = array[index];
				empty = GetBabaResultValue(content, key);
			}
			return empty;
		}

		private string GetBabaResultValue(string content, string key)
		{
			string text = key + "={";
			return content.Substring(content.IndexOf(text) + text.Length, content.LastIndexOf("}") - text.Length);
		}

		/// <summary>
		/// On '1' the reply is applied as a success and the store data is marked for refresh.
		/// Result codes other than '0' and '1' only hide the loading view.
		/// </summary>
		public void OnCzGetBabaInfo(char re_result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxyCz_Alipay_RequestAdd", 30));
			if (re_result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (re_result == '1')
			{
				UpdatePlayerInforCzSucess(msg);
				isNeedUpdateDataVar = true;
			}
		}

		/// <summary>
		/// Builds a local timestamp to tenths of a second (15 characters), then pay_way, then
		/// userid, and pads the result to 24 characters with random digits. Example: pay_way 0 and
		/// userid 12345 give 21 characters, so num is 3, and a random 13579246 adds "246". The base
		/// is always at least 17 characters, so num is at most 7 and the eight-digit number always
		/// has enough digits. Ids already 24 characters or longer are not padded.
		/// </summary>
		internal static string GetNewOrderId(int pay_way, int userid)
		{
			StringBuilder stringBuilder = new StringBuilder(30);
			stringBuilder.Append(System.DateTime.Now.ToString("yyyyMMddHHmmssf")).Append(pay_way).Append(userid);
			int num = 24 - stringBuilder.Length;
			if (num > 0)
			{
				System.Random random = new System.Random();
				int num2 = K_Base + random.Next(K_Base);
				string text = num2.ToString();
				stringBuilder.Append(text.Substring(text.Length - num));
			}
			return stringBuilder.ToString();
		}

		public void GetAppStorePayInfo(int price, int cptype)
		{
		}

		/// <summary>
		/// Generates a fresh order id, stores it as the channel-0 order and opens the payment page
		/// configured under the second key. SuportToAddForUpmpPay later confirms the order by this
		/// id.
		/// </summary>
		public void CzGetUpmpOrderInfo(int price)
		{
			PlayerProxy modelVar = Facade.RetrieveProxy("PlayerProxy") as PlayerProxy;
			int num = int.Parse(modelVar.MyInfo.UserIDVar);
			string text = GetNewOrderId(0, num);
			GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100008u];
			string urlhead = asset.url;
			string text2 = urlhead + "?userid=" + modelVar.MyInfo.UserIDVar + "&amount=" + price + "&terminalid=" + GAEntry.DeviceID + "&orderid=" + text;
			if (dPayOrderVar.ContainsKey(0))
			{
				dPayOrderVar.Remove(0);
			}
			GAStoreOrder value = new GAStoreOrder
			{
				PriceOrderVar = text
			};
			idOrderVar = 0;
			dPayOrderVar.Add(idOrderVar, value);
			// Makes a later fail or cancel report target this channel-0 order.
			_curCzChannelVar = 0;
			GAAssetsManager.Asset asset2 = GAAssetsManager.Instance.SvrConfig[100100011u];
			string url = asset2.url;
			string url2 = url + "?userid=" + modelVar.MyInfo.UserIDVar + "&amount=" + price + "&terminalid=" + GAEntry.DeviceID + "&orderid=" + text + "&czdiamond=" + czTypeVar;
			Main.instance.OpenPageUrl(url2);
		}

		/// <summary>
		/// "-" is ignored. "1" asks the server to credit the stored channel-0 order, and only if
		/// one exists. Any other value reports fail type "1".
		/// </summary>
		public void SuportToAddForUpmpPay(string result)
		{
			if (result != "-")
			{
				if (result == "1")
				{
					if (dPayOrderVar.ContainsKey(0))
					{
						List<string> list = new List<string>(5);
						List<string> list2 = list;
						int num = 0;
						list2.Add(num.ToString());
						List<string> list3 = list;
						int num2 = 0;
						list3.Add(num2.ToString());
						list.Add(GAEntry.instance.getCzgameid);
						GAStoreOrder gAStoreOrder = dPayOrderVar[0];
						list.Add(gAStoreOrder.PriceOrderVar);
						SendRechargeMsg(czTypeVar, list, OnCzGetUpmpPay);
						// Locks the UI under this key. OnCzGetUpmpPay unlocks with the same key
						// string, so the two must stay equal.
						GAUIMask.InstanceVar.Func_Lock("StoreProxySuportToAddForUpmpPay", 30);
						GAUILoading.InstanceVar.Func_Show("StoreProxySuportToAddForUpmpPay");
					}
				}
				else
				{
					SendCzFailOrCancleToServer("1");
				}
			}
		}

		/// <summary>
		/// The mask and loading view are released before the result is checked, so they close on
		/// failure too.
		/// </summary>
		private void OnCzGetUpmpPay(char result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxy", 30));
			GAUIMask.InstanceVar.Func_UnLock("StoreProxySuportToAddForUpmpPay");
			GAUILoading.InstanceVar.Func_Hide("StoreProxySuportToAddForUpmpPay");
			if (result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (result == '1')
			{
				UpdatePlayerInforCzSucess(msg);
				isNeedUpdateDataVar = true;
			}
		}

		/// <summary>
		/// prarm[0] is the card type id, used both as the request's channel field and as the
		/// dPayOrderVar key. prarm[1] is sent as itemCount and prarm[2] as primkey. The request is
		/// [id, 0, game id, itemCount, primkey, "0"]. _curCzChannelVar is left unchanged, so a
		/// later fail report still targets the previous channel.
		/// </summary>
		public void cz_request_card(List<string> prarm)
		{
			int num = int.Parse(prarm[0]);
			_czCardtypeIdVar = num;
			if (dPayOrderVar.ContainsKey(num))
			{
				dPayOrderVar.Remove(num);
			}
			string itemCount = prarm[1];
			string primkey = prarm[2];
			List<string> list = new List<string>(5);
			list.Add(num.ToString());
			List<string> list2 = list;
			int num2 = 0;
			list2.Add(num2.ToString());
			list.Add(GAEntry.instance.getCzgameid);
			list.Add(itemCount);
			list.Add(primkey);
			list.Add("0");
			_czDelayOrderIndexVar = -1;
			GAStoreOrder value = new GAStoreOrder(num, 0, GAEntry.instance.getCzgameid, string.Empty, string.Empty, itemCount, primkey, "0");
			dPayOrderVar.Add(num, value);
			idOrderVar = _czCardtypeIdVar;
			// The reply is handled by OnCzRequest_card_re.
			SendRechargeMsg(czTypeVar, list, OnCzRequest_card_re);
			SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreProxy", 30));
		}

		/// <summary>
		/// On '0' the server text is sent to the store as the card error. On '1' an empty error
		/// clears it, the input component is refreshed and the success is applied.
		/// </summary>
		public void OnCzRequest_card_re(char re_result, string msg)
		{
			InputMng.instance.Start();
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxy", 30));
			if (re_result == '0')
			{
				SendNotification("StoreMediatorcz_card_error", msg);
			}
			else if (re_result == '1')
			{
				idOrderVar = _czCardtypeIdVar;
				SendNotification("StoreMediatorcz_card_error", string.Empty);
				SendNotification("StoreMediatorupdateinputcom", string.Empty);
				UpdatePlayerInforCzSucess(msg);
			}
		}

		public void flushPlayerDou()
		{
			RenvoVio.BaseCom.SupportClient.FlushCurMoney(1);
		}

		public void PopAlertMessage(string info)
		{
			SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), info));
		}

		/// <summary>
		/// Ignores a reply without a comma. It uses field 2 as the store bean count, field 4 to
		/// pick the currency label (0 gives text 110108, anything else 110112) and field 8 as the
		/// amount shown. When there are more than 11 fields, fields 11 to 14 are gift counts. Each
		/// positive count adds its number and a label chosen by position. A non-empty field 15 in a
		/// 16-field reply adds a free label with an empty count.
		/// </summary>
		public void UpdatePlayerInforCzSucess(string msg)
		{
			if (msg.Contains(","))
			{
				string[] array = msg.Split(',');
				int num = System.Convert.ToInt32(array[4]);
				int num2 = System.Convert.ToInt32(array[1]);
				int num3 = System.Convert.ToInt32(array[8]);
				int num4 = System.Convert.ToInt32(array[2]);
				bool flag = array.Length > 11;
				List<string> list = new List<string>();
				List<string> list2 = new List<string>();
				if (flag)
				{
					int num5 = 0;
					for (int i = 11; i < 15; i++)
					{
						int num6 = System.Convert.ToInt32(array[i]);
						if (num6 > 0)
						{
							list2.Add(array[i]);
							// Positions map to labels: 0 to 110108, 1 to 110109, 2 to 110112, 3 to
							// 110110. Example: fields 11 to 14 of "0,5,0,3" give counts ["5","3"]
							// with labels 110109 and 110110, which selects template 110107.
							switch (num5)
							{
							case 0:
								list.Add(GATextManager.Instance.GetByID("110108"));
								break;
							case 1:
								list.Add(GATextManager.Instance.GetByID("110109"));
								break;
							case 2:
								list.Add(GATextManager.Instance.GetByID("110112"));
								break;
							case 3:
								list.Add(GATextManager.Instance.GetByID("110110"));
								break;
							case 4:
								list.Add(GATextManager.Instance.GetByID("110111"));
								break;
							}
						}
						num5++;
					}
					if (array.Length == 16 && array[15] != string.Empty)
					{
						list.Add(array[15]);
						list2.Add(string.Empty);
					}
				}
				string text = string.Empty;
				text = ((num != 0) ? GATextManager.Instance.GetByID("110112") : GATextManager.Instance.GetByID("110108"));
				string text2 = string.Empty;
				// One gift uses template 110106, and two or more use 110107 (showing only the
				// first two). A reply with gift fields but no positive count leaves text2 empty. A
				// reply without gift fields uses 110113.
				if (flag)
				{
					if (list.Count == 1)
					{
						text2 = GATextManager.Instance.GetByID("110106", UnitConvert.TransformTextUnit(num3), text, list2[0], list[0]);
					}
					else if (list.Count >= 2)
					{
						text2 = GATextManager.Instance.GetByID("110107", UnitConvert.TransformTextUnit(num3), text, list2[0], list[0], list2[1], list[1]);
					}
				}
				else
				{
					text2 = GATextManager.Instance.GetByID("110113", UnitConvert.TransformTextUnit(num3), text);
				}
				// Only one of three outcomes runs. A month-card purchase goes to GAMonthCardProxy.
				// A favourable recharge closes the store and shows a plain alert. Otherwise the
				// alert's confirm reopens the store, the bean count is updated and the data is
				// marked stale.
				if (isBuyVipMonthCardVar)
				{
					GAMonthCardProxy gAMonthCardProxy = Facade.RetrieveProxy("MonthCardProxy") as GAMonthCardProxy;
					isBuyVipMonthCardVar = false;
					gAMonthCardProxy.OnMonthCardCzSucess();
				}
				else if (isRechargeFavourableVar)
				{
					isRechargeFavourableVar = false;
					SendNotification("StoreMediatordestroy");
					SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), text2));
				}
				else
				{
					SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), text2, Confirm));
					UpdateStoreBean(num4);
					isNeedUpdateDataVar = true;
				}
				// These refreshes run for every outcome. The room list is refreshed only when the
				// friend-table view is not showing.
				SendNotification("update role info");
				GARoomProxy gARoomProxy = Facade.RetrieveProxy("RoomProxy") as GARoomProxy;
				if (!gARoomProxy.isFriendTableViewVar)
				{
					SendNotification("RoomMediatorRefresh_GameRoomList");
				}
				SendNotification("RoomMediatorupdatefriendpagediamonds");
			}
		}

		/// <summary>
		/// Reopens the store with room -1. OnCallBack then moves the store to the net pay page;
		/// because it is getDataCallBackVar, it runs after each list rebuild.
		/// </summary>
		private void Confirm()
		{
			OPenStore(-1, OnCallBack);
		}

		private void OnCallBack(int type)
		{
			SendNotification("StoreMediatorupdatecztipsfornetpay");
			SendNotification("StoreMediatorbacktonetpage");
		}

		private void UpdateStoreBean(int bean)
		{
			SendNotification("StoreMediatorupdatestoredou", bean);
		}

		/// <summary>
		/// Accepts a call when no time is recorded (below 1) or when the recorded time is earlier
		/// than the current Time.time. Each accepted call records Time.time. A refused call clears
		/// the record, so the next call is accepted.
		/// </summary>
		public static bool CanSumitForm()
		{
			if (last_sumit_form < 1f || nextTime < UnityEngine.Time.time + 1)
			{
				last_sumit_form = UnityEngine.Time.time;
				nextTime = last_sumit_form + 1;
				return true;
			}
			last_sumit_form = 0f;
			return false;
		}

		/// <summary>
		/// The request is [2 or 101, 8, game id, price or the favourable cz_yhid]. 101 and cz_yhid
		/// are used while isRechargeFavourableVar is set. The reply goes to
		/// OnCzGetWxQrCodePayOrderInfo.
		/// </summary>
		public void CZGetQeOrderInfo(int price)
		{
			List<string> list = new List<string>(5);
			int num = 2;
			if (isRechargeFavourableVar)
			{
				num = 101;
			}
			list.Add(num.ToString());
			List<string> list2 = list;
			int num2 = 8;
			list2.Add(num2.ToString());
			list.Add(GAEntry.instance.getCzgameid);
			if (isRechargeFavourableVar)
			{
				list.Add(RenvoVio.BaseCom.RechargeItem_Yh.cz_yhid.ToString());
			}
			else
			{
				list.Add(price.ToString());
			}
			SendRechargeMsg(czTypeVar, list, OnCzGetWxQrCodePayOrderInfo);
			SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreProxy", 30));
		}

		private IEnumerator DealLock()
		{
			GAUIMask.InstanceVar.Func_Lock("StoreProxylockButton", 99);
			GAUILoading.InstanceVar.Func_Show("StoreProxylockButton");
			yield return new WaitForSeconds(1f);
			GAUIMask.InstanceVar.Func_UnLock("StoreProxylockButton");
			GAUILoading.InstanceVar.Func_Hide("StoreProxylockButton");
		}

		/// <summary>
		/// On a '1' reply, comma field 4 is sent for the QR view and field 3 is stored as the
		/// channel-2 order. The reply needs at least five fields.
		/// </summary>
		private void OnCzGetWxQrCodePayOrderInfo(char re_result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxy", 30));
			if (re_result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (re_result == '1' && !string.IsNullOrEmpty(msg) && !msg.Equals("-") && msg.Contains(","))
			{
				string[] array = msg.Split(',');
				SendNotification("StoreMediatoropenwechatqrcode", array[4]);
				if (dPayOrderVar.ContainsKey(2))
				{
					dPayOrderVar.Remove(2);
				}
				GAStoreOrder value = new GAStoreOrder
				{
					PriceOrderVar = array[3]
				};
				idOrderVar = 2;
				dPayOrderVar.Add(idOrderVar, value);
				_curCzChannelVar = 2;
			}
		}

		/// <summary>
		/// Unsubscribes before subscribing, so repeated calls leave ReFreshTime attached only once.
		/// </summary>
		private void StartTimeToDealWxQrCodePay()
		{
			Main.updateEvent -= ReFreshTime;
			Main.updateEvent += ReFreshTime;
		}

		/// <summary>
		/// Asks the server for the status of the stored channel-2 order with [2, 0, game id,
		/// order]. When isLock is false, the request goes in the background and polling continues.
		/// When isLock is true, polling stops and the UI is locked while waiting. Without a
		/// channel-2 order, polling stops.
		/// </summary>
		public void DealQeQrCode(bool isLock)
		{
			if (dPayOrderVar.ContainsKey(2))
			{
				GAStoreOrder gAStoreOrder = dPayOrderVar[2];
				string priceOrderVar = gAStoreOrder.PriceOrderVar;
				List<string> list = new List<string>(5);
				List<string> list2 = list;
				int num = 2;
				list2.Add(num.ToString());
				List<string> list3 = list;
				int num2 = 0;
				list3.Add(num2.ToString());
				list.Add(GAEntry.instance.getCzgameid);
				list.Add(priceOrderVar);
				SendRechargeMsg(czTypeVar, list, OnCzGetQeInfo, !isLock);
				if (isLock)
				{
					Main.updateEvent -= ReFreshTime;
					GAUIMask.InstanceVar.Func_Lock("StoreProxyGetWxPayResult", 30);
					GAUILoading.InstanceVar.Func_Show("StoreProxyGetWxPayResult");
				}
			}
			else
			{
				Main.updateEvent -= ReFreshTime;
			}
		}

		/// <summary>
		/// Per-frame countdown. A poll fires once the floor of expectTime reaches 0, that is, when
		/// expectTime is in [0, 1). From 15 the first poll comes after about 14 seconds. After each
		/// reset to 5 the next comes about 4 seconds later.
		/// </summary>
		private void ReFreshTime()
		{
			expectTime -= UnityEngine.Time.deltaTime;
			currSecond = Mathf.FloorToInt(expectTime);
			if (currSecond != nextSecond)
			{
				nextSecond = currSecond;
			}
			if (nextSecond == 0)
			{
				expectTime = 5f;
				DealQeQrCode(isLock: false);
			}
		}

		/// <summary>
		/// Stops polling and reports fail type "0" for the order on the current channel.
		/// </summary>
		public void StartGetQeQrCodeResult()
		{
			Main.updateEvent -= ReFreshTime;
			SendCzFailOrCancleToServer("0");
		}

		/// <summary>
		/// Drops the first two characters of the reply before splitting. For "x,a,b,N" the rest is
		/// "a,b,N", so N becomes the channel-2 order and "a,b,N" is forwarded through "openczqe".
		/// </summary>
		public void OnCzGetQeOrderInfo(char re_result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxy", 30));
			if (re_result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (re_result == '1' && !string.IsNullOrEmpty(msg) && !msg.Equals("-") && msg.Contains(","))
			{
				string text = msg.Substring(2);
				string[] array = text.Split(',');
				if (dPayOrderVar.ContainsKey(2))
				{
					dPayOrderVar.Remove(2);
				}
				GAStoreOrder value = new GAStoreOrder
				{
					PriceOrderVar = array[2]
				};
				idOrderVar = 2;
				dPayOrderVar.Add(idOrderVar, value);
				_curCzChannelVar = 2;
				SendNotification("openczqe", text);
			}
		}

		/// <summary>
		/// "0" asks the server about the stored channel-2 order, if its id is not empty. "-2"
		/// reports fail type "0". "-" is ignored. Any other value reports fail type "1".
		/// </summary>
		public void GetQeResult(string msg)
		{
			if (msg.Equals("0"))
			{
				if (dPayOrderVar.ContainsKey(2) && !string.IsNullOrEmpty(dPayOrderVar[2].PriceOrderVar))
				{
					GAStoreOrder gAStoreOrder = dPayOrderVar[2];
					string priceOrderVar = gAStoreOrder.PriceOrderVar;
					List<string> list = new List<string>(5);
					List<string> list2 = list;
					int num = 2;
					list2.Add(num.ToString());
					List<string> list3 = list;
					int num2 = 0;
					list3.Add(num2.ToString());
					list.Add(GAEntry.instance.getCzgameid);
					list.Add(priceOrderVar);
					SendRechargeMsg(czTypeVar, list, OnCzGetQeInfo);
					SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreProxyGetWxPayResult", 30));
				}
			}
			else if (msg.Equals("-2"))
			{
				SendCzFailOrCancleToServer("0");
			}
			else if (!msg.Equals("-"))
			{
				SendCzFailOrCancleToServer("1");
			}
		}

		/// <summary>
		/// '0' shows the server message. '9' shows a retry alert whose button runs a locked poll
		/// through RetryToCheck. Every other code, including '1', is treated as success: the QR
		/// view closes, polling stops and the reply is applied.
		/// </summary>
		public void OnCzGetQeInfo(char result, string msg)
		{
			SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "StoreProxyGetWxPayResult", 30));
			if (result == '0')
			{
				PopAlertMessage(msg);
			}
			else if (result == '9')
			{
				SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("110080"), GATextManager.Instance.GetByID("110081"), GATextManager.Instance.GetByID("110082"), RetryToCheck, isAutoClose: true));
			}
			else
			{
				SendNotification("StoreMediatorclosewxqrcodepay");
				Main.updateEvent -= ReFreshTime;
				UpdatePlayerInforCzSucess(msg);
				isNeedUpdateDataVar = true;
			}
		}

		private void RetryToCheck()
		{
			DealQeQrCode(isLock: true);
		}

		/// <summary>
		/// Sends [channel, 4, game id, order id, failtype] in the background, and only when the
		/// current channel has a stored order with a non-empty id. The month-card flag is reset and
		/// its page reopened only when a report is actually sent.
		/// </summary>
		public void SendCzFailOrCancleToServer(string failtype)
		{
			if (!dPayOrderVar.ContainsKey(_curCzChannelVar))
			{
				return;
			}
			GAStoreOrder gAStoreOrder = dPayOrderVar[_curCzChannelVar];
			if (!string.IsNullOrEmpty(gAStoreOrder.PriceOrderVar))
			{
				List<string> list = new List<string>();
				list.Add(_curCzChannelVar.ToString());
				List<string> list2 = list;
				int num = 4;
				list2.Add(num.ToString());
				list.Add(GAEntry.instance.getCzgameid);
				list.Add(gAStoreOrder.PriceOrderVar);
				list.Add(failtype);
				SendRechargeMsg(czTypeVar, list, OnCzGetCzFailInfo, to_background: true);
				if (isBuyVipMonthCardVar)
				{
					isBuyVipMonthCardVar = false;
					SendNotification("StoreMediatordestroy");
					SendNotification("openmonthcard");
				}
			}
		}

		private void OnCzGetCzFailInfo(char result, string msg)
		{
		}

		/// <summary>
		/// The flag is true until the "ren zheng" preference is set to non-zero. If the server
		/// requires real-name identity and text 260048 is not "0", the first open shows a prompt
		/// and sets the preference; cancelling it still loads the store through AlertCancelToStore.
		/// Later opens load the store directly. If text 260048 is "0", only the binding alert is
		/// shown and the store is not requested.
		/// </summary>
		public void OPenStore(int room, System.Action<int> callback)
		{
			bool flag = true;
			if (PlayerPrefs.HasKey("ren zheng") && PlayerPrefs.GetInt("ren zheng") != 0)
			{
				flag = false;
			}
			string byID = GATextManager.Instance.GetByID("260048");
			if (RenvoVio.BaseCom.RechargeItemList.req_realname_identify)
			{
				if (!byID.Equals("0"))
				{
					// Room and callback are stored before the prompt, so the request sent later
					// from AlertCancelToStore still uses them.
					_roomgrade = room;
					isNeedUpdateDataVar = false;
					getDataCallBackVar = callback;
					if (flag)
					{
						SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200119"), GATextManager.Instance.GetByID("200120"), GATextManager.Instance.GetByID("200113"), AlertCancelToStore, GotoBinding, BtnColor.red, BtnColor.green, isAutoClose: false));
						PlayerPrefs.SetInt("ren zheng", 1);
						PlayerPrefs.Save();
					}
					else
					{
						GAUIMask.InstanceVar.Func_Lock("open store", 30);
						GAUILoading.InstanceVar.Func_Show("open store");
						RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.GetRechargeCommand, null, OnRechargeMain);
					}
				}
				else
				{
					SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200112"), GATextManager.Instance.GetByID("200113"), GotoBinding, isAutoClose: true));
				}
			}
			else
			{
				GAUIMask.InstanceVar.Func_Lock("open store", 30);
				GAUILoading.InstanceVar.Func_Show("open store");
				RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.GetRechargeCommand, null, OnRechargeMain);
				_roomgrade = room;
				isNeedUpdateDataVar = false;
				getDataCallBackVar = callback;
			}
		}

		/// <summary>
		/// Same setup as the direct branch of OpenStoreWithMonthCard. It shows store page 0 and
		/// stores the month card as item 1000, replacing any earlier entry.
		/// </summary>
		private void AlertCancelToMonthCard()
		{
			SendNotification("StoreMediatorshow", 0);
			GAMonthCardProxy gAMonthCardProxy = Facade.RetrieveProxy("MonthCardProxy") as GAMonthCardProxy;
			GAItem value = new GAItem(1000, -1, gAMonthCardProxy.Vipcard.buy_price, gAMonthCardProxy.Vipcard.all_money, gAMonthCardProxy.Vipcard.first_money, string.Empty, 0, 0, 0, 0, string.Empty);
			if (!dItemVar.ContainsKey(1000))
			{
				dItemVar.Add(1000, value);
			}
			else
			{
				dItemVar[1000] = value;
			}
			idsVar = 1000;
			isNeedUpdateDataVar = false;
			isBuyVipMonthCardVar = true;
		}

		private void AlertCancelToGiftPacket()
		{
			SendVipRequest();
		}

		private void AlertCancelToStore()
		{
			GAUIMask.InstanceVar.Func_Lock("open store", 30);
			GAUILoading.InstanceVar.Func_Show("open store");
			RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.GetRechargeCommand, null, OnRechargeMain);
		}

		private void GotoBinding()
		{
			SendNotification("open id verification");
		}

		/// <summary>
		/// On '1' the month-card and favourable flags are cleared, then the coin list is rebuilt
		/// before the diamond list, and each rebuild invokes getDataCallBackVar.
		/// </summary>
		private void OnRechargeMain(char result, string msg)
		{
			GAUIMask.InstanceVar.Func_UnLock("open store");
			GAUILoading.InstanceVar.Func_Hide("open store");
			if (result == '0')
			{
				SendNotification("AlertMediatorshow_message_public", new AlertInfo("提示", msg));
			}
			else if (result == '1')
			{
				isBuyVipMonthCardVar = false;
				isRechargeFavourableVar = false;
				InitDouDate(RenvoVio.BaseCom.RechargeItemList.rechargeItemList);
				InitDiamondDate(RenvoVio.BaseCom.RechargeItemList.diamond_rechargeItemList);
			}
		}

		/// <summary>
		/// A recommended item, when there is one, is placed at key 0 and removed from the copy. The
		/// rest follow it from key 1 in their new order. With no
		/// recommendation, items keep their indexes. The callback fires once here and again from
		/// InitDiamondDate.
		/// </summary>
		private void InitDouDate(List<RenvoVio.BaseCom.RechargeItem> list)
		{
			dItemVar.Clear();
			// A null or empty list leaves dItemVar empty and skips the callback.
			if (list != null && list.Count > 0)
			{
				// Works on a copy, so RemoveAt below does not change the shared static recharge
				// list.
				List<RenvoVio.BaseCom.RechargeItem> list2 = new List<RenvoVio.BaseCom.RechargeItem>();
				foreach (RenvoVio.BaseCom.RechargeItem item in list)
				{
					list2.Add(item);
				}
				// The award type is computed before the recommended item is removed, so that item
				// still counts.
				string award_type = GetAwardType(list2);
				int curRecommendIndex = RenvoVio.BaseCom.RechargeItemList.GetCurRecommendIndex(_roomgrade);
				if (curRecommendIndex >= 0)
				{
					RenvoVio.BaseCom.RechargeItem rechargeItem = list2[curRecommendIndex];
					// Example: with four items and recommend index 2, key 0 holds item 2 (with 2
					// as its second argument) and keys 1, 2, 3 hold items 0, 1, 3.
					GAItem value = new GAItem(0, curRecommendIndex, rechargeItem.pay_value, rechargeItem.get_money, rechargeItem.send_money, 0, rechargeItem.econ_money, rechargeItem.cz_type, rechargeItem.send_pxie, rechargeItem.send_lp_ticket, rechargeItem.send_mc_ticket, rechargeItem.send_mc_ticket_name, award_type);
					dItemVar.Add(0, value);
					list2.RemoveAt(curRecommendIndex);
				}
				for (int i = 0; i < list2.Count; i++)
				{
					RenvoVio.BaseCom.RechargeItem rechargeItem2 = list2[i];
					int recommend = (curRecommendIndex >= 0) ? (i + 1) : i;
					int get_money = rechargeItem2.get_money;
					int send_money = rechargeItem2.send_money;
					int pay_value = rechargeItem2.pay_value;
					string econ_money = rechargeItem2.econ_money;
					int cz_type = rechargeItem2.cz_type;
					int send_pxie = rechargeItem2.send_pxie;
					int send_lp_ticket = rechargeItem2.send_lp_ticket;
					int send_mc_ticket = rechargeItem2.send_mc_ticket;
					string send_mc_ticket_name = rechargeItem2.send_mc_ticket_name;
					int send_percent = rechargeItem2.send_percent;
					GAItem value2 = new GAItem(recommend, -1, pay_value, get_money, send_money, send_percent, econ_money, cz_type, send_pxie, send_lp_ticket, send_mc_ticket, send_mc_ticket_name, award_type);
					dItemVar.Add(recommend, value2);
				}
				if (getDataCallBackVar != null)
				{
					getDataCallBackVar(czTypeVar);
				}
			}
		}

		/// <summary>
		/// The first item with any positive bonus decides the label. Bonuses are checked in this
		/// order: diamond, lp ticket, mc ticket, money, pxie. With no bonus anywhere, it returns an
		/// empty string.
		/// </summary>
		private string GetAwardType(List<RenvoVio.BaseCom.RechargeItem> rechList)
		{
			for (int i = 0; i < rechList.Count; i++)
			{
				if (rechList[i].send_diamond > 0)
				{
					return GATextManager.Instance.GetByID("110112");
				}
				if (rechList[i].send_lp_ticket > 0)
				{
					return GATextManager.Instance.GetByID("260023");
				}
				if (rechList[i].send_mc_ticket > 0)
				{
					return "门票";
				}
				if (rechList[i].send_money > 0)
				{
					return GATextManager.Instance.GetByID("260001");
				}
				if (rechList[i].send_pxie > 0)
				{
					return GATextManager.Instance.GetByID("260009");
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Keys are the list indexes. send_diamond, send_percent and econ_money are copied, and the
		/// item's own index is passed as the second argument, only while a yh or tg code is
		/// non-null. Otherwise these are zero, "0" and -1. A null or empty list skips the callback.
		/// </summary>
		private void InitDiamondDate(List<RenvoVio.BaseCom.RechargeItem> list)
		{
			diaondmItemVar.Clear();
			if (list != null && list.Count > 0)
			{
				string award_type = GetAwardType(list);
				int diamondSmallIndex = 0;
				int send_diamond = 0;
				string econ_money = "0";
				int curRecommendIndex = -1;
				int send_percent = 0;
				for (int i = 0; i < list.Count; i++)
				{
					RenvoVio.BaseCom.RechargeItem rechargeItem = list[i];
					int recommend = i;
					int get_diamond = rechargeItem.get_diamond;
					int pay_value = rechargeItem.pay_value;
					int cz_type = rechargeItem.cz_type;
					int send_pxie = rechargeItem.send_pxie;
					if (RenvoVio.BaseCom.FriendYhCode.yh_code != null || RenvoVio.BaseCom.FriendYhCode.tg_code != null)
					{
						send_diamond = rechargeItem.send_diamond;
						send_percent = rechargeItem.send_percent;
						econ_money = rechargeItem.econ_money;
						curRecommendIndex = i;
					}
					else
					{
						send_diamond = 0;
						econ_money = "0";
						curRecommendIndex = -1;
						send_percent = 0;
					}
					int send_mc_ticket = rechargeItem.send_mc_ticket;
					string send_mc_ticket_name = rechargeItem.send_mc_ticket_name;
					GAItem value = new GAItem(recommend, curRecommendIndex, pay_value, get_diamond, send_diamond, send_percent, econ_money, cz_type, send_pxie, diamondSmallIndex, send_mc_ticket, send_mc_ticket_name, award_type);
					diaondmItemVar.Add(recommend, value);
				}
				if (getDataCallBackVar != null)
				{
					getDataCallBackVar(czTypeVar);
				}
			}
		}

		/// <summary>
		/// Uses the same real-name gating as OPenStore, but instead of loading the list it shows
		/// the store and selects the month card as item 1000. Cancelling the first-time prompt runs
		/// AlertCancelToMonthCard.
		/// </summary>
		public void OpenStoreWithMonthCard()
		{
			bool flag = true;
			if (PlayerPrefs.HasKey("ren zheng") && PlayerPrefs.GetInt("ren zheng") != 0)
			{
				flag = false;
			}
			string byID = GATextManager.Instance.GetByID("260048");
			if (RenvoVio.BaseCom.RechargeItemList.req_realname_identify)
			{
				if (!byID.Equals("0"))
				{
					if (flag)
					{
						SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200119"), GATextManager.Instance.GetByID("200120"), GATextManager.Instance.GetByID("200113"), AlertCancelToMonthCard, GotoBinding, BtnColor.red, BtnColor.green, isAutoClose: false));
						PlayerPrefs.SetInt("ren zheng", 1);
						PlayerPrefs.Save();
					}
					else
					{
						SendNotification("StoreMediatorshow", 0);
						GAMonthCardProxy gAMonthCardProxy = Facade.RetrieveProxy("MonthCardProxy") as GAMonthCardProxy;
						GAItem value = new GAItem(1000, -1, gAMonthCardProxy.Vipcard.buy_price, gAMonthCardProxy.Vipcard.all_money, gAMonthCardProxy.Vipcard.first_money, string.Empty, 0, 0, 0, 0, string.Empty);
						if (!dItemVar.ContainsKey(1000))
						{
							dItemVar.Add(1000, value);
						}
						else
						{
							dItemVar[1000] = value;
						}
						idsVar = 1000;
						isNeedUpdateDataVar = false;
						isBuyVipMonthCardVar = true;
					}
				}
				else
				{
					SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200112"), GATextManager.Instance.GetByID("200113"), GotoBinding, isAutoClose: true));
				}
			}
			else
			{
				SendNotification("StoreMediatorshow", 0);
				GAMonthCardProxy gAMonthCardProxy2 = Facade.RetrieveProxy("MonthCardProxy") as GAMonthCardProxy;
				GAItem value2 = new GAItem(1000, -1, gAMonthCardProxy2.Vipcard.buy_price, gAMonthCardProxy2.Vipcard.all_money, gAMonthCardProxy2.Vipcard.first_money, string.Empty, 0, 0, 0, 0, string.Empty);
				if (!dItemVar.ContainsKey(1000))
				{
					dItemVar.Add(1000, value2);
				}
				else
				{
					dItemVar[1000] = value2;
				}
				idsVar = 1000;
				isNeedUpdateDataVar = false;
				isBuyVipMonthCardVar = true;
			}
		}

		/// <summary>
		/// Locks the UI under "OpenVIPCmd". OnGetHallMessage releases it with the same key.
		/// </summary>
		public void SendVipRequest()
		{
			GAUILoading.InstanceVar.Func_Show("OpenVIPCmd");
			GAUIMask.InstanceVar.Func_Lock("OpenVIPCmd", 99);
			RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.VIPRequest, null, OnGetHallMessage);
		}

		/// <summary>
		/// Every result other than '0' is treated as success. The favourable flag is set on the
		/// proxy retrieved by name. The store is shown unless next_step is 5 or 6. If either
		/// recharge list is null, the method returns at that point and tempCallBackVar is not
		/// attached.
		/// </summary>
		public void OnGetHallMessage(char result, string msg)
		{
			GAUILoading.InstanceVar.Func_Hide("OpenVIPCmd");
			GAUIMask.InstanceVar.Func_UnLock("OpenVIPCmd");
			if (result == '0')
			{
				SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
				return;
			}
			GAStoreProxy gAStoreProxy = GameFacade.Instance.RetrieveProxy("StoreProxy") as GAStoreProxy;
			gAStoreProxy.isRechargeFavourableVar = true;
			if (RenvoVio.BaseCom.RechargeItem_Yh.next_step != 5 && RenvoVio.BaseCom.RechargeItem_Yh.next_step != 6)
			{
				SendNotification("StoreMediatorshow", 0);
			}
			if (RenvoVio.BaseCom.RechargeItemList.diamond_rechargeItemList == null)
			{
				return;
			}
			if (RenvoVio.BaseCom.RechargeItemList.rechargeItemList == null)
			{
				return;
			}
			// The diamond list is rebuilt before the coin list here, which is the reverse of
			// OnRechargeMain.
			InitDiamondDate(RenvoVio.BaseCom.RechargeItemList.diamond_rechargeItemList);
			InitDouDate(RenvoVio.BaseCom.RechargeItemList.rechargeItemList);
			// Steps 1 and 2 open net list page 0 or 1. Steps 3 and 4 select the diamond item whose
			// price equals cz_price, leaving idsVar unchanged if none matches. Steps 5 and 6 open
			// the pay-type chooser.
			switch (RenvoVio.BaseCom.RechargeItem_Yh.next_step)
			{
			case 1:
				SendNotification("StoreMediatorcz_netlist", 0);
				break;
			case 2:
				SendNotification("StoreMediatorcz_netlist", 1);
				break;
			case 3:
			case 4:
			{
				List<RenvoVio.BaseCom.RechargeItem> source = RenvoVio.BaseCom.RechargeItemList.diamond_rechargeItemList;
				int num = 0;
				foreach (RenvoVio.BaseCom.RechargeItem item in source)
				{
					if (item.pay_value == RenvoVio.BaseCom.RechargeItem_Yh.cz_price)
					{
						idsVar = num;
						break;
					}
					num++;
				}
				SendNotification("StoreMediatorpaytype");
				break;
			}
			case 5:
			case 6:
				SendNotification("ChoosePayTypeMediatorshow");
				break;
			}
			if (tempCallBackVar != null)
			{
				GAStoreMediator gAStoreMediator = Facade.RetrieveMediator("StoreMediator") as GAStoreMediator;
				// Removes before adding, so repeated calls attach the callback only once.
				gAStoreMediator.finish -= tempCallBackVar;
				gAStoreMediator.finish += tempCallBackVar;
			}
		}

		public void OpenStoreByRechargeFavourable(System.Action<bool> callback)
		{
			// Stored before the gating, so OnGetHallMessage can attach it even when the request
			// comes later from the prompt's cancel button.
			tempCallBackVar = callback;
			bool flag = true;
			if (PlayerPrefs.HasKey("ren zheng") && PlayerPrefs.GetInt("ren zheng") != 0)
			{
				flag = false;
			}
			string byID = GATextManager.Instance.GetByID("260048");
			if (RenvoVio.BaseCom.RechargeItemList.req_realname_identify)
			{
				if (!byID.Equals("0"))
				{
					if (flag)
					{
						SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200119"), GATextManager.Instance.GetByID("200120"), GATextManager.Instance.GetByID("200113"), AlertCancelToGiftPacket, GotoBinding, BtnColor.red, BtnColor.green, isAutoClose: false));
						PlayerPrefs.SetInt("ren zheng", 1);
						PlayerPrefs.Save();
					}
					else
					{
						SendVipRequest();
					}
				}
				else
				{
					SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("200111"), GATextManager.Instance.GetByID("200112"), GATextManager.Instance.GetByID("200113"), GotoBinding, isAutoClose: true));
				}
			}
			else
			{
				SendVipRequest();
			}
		}

		/// <summary>
		/// Only types 0 and 1 send a request. For any other type nothing is sent and the callback
		/// never runs.
		/// </summary>
		private void SendRechargeMsg(int type, List<string> req_param, RenvoVio.GameHall.SupportConnCallBack callback)
		{
			if (type == 0)
			{
				RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.SendRecharge, req_param, callback);
			}
			if (type == 1)
			{
				RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.SendRechargeFingerGame, req_param, callback);
			}
		}

		/// <summary>
		/// Same mapping as the overload above, with to_background passed through to the support
		/// connection.
		/// </summary>
		private void SendRechargeMsg(int type, List<string> req_param, RenvoVio.GameHall.SupportConnCallBack callback, bool to_background)
		{
			if (type == 0)
			{
				RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.SendRecharge, req_param, callback, to_background);
			}
			if (type == 1)
			{
				RenvoVio.GameHall.SupportConnect.SendToSupportServer(RenvoVio.BaseCom.DataCommand.SendRechargeFingerGame, req_param, callback, to_background);
			}
		}
	}
}
