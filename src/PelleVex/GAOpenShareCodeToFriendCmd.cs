/*
 * Same share flow as the circle command, but it passes type 1 to GotoShare. It locks the mask and
 * shows loading under "wechat share", then stamps the URL with the current time.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

namespace PelleVex
{
    public class GAOpenShareCodeToFriendCmd : SimpleCommand
	{
		public GAOpenShareCodeToFriendCmd():base()
		{
			
		}

        public override void Execute(INotification notification)
        {
            // A direct cast: any non-ShareWxData body throws, and null falls through to the empty
            // else.
            ShareWxData data = (ShareWxData)notification.Body;

            if (data != null)
            {
                GAUIMask.InstanceVar.Func_Lock("wechat share", 99);
                GAUILoading.InstanceVar.Func_Show("wechat share");
                GotoShare(data.UrlVar, data.TitleVar, data.DescriptionVar, 1, data.IconarrVar);
            }
            else
            {
            }
        }

        void GotoShare(string url, string title, string des, int type, byte[] arr)
        {
            // If the URL already has a query, the time goes in with "&", otherwise with "?". For
            // example, "x?a=1" becomes "x?a=1&time=…" and "x" becomes "x?time=…".
            if (url.Contains("?"))
            {
                url = url + "&time=" + DateTime.Now.ToString();
            }
            else
            {
                url = url + "?time=" + DateTime.Now.ToString();
            }
        }
    }
}
