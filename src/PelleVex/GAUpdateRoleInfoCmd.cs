/*
 * Passes one role-info change to the lobby, user info, store, room and top-price-match mediators
 * so each refreshes what it shows.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
	public class GAUpdateRoleInfoCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			SendNotification("LobbyMediatorupdate role info");
			SendNotification("UserInfoMediatorupdate role info");
			SendNotification("StoreMediatorupdatebeaninstore");
			SendNotification("RoomMediatorupdatefriendpagediamonds");
			SendNotification("RoomMediatorcheckreddiamond");
			SendNotification("TopPriceMatchMediatorrefresh gold");
		}
	}
}
