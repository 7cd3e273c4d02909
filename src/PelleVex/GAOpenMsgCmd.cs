/*
 * Loads the hall message list. Execute raises a loading indicator through the "set opensdk loding"
 * notification and requests the push-info list from the support server. The callback lowers the
 * indicator and unlocks "LobbyMediator". On '0' it shows an alert through the message proxy;
 * otherwise it rebuilds the proxy's dictionary from the reply and shows the message panel.
 */
namespace PelleVex
{
    using RenvoVio.BaseCom;
    using RenvoVio.GameHall;
    using PureMVC.Interfaces;
    using PureMVC.Patterns;
    using System;


    public class GAOpenMsgCmd : SimpleCommand
    {
        /// <summary>
        /// Resolved when the command object is created, so "MsgProxy" must already be registered by
        /// then.
        /// </summary>
        private GAMsgProxy mProxy = GameFacade.Instance.RetrieveProxy("MsgProxy") as GAMsgProxy;

        // Methods
        public override void Execute(INotification notification)
        {
            this.LoadMsgData();
        }
        private void LoadMsgData()
        {
            SendNotification("set opensdk loding", new GAStoreLoadingUi(true, "MsgMediatorGetData", 30));
            SupportConnect.SendToSupportServer(DataCommand.PUSHINFOLIST, null, new SupportConnCallBack(this.OnGetHallMessage));
        }

        public void OnGetHallMessage(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock("LobbyMediator");
            SendNotification("set opensdk loding", new GAStoreLoadingUi(false, "MsgMediatorGetData", 30));
            if (result == '0')
            {
                mProxy.popAlertMessage(GATextManager.Instance.GetByID("260008"), msg);
            }
            else
            {//--3,＋标识,推送消息类型,标题,推送时间;--5,＋标识,推送消息类型,标题,推送时间;--7,＋标识,推送消息类型,标题,推送时间
                // Cleared first so the dictionary holds only this reply; a reply of "-" leaves it
                // empty but still shows the panel.
                mProxy.dict_Msg.Clear();
                if (msg != "-")
                {

                    // Records split on ';', fields on ','; e.g. "3,0,1,Hi,09:30" gives IdVar 3,
                    // IreadVar 0, IMsgTypeVar 1, title "Hi" and time "09:30".
                    string[] array = msg.Split(new char[] { ';' });
                    for (int i = 0; i < array.Length; i++)
                    {
                        string[] array_item = array[i].Split(new char[] { ',' });
                        GAMsgItem item = new GAMsgItem();
                        item.IdVar = int.Parse(array_item[0]);
                        item.IreadVar = int.Parse(array_item[1]);
                        item.IMsgTypeVar = int.Parse(array_item[2]);
                        item.MsgTitleVar = array_item[3];
                        item.MsgTimeVar = array_item[4];
                        mProxy.id_key_Msg = item.IdVar;
                        // A repeated id throws in Add, and so does a record with fewer than five
                        // fields or a non-numeric number field; either leaves the dictionary
                        // partly filled and the panel unshown.
                        mProxy.dict_Msg.Add(mProxy.id_key_Msg, item);
                    }
                }
                SendNotification("MsgMediatorshow");
            }
        }
    }
}
