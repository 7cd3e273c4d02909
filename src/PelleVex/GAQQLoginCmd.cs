/*
 * Receives its notification and does nothing, because Execute is empty.
 */
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
	public class GAQQLoginCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
		}
	}
}
