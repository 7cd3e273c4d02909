/*
 * PureMVC command that takes a GAStoreOrder from the notification body. When its UpmptnVar is set
 * and is not the "-" placeholder, it raises "set opensdk loding" with a GAStoreLoadingUi keyed
 * "StoreMediatorUpmpPaysdk" with 30.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    public class GAOpenUpmpPayCmd : SimpleCommand
	{
		public GAOpenUpmpPayCmd():base()
		{
		}

		public override void Execute(INotification notification)
		{
            // An as-cast, so any other body type yields null and reaches the empty else without an
            // exception.
            GAStoreOrder oder = notification.Body as GAStoreOrder;
            string needNetType = "00";
            if (oder != null)
            {
                if (!string.IsNullOrEmpty(oder.UpmptnVar) && oder.UpmptnVar != "-")
                {
                    SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "StoreMediatorUpmpPaysdk", 30));
                }

            }
            else
            {

            }
        }
    }
}
