using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PelleVex
{
    /// <summary>
    /// The friend-table record requests (all records, one record's detail, a record by video
    /// code) lock the screen under this mediator's keys; leaving the lobby releases them.
    /// </summary>
    public class GARecordMediator : GAMediatorBase
    {
        public new const string NAME = "RecordMediator";
        public const string DESTROY = NAME + "destroy";
        public const string GET_ALL_RECORD = NAME + "get all record";
        public const string GET_DETAIL_RECORD = NAME + "get detail record";
        public const string SHOW_RECORD_BY_VIDEO_CODE = NAME + "show record by video code";

        public GARecordMediator() : base(NAME)
        {
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { DESTROY };
        }

        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == DESTROY)
            {
                foreach (string key in new[] { GET_ALL_RECORD, GET_DETAIL_RECORD, SHOW_RECORD_BY_VIDEO_CODE })
                {
                    GAUIMask.InstanceVar.Func_UnLock(key);
                    GAUILoading.InstanceVar.Func_Hide(key);
                }
            }
        }
    }
}
