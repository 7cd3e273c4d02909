/*
 * Mediates a wheel-match sign-up panel under PureMVC. It builds a GAWheelToSignUpView on the first
 * SHOW or LOAD and subscribes to the view's load, enter-room and close events. It then turns
 * notifications into show, hide or destroy calls on that view. Enter-room clicks go to the room
 * proxy taken from the facade, and closing destroys the view and sends an exit notification.
 */
namespace PelleVex
{
	using System;
	using System.Collections.Generic;
	using PureMVC.Patterns;
	using PureMVC.Interfaces;

	public class GAWheelToSignUpMediator : GAMediatorBase
	{
		public new const string NAME = "WheelToSignUpMediator";
		public const string LOAD = "WheelToSignUpMediatorLoad";
		public const string SHOW = "WheelToSignUpMediatorShowUI";
		public const string DESTROY = "WheelToSignUpMediatorDestroy";
		public const string HIDE = "WheelToSignUpMediatorHide";
		public const string INITWHEELDATA = "WheelToSignUpMediatorInitWheelData";

		GAWheelToSignUpProxy wheeltosignproxy;
		GARoomProxy _roomproxy;

		/// <summary>
		/// Raised from Func_LoadFinish once the view reports its asset loaded, before the base
		/// class handles the load.
		/// </summary>
		public event Action loadFinish;
		public event Action<bool> finish;

		public GAWheelToSignUpMediator()
			: base(NAME)
		{
		}

		public override void OnRegister()
		{
			base.OnRegister();
		}

		public override void Func_Init()
		{
			ViewComponent = new GAWheelToSignUpView(GAAssetsManager.Instance.GetUIAsset(GAUILib.WheelToSignUp));
			ViewComponent.loadFinish += Func_LoadFinish;
			ViewComponent.Func_Show ();
			ViewComponent.enterroom += Func_EnterRoomEvent;
			ViewComponent.closeevent += Func_Close;

			base.Func_Init();
		}

		protected override void Func_LoadFinish()
		{
			if(loadFinish != null)
			{
				loadFinish();
			}
			base.Func_LoadFinish();
		}

		public GAWheelToSignUpView ViewComponent
		{
			get { return (GAWheelToSignUpView)m_viewComponent; }
			set { m_viewComponent = value; }
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string>()
			{ 
				SHOW,
				LOAD,
				DESTROY,
				INITWHEELDATA,
				HIDE
			};
		}

		public override void HandleNotification(INotification notification)
		{
			// While the base class is waiting, a SHOW or LOAD builds the view first. Every
			// notification, including that one, is then handed to Func_Enqueue instead of being
			// acted on now.
			if (waiting)
			{
				if (notification.Name.Equals(SHOW) || notification.Name.Equals(LOAD))
				{
					Func_Init();
				}
				Func_Enqueue(notification);
				return;
			}

			switch (notification.Name)
			{
			case LOAD:
				ViewComponent.Func_Show(false);
				break;
			case SHOW:
				SendNotification ("ZLSMediatorshow continue", false);
				ViewComponent.ShowUI();
				break;
			case DESTROY:
				// The null check is needed because Func_Close may already have destroyed and
				// cleared the view.
				if (ViewComponent != null)
				{
					ViewComponent.Func_Destroy();
					ViewComponent = null;
				}
				break;
			case HIDE:
				ViewComponent.Func_Hide();
				break;
			default:
				break;
			}
		}

		void Func_EnterRoomEvent(string roomid,string gameid,string match_signup,string code = "")
		{
			// The tickets text from the view arrives as match_signup; the code argument is not
			// forwarded, and string.Empty is sent in its place.
			SendNotification("ZLSMediatorshow continue", false);
			_roomproxy = GameFacade.Instance.RetrieveProxy ("RoomProxy") as GARoomProxy;									
			_roomproxy.Func_Send_EnterRoom_Info (roomid,gameid,match_signup,string.Empty);
		}

		void Func_Close()
		{
			// This guard makes a second close do nothing, and clearing the view also makes a later
			// DESTROY skip it.
			if (ViewComponent == null)
				return;

			ViewComponent.Func_Destroy();
			ViewComponent = null;
			SendNotification ("exit wheel sign up");
		}

		public void Func_SetRenderQueue()
		{
			ViewComponent.Func_SetRenderQueue ();
		}
	}
}
