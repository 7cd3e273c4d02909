/*
 * Connects the user recall window to the PureMVC notification system. Func_Init creates the
 * GAUserRecallView from its UI asset, subscribes to its four events and shows it. View events
 * become requests on the proxy registered as "UserRecallProxy", and notifications become calls on
 * the view. While the base class reports waiting, notifications are queued instead of handled, and
 * a LOAD in that state triggers Func_Init. Closing runs through Func_Exit, which closes and
 * destroys the view and then clears ViewComponent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace PelleVex
{
	/// <summary>
	/// User recall mediator.
	/// </summary>
	public class GAUserRecallMediator: GAMediatorBase {
        // Cannonical name of the Mediator
        public new const string NAME = "UserRecallMediator";
        /// <summary>
        /// Each notification name is NAME plus a suffix, so LOAD is "UserRecallMediatorload";
        /// senders must use these constants, not the bare suffix.
        /// </summary>
        public const string LOAD           = NAME + "load";
        public const string SHOW           = NAME + "show";
        public const string SHOWUSERRECALL = NAME + "show user recall";
        public const string SHOWRECALLLIST = NAME + "show recall list";
        public const string HIDE           = NAME + "hide";
        public const string DESTROY        = NAME + "destroy";
        public const string GETAWARDSUCCESS = NAME + "getawardsuccess";
        /// <summary>
        /// 关闭召回页面
        /// </summary>
        public const string CLOSEUSERRECALLWINDOW  = NAME + "close user recall window";

		public GAUserRecallMediator()
			: base( NAME )
		{

		}
		
		public override void Func_Init ()
		{
			// The four view events subscribed here are released again in OnRemove.
			ViewComponent = new GAUserRecallView(GAAssetsManager.Instance.GetUIAsset(GAUILib.UserRecall));
			ViewComponent.loadFinish += Func_LoadFinish;
            ViewComponent.RequestRecallList += Func_RequestRecallList;
            ViewComponent.RequestGetAward += Func_RequestGetAward;
            ViewComponent.Exit += Func_Exit;

            ViewComponent.Func_Show();
			base.Func_Init();
		}

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnRemove()
        {
            ViewComponent.loadFinish -= Func_LoadFinish;
            ViewComponent.RequestGetAward -= Func_RequestGetAward;
            ViewComponent.RequestRecallList -= Func_RequestRecallList;
            ViewComponent.Exit -= Func_Exit;
            base.OnRemove();
        }

        public new GAUserRecallView ViewComponent
        {
            get { return (GAUserRecallView)m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string>()
            {
                SHOW,
                LOAD,
                HIDE,
                SHOWUSERRECALL,
                SHOWRECALLLIST,
                DESTROY,
                GETAWARDSUCCESS,
                CLOSEUSERRECALLWINDOW,
            };
        }

        /** Handle Notifications **/

        public override void HandleNotification(INotification notification)
        {
            // Once Func_Exit has cleared the view, a DESTROY has nothing left to tear down and is
            // dropped.
            if (ViewComponent == null && notification.Name.Equals(DESTROY))
            {
                return;
            }
            // While waiting, every notification is queued; LOAD also builds the view first, and is
            // still queued itself.
            if (waiting)
            {
                if (notification.Name.Equals(LOAD))
                {
                    Func_Init();
                }
                Func_Enqueue(notification);
                return;
            }
            switch (notification.Name)
            {
                case LOAD:
                    Debug.Log("load");
                    ViewComponent.Func_Show(false);
                    break;
                case SHOW:
                    ViewComponent.ShowUI();
                    break;
                case HIDE:
                    break;
                case SHOWUSERRECALL:
                    ViewComponent.Func_ShowUserRecall();
                    break;
                case SHOWRECALLLIST:
                    // The body is passed on as text; Func_ShowRecallList splits it into rows.
                    ViewComponent.Func_ShowRecallList(notification.Body.ToString());
                    break;
                case DESTROY:
                    Func_Exit();
                    break;
                case GETAWARDSUCCESS:
                    ViewComponent.Func_UpdataAward();
                    // The body is read as "kind,amount": a first field of "1" gives a coin award
                    // and anything else a crab award, so "1,500" yields a coin award of 500. The
                    // view slot is marked first, then the reward effect and the role-info refresh
                    // are requested.
                    string[] awards = notification.Body.ToString().Split(',');
                    AwardKinds type = AwardKinds.crab;
                    if (awards[0] == "1")
                    {
                        type = AwardKinds.coin;
                    }
                    GAAward award = new GAAward(System.Convert.ToInt32(awards[1]),type,true);
                    GameFacade.Instance.SendNotification("AlertMediatorplaygetcrabeffect", award);
                    SendNotification("update role info");
                    break;
                case CLOSEUSERRECALLWINDOW:
                    Func_Exit();
                    break;
            }
        }

        /// <summary>
        /// DESTROY, CLOSEUSERRECALLWINDOW and the view's Exit event can all reach here; the null
        /// check lets only the first one close and destroy the view.
        /// </summary>
        private void Func_Exit()
        {
            if (ViewComponent != null)
            {
                Func_CloseUserRecall();
                ViewComponent.Func_Destroy();
                ViewComponent = null;
            }
        }

        /// <summary>
        /// 请求召回名单
        /// </summary>
        private void Func_RequestRecallList()
        {
            UserRecallProxy userRecallProxy = Facade.RetrieveProxy("UserRecallProxy") as UserRecallProxy;
            userRecallProxy.RequestUserRecallList();
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="val"></param>
        private void Func_RequestGetAward(string val)
        {
            UserRecallProxy userRecallProxy = Facade.RetrieveProxy("UserRecallProxy") as UserRecallProxy;
            // val is the 1-based slot number built in the view's Func_GetAward.
            userRecallProxy.RequestGetAward(val);
        }

        private void Func_CloseUserRecall()
        {
            ViewComponent.Func_Close();
        }
	}
}
