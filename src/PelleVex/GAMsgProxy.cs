using System.Collections.Generic;
using PureMVC.Patterns;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;

namespace PelleVex
{
    /// <summary>
    /// The hall inbox: the messages by id (filled by "open msg") and the one open. Opening a
    /// message fetches its body from the support server and marks it read.
    /// </summary>
    public class GAMsgProxy : Proxy
    {
        public new const string NAME = "MsgProxy";

        public Dictionary<int, GAMsgItem> dict_Msg = new Dictionary<int, GAMsgItem>();

        /// <summary>Id of the message last added or opened.</summary>
        public int id_key_Msg;

        public GAMsgProxy() : base(NAME)
        {
        }

        public void popAlertMessage(string title, string msg)
        {
            SendNotification(GAAlertMediator.SHOW_MESSAGE_PUBLIC, new AlertInfo(title, msg));
        }

        /// <summary>Fetches the body of a message; the mediator shows it when it arrives.</summary>
        public void RequestMsgBody(int id)
        {
            id_key_Msg = id;
            SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "MsgMediatorGetBody", 30));
            List<string> param = new List<string>();
            param.Add(id.ToString());
            SupportConnect.SendToSupportServer(DataCommand.PUSHINFOLIST, param, OnMsgBody);
        }

        private void OnMsgBody(char result, string msg)
        {
            SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "MsgMediatorGetBody", 30));
            if (result != '1')
            {
                popAlertMessage(GATextManager.Instance.GetByID("260008"), msg);
                return;
            }

            GAMsgItem item;
            if (dict_Msg.TryGetValue(id_key_Msg, out item))
            {
                item.MsgBodyVar = msg;
                item.IreadVar = 1;
                SendNotification(GAMsgMediator.SHOW_BODY, id_key_Msg);
            }
        }
    }
}
