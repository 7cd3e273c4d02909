/*
 * Builds and refreshes the friend-club window from a UI asset. Func_InitView looks up fixed child
 * paths, wires the join and exit buttons to functionVar, and locks a UI mask just below the panel.
 * ShowClubList reconciles the grid's child rows with a club list by reusing, adding or deleting
 * rows. It then fills each row through UpdateClubList. Per-row leave buttons forward to
 * leaveClubVar. Both delegates are set by the mediator, which must subscribe before the buttons
 * are pressed.
 */
using RenvoVio.BaseCom;
using UnityEngine;
using System.Collections.Generic;

namespace PelleVex
{
	public class FriendClubView : GAViewBase
	{
		private Transform rootbgVar;
		private Transform buttonsVar;
		private Transform rootinfoVar;
		private Transform scrollviewVar;
		private Transform listParentVar;
		/// <summary>
		/// Template row, copied under listParentVar for each club.
		/// </summary>
		private Transform item;
		private Transform nodataTipsVar;

		private Transform btnjoinClubVar;
		
		private Transform btnExitVar;
		
		public System.Action<GameObject> functionVar;
		
		public System.Action<GameObject> leaveClubVar;
		
		
		public FriendClubView(UIAsset asset) : base(asset)
		{
			
		}


		protected override void Func_InitView()
		{
			base.Func_InitView();
			
			// All lookups use fixed hierarchy paths, so renaming a node in the asset breaks these
			// lines.
			rootbgVar = _view.transform.Find("root/rootbg");
			buttonsVar = _view.transform.Find("root/buttons");
			rootinfoVar = _view.transform.Find("root/rootinfo");
			scrollviewVar = _view.transform.Find("root/view");
			item = _view.transform.Find("Item");
			nodataTipsVar = scrollviewVar.Find("nodataTips");
			nodataTipsVar.gameObject.SetActive(false);
			
			btnjoinClubVar = buttonsVar.Find("btnjoinClub");
			
			btnExitVar = buttonsVar.Find("btnExit");

			listParentVar = scrollviewVar.Find("Scroll View/grid");
			
			// Both buttons route to OnPressButtons, and the mediator tells them apart by
			// GameObject name ("btnjoinClub", "btnExit").
			EffectButtonEvent.SetButtonCallBack(btnjoinClubVar.gameObject, true, OnPressButtons, true);//加入圈子
			EffectButtonEvent.SetButtonCallBack(btnExitVar.gameObject, false, OnPressButtons, true);//退出
			
			// Registers the exit button with InputMng as well, so OnPressButtons can also fire
			// from that source.
			InputMng.instance.Add(btnExitVar.gameObject, OnPressButtons);//关闭
			
			rootinfoVar.Find("title").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130214");
			
			btnjoinClubVar.Find("Label").GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130215");
			
		    nodataTipsVar.GetComponent<UILabel>().text = GATextManager.Instance.GetByID("130216");

			// The mask is keyed by the class name and given the panel depth minus one, e.g. depth
			// 10 gives 9. HIDE and Destroy unlock it with the same name.
			GAUIMask.InstanceVar.Func_Lock(GetType().Name, _view.GetComponent<UIPanel>().depth - 1);
		}


		public void ShowUI()
		{
			if (_view != null)
			{
				_view.SetActive(true);
				// Re-locks the mask on every show, because HIDE released it.
				GAUIMask.InstanceVar.Func_Lock(GetType().Name, _view.GetComponent<UIPanel>().depth - 1);
			}
		}

		private void OnPressButtons(GameObject go)
		{
			functionVar(go);
		}


		public void ShowClubList(List<FrdClubObj> list)
		{
			if (_view == null)
			{
				return;
			}
			
			// Rows are reused by position, so row i always shows list[i] after this block.
			if (list != null && list.Count > 0)
			{
				rootbgVar.Find("rootbg3").gameObject.SetActive(true);
				rootinfoVar.Find("agentTitle").gameObject.SetActive(true);
				nodataTipsVar.gameObject.SetActive(false);
				if (listParentVar.childCount == 0)
				{
					for (int i = 0; i < list.Count; i++)
					{
						UpdateClubList(list[i], -1, false);
					}
				}
				else if (listParentVar.childCount > 0 && listParentVar.childCount <= list.Count)
				{
					//update
					int iu = 0;
					for (int i = 0; i < listParentVar.childCount; i++)
					{
						// Example: 3 rows and 5 clubs update rows 0–2 here. iu ends at 2, so the
						// next loop adds clubs 3 and 4.
						UpdateClubList(list[i], i, true);
						iu = i;
					}
					
					//add
					for (int i = iu + 1; i < list.Count; i++)
					{
						UpdateClubList(list[i], i, false);
					}
					
				}
				else if (listParentVar.childCount > list.Count)
				{
					int u = 0;
					int sin = listParentVar.childCount;
					// Example: 5 rows and 2 clubs update rows 0 and 1. u ends at 1, so rows 4, 3
					// and 2 are destroyed, highest index first so lower indices stay valid.
					for (int i = 0; i < list.Count; i++)
					{
						UpdateClubList(list[i], i, true);
						u = i;
					}
					
					//del
					for (int i = sin - 1; i >= u + 1;i--)
					{
						NGUITools.Destroy(listParentVar.GetChild(i).gameObject);
					}
					
				}
				
				// The grid is laid out again after any change so the rows' positions match their
				// count.
				listParentVar.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				if (listParentVar.childCount > 0)
				{
					// A null or empty list removes every row and shows the no-data tip instead of
					// the header parts.
					NGUITools.DestroyChildren(listParentVar);
				}
				nodataTipsVar.gameObject.SetActive(true);
				rootbgVar.Find("rootbg3").gameObject.SetActive(false);
				rootinfoVar.Find("agentTitle").gameObject.SetActive(false);
			}
		}
		
		
		private void UpdateClubList(FrdClubObj fobj, int index, bool isUpdate)
		{
			GameObject club;
			if (isUpdate)
			{
				// When updating, index selects the existing row. When adding, index is ignored and
				// a copy of the template is appended.
				club = listParentVar.GetChild(index).gameObject;
			}
			else
			{
				club = NGUITools.AddChild(listParentVar.gameObject, item.gameObject);
			}

			GameObject agentLogo = club.transform.Find("agent/head/Texture").gameObject;
			
			if (!string.IsNullOrEmpty(fobj.owner_image) && fobj.owner_image != "-")
			{
				GALoadWebTexture.InstanceVar.Func_LoadTexture2D(agentLogo, fobj.owner_image, -1, null);
			}

			// LeaveClub in the mediator reads the club id back from this name.
			club.name = fobj.club_id.ToString();

			club.transform.Find("agent/name").GetComponent<UILabel>().text = fobj.owner_name;

			club.transform.Find("clubinfo/Label").GetComponent<UILabel>().text =
				GATextManager.Instance.GetByID("130231", fobj.club_name);

			GameObject btnLeaveClub = club.transform.Find("buttons/btnExitClub").gameObject;
			// The callback is set again on every update, including reused rows.
			EffectButtonEvent.SetButtonCallBack(btnLeaveClub.gameObject, false, LeaveClub, ButtonEvent.Trigger.OnClick, true);
			
			club.SetActive(true);
		}

		private void LeaveClub(GameObject go)
		{
			leaveClubVar(go);
		}
	}
}
