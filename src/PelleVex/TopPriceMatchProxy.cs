/*
 * Fetches a match description from the support server for one match id and turns the reply into UI
 * notifications. RequestDescription shows a loading indicator and locks the mask under
 * lockDescKey, then sends the request with ResponseDescription as its callback.
 * ResponseDescription posts an alert when the result is '0' and the description otherwise, then
 * hides and unlocks under the same key.
 */
using System.Collections.Generic;

using RenvoVio.GameHall;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using RenvoVio.BaseCom;

namespace PelleVex
{
	public class TopPriceMatchProxy : Proxy
	{
		public new const string NAME = "TopPriceMatchProxy";
		
		private string lockDescKey = "TopPriceMatchDescription";
		
		public TopPriceMatchProxy() : base(NAME)
		{
		}
		
		
		public void RequestDescription(string matchid)
		{
			GAUILoading.InstanceVar.Func_Show( this.lockDescKey );
			GAUIMask.InstanceVar.Func_Lock( this.lockDescKey, 99 );
			
			List<string> list = new List<string>();
			list.Add( matchid );
			
			SupportConnect.SendToSupportServer( DataCommand.TOPMATCHINFO, list,new SupportConnCallBack(this.ResponseDescription));
			
			function_ResponseDescription_ios();
		}
		
		public void ResponseDescription( char result, string msg )
		{
			if ( result == '0' )
			{
				this.SendNotification( 
					"AlertMediatorshow_message_public",
					new AlertInfo(GATextManager.Instance.GetByID( "260008" ), msg)
				);
			}
			else
			{
				this.SendNotification( 
					"TopPriceMatchMediatorshow description",
					msg
				);
			}
			
			// Runs after either branch, so the lock taken in RequestDescription is released
			// whatever the server returns.
			GAUILoading.InstanceVar.Func_Hide( this.lockDescKey );
			GAUIMask.InstanceVar.Func_UnLock( this.lockDescKey );

			function_ResponseDescription_ios();
		}
        public void function_ResponseDescription_ios()
        {
        }

	}
}
