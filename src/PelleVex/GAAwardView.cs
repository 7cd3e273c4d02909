/*
 * Drives the award screen: a list of won prizes, a help panel with a progress bar and QR code, and
 * a share panel that is captured to an image. Func_InitView looks up the child panels once and
 * caches them in fields that every later method uses, so it must run before any Show method.
 * Button presses either forward the chosen AwardItem to public callback fields the owner sets, or
 * start a coroutine. That coroutine renders the hidden ShareUI through its own camera into PNG
 * bytes and hands them to a notification or a save delegate. Every method first checks its static
 * xLua DelegateBridge field; when one is set, it hands the call over and skips the C# body.
 */
namespace PelleVex{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using RenvoVio.BaseCom;
	
	
	/// <summary>
	/// UI view built from a UIAsset; _view, the root object, comes from the base class, and all
	/// panel lookups are paths relative to it.
	/// </summary>
	public class GAAwardView : GAViewBase {
		
		/// <summary>
		/// Invoked with the AwardItem stored on a list row's get-award button, or on the help
		/// panel's claim button once its count is full; skipped when null.
		/// </summary>
		public System.Action<object> GetAwardCallBackVar;
		
		/// <summary>
		/// Invoked with the AwardItem stored on a list row's show-off button; skipped when null.
		/// </summary>
		public System.Action<object> ShowOffCallBackVar;
		
		/// <summary>
		/// Receives the exit button's GameObject from Func_BtnExit_CallBack; skipped when null.
		/// </summary>
		public System.Action<UnityEngine.GameObject> ExitCallBackVar;
		
		/// <summary>
		/// Receives the PNG bytes of the 574x574 share capture from the desktop button; it is
		/// invoked without a null check, so it must be set before that button is used.
		/// </summary>
		public System.Action<byte[]> SavePictureToDesktopVar;
		
		/// <summary>
		/// Receives the PNG bytes of the share capture from the clipboard button; like the desktop
		/// delegate, it is invoked without a null check.
		/// </summary>
		public System.Action<byte[]> SavePictureToClipBoardVar;
		
		/// <summary>
		/// Child panels under _view are found once in Func_InitView and stay null until then, which
		/// is why Func_HideTip checks awardShareObjVar.
		/// </summary>
		private UnityEngine.GameObject awardListObjVar;
		
		private UnityEngine.GameObject awardHelpObjVar;
		
		/// <summary>
		/// Visible share panel; it is kept inactive until a texture download callback turns it on.
		/// </summary>
		private UnityEngine.GameObject awardShareObjVar;
		
		/// <summary>
		/// ShareUI layout that is active only during a capture; its child camera renders it into
		/// the share image, and Func_ShowShare fills its QR code and labels.
		/// </summary>
		private UnityEngine.GameObject awardShareUiObjVar;
		
		/// <summary>
		/// Grid under the list's scroll view that holds one cloned row per award.
		/// </summary>
		private UIGrid uiTableVar;
		
		/// <summary>
		/// Row template that uiTableDataVar clones for each award entry.
		/// </summary>
		private UnityEngine.GameObject elementVar;
		
		/// <summary>
		/// Binds each DefaultResource[] row to a clone of elementVar under the grid; it is filled
		/// by Func_ShowAwardList.
		/// </summary>
		private UITableData uiTableDataVar;
		
		/// <summary>
		/// xLua hotfix bridges, one per method. Each stays null unless a hotfix assigns it; then
		/// the matching method forwards its arguments and returns without running its C# body.
		/// </summary>
		private static XLua.DelegateBridge _c__Hotfix0_ctor;
		
		private static XLua.DelegateBridge __Hotfix0_Func_InitView;
		
		private static XLua.DelegateBridge __Hotfix0_Func_ShowUI;
		
		private static XLua.DelegateBridge __Hotfix0_Func_ShowAwardList;
		
		private static XLua.DelegateBridge __Hotfix0_Func_BtnGetAward_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_BtnShowOff_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_ShowAwardHelp;
		
		private static XLua.DelegateBridge __Hotfix0_Func_AwardHelp_HyShare_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_AwardHelp_PyqShare_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_GetRandomUrl;
		
		private static XLua.DelegateBridge __Hotfix0_Func_AwardHelp_GetAward_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_AwardHelp_Close_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_GetPicturePath;
		
		private static XLua.DelegateBridge __Hotfix0_Func_DownLoadAwardTexture;
		
		private static XLua.DelegateBridge __Hotfix0_Func_DownLoadAwardTextureCallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_ShowShare;
		
		private static XLua.DelegateBridge __Hotfix0_Func_HideTip;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_HyShare_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_PyqShare_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_SaveDeakTop;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_SaveClipboard;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_photo;
		
		private static XLua.DelegateBridge __Hotfix0_Func_Share_BtnClose_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_DelayCaptureCamera;
		
		private static XLua.DelegateBridge __Hotfix0_Func_CaptureCamera;
		
		private static XLua.DelegateBridge __Hotfix0_Func_AlertMatchEnd_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_BtnExit_CallBack;
		
		private static XLua.DelegateBridge __Hotfix0_Func_HideUI;
		
