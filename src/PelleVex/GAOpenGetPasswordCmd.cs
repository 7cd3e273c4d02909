/*
 * Opens the password-recovery view by sending its show notification at once.
 */
using System.Collections.Generic;
using System.Collections;

using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PelleVex
{
    public class GAOpenGetPasswordCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            SendNotification(NotificationIndex.GetPassworldMediator_show);
        }

        /// <summary>
        /// Coroutine form: yields one value, then sends the same show notification on its next
        /// step.
        /// </summary>
        IEnumerator Wait()
        {
            int i = 0;
            yield return i;

            SendNotification(NotificationIndex.GetPassworldMediator_show);
        }
    }
}
