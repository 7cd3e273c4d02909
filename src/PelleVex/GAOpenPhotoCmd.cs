/*
 * PureMVC SimpleCommand whose Execute does not read the notification and changes no state.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenPhotoCmd : SimpleCommand
	{
		public GAOpenPhotoCmd():base()
		{
		}

		public override void Execute(INotification notification)
		{
        }
    }
}
