/*
 * Sends a name-change request to the support server with the new name put in the list twice. The
 * UI stays locked and loading is shown under "change name" until CallBack releases them and
 * forwards the reply as "ch,str".
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

namespace PelleVex
{
	public class GAChangeNameCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			string text = (string)notification.Body;
			List<string> list = new List<string>();
			list.Add(text);
			list.Add(text);
			SupportConnect.SendToSupportServer(DataCommand.ClinetReport_ChangePlayerName, list, this.CallBack);
			GAUIMask.InstanceVar.Func_Lock("change name", 30);
			GAUILoading.InstanceVar.Func_Show("change name");
		}

		private void CallBack(char ch, string str)
		{
			GAUIMask.InstanceVar.Func_UnLock("change name");
			GAUILoading.InstanceVar.Func_Hide("change name");
			// The reply is joined with a comma, where the binding command uses a pipe.
			string content = ch + "," + str;
			SendNotification("ChangeNameMediatordealcallback", content);
		}
	}
}
