/*
 * Reads the system clipboard and, only if it holds text, sends that text as "check system
 * clipboard". An empty clipboard sends nothing.
 */
using PureMVC.Patterns;
using UnityEngine;
using PureMVC.Interfaces;

namespace PelleVex
{
	public class GAtartGetSystemClipboardCmd : SimpleCommand
	{
		public override void Execute(INotification notification)
		{
			string systemCopyBuffer = GUIUtility.systemCopyBuffer;
			if (!string.IsNullOrEmpty(systemCopyBuffer))
			{
				GameFacade.Instance.SendNotification("check system clipboard", systemCopyBuffer);
			}
		}
	}
}
