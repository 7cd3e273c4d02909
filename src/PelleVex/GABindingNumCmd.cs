/*
 * Sends a number-binding request to the support server and passes the reply to the binding
 * mediator. Execute locks the UI and shows loading under the key "binding num". CallBack releases
 * both under that same key, then forwards the reply as "ch|str".
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

namespace PelleVex
{
	public class GABindingNumCmd : SimpleCommand
	{
		private string _num;

		public override void Execute(INotification notification)
		{
			// The body must be a KeyValuePair<string, string>. The request list is "3", then the
			// key, then the value.
			KeyValuePair<string, string> keyValuePair = (KeyValuePair<string, string>)notification.Body;
			List<string> list = new List<string>();
			list.Add("3");
			list.Add(keyValuePair.Key);
			list.Add(keyValuePair.Value);
			_num = keyValuePair.Key;
			SupportConnect.SendToSupportServer(DataCommand.ClinetReport_SMS, list, this.CallBack);
			GAUIMask.InstanceVar.Func_Lock("binding num", 30);
			GAUILoading.InstanceVar.Func_Show("binding num");
		}

		private void CallBack(char ch, string str)
		{
			GAUIMask.InstanceVar.Func_UnLock("binding num");
			GAUILoading.InstanceVar.Func_Hide("binding num");
			string content = ch + "|" + str;
			SendNotification("BindingNumMediatordealcallback", content);
		}
	}
}
