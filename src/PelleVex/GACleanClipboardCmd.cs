/*
 * Empties the system clipboard through Unity's GUIUtility.systemCopyBuffer.
 */
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;

namespace PelleVex
{
	public class GACleanClipboardCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			GUIUtility.systemCopyBuffer = string.Empty;
		}
	}
}
