/*
 * Runs an identity verification panel inside a PureMVC facade. On LOAD, or on a SHOW that arrives
 * while waiting, it builds the view and wires its events, and the view's finish event becomes a
 * "confirm id" notification carrying the name and ID. The reply comes back as a DEALCALLBACK
 * notification whose comma-separated body selects a failure alert or a success path that stores
 * the ID on the player proxy. The exit button and the success alert raise dealfinish, release the
 * GAUIMask lock keyed by NAME and destroy the view, while the failure alert tears the view down
 * and sends "open id verification" instead.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System;

namespace PelleVex
{
	public class GAIDVerificationMediator : GAMediatorBase
	{
		/// <summary>
		/// Raised from Func_LoadFinish before the base class handles the load.
		/// </summary>
		public event Action loadFinish;
		/// <summary>
		/// Every notification name is NAME plus a suffix, and the view locks GAUIMask with the same
		/// literal, so Func_UnLock(NAME) releases that lock.
		/// </summary>
		public const string NAME = "IDVersificationMediator";
		public const string LOAD = NAME + "load";
		public const string SHOW = NAME + "show";
		public const string CLOSE = NAME + "close";
		public const string HIDE = NAME + "hide";
		public const string DESTROY = NAME + "destroy";
		public const string DEALCALLBACK = NAME+"dealcallback";
		/// <summary>
		/// Invoked from Func_Exit with true on both shown exit paths, then cleared.
		/// </summary>
		public event Action<bool> dealfinish;

		public GAIDVerificationMediator(): base(NAME)
		{
		}			

		public override void OnRegister ()
		{
			base.OnRegister ();
		}

		/// <summary>
		/// Builds a new view on every call. The four subscriptions here must match the
		/// unsubscriptions in OnRemove.
		/// </summary>
		public override void Func_Init ()
		{
			ViewComponent = new GAIDVerificationView(GAAssetsManager.Instance.GetUIAsset(GAUILib.IDVerification));
			ViewComponent.loadFinish += Func_LoadFinish;
			ViewComponent.exit += Func_Exit;
			ViewComponent.exitBox +=Func_ExitView ;
			ViewComponent.finish += Func_Finish;
			ViewComponent.Func_Show();
			base.Func_Init();
		}

		public override void OnRemove ()
		{
			ViewComponent.loadFinish -= Func_LoadFinish;
			ViewComponent.exit -= Func_Exit;
			ViewComponent.exitBox -=Func_ExitView ;
			ViewComponent.finish -= Func_Finish;
			base.OnRemove ();
		}

		protected override void Func_LoadFinish ()
		{
			if(loadFinish!=null)loadFinish();
			base.Func_LoadFinish ();
		}

		public override IList<string> ListNotificationInterests ()
		{
			return new List<string>(){SHOW,LOAD,CLOSE,HIDE,DEALCALLBACK,DESTROY};
		}

		public override void HandleNotification (INotification notification)
		{
			// While waiting, every notification is queued instead of handled; SHOW additionally
			// builds the view first.
			if (waiting)
			{
				if (notification.Name.Equals (SHOW))
				{
					Func_Init ();
				}

				Func_Enqueue (notification);
				return;
			}

			switch (notification.Name)
			{
			case LOAD:
				Func_Init();
				break;
			case SHOW:
				ViewComponent.Func_Show();
			break;
			case CLOSE:
				break;
			case HIDE:
				break;
			case DESTROY:
				// The mask is unlocked even if the view is already gone, and the null check lets a
				// repeated DESTROY pass without error.
				GAUIMask.InstanceVar.Func_UnLock(NAME);
				if (ViewComponent!=null)
				{
					ViewComponent.Func_Destroy ();
					ViewComponent = null;
				}
				break;
			case DEALCALLBACK:
				Func_DealCallBack(notification.Body as string);
				break;

			default:
				break;
			}
		}


		/// <summary>
		/// Expects "0,text" for a failure and "1,..." for a success. A null or empty body is
		/// ignored.
		/// </summary>
		void Func_DealCallBack(string msg)//实名认证返回信息处理
		{
			if (!string.IsNullOrEmpty(msg))
			{
				string[] str=msg.Split(new char[]{','});
				if(str[0]=="0")
				{
					
					// The alert shows the second field as its message, and dismissing it runs
					// Func_CallbackFail.
					SendNotification("AlertMediatorshow_message_public", new AlertInfo (GATextManager.Instance.GetByID ("260008"), str[1], Func_CallbackFail));

				}else if(str[0]=="1")
				{
					string[] data=str[1].Split(new char[]{','});
					PlayerProxy playerProxy = Facade.RetrieveProxy ("PlayerProxy") as PlayerProxy;
					playerProxy.MyInfo.IDCardVar = data [1];
					// Refreshes role info after the new ID card value is stored on MyInfo.
					SendNotification ("UserInfoMediatorupdate role info");
					// Dismissing the success alert closes the panel through Func_Exit(true).
					SendNotification("AlertMediatorshow_message_public", new AlertInfo (GATextManager.Instance.GetByID ("260008"), GATextManager.Instance.GetByID ("200071"), Func_Callback));
				}
			} 
		}

		void Func_Callback()
		{
			Func_Exit(true);
		}
			
		void Func_ExitView(GameObject go)
		{
			Func_Exit(true);
		}

		/// <summary>
		/// Does not raise dealfinish, so its subscribers stay attached until a later Func_Exit.
		/// </summary>
		void Func_CallbackFail()
		{
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			ViewComponent.Func_Destroy ();
			ViewComponent = null;
			SendNotification ("open id verification");
		}
		public GAIDVerificationView ViewComponent
		{
			get { return ((GAIDVerificationView)m_viewComponent); }
			set { m_viewComponent = value; }
		}


		/// <summary>
		/// Clearing dealfinish after the call means subscribers are notified at most once. The
		/// teardown expects ViewComponent to still be set.
		/// </summary>
		void Func_Exit(bool success)
		{
			if (dealfinish!=null)
			{
				
				dealfinish(success);
				dealfinish=null;
			}
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			ViewComponent.Func_Destroy ();
			ViewComponent = null;
		}
		void Func_Finish(string name,string id)
		{
			// Order matters: name at index 0, ID at index 1.
			List<string> items = new List<string> (2);
			items.Add (name);
			items.Add (id);
			SendNotification ("confirm id", items);
		}
	}
}