		public GAAwardView(UIAsset asset) : 
				base(asset) {
			// base(asset) has already run by this point, and the C# body is otherwise empty, so a
			// hotfix here only adds behaviour.
			XLua.DelegateBridge fd = _c__Hotfix0_ctor;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, asset);
				return;
			}
		}
		
		protected override void Func_InitView() {
			XLua.DelegateBridge fd = __Hotfix0_Func_InitView;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
			base.Func_InitView();
			this.awardListObjVar = this._view.transform.Find("AwardList").gameObject;
			// The list panel's render queue starts at 3099 and its scroll view panel's at 3100, so
			// the scrolled rows draw after the list's own widgets; the share background, at 3123,
			// draws after both.
			this.awardListObjVar.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			this.awardListObjVar.GetComponent<UIPanel>().startingRenderQueue = 3099;
			this.uiTableVar = this.awardListObjVar.transform.Find("scrollview/gird").GetComponent<UIGrid>();
			this.elementVar = this.awardListObjVar.transform.Find("item").gameObject;
			this.uiTableDataVar = new UITableData(this.uiTableVar, this.elementVar, this.uiTableVar.transform);
			// Sorting is switched off so the table doesn't reorder the rows by itself.
			this.uiTableVar.GetComponent<UITable>().sorting = UITable.Sorting.None;
			this.uiTableVar.transform.parent.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			this.uiTableVar.transform.parent.GetComponent<UIPanel>().startingRenderQueue = 3100;
			this.awardHelpObjVar = this._view.transform.Find("AwardHelp").gameObject;
			this.awardShareObjVar = this._view.transform.Find("Share").gameObject;
			this.awardShareUiObjVar = this._view.transform.Find("ShareUI").gameObject;
			// The mask lock is keyed by name; Func_UnLock with the same key releases it, as the
			// download and capture steps do with their own keys.
			GAUIMask.InstanceVar.Func_Lock("AwardMediatorshow", 12);
			this._view.transform.Find("Share/bgpanel").GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
			this._view.transform.Find("Share/bgpanel").GetComponent<UIPanel>().startingRenderQueue = 3123;
		}
		
		/// <summary>
		/// Only toggles the root object; content is filled separately by Func_ShowAwardList,
		/// Func_ShowAwardHelp or Func_ShowShare.
		/// </summary>
		public void Func_ShowUI() {
			XLua.DelegateBridge fd = __Hotfix0_Func_ShowUI;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
			if ((this._view != null)) {
				this._view.SetActive(true);
			}
		}
		
		/// <summary>
		/// Rebuilds every row from the AwardProxy's awardList each time it runs, one nine-slot
		/// DefaultResource[] per award, and binds them all in one BindData call.
		/// </summary>
		public void Func_ShowAwardList() {
			XLua.DelegateBridge fd = __Hotfix0_Func_ShowAwardList;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
			this.awardListObjVar.SetActive(true);
			UnityEngine.GameObject descriptionGao = this.awardListObjVar.transform.Find("base/lb_description").gameObject;
			UILabel lb_tern = this.awardListObjVar.transform.Find("base/lb_tern").GetComponent<UILabel>();
			lb_tern.text = GATextManager.Instance.GetByID("160000");
			descriptionGao.SetActive(false);
			UnityEngine.GameObject BtnExit_Gao = this.awardListObjVar.transform.Find("base/BtnExit").gameObject;
			// The exit handler is wired both as a press callback and through InputMng, so either
			// path reaches Func_BtnExit_CallBack.
			EffectButtonEvent.SetButtonCallBack(BtnExit_Gao, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_BtnExit_CallBack), false);
			InputMng.instance.Add(BtnExit_Gao, this.Func_BtnExit_CallBack);
			GAAwardProxy proxy = (GameFacade.Instance.RetrieveProxy("AwardProxy") as GAAwardProxy);
			UnityEngine.GameObject nomessageGao = this.awardListObjVar.transform.Find("base/nomessage").gameObject;
			// The empty-list message shows only when the list exists and has zero entries; the
			// loop then runs zero times and BindData receives an empty list.
			if ((proxy.awardList != null) && (proxy.awardList.Count == 0)) {
				nomessageGao.SetActive(true);
			}
			else {
				nomessageGao.SetActive(false);
			}
			int count = proxy.awardList.Count;
			List<DefaultResource[]> dataList = new List<DefaultResource[]>();
			for (int i = 0; (i < count); i = (i + 1)) {
				AwardItem item = proxy.awardList[i];
				// Slot order is fixed: 0 icon, 1 title, 2 time, 3 description, 4 ranking, 5 and 6
				// buttons, 7 hidden id, 8 a hidden button resource. Every path below fills every
				// slot.
				DefaultResource[] data = new DefaultResource[9];
				string icon_path = this.Func_GetPicturePath(item);
				// The icon is read remotely from the path that Func_GetPicturePath builds, with
				// award_icon_vesion passed as its version.
				data[0] = new TextureResource() {
						uiName = "goods/icon", 
						isLocalRead = false, 
						url = icon_path, 
						version = item.award_icon_vesion, 
						active = true};
				data[1] = new LabelResource() {
						uiName = "title", 
						val = item.award_title, 
						active = true};
				// Prefers get_time, falls back to match_start_time, and otherwise stays empty.
				// Convert.ToDateTime parses with the current culture and throws FormatException on
				// text it can't read.
				string get_time = string.Empty;
				if (!string.IsNullOrEmpty(item.get_time)) {
					System.DateTime get_time_dt = System.Convert.ToDateTime(item.get_time);
					get_time = get_time_dt.ToString("yyyy-MM-dd HH点mm分");
				}
				else {
					if (!string.IsNullOrEmpty(item.match_start_time)) {
						System.DateTime match_start_time_dt = System.Convert.ToDateTime(item.match_start_time);
						get_time = match_start_time_dt.ToString("yyyy-MM-dd HH点mm分");
					}
				}
				// award_type decides which of time, description and ranking show: 0 shows all
				// three, 1 hides ranking, and any other value hides all three. Example: type 0
				// with match_ranking 3 gives the ranking text "第 3 名".
				if ((item.award_type == 0)) {
					data[2] = new LabelResource() {
							uiName = "time", 
							val = get_time, 
							active = true};
					data[3] = new LabelResource() {
							uiName = "description", 
							val = item.match_name, 
							active = true};
					data[4] = new LabelResource() {
							uiName = "ranking", 
							val = ("第 " 
									+ (item.match_ranking + " 名")), 
							active = true};
				}
				else {
					if ((item.award_type == 1)) {
						data[2] = new LabelResource() {
								uiName = "time", 
								val = get_time, 
								active = true};
						data[3] = new LabelResource() {
								uiName = "description", 
								val = item.match_name, 
								active = true};
						data[4] = new LabelResource() {
								uiName = "ranking", 
								active = false};
					}
					else {
						data[2] = new LabelResource() {
								uiName = "time", 
								active = false};
						data[3] = new LabelResource() {
								uiName = "description", 
								active = false};
						data[4] = new LabelResource() {
								uiName = "ranking", 
								active = false};
					}
				}
				// Both buttons carry the AwardItem as Parameter; the callbacks read it back from
				// the pressed object's ButtonEvent.parameter.
				data[5] = new ButtonResource() {
						uiName = "BtnGetAward", 
						defaultButton = false, 
						isHuXi = true, 
						Parameter = item, 
						callBack = this.Func_BtnGetAward_CallBack, 
						active = true};
				data[6] = new ButtonResource() {
						uiName = "BtnShowOff", 
						defaultButton = false, 
						isHuXi = true, 
						Parameter = item, 
						callBack = this.Func_BtnShowOff_CallBack, 
						active = true};
				// Hidden label that carries award_id as text on each row.
				data[7] = new LabelResource() {
						uiName = "id", 
						val = item.award_id.ToString(), 
						active = false};
				// Slot 8 is an inactive button resource with an empty value, which keeps every
				// array slot filled.
				data[8] = new ButtonResource() {
						uiName = "CurrentsSate ", 
						val = string.Empty, 
						active = false};
				dataList.Add(data);
			}
			this.uiTableDataVar.BindData(dataList);
		}
		
		/// <summary>
		/// Shared by the list button and Func_AwardHelp_GetAward_CallBack. g must carry a
		/// ButtonEvent, and its parameter is passed on untouched.
		/// </summary>
		private void Func_BtnGetAward_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_BtnGetAward_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			object parameter = g.GetComponent<ButtonEvent>().parameter;
			if ((this.GetAwardCallBackVar != null)) {
				this.GetAwardCallBackVar(parameter);
			}
		}
		
		/// <summary>
		/// Same pattern as the get-award handler, but routed to ShowOffCallBackVar.
		/// </summary>
		private void Func_BtnShowOff_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_BtnShowOff_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			object parameter = g.GetComponent<ButtonEvent>().parameter;
			if ((this.ShowOffCallBackVar != null)) {
				this.ShowOffCallBackVar(parameter);
			}
		}
		
		/// <summary>
		/// Fills the help panel for one award: the text, the progress bar, a QR code and a claim
		/// button tied to ai.
		/// </summary>
		public void Func_ShowAwardHelp(AwardItem ai) {
			XLua.DelegateBridge fd = __Hotfix0_Func_ShowAwardHelp;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, ai);
				return;
			}
			this.awardHelpObjVar.SetActive(true);
			UnityEngine.GameObject BtnClose_Gao = this.awardHelpObjVar.transform.Find("bg/BtnClose").gameObject;
			EffectButtonEvent.SetButtonCallBack(BtnClose_Gao, false, new ButtonEvent.VoidDelegatePressFinish(this.Func_AwardHelp_Close_CallBack), false);
			// The close button is also registered with InputMng, as the exit button is; the claim
			// button below is not.
			InputMng.instance.Add(BtnClose_Gao, this.Func_AwardHelp_Close_CallBack);
			UILabel helpLabel = this.awardHelpObjVar.transform.Find("Label").GetComponent<UILabel>();
			helpLabel.text = GATextManager.Instance.GetByID("160023", ai.ex_pack_count_max.ToString());
			UISlider barSlider = this.awardHelpObjVar.transform.Find("scroll/Progress Bar").GetComponent<UISlider>();
			UILabel LeftLabel = this.awardHelpObjVar.transform.Find("scroll/lb_center").GetComponent<UILabel>();
			UILabel RightLabel = this.awardHelpObjVar.transform.Find("scroll/lb_right").GetComponent<UILabel>();
			// v is the count clamped to the maximum. Example: ex_pack_count 7 with a max of 5
			// gives v = 5, slider 1.0 and labels "5" and "/5"; a count of 2 gives 0.4.
			int v = ((ai.ex_pack_count > ai.ex_pack_count_max) ? ai.ex_pack_count_max : ai.ex_pack_count);
			int Max = ai.ex_pack_count_max;
			// A zero count sets a small nonzero value, so the slider is never set to exactly 0.
			if ((v == 0)) {
				barSlider.value = 0.005f;
			}
			else {
				barSlider.value = ((v * 1f) 
							/ Max);
			}
			LeftLabel.text = v.ToString();
			RightLabel.text = ("/" + Max);
			UnityEngine.GameObject windows_ui = this.awardHelpObjVar.transform.Find("windows").gameObject;
			UnityEngine.GameObject mobile_ui = this.awardHelpObjVar.transform.Find("mobile").gameObject;
			UnityEngine.GameObject getaward_gao = null;
			// Only the windows layout is used; the mobile one is always hidden here.
			mobile_ui.SetActive(false);
			windows_ui.SetActive(true);
			UITexture teditureIcon = windows_ui.transform.Find("first/Texture").GetComponent<UITexture>();
			string uid = RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserId();
			// QR link: expack_url plus a query that carries the user id and the award id. Example:
			// uid "u1" with award_id 42 appends "?c=dapai&a=share&uid=u1&gid=42".
			string url = (Func_GetRandomUrl() 
						+ ("?c=dapai&a=share&uid=" 
						+ (uid + ("&gid=" + ai.award_id))));
			teditureIcon.mainTexture = Main.instance.Texture2dQrCode(url);
			getaward_gao = windows_ui.transform.Find("BtnGetAward").gameObject;
			// ai is stored on the returned EffectButtonEvent so the claim handler can read it
			// back.
			EffectButtonEvent ebe = EffectButtonEvent.SetButtonCallBack(getaward_gao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_AwardHelp_GetAward_CallBack), true);
			ebe.parameter = ai;
		}
		
		/// <summary>
		/// Builds the same link as the help panel's QR code and sends it under
		/// "opensharecodetofriend" in a ShareWxData, with a title, text and the JPG-encoded
		/// "share_06" icon.
		/// </summary>
		private void Func_AwardHelp_HyShare_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_AwardHelp_HyShare_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<ButtonEvent>().parameter 
						as AwardItem);
			string uid = RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserId();
			string url = (this.Func_GetRandomUrl() 
						+ ("?c=dapai&a=share&uid=" 
						+ (uid + ("&gid=" + ai.award_id))));
			string title = GATextManager.Instance.GetByID("160010", ai.award_title);
			string content = GATextManager.Instance.GetByID("160011");
			Texture2D gameIcon = (GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_06") as Texture2D);
			GameFacade.Instance.SendNotification("opensharecodetofriend", new ShareWxData(title, url, content, gameIcon.EncodeToJPG()));
		}
		
		/// <summary>
		/// Same as the friend version, but with title text "160009" and the "opensharecodetocircle"
		/// notification.
		/// </summary>
		private void Func_AwardHelp_PyqShare_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_AwardHelp_PyqShare_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<ButtonEvent>().parameter 
						as AwardItem);
			string title = GATextManager.Instance.GetByID("160009", ai.award_title);
			string content = GATextManager.Instance.GetByID("160011");
			string uid = RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserId();
			string url = (this.Func_GetRandomUrl() 
						+ ("?c=dapai&a=share&uid=" 
						+ (uid + ("&gid=" + ai.award_id))));
			Texture2D gameIcon = (GAShareIconResManager.InstanceVar.Func_GetCurTextureByName("share_06") as Texture2D);
			GameFacade.Instance.SendNotification("opensharecodetocircle", new ShareWxData(title, url, content, gameIcon.EncodeToJPG()));
		}
		
		/// <summary>
		/// Nothing random happens here: it returns AwardList.expack_url as set, so every link built
		/// in this class shares that base.
		/// </summary>
		private string Func_GetRandomUrl() {
			XLua.DelegateBridge fd = __Hotfix0_Func_GetRandomUrl;
			if ((fd != null)) {
				return fd.__Gen_Delegate_Imp10(this);
			}
			return RenvoVio.BaseCom.AwardList.expack_url;
		}
		
		private void Func_AwardHelp_GetAward_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_AwardHelp_GetAward_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<ButtonEvent>().parameter 
						as AwardItem);
			// The prize is claimable from the help panel once the count reaches the maximum, as
			// GAAwardMediator checks it. Otherwise an alert is shown. On success, g is passed on,
			// and its ButtonEvent parameter is this AwardItem.
			if ((ai.ex_pack_count < ai.ex_pack_count_max)) {
				string s = GATextManager.Instance.GetByID("160020");
				// Func_AlertMatchEnd_CallBack is passed as the alert's callback; its C# body does
				// nothing.
				GameFacade.Instance.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("160019"), s, GATextManager.Instance.GetByID("160021"), this.Func_AlertMatchEnd_CallBack));
			}
			else {
				this.Func_BtnGetAward_CallBack(g);
			}
		}
		
		/// <summary>
		/// Releases the mask lock keyed "AwardMediatorShowAwardHelp" and hides the panel. The QR
		/// texture and the claim button's parameter stay until Func_ShowAwardHelp overwrites them.
		/// </summary>
		private void Func_AwardHelp_Close_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_AwardHelp_Close_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			GAUIMask.InstanceVar.Func_UnLock("AwardMediatorShowAwardHelp");
			this.awardHelpObjVar.SetActive(false);
		}
		
		/// <summary>
		/// Builds the icon URL from getIconPath. Example: goods_id 15 with award_icon_type 1 gives
		/// getIconPath + "/jpImg/15/s_0.png"; a goods_id of 0 or less uses award_icon_id instead.
		/// </summary>
		private string Func_GetPicturePath(AwardItem ai) {
			XLua.DelegateBridge fd = __Hotfix0_Func_GetPicturePath;
			if ((fd != null)) {
				return fd.__Gen_Delegate_Imp112(this, ai);
			}
			string iconpath = string.Empty;
			string picExtension = string.Empty;
			// Any type other than 0 or 1 leaves the extension empty, so the path ends in "s_0".
			switch (ai.award_icon_type) {
				case 0:
				{
					picExtension = ".jpg";
					break;
				}
				case 1:
				{
					picExtension = ".png";
					break;
				}
			}
			if ((ai.goods_id > 0)) {
				iconpath = ((GAEntry.getIconPath 
							+ ("/jpImg/" 
							+ (ai.goods_id + ("/s_0" + picExtension)))));
			}
			else {
				iconpath = ((GAEntry.getIconPath 
							+ ("/jpImg/" 
							+ (ai.award_icon_id + ("/s_0" + picExtension)))));
			}
			return iconpath;
		}
		
		/// <summary>
		/// Starts one web texture load into textureObj. It holds the loading screen and a mask lock
		/// (value 99) under the key "DownLoadAwardTexture" until Func_DownLoadAwardTextureCallBack
		/// releases them.
		/// </summary>
		private void Func_DownLoadAwardTexture(UnityEngine.GameObject textureObj, AwardItem ai) {
			XLua.DelegateBridge fd = __Hotfix0_Func_DownLoadAwardTexture;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp19(this, textureObj, ai);
				return;
			}
			GAUILoading.InstanceVar.Func_Show("DownLoadAwardTexture");
			GAUIMask.InstanceVar.Func_Lock("DownLoadAwardTexture", 99);
			GAUILoading.InstanceVar.Func_ShowLoadWebTextureProgress();
			string icon_path = this.Func_GetPicturePath(ai);
			GALoadWebTexture.InstanceVar.Func_LoadTexture2D(textureObj, icon_path, ai.award_icon_vesion, this.Func_DownLoadAwardTextureCallBack);
		}
		
		/// <summary>
		/// The state value is not inspected: any outcome releases the loading screen and the lock,
		/// then shows the share panel unless _view is null.
		/// </summary>
		private void Func_DownLoadAwardTextureCallBack(int state) {
			XLua.DelegateBridge fd = __Hotfix0_Func_DownLoadAwardTextureCallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp27(this, state);
				return;
			}
			GAUILoading.InstanceVar.Func_Hide("DownLoadAwardTexture");
			GAUIMask.InstanceVar.Func_UnLock("DownLoadAwardTexture");
			// This callback runs when a download finishes, and a null _view stops it here.
			if ((this._view == null)) {
				return;
			}
			this.awardShareObjVar.SetActive(true);
		}
		
		/// <summary>
		/// Prepares both the visible share panel and the hidden ShareUI capture layout for ai, then
		/// starts two texture downloads. The share panel stays inactive until a download callback
		/// activates it.
		/// </summary>
		public void Func_ShowShare(AwardItem ai) {
			XLua.DelegateBridge fd = __Hotfix0_Func_ShowShare;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, ai);
				return;
			}
			// Hidden first, so the panel appears only once Func_DownLoadAwardTextureCallBack runs.
			this.awardShareObjVar.SetActive(false);
			UnityEngine.GameObject BtnClose_Gao = this.awardShareObjVar.transform.Find("BtnClose").gameObject;
			EffectButtonEvent.SetButtonCallBack(BtnClose_Gao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_BtnClose_CallBack), false);
			InputMng.instance.Add(BtnClose_Gao, this.Func_Share_BtnClose_CallBack);
			UnityEngine.GameObject goodIcon_Gao = this.awardShareObjVar.transform.Find("goods/Texture").gameObject;
			UILabel goodsTitle_lb = this.awardShareObjVar.transform.Find("goods/titlebg/Label").GetComponent<UILabel>();
			goodsTitle_lb.text = ai.award_title;
			UnityEngine.GameObject awardName_Gao = this.awardShareObjVar.transform.Find("AwardName").gameObject;
			UILabel awardName_lb = this.awardShareObjVar.transform.Find("AwardName/Label").GetComponent<UILabel>();
			// Type 0 shows the match name and a colour-tagged ranking. Type 1 sets the text but
			// leaves the node's active state as an earlier call left it. Other types hide the
			// node.
			if ((ai.award_type == 0)) {
				awardName_Gao.SetActive(true);
				awardName_lb.text = (ai.match_name 
							+ (" [fee200]第" 
							+ (ai.match_ranking + "名[-] 奖品")));
			}
			else {
				if ((ai.award_type == 1)) {
					awardName_lb.text = (ai.match_name 
								+ "[-] 奖品");
				}
				else {
					awardName_Gao.SetActive(false);
				}
			}
			UnityEngine.GameObject deskTopGao = this.awardShareObjVar.transform.Find("BtnDeskTop").gameObject;
			UnityEngine.GameObject clipboardGao = this.awardShareObjVar.transform.Find("BtnJqb").gameObject;
			UnityEngine.GameObject photoGao = this.awardShareObjVar.transform.Find("BtnPhoto").gameObject;
			UnityEngine.GameObject wxGao = this.awardShareObjVar.transform.Find("BtnFrient").gameObject;
			UISprite wxBGsp = wxGao.GetComponent<UISprite>();
			UISprite wxsp = wxGao.transform.Find("Sprite").GetComponent<UISprite>();
			UILabel wxLB = wxGao.transform.Find("Label").GetComponent<UILabel>();
			UnityEngine.GameObject wxpyqGao = this.awardShareObjVar.transform.Find("BtnPyq").gameObject;
			UISprite wxpyqBGsp = wxpyqGao.GetComponent<UISprite>();
			UISprite wxpyqsp = wxpyqGao.transform.Find("Sprite").GetComponent<UISprite>();
			UILabel wxpyqLB = wxpyqGao.transform.Find("Label").GetComponent<UILabel>();
			// When sending is available, the friend and circle buttons get active sprites and
			// handlers; otherwise they get greyed sprites and a photo button. Sprite names are
			// used as they stand.
			if ((Main.instance.IsInstallWechat() && Main.instance.IsSuportSendToWechat())) {
				photoGao.SetActive(false);
				wxGao.SetActive(true);
				wxpyqGao.SetActive(true);
				UnityEngine.GameObject wxPyqTipGao = this.awardShareObjVar.transform.Find("BtnPyq/tip").gameObject;
				// The tip shows only when this isn't the first share and share_award_money is
				// above zero. Its label still gets "+" and the amount either way.
				if (MyTableInfo.IsFirstWxShare()) {
					wxPyqTipGao.SetActive(false);
				}
				else {
					if ((RenvoVio.BaseCom.AwardList.share_award_money > 0)) {
						wxPyqTipGao.SetActive(true);
					}
					else {
						wxPyqTipGao.SetActive(false);
					}
				}
				UILabel prectjpe = wxPyqTipGao.transform.Find("Label").GetComponent<UILabel>();
				prectjpe.text = ("+" + RenvoVio.BaseCom.AwardList.share_award_money.ToString());
				TweenAlpha ta = wxPyqTipGao.GetComponent<TweenAlpha>();
				// Resets the fade to its start and plays it forward each time the panel is
				// prepared.
				ta.tweenFactor = 0f;
				ta.PlayForward();
				wxBGsp.spriteName = "分享给微信好友";
				wxsp.spriteName = "微信";
				wxLB.color = Color.white;
				wxpyqBGsp.spriteName = "分享到朋友圈";
				wxpyqsp.spriteName = "朋友圈";
				wxpyqLB.color = Color.white;
				EffectButtonEvent wxEffect = EffectButtonEvent.SetButtonCallBack(wxGao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_HyShare_CallBack), true);
				EffectButtonEvent.Get(wxGao).parameter = ai;
				EffectButtonEvent wxpyqEffect = EffectButtonEvent.SetButtonCallBack(wxpyqGao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_PyqShare_CallBack), true);
				EffectButtonEvent.Get(wxpyqGao).parameter = ai;
			}
			else {
				wxBGsp.spriteName = "分享h";
				wxsp.spriteName = "微信h";
				wxLB.color = new Color32(214, 212, 212, 255);
				wxpyqBGsp.spriteName = "分享h";
				wxpyqsp.spriteName = "朋友圈h";
				wxpyqLB.color = new Color32(214, 212, 212, 255);
				photoGao.SetActive(true);
				wxGao.SetActive(false);
				wxpyqGao.SetActive(false);
				EffectButtonEvent photoEffect = EffectButtonEvent.SetButtonCallBack(photoGao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_photo), true);
				EffectButtonEvent.Get(photoGao).parameter = ai;
			}
			// These lines run after either branch, so the panel ends with only the desktop and
			// clipboard buttons visible. The handlers set above stay attached to the hidden
			// buttons.
			photoGao.SetActive(false);
			deskTopGao.SetActive(true);
			clipboardGao.SetActive(true);
			wxGao.SetActive(false);
			wxpyqGao.SetActive(false);
			EffectButtonEvent deskTopEffect = EffectButtonEvent.SetButtonCallBack(deskTopGao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_SaveDeakTop), true);
			EffectButtonEvent.Get(deskTopGao).parameter = ai;
			EffectButtonEvent clipboardEffect = EffectButtonEvent.SetButtonCallBack(clipboardGao, true, new ButtonEvent.VoidDelegatePressFinish(this.Func_Share_SaveClipboard), true);
			EffectButtonEvent.Get(clipboardGao).parameter = ai;
			// This first download fills the visible goods icon, and the one at the end fills the
			// capture layout's icon. Each starts its own loading screen and lock under the same
			// key.
			this.Func_DownLoadAwardTexture(goodIcon_Gao, ai);
			UILabel ShareUIMatchName = this.awardShareUiObjVar.transform.Find("lb_matchName").GetComponent<UILabel>();
			UILabel ShareUIRanking = this.awardShareUiObjVar.transform.Find("description/ranking").GetComponent<UILabel>();
			UILabel ShareUIDescrib = this.awardShareUiObjVar.transform.Find("description/Label").GetComponent<UILabel>();
			UILabel ShareUIAward = this.awardShareUiObjVar.transform.Find("goods/Label").GetComponent<UILabel>();
			UITexture ShareUITexture = this.awardShareUiObjVar.transform.Find("ErWeiMa").GetComponent<UITexture>();
			// The capture's QR code comes from a server config entry's url; a null texture leaves
			// the previous one in place.
			GAAssetsManager.Asset asset = GAAssetsManager.Instance.SvrConfig[100100022];
			Texture2D texture = Main.instance.Texture2dQrCode(asset.url);
			if ((null != texture)) {
				ShareUITexture.mainTexture = texture;
			}
			// Capture labels follow award_type as the list does; for any type other than 0 or 1,
			// the award label keeps its previous text.
			if ((ai.award_type == 0)) {
				ShareUIMatchName.text = ai.match_name;
				ShareUIRanking.text = ("第" 
							+ (ai.match_ranking + "名"));
				ShareUIDescrib.text = (RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserName() 
							+ " 赢得：");
				ShareUIAward.text = ("奖品：" + ai.award_title);
			}
			else {
				if ((ai.award_type == 1)) {
					ShareUIMatchName.text = ai.match_name;
					ShareUIRanking.text = "奖品";
					ShareUIDescrib.text = (RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserName() 
								+ " 抽中：");
					ShareUIAward.text = ("奖品：" + ai.award_title);
				}
				else {
					ShareUIMatchName.text = string.Empty;
					ShareUIRanking.text = string.Empty;
					ShareUIDescrib.text = RenvoVio.GameHall.XDataMessage.m_GameClient.GetMyUserName();
				}
			}
			UnityEngine.GameObject ShareUITextureObj = this.awardShareUiObjVar.transform.Find("goods/Texture").gameObject;
			this.Func_DownLoadAwardTexture(ShareUITextureObj, ai);
		}
		
		/// <summary>
		/// Hides the circle button's reward tip, and returns quietly if called before Func_InitView
		/// has set awardShareObjVar.
		/// </summary>
		public void Func_HideTip() {
			XLua.DelegateBridge fd = __Hotfix0_Func_HideTip;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
			if ((this.awardShareObjVar == null)) {
				return;
			}
			UnityEngine.GameObject wxpyqGao = this.awardShareObjVar.transform.Find("BtnPyq").gameObject;
			UnityEngine.GameObject wxPyqTipGao = wxpyqGao.transform.Find("tip").gameObject;
			wxPyqTipGao.SetActive(false);
		}
		
		/// <summary>
		/// Each share handler reads ai from the pressed object's EffectButtonEvent, finds the
		/// ShareUI camera and starts the capture coroutine on Main.instance. The handlers differ
		/// only in the act tag, here "hy", which picks the output.
		/// </summary>
		private void Func_Share_HyShare_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_HyShare_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<EffectButtonEvent>().parameter 
						as AwardItem);
			Camera cmara = this.awardShareUiObjVar.transform.Find("camera").GetComponent<Camera>();
			Main.instance.StartCoroutine(this.DelayCaptureCamera(cmara, this.awardShareUiObjVar, "hy", ai));
		}
		
		/// <summary>
		/// Act tag "pyq": a circle share, which also records a share parameter.
		/// </summary>
		private void Func_Share_PyqShare_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_PyqShare_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<EffectButtonEvent>().parameter 
						as AwardItem);
			Camera cmara = this.awardShareUiObjVar.transform.Find("camera").GetComponent<Camera>();
			Main.instance.StartCoroutine(this.DelayCaptureCamera(cmara, this.awardShareUiObjVar, "pyq", ai));
		}
		
		/// <summary>
		/// Act tag "desktop": the bytes go to SavePictureToDesktopVar.
		/// </summary>
		private void Func_Share_SaveDeakTop(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_SaveDeakTop;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<EffectButtonEvent>().parameter 
						as AwardItem);
			Camera cmara = this.awardShareUiObjVar.transform.Find("camera").GetComponent<Camera>();
			Main.instance.StartCoroutine(this.DelayCaptureCamera(cmara, this.awardShareUiObjVar, "desktop", ai));
		}
		
		/// <summary>
		/// Act tag "clipboard": the bytes go to SavePictureToClipBoardVar.
		/// </summary>
		private void Func_Share_SaveClipboard(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_SaveClipboard;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<EffectButtonEvent>().parameter 
						as AwardItem);
			Camera cmara = this.awardShareUiObjVar.transform.Find("camera").GetComponent<Camera>();
			Main.instance.StartCoroutine(this.DelayCaptureCamera(cmara, this.awardShareUiObjVar, "clipboard", ai));
		}
		
		/// <summary>
		/// Act tag "photo": the bytes go out as a gallery save notification.
		/// </summary>
		private void Func_Share_photo(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_photo;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			AwardItem ai = (g.GetComponent<EffectButtonEvent>().parameter 
						as AwardItem);
			Camera cmara = this.awardShareUiObjVar.transform.Find("camera").GetComponent<Camera>();
			Main.instance.StartCoroutine(this.DelayCaptureCamera(cmara, this.awardShareUiObjVar, "photo", ai));
		}
		
		/// <summary>
		/// Only hides the share panel; ShareUI is already inactive outside a capture.
		/// </summary>
		private void Func_Share_BtnClose_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_Share_BtnClose_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			this.awardShareObjVar.SetActive(false);
		}
		
		/// <summary>
		/// Kept as a plain method so the hotfix check runs at call time. An iterator body runs only
		/// when enumerated, so a check inside the routine would wait until the first MoveNext.
		/// </summary>
		private System.Collections.IEnumerator DelayCaptureCamera(Camera cam, UnityEngine.GameObject ui, string act, AwardItem ai) {
			XLua.DelegateBridge fd = __Hotfix0_DelayCaptureCamera;
			if ((fd != null)) {
				return fd.__Gen_Delegate_Imp487(this, cam, ui, act, ai);
			}
			return this.Func_DelayCaptureCameraRoutine(cam, ui, act, ai);
		}
		
		/// <summary>
		/// Shows loading and takes a lock under "CaptureCamera", activates ShareUI and waits 0.5 s
		/// of scaled time. It then captures, hides ShareUI and releases both before dispatching the
		/// bytes.
		/// </summary>
		private System.Collections.IEnumerator Func_DelayCaptureCameraRoutine(Camera cam, UnityEngine.GameObject ui, string act, AwardItem ai) {
			GAUILoading.InstanceVar.Func_Show("CaptureCamera");
			GAUIMask.InstanceVar.Func_Lock("CaptureCamera", 99);
			ui.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			// Captures a 574x574 region from the bottom-left corner of the render.
			byte[] bytes = this.Func_CaptureCamera(cam, new UnityEngine.Rect(0f, 0f, 574f, 574f));
			ui.SetActive(false);
			GAUILoading.InstanceVar.Func_Hide("CaptureCamera");
			GAUIMask.InstanceVar.Func_UnLock("CaptureCamera");
			// act picks the outlet: "hy" and "pyq" send share notifications, "photo" sends a
			// gallery save notification, and "desktop" and "clipboard" invoke the owner's
			// delegates directly. Any other tag drops the bytes.
			if ((act == "hy")) {
				GameFacade.Instance.SendNotification("open wechat share to friend", bytes);
			}
			else {
				if ((act == "pyq")) {
					GameFacade.Instance.SendNotification("open wechat share", bytes);
					GAShareProxy shareProxy = (GameFacade.Instance.RetrieveProxy("ShareProxy") as GAShareProxy);
					// Records the award share on the ShareProxy, with the goods id as text and the
					// value 1.
					shareProxy.SetShareParam(Shareobjective.GetAwardShare, ai.goods_id.ToString(), 1);
				}
				else {
					if ((act == "desktop")) {
						this.SavePictureToDesktopVar(bytes);
					}
					else {
						if ((act == "photo")) {
							GameFacade.Instance.SendNotification("opensaveimagetogallery", bytes);
						}
						else {
							if ((act == "clipboard")) {
								this.SavePictureToClipBoardVar(bytes);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Renders the camera once into a temporary RenderTexture sized to rect, with no depth
		/// buffer. It copies the result into an RGB24 texture (no alpha) and returns it
		/// PNG-encoded.
		/// </summary>
		private byte[] Func_CaptureCamera(Camera camera, UnityEngine.Rect rect) {
			XLua.DelegateBridge fd = __Hotfix0_Func_CaptureCamera;
			if ((fd != null)) {
				return fd.__Gen_Delegate_Imp383(this, camera, rect);
			}
			RenderTexture renderTexture = new RenderTexture(((int)(rect.width)), ((int)(rect.height)), 0);
			camera.targetTexture = renderTexture;
			camera.Render();
			// ReadPixels reads from RenderTexture.active, so this must be set after Render and
			// before the read.
			RenderTexture.active = renderTexture;
			Texture2D texture = new Texture2D(((int)(rect.width)), ((int)(rect.height)), UnityEngine.TextureFormat.RGB24, false);
			texture.ReadPixels(rect, 0, 0);
			texture.Apply();
			// Clears the camera target and the active render texture so later rendering goes to
			// the screen, then frees the temporary texture.
			camera.targetTexture = null;
			RenderTexture.active = null;
			UnityEngine.Object.Destroy(renderTexture);
			byte[] bytes = texture.EncodeToPNG();
			return bytes;
		}
		
		/// <summary>
		/// Does nothing unless a hotfix is installed; it serves as the help panel alert's callback.
		/// </summary>
		private void Func_AlertMatchEnd_CallBack() {
			XLua.DelegateBridge fd = __Hotfix0_Func_AlertMatchEnd_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
		}
		
		private void Func_BtnExit_CallBack(UnityEngine.GameObject g) {
			XLua.DelegateBridge fd = __Hotfix0_Func_BtnExit_CallBack;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp17(this, g);
				return;
			}
			if ((this.ExitCallBackVar != null)) {
				this.ExitCallBackVar(g);
			}
		}
		
		/// <summary>
		/// Mirror of Func_ShowUI: only deactivates the root, leaving panel contents and field
		/// references in place.
		/// </summary>
		public void Func_HideUI() {
			XLua.DelegateBridge fd = __Hotfix0_Func_HideUI;
			if ((fd != null)) {
				fd.__Gen_Delegate_Imp6(this);
				return;
			}
			if ((this._view != null)) {
				this._view.SetActive(false);
			}
		}
		
		/// <summary>
		/// Runs only the base class's Func_InitView, without this class's lookups or its hotfix
		/// check.
		/// </summary>
		public void Func_BaseInitView() {
			base.Func_InitView();
		}
	}
}
