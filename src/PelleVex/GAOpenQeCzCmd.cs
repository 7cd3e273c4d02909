/*
 * PureMVC command that takes a URL from the notification body and, when it is non-empty, raises
 * "set opensdk loding" with a GAStoreLoadingUi keyed "StoreProxy" with 30.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;       // Needed for Coroutines.

namespace PelleVex
{
    public class GAOpenQeCzCmd : SimpleCommand 
	{
		public GAOpenQeCzCmd():base()
		{
		}
		
		public override void Execute( INotification notification )
		{
            // A null body throws at ToString before the emptiness check runs. Unlike the
            // payment-URL command, the "-" placeholder is not filtered here.
            string m_url = notification.Body.ToString();

            GAStoreProxy store = Facade.RetrieveProxy("StoreProxy") as GAStoreProxy;
            if (!string.IsNullOrEmpty(m_url))
            {
                SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreProxy", 30));
            }
        }	
	}
}
