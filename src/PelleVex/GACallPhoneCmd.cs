/*
 * PureMVC command that reads a phone number from the notification body and passes it to
 * CallServer. Because of the as-cast, a body that is not a string arrives there as null instead of
 * throwing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;       // Needed for Coroutines.

namespace PelleVex
{
    public class GACallPhoneCmd: SimpleCommand 
	{
		//调用电话功能
		public GACallPhoneCmd():base()
		{			
		}
		public override void Execute( INotification notification )
		{
			//获取传入的电话号码
			string phone = notification.Body as string;
			CallServer(phone);
			
		}

		//参数拨号
		public void CallServer(string phone)
		{
		}
		
	}
}
