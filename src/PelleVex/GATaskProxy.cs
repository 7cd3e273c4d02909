/*
 * Sends task-centre requests to the support server and turns the replies into notifications.
 * GetTaskList and RefreshTask send the game id, and OnGetTask shows the task screen with the
 * resulting list or raises an alert. Receive sends a task id, and GetRewards reports the result;
 * on success, the alert's button calls RefreshTask to reload the list. Each request locks the UI
 * mask and shows loading under NAME, and its callback releases both under the same key. Task is a
 * plain data record.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
namespace PelleVex
{
    public class GATaskProxy : Proxy
    {
        /// <summary>
        /// NAME also serves as the key for the mask and loading indicator, so lock and unlock must
        /// use the same key.
        /// </summary>
        public new const string NAME = "TaskProxy";
        /// <summary>
        /// Static and shared; the flicking paths set it to true.
        /// </summary>
        public static bool isTaskVar = false;

        /// <summary>
        /// 构造
        /// </summary>
        public GATaskProxy() : base(NAME)
        {

        }

        /// <summary>
        /// 获取任务列表
        /// </summary>
        public void GetTaskList()
        {
            // The lock taken here is released in OnGetTask.
            GAUIMask.InstanceVar.Func_Lock(NAME, 20);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> values = new List<string>(1);
            values.Add(GlobalVar.GAME_ID);
            // OnGetTask is called back with a result character and a message.
            SupportConnect.SendToSupportServer(DataCommand.任务中心_请求任务列表, values, OnGetTask);
        }

        public void OnGetTask(char result, string msg)
        {
            // Unlocking happens before the result is checked, so the mask clears on success, on
            // failure and on any other result character.
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // SHOW is sent before INITUI, because INITUI needs the view that SHOW's handling
            // displays or, while waiting, builds.
            if (result == '1')
            {
                List<TaskItem> list = TaskList.GetTaskList(0);
                SendNotification(GATaskMediator.SHOW);
                SendNotification("RoomMediatorsend pup msg count");
                SendNotification(GATaskMediator.INITUI, list);
                
            }
            if (result == '0')
            {
                // On failure, the server's message is shown under text id "260008".
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        private void OpenToMall()
        {
            
        }

        /// <summary>
        /// 领取任务
        /// </summary> 
        public void Receive(string taskid)
        {
            // Same pattern as GetTaskList, but it sends the task id, and GetRewards handles the
            // reply.
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> values = new List<string>(1);
            values.Add(taskid);
            SupportConnect.SendToSupportServer(DataCommand.任务中心_请求领取任务, values, GetRewards);
        }

        public void GetRewards(char result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (result == '0')  //failure
            {
				SendNotification ("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
            if (result == '1')
            {
                // On success, the role info is updated first. The alert then gets a second text
                // and RefreshTask as its callback, which reloads the list.
                SendNotification("update role info");
				SendNotification ("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg,
                    GATextManager.Instance.GetByID("260005"), RefreshTask));
            }
        }

        private void JumpToFlicking(string qrcode)
        {
            // Closes the task screen, sets the shared flag, then hands the QR code to the flicking
            // proxy.
            SendNotification(GATaskMediator.DESTROY);
            GATaskProxy.isTaskVar = true;
            GAFlickingProxy flicking = GameFacade.Instance.RetrieveProxy("FlickingProxy") as GAFlickingProxy;
            flicking.Send_QRCODE(qrcode);
        }

        public void RefreshTask()
        {
            // Sends the same request as GetTaskList, so OnGetTask rebuilds the view with the new
            // list.
            GAUIMask.InstanceVar.Func_Lock(NAME, 20);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> values = new List<string>(1);
            values.Add(GlobalVar.GAME_ID);
            SupportConnect.SendToSupportServer(DataCommand.任务中心_请求任务列表, values, OnGetTask);
        }
    }

    public class Task
    {
        public int task_id;
        public int task_type;
        public string task_title;
        public int task_icon_id;
        public int task_icon_vesion;
        public string gameid;
        public int room_id;
        public int ex_time;
        public string get_time;
        public int award_type;
        public int award_vale;
        public string award_aname;
        public int task_state;
        public int read_state;
        public int cur_value;
        public int max_value;

        public int shop_id;
        public int goods_id;
        public int goods_type;

        public int cz_type;
        public int cz_price;

        /// <summary>
        /// gameid starts empty and goods_type starts at -1; every other field keeps its default of
        /// 0 or null.
        /// </summary>
        public Task()
        {
            gameid = string.Empty;
            goods_type = -1;
        }
    }
}
