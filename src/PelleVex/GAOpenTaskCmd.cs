/*
 * Asks the task proxy, fetched by name, for its task list. The body is unused and nothing else is
 * sent.
 */
namespace PelleVex
{
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;

    public class GAOpenTaskCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GATaskProxy proxy = GameFacade.Instance.RetrieveProxy("TaskProxy") as GATaskProxy;
            proxy.GetTaskList();
        }
    }
}
