/*
 * PureMVC command for a payment URL carried in the notification body. When the URL is usable, it
 * raises "set opensdk loding" with a GAStoreLoadingUi keyed "StoreMediatorAlipaysdk" with 30.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections; // Needed for Coroutines.
using System;

namespace PelleVex
{
    public class GAOpenCzBabaCmd : SimpleCommand
	{
		public GAOpenCzBabaCmd():base()
		{
            
		}
		public override void Execute(INotification notification)
		{
            string m_PayUrl = notification.Body.ToString();
            // An empty string and the "-" placeholder skip everything. A null body has already
            // thrown at ToString, and Substring(2) drops the first two characters, so a
            // one-character body other than "-" throws there.
            if (!string.IsNullOrEmpty(m_PayUrl) && !m_PayUrl.Equals("-"))
            {
                string data = m_PayUrl.Substring(2);

                SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreMediatorAlipaysdk", 30));
            }

        }
    }
}
