/*
 * Sends the user-recall requests to the support server and turns each reply into PureMVC
 * notifications. Every request shows a loading indicator and locks the UI mask under its own key,
 * then sends DataCommand.move_adAwCi with a list whose items differ per request. Its callback
 * hides and unlocks with that same key before acting on the reply. A result of '0' raises the
 * public alert with text "260008" and the server message, and any other result takes the request's
 * own success path.
 */
namespace PelleVex
{
	using PureMVC.Patterns;
	using UnityEngine;
	using System.Collections.Generic;
	using LitJson;
	using RenvoVio.BaseCom;
	using RenvoVio.GameHall;
using XLua;

	public class UserRecallProxy : Proxy
	{
		[Hotfix]
		public new const string NAME = "UserRecallProxy";
		/// <summary>
		/// The four keys differ so each callback hides and unlocks with exactly the key its own
		/// request used.
		/// </summary>
		[Hotfix]
		string LockKey;
		[Hotfix]
		string recallListLockKey;
		[Hotfix]
		string getAwardKey;
		[Hotfix]
		string getAwardOldUserBackKey;
		/// <summary>
		/// Set on a successful show-recall reply and used again when that load finishes, to remove
		/// the handler.
		/// </summary>
		[Hotfix]
		GAUserRecallMediator userRecallMediator;
		[Hotfix]
		public UserRecallProxy() : base(NAME)
		{
            LockKey = "UserRecall";
            recallListLockKey = "recalllist";
            getAwardKey = "getAwardKey";
            getAwardOldUserBackKey = "getAwardOldUserBackKey";
		}

        #region 云控接口
        public void function_UserRecallProxy_ios()
        {
        }
        #endregion

		#region RequestShowRecall
        /// <summary>
        /// 请求显示召回页面
        /// </summary>
		[Hotfix]
        public void RequestShowUserRecall()
        {
            function_UserRecallProxy_ios();
            GAUILoading.InstanceVar.Func_Show(LockKey);
            GAUIMask.InstanceVar.Func_Lock(LockKey, 99);
            List<string> data = new List<string>();
            data.Add("0");
            SupportConnect.SendToSupportServer(DataCommand.move_adAwCi, data, ResponseUserRecall);
        }

        /// <summary>
        /// 召回回调
        /// </summary>
        [Hotfix]
        void ResponseUserRecall(char result, string msg)
        {
            GAUILoading.InstanceVar.Func_Hide(LockKey);
            GAUIMask.InstanceVar.Func_UnLock(LockKey);
            if (result == '0')
            {
                SendNotification(NotificationConstant.AlertMediatorShow_Message_Public,
                                 new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else
            {
                // The handler is attached before the load notification is sent, so a load that
                // finishes during SendNotification still reaches UserRecallComplete. The as-cast
                // gives null if the mediator found is another type, and the += line would then
                // throw.
                userRecallMediator = GameFacade.Instance.RetrieveMediator(GAUserRecallMediator.NAME)as GAUserRecallMediator;
                userRecallMediator.loadFinishWithName += UserRecallComplete;
                SendNotification(NotificationConstant.UserRecallMediator_Load);
            }
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        [Hotfix]
        void UserRecallComplete(string name)
        {
            function_UserRecallProxy_ios();
            // Detaching first means each successful reply adds and removes exactly one handler, so
            // repeated requests do not run this more than once per load.
            userRecallMediator.loadFinishWithName -= UserRecallComplete;
            // Two notifications go out, the plain show name and the same name with " user recall"
            // appended, so listeners for either form are reached.
            SendNotification(NotificationConstant.UserRecallMediator_Show);
            SendNotification(NotificationConstant.UserRecallMediator_Show + " user recall");
        }
        #endregion

        #region function_RequestUserRecallComplete

        
        [Hotfix]
        public void function_UserRecallComplete_ios()
        {
        }
        #endregion


		#region 好友召回列表
        /// <summary>
        /// 获取好友召回列表
        /// </summary>
        [Hotfix]
		public void RequestUserRecallList()
		{
			GAUILoading.InstanceVar.Func_Show(recallListLockKey, 109);
			GAUIMask.InstanceVar.Func_Lock(recallListLockKey, 108);
			List<string> data = new List<string>();
			data.Add("5");
            SupportConnect.SendToSupportServer(DataCommand.move_adAwCi, data, ResponseUserRecallList);
		}

        [Hotfix]
		void ResponseUserRecallList(char result, string msg)
		{
            function_ResponseUserRecallList();
            GAUILoading.InstanceVar.Func_Hide(recallListLockKey);
            GAUIMask.InstanceVar.Func_UnLock(recallListLockKey);
			if (result == '0')
			{
				SendNotification(NotificationConstant.AlertMediatorShow_Message_Public,
								 new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
			}
			else
			{
				// The raw reply text is passed unparsed as the notification body, under the show
				// name plus " recall list".
				SendNotification(NotificationConstant.UserRecallMediator_Show + " recall list", msg);
			}
		}
		#endregion

        #region 云控接口
        
        [Hotfix]
        public void function_ResponseUserRecallList()
        {
        }
        #endregion

        #region 领取奖励
        /// <summary>
        /// 领取奖励
        /// </summary>
        [Hotfix]
        public void RequestGetAward(string awardVal)
        {
            GAUILoading.InstanceVar.Func_Show(getAwardKey, 109);
            GAUIMask.InstanceVar.Func_Lock(getAwardKey, 108);
            List<string> data = new List<string>();
            // awardVal is sent as-is as the only list item, in the place where the other requests
            // put their fixed value.
            data.Add(awardVal);
            SupportConnect.SendToSupportServer(DataCommand.move_adAwCi, data, ResponseGetAward);
        }

        [Hotfix]
        void ResponseGetAward(char result,string msg)
        {
            function_ResponseUserRecallList();
            GAUILoading.InstanceVar.Func_Hide(getAwardKey);
            GAUIMask.InstanceVar.Func_UnLock(getAwardKey);
            if (result == '0')
            {
                SendNotification(NotificationConstant.AlertMediatorShow_Message_Public,
                                 new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            else
            {
                SendNotification(NotificationConstant.UserRecallMediator_GetAwardSuccess,msg);
            }
        }
        #endregion


        #region 激活老用户返利
        /// <summary>
        /// 激活老用户返利
        /// username：用户名
        /// </summary>
        [Hotfix]
        public void RequestGetAwardOldUserBack(string username)
        {
            GAUILoading.InstanceVar.Func_Show(getAwardOldUserBackKey, 122);
            GAUIMask.InstanceVar.Func_Lock(getAwardOldUserBackKey, 121);
            List<string> data = new List<string>();
            // Two items are sent: "6" followed by the username.
            data.Add("6");
            data.Add(username);
            SupportConnect.SendToSupportServer(DataCommand.move_adAwCi, data, ResponseGetAwardOldUserBack);
        }

        [Hotfix]
        void ResponseGetAwardOldUserBack(char result, string msg)
        {
            GAUILoading.InstanceVar.Func_Hide(getAwardOldUserBackKey);
            GAUIMask.InstanceVar.Func_UnLock(getAwardOldUserBackKey);
            if (result == '0')
            {
                SendNotification(NotificationConstant.AlertMediatorShow_Message_Public,
                                 new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
                // On failure a second notification follows the alert, under a literal name rather
                // than a NotificationConstant.
                SendNotification("cancle old user back input");
            }
            else
            {
                SendNotification("show old user back award", msg);
            }
            // Runs after either branch, unlike the other callbacks, which call it first or not at
            // all.
            function_ResponseUserRecallList();
        }
        #endregion

	}
}
