/*
 * Runs a feedback question-and-answer flow against a support server and reports results to
 * PelleVex mediators through PureMVC notifications. Each request locks the UI mask and shows the
 * loading indicator under NAME, sends a DataCommand, and its callback releases them and notifies
 * mediators. Fetching the question list parses the reply into the static _feebbackVar. Saving
 * sends either text alone or staged image bytes, and on success the question list is fetched
 * again.
 */
namespace PelleVex
{
	using System;
	using System.Collections.Generic;
	using RenvoVio.BaseCom;
	using RenvoVio.GameHall;
	using UnityEngine;
	using XLua;
	using PureMVC.Interfaces; 
	using PureMVC.Patterns;

	public class GAQAProxy : Proxy
	{
		public GAQAProxy():base(NAME)
		{
		}
		
		public void Send_FeedBack_Reco_Message(bool b)
		{
			// The caller's flag is kept in the static toReplyVar before the request is sent.
			toReplyVar = b;
			
			// The lock and the loading indicator are keyed by NAME, and the callbacks release them
			// with the same key.
			GAUIMask.InstanceVar.Func_Lock(NAME,30);
			
			GAUILoading.InstanceVar.Func_Show(NAME);
			SupportConnect.SendToSupportServer(DataCommand.DC_FeedBack_Init,null,InitFeedBack_callBack);
		}
		/// <summary>
		/// 问题初始化回掉
		/// </summary>
		/// <param name="re_result">1是文字成功</param>
		/// <param name="msg"></param>
		internal void InitFeedBack_callBack(char re_result, string msg)
		{
			// The UI is released before the result code is checked, so a code other than '0' or
			// '1' unlocks the screen and does nothing else.
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			
			GAUILoading.InstanceVar.Func_Hide(NAME);
			
			if (re_result == '1')
			{
				_feebbackVar = ParsingData(msg);
				
				// The UI is shown first, and then the parsed list is sent as the notification
				// body.
				SendNotification("QAMediatorShowUI");
				SendNotification("QAMediatorQAListInitData", _feebbackVar);
			}
			if (re_result == '0')
			{
				SendNotification("AlertMediatorshow message", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
			}
		}
		/********************************************************           保存      ***************************************/		
		/// <summary>
		/// 保存、发送 问题
		/// </summary>
		/// <param name="tt">图片地址,没有时为null</param>
		/// <param name="msg">反馈问题内容</param>
		public void Send_FeedBack_Save_Message(string tt, string msg,string imagetype)
		{
			
			GAUIMask.InstanceVar.Func_Lock(NAME,30);
			
			GAUILoading.InstanceVar.Func_Show(NAME);
			// A null tt selects the text-only path, which does not upload image bytes.
			if (tt != null)
			{
				WWW image = new WWW(tt); //已经组装好的文件
				// The bytes are there only once the load is done.
				while (!image.isDone) { }
				byte[] ab = image.bytes;
				
				// The feedback text and image bytes are staged here, and the save request is sent
				// only when this returns null. Any other result releases the lock and the loading
				// indicator and shows the returned message.
				string res = SupportClient.SetUploadData("http://m.gamehall.example/feedback/feedback_save.asp",msg,imagetype,ab);
				if(res == null)
				SupportConnect.SendToSupportServer(DataCommand.DC_FeedBack_Save,null,FeedImageBack_callback);
				else
				{
					GAUIMask.InstanceVar.Func_UnLock(NAME);
					GAUILoading.InstanceVar.Func_Hide(NAME);
					SendNotification("AlertMediatorshow_message_public",new AlertInfo(GATextManager.Instance.GetByID("260008"), res));
				}
			}
			else
			{
				// The text-only path sends msg as the single argument, and the reply goes to
				// FeedBack_callback.
				List<string> _arguList = new List<string>();
				_arguList.Add(msg);
				SupportConnect.SendToSupportServer(DataCommand.DC_FeedBack_Save,_arguList,FeedBack_callback);
			}
		}
		/// <summary>
		/// 图片保存回调函数
		/// </summary>
		/// <param name="re_result">0---提示错误消息；1---上传图片进度；2---成功</param>
		/// <param name="msg">回调内容</param>
		internal void FeedImageBack_callback(char re_result, string msg)
		{
			// Only case '0' releases the mask here. Progress ('1') keeps it locked. On success
			// ('2') it stays locked until the alert's action runs SuccessAndjumpPage.
			switch (re_result)
			{
			case '0':
				GAUIMask.InstanceVar.Func_UnLock(NAME);
				GAUILoading.InstanceVar.Func_Hide(NAME);
				SendNotification("AlertMediatorshow_message_public",new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
				break;
			case '1':
				SendNotification("QAMediatorShowProgress", msg);
				break;	
			case '2':
				SendNotification("AlertMediatorshow_message_public",new AlertInfo(GATextManager.Instance.GetByID("260008"), msg,GATextManager.Instance.GetByID("260005"), new Action(SuccessAndjumpPage), false));
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// 保存、发送回调函数
		/// </summary>
		/// <param name="re_result">1是文字成功</param>
		/// <param name="msg"></param>
		internal void FeedBack_callback(char re_result, string msg)
		{
			// Both the mask and the loading indicator are released for any result code before the
			// switch runs.
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			
			GAUILoading.InstanceVar.Func_Hide(NAME);
			
			switch (re_result)
			{
			case '0':
				SendNotification("AlertMediatorshow_message_public",new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
				break;
			case '1':
				SendNotification("AlertMediatorshow_message_public",new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("190010"), GATextManager.Instance.GetByID("260005"), new Action(SuccessAndjumpPage),false));
				break;
			default:
				break;
			}
		}
		/// <summary>
		/// 保存成功后 跳转界面到 第一界面
		/// </summary>
		public void SuccessAndjumpPage()
		{
			// This releases the lock held through the image path. Get_Feebback then locks it again
			// for the refresh.
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			
			GAUILoading.InstanceVar.Func_Hide(NAME);
			
			// The list is fetched again after a save, and ReFeebData_callback replaces
			// _feebbackVar without showing the UI again.
			Get_Feebback();

			SendNotification("QAMediatorUpload image successful");
			
		}
		/// <summary>
		/// 未使用图片回掉函数
		/// </summary>
		/// <param name="re_result">1是文字成功</param>
		/// <param name="msg"></param>
		internal void FeedBack_NoIgcallback(char re_result, string msg) {
			
		
		}
		/********************************************************           取消      ***************************************/	
			/// <summary>
		/// 取消客户端方法
		/// </summary>
		public void Send_CancelFeedBackUpload_Message()
		{
			
			// The client-side upload is cancelled and the mediator is notified. The mask and the
			// loading indicator are not released here.
			SupportClient.CancelFeedBackUpload();
			
			SendNotification("QAMediatorCancelUpload");
			
		}
		/********************************************************           获取问题      ***************************************/
		/// <summary>
		/// 获取问题
		/// </summary>
		public void Get_Feebback()
		{
			
			GAUIMask.InstanceVar.Func_Lock(NAME,30);
			
			GAUILoading.InstanceVar.Func_Show(NAME);
			SupportConnect.SendToSupportServer(DataCommand.DC_FeedBack_Init,null,ReFeebData_callback);
		}
		/// <summary>
		/// 获取问题
		/// </summary>
		/// <param name="re_result">1是文字成功</param>
		/// <param name="msg"></param>
		internal void ReFeebData_callback(char re_result, string msg)
		{
			GAUIMask.InstanceVar.Func_UnLock(NAME);
			
			GAUILoading.InstanceVar.Func_Hide(NAME);
			
			switch (re_result)
			{
			case '0':
				SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"),msg));
				break;
			case '1':
				_feebbackVar = ParsingData(msg);
				
				SendNotification("QAMediatorQAListInitData", _feebbackVar);
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// 解析问答数据
		/// </summary>
		/// <param name="data">问答数据</param>
		/// <returns>问答集合</returns>
		private List<string> ParsingData(string data)
		{
			List<string> _dataList = new List<string>();
			// A reply of "-" means there are no questions and yields an empty list.
			if (data == "-")
			{
				return _dataList;
			}
			// Empty entries are kept, so "a;;b" gives three items and "" gives one empty string. A
			// null reply would throw here.
			string[] _tmpData = data.Split(';');
			for (int i = 0; i < _tmpData.Length; i++)
			{
				_dataList.Add(_tmpData[i]);
			}
			return _dataList;
		}
		
		/// <summary>
		/// Serves as both the proxy's registration name through base(NAME) and the key for the mask
		/// and the loading indicator.
		/// </summary>
		public static string NAME = "QAProxy";
		
		/// <summary>
		/// Shared across instances, this list is replaced rather than appended on each successful
		/// fetch.
		/// </summary>
		public static List<string> _feebbackVar = new List<string>();
		
		public static bool toReplyVar = false;
	}
}
