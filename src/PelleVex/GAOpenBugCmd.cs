/*
 * Passes the notification body, cast to bool, to the QA proxy's feedback-record send. A null or
 * non-bool body throws on the unboxing cast.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using UnityEngine;

    public class GAOpenBugCmd : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            GAQAProxy proxy = GameFacade.Instance.RetrieveProxy(GAQAProxy.NAME) as GAQAProxy;
            proxy.Send_FeedBack_Reco_Message((bool) notification.Body);
        }
    }
}
