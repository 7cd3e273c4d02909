/*
 * Builds the message list screen from a UI asset. Func_InitView finds the panels, wires the exit
 * button to Func_OnClick (which forwards the clicked object's name through the function event),
 * hides the row template and locks the UI mask under "MsgMediator". Func_ShowMsgitem keeps
 * lItemVar in step with the message proxy's dict_Msg by cloning, reusing, hiding or destroying
 * rows. Each row is named after its message id, and Func_UpdateMsgListView parses that name to
 * find the row. Clicking a row raises onClickMsgItemsVar. Func_OpenMsgBody swaps to the content
 * panel for a single message, and its back button returns to the list through
 * Func_showWhichpanel(1).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelleVex
{
	public class GAMsgView:GAViewBase 
	{
		/// <summary>
		/// Set to true when Func_ShowUI is called before the view object exists.
		/// </summary>
		private bool _isInitVar;                    //active is init 
		public event Action<String> function;

		#region protect component
		private Transform panelMainVar;			//panel main

		private Transform PanelntConetentVar;			//panel main

		private Transform AnchorrightVar;			//panel right

		private GameObject ItemMsgVar;

		private GameObject _noMessageVar;	

		private Transform MsgParentVar;

		/// <summary>
		/// Holds clones of the row template. They are ordered as dict_Msg.Values was enumerated
		/// when they were filled, and each clone's name is its message id as a string.
		/// </summary>
		public List<GameObject> lItemVar = new List<GameObject>();

		private string _activeUrlVar = "/activity_img/";
		#endregion

		/// <summary>
		/// on click of event action delegate
		/// </summary>
		/// <param name="go"></param>
		public delegate void OnClickMsgItems(GameObject go);
		public event OnClickMsgItems onClickMsgItemsVar;

		public GAMsgView(UIAsset asset) : base(asset)
		{
		}

		protected override void Func_InitView()
		{
			base.Func_InitView();
			panelMainVar = _view.transform.Find ("PanelMain");
			PanelntConetentVar = _view.transform.Find ("PanelntConetent");
			// The content panel starts hidden, with its inscription label already filled in.
			// Func_OpenMsgBody fills the label again when it opens a message.
			PanelntConetentVar.Find ("MsgContent/Inscribe").GetComponent<UILabel>().enabled = true;
			PanelntConetentVar.Find ("MsgContent/Inscribe").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("150008");
			PanelntConetentVar.gameObject.SetActive (false);
			AnchorrightVar = _view.transform.Find ("Anchorright");
			_noMessageVar = _view.transform.Find ("BG/Texture").gameObject;
			// The exit Sprite object is registered twice, once as the tween-finish callback and
			// once with InputMng. Both registrations lead to Func_OnClick.
			EffectButtonEvent.Get(_view.transform.Find ("Anchorright/btnExit/Sprite").gameObject).SetTarget(_view.transform.Find ("Anchorright/btnExit/Sprite").gameObject);
			EffectButtonEvent.Get (_view.transform.Find ("Anchorright/btnExit/Sprite").gameObject).SetPlayTweenFinishCallBackWithObj (Func_OnClick);
			EffectButtonEvent.Get (_view.transform.Find ("Anchorright/btnExit/Sprite").gameObject).IsPressTruePlaySound = false;
			InputMng.instance.Add (_view.transform.Find ("Anchorright/btnExit/Sprite").gameObject, Func_OnClick);

			ItemMsgVar = _view.transform.Find ("Item").gameObject;
			// The template stays inactive, and Func_CreateMsgItem activates each clone.
			ItemMsgVar.SetActive (false);

			MsgParentVar = panelMainVar.Find ("anchorcenter/msg/PageMsg/gird");
			MsgParentVar.GetComponent<UIGrid> ().repositionNow = true;

			// The lock is taken under the key "MsgMediator".
			GAUIMask.InstanceVar.Func_Lock ("MsgMediator", 10);
		}

		#region Article Method

		private void Func_OnClick(GameObject go)
		{
			if(function != null)
			{
				function (go.name);
			}
		}


		//show which panel
		public void Func_showWhichpanel(int type)
		{
			// Only type 1 does anything: it shows the list panel and then resyncs the rows. Any
			// other value is ignored.
			switch(type)
			{
			case 1:
				Func_ShowMagPanel ();
				Func_ShowMsgitem ();
				break;
			}		
		}

		/// <summary>
		/// show panel main of Msg and panel of left
		/// </summary>
		private void Func_ShowMagPanel()
		{
			PanelntConetentVar.gameObject.SetActive (false);
			panelMainVar.gameObject.SetActive (true);
			panelMainVar.Find ("anchorcenter/msg").gameObject.SetActive (true);
			panelMainVar.Find ("anchorcenter/msg/PageMsg").gameObject.SetActive (true);
		}

		private void Func_OnClickItemMsg(GameObject go)
		{
			if (go!= null)
			{
				onClickMsgItemsVar (go);
			}
		}

		/// <summary>
		/// show the activity body of content
		/// </summary>
		/// <param name="msgId"></param>
		public void Func_OpenMsgBody(int msgId)
		{
			//添加返回按钮的监听
			InputMng.instance.Add(PanelntConetentVar.Find ("MsgContent/Btn_back").gameObject, Func_OnClickBackToMsgActivity);

			GAMsgProxy msgproxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
			// Indexing the dictionary throws if msgId is not a key. The id is stored on the proxy
			// as the message currently open.
			GAMsgItem mi = msgproxy.dict_Msg [msgId];
			msgproxy.id_key_Msg = msgId;


			panelMainVar.gameObject.SetActive (false);
			PanelntConetentVar.gameObject.SetActive (true);
			PanelntConetentVar.Find ("MsgContent").gameObject.SetActive (true);


			EffectButtonEvent.Get(PanelntConetentVar.Find ("MsgContent/Btn_back").gameObject).SetTarget(PanelntConetentVar.Find ("MsgContent/Btn_back").gameObject);
			EffectButtonEvent.Get (PanelntConetentVar.Find ("MsgContent/Btn_back").gameObject).SetPlayTweenFinishCallBackWithObj (Func_OnClickBackToMsgActivity);
			EffectButtonEvent.Get (PanelntConetentVar.Find ("MsgContent/Btn_back").gameObject).IsPressTruePlaySound = false;



			PanelntConetentVar.Find ("MsgContent/contenthead").GetComponent<UILabel>().text = GATextManager.Instance.GetByID ("150007");



			PanelntConetentVar.Find ("MsgContent/title").GetComponent<UILabel>().text = mi.MsgTitleVar;
			string activityBody = mi.MsgBodyVar;
			int activityBodyLenth = GATextManager.Instance.GetStringLength (activityBody);
				PanelntConetentVar.Find ("MsgContent/msgscorllview/contentBody").GetComponent<UILabel>().text = activityBody;

			// The timestamp is reformatted in the same way as the list rows. If parsing fails, the
			// raw string is shown instead.
			PanelntConetentVar.Find ("MsgContent/time/info").GetComponent<UILabel>().text = Func_format_datatime(mi.MsgTimeVar);
			PanelntConetentVar.Find ("MsgContent/Inscribe").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("150008");
		}
					
		/// <summary>
		/// back to the AcitivityBport
		/// </summary>
		/// <param name="go"></param>
		public void Func_OnClickBackToMsgActivity(GameObject go)
		{
			Func_showWhichpanel (1);
		}



		#endregion

		/// <summary>
		/// show ui
		/// </summary>

		public void Func_ShowUI()
		{
			// If the view is not loaded yet, only the flag is set. Otherwise the existing view is
			// reactivated.
			if(_view == null)
			{
				_isInitVar = true;
			}else
			{
				_view.SetActive(true);
			}
		}

		public void Func_ShowMsgitem()
		{
			GAMsgProxy proxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
			// Four cases decide the work. With fewer rows than messages, rows are reused in order
			// and the rest are created: for example, 3 rows and 5 messages gives 3 reused rows and
			// 2 new ones. Equal counts update every row in place. Zero messages hides all rows.
			// Otherwise, with more rows than messages, all rows are hidden and then
			// Func_UpdateMsgItem reactivates the first N: for example, 5 rows and 2 messages shows
			// rows 0 and 1 and leaves rows 2 to 4 hidden.
			if (lItemVar.Count < proxy.dict_Msg.Count) 
			{
				if (lItemVar.Count == 0) 
				{
					foreach (GAMsgItem mi in proxy.dict_Msg.Values) 
					{
						Func_CreateMsgItem (mi);
					}
				} else {
					int j = 0;
					foreach (GAMsgItem mi in proxy.dict_Msg.Values) 
					{
						// j walks lItemVar in step with the dictionary's enumeration order.
						if (j < lItemVar.Count) {
							// Reused rows are written through the same "ItemMsg/..." paths and
							// formatted time as rows that are created or refreshed.
							GameObject msgitem = lItemVar [j];
							msgitem.SetActive (true);
							msgitem.name = mi.IdVar.ToString ();
							// Setting onClick to null before adding the handler keeps a reused row
							// from firing Func_OnClickItemMsg more than once.
							UIEventListener.Get (msgitem.transform.Find ("ItemMsg").gameObject).onClick = null;
							UIEventListener.Get (msgitem.transform.Find ("ItemMsg").gameObject).onClick += Func_OnClickItemMsg;

							// A message type of 0 picks text id 150003, and any other type picks
							// 150002. IreadVar equal to 1 hides the new-message icon.
							if (mi.IMsgTypeVar == 0) {
								msgitem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID ("150003");
							} else {
								msgitem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID ("150002");
							}
							if (mi.IreadVar == 1) {
								msgitem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (false);
							} else {
								msgitem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (true);
							}

							msgitem.transform.FindChild ("ItemMsg/title").GetComponent<UILabel> ().text = mi.MsgTitleVar;
							msgitem.transform.FindChild ("ItemMsg/time").GetComponent<UILabel> ().text = Func_format_datatime(mi.MsgTimeVar);
						} else {
							Func_CreateMsgItem (mi);
						}
						j++;
					}
				}
			} 
			else if (lItemVar.Count == proxy.dict_Msg.Count) 
			{
				Func_UpdateMsgItem (proxy);
			}
			else if(proxy.dict_Msg.Count == 0)
			{
				for(int i=0; i<lItemVar.Count; i++)
				{
					lItemVar [i].SetActive (false);
				}
			}
			else
			{
				for(int i=0; i<lItemVar.Count; i++)
				{
					lItemVar [i].SetActive (false);
				}
				Func_UpdateMsgItem (proxy);
			}



			// When there are no messages, the rows are destroyed rather than just hidden, and the
			// list is cleared. The next fill therefore takes the all-create path, and the
			// empty-state texture is shown.
			if (proxy.dict_Msg.Count == 0) 
			{
				if (lItemVar.Count >= 0) 
				{
					for(int i=0; i<lItemVar.Count; i++)
					{
						UnityEngine.Object.Destroy (lItemVar[i]);
					}
					lItemVar.Clear ();
					_noMessageVar.gameObject.SetActive (true);
				}
            }
            else
            {
                _noMessageVar.gameObject.SetActive(false);
            }
			// The grid is marked for reposition so that it lays out the rows again after they are
			// added, reused or hidden.
			MsgParentVar.GetComponent<UIGrid> ().repositionNow = true;
		}
			
		/// <summary>
		/// Requires at least as many rows as messages, because i indexes lItemVar for every
		/// dictionary entry. Both callers meet this: they call it with equal counts, or with more
		/// rows than messages.
		/// </summary>
		private void Func_UpdateMsgItem(GAMsgProxy poxy)
		{
			int i = 0;
			foreach (GAMsgItem mi in poxy.dict_Msg.Values) 
			{
				GameObject msgItem = lItemVar [i];
				msgItem.SetActive (true);
				msgItem.name = mi.IdVar.ToString ();
				UIEventListener.Get (msgItem.transform.Find ("ItemMsg").gameObject).onClick = null;
				UIEventListener.Get (msgItem.transform.Find ("ItemMsg").gameObject).onClick += Func_OnClickItemMsg;

				if (mi.IMsgTypeVar == 0) 
				{
					msgItem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150003");
				} else {
					msgItem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150002");
				}
				if (mi.IreadVar == 1) 
				{
					msgItem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (false);
				} else {
					msgItem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (true);
				}


				msgItem.transform.FindChild ("ItemMsg/title").GetComponent<UILabel> ().text = mi.MsgTitleVar;
				msgItem.transform.FindChild ("ItemMsg/time").GetComponent<UILabel> ().text = Func_format_datatime(mi.MsgTimeVar);

				i++;
			}
		}


		/// <summary>
		/// create a msg item
		/// </summary>
		/// <param name="mit"></param>
		private void Func_CreateMsgItem(GAMsgItem mit)
		{
			// Clones the inactive template, attaches the clone to the grid and appends it to
			// lItemVar. This keeps the list order the same as the call order.
			GameObject msgitem = UnityEngine.Object.Instantiate (ItemMsgVar) as GameObject;

			msgitem.SetActive (true);
			msgitem.name = mit.IdVar.ToString();
			UIEventListener.Get (msgitem.transform.Find ("ItemMsg").gameObject).onClick = null;
			UIEventListener.Get (msgitem.transform.Find ("ItemMsg").gameObject).onClick += Func_OnClickItemMsg;

			// Assigning transform.parent directly keeps the world transform, so the local position
			// and scale are reset right after it.
			msgitem.transform.parent = MsgParentVar;
			msgitem.transform.localPosition = Vector3.zero;
			msgitem.transform.localScale = Vector3.one;

			if (mit.IMsgTypeVar == 0) 
			{
				msgitem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150003");
			} else {
				msgitem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150002");
			}
			if (mit.IreadVar == 1) 
			{
				msgitem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (false);
			} else {
				msgitem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (true);
			}

			msgitem.transform.FindChild ("ItemMsg/title").GetComponent<UILabel> ().text = mit.MsgTitleVar;
			msgitem.transform.FindChild ("ItemMsg/time").GetComponent<UILabel> ().text = Func_format_datatime(mit.MsgTimeVar);

			MsgParentVar.GetComponent<UIGrid> ().repositionNow = true;

			lItemVar.Add (msgitem);
		}

		/// <summary>
		/// update msg activity listview
		/// </summary>
		/// <param name="messageid"></param>
		public void Func_UpdateMsgListView(int messageid)
		{
			GAMsgProxy msgProxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;
			// Throws if messageid is not in dict_Msg, even when no row matches it.
			GAMsgItem ms = msgProxy.dict_Msg [messageid];
			for(int i = 0; i < lItemVar.Count; i++)
			{
				// Only an active row whose name parses to this id is refreshed. A hidden row that
				// still carries an old id is skipped.
				if (messageid == int.Parse(lItemVar [i].name) && lItemVar [i].activeSelf)
				{
					GameObject msgItem = lItemVar[i];
					msgItem.SetActive (true);

					if (ms.IMsgTypeVar == 0) 
					{
						msgItem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150003");
					} else {
						msgItem.transform.FindChild ("ItemMsg/flaglable").GetComponent<UILabel> ().text = GATextManager.Instance.GetByID("150002");
					}
					if (ms.IreadVar == 1) 
					{
						msgItem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (false);
					} else {
						msgItem.transform.FindChild ("ItemMsg/icon_new").gameObject.SetActive (true);
					}

					msgItem.transform.FindChild ("ItemMsg/title").GetComponent<UILabel> ().text = ms.MsgTitleVar;
					msgItem.transform.FindChild ("ItemMsg/time").GetComponent<UILabel> ().text = Func_format_datatime(ms.MsgTimeVar);
				}

				MsgParentVar.GetComponent<UIGrid> ().repositionNow = true;
			}
		}

		/// <summary>
		/// format date
		/// </summary>
		static private string Func_format_datatime(string timestr)
		{
			try
			{
				// Convert.ToDateTime parses using the current culture, and the result is written
				// out in the fixed pattern yyyy-MM-dd HH:mm:ss.
				DateTime dt = System.Convert.ToDateTime(timestr);
				timestr = dt.ToString("yyyy-MM-dd HH:mm:ss");
			} catch {

			}
			// If parsing throws, the exception is swallowed and the input string is returned
			// unchanged.
			return timestr;
		}
	}
}
