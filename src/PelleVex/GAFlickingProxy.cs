/*
 * Sends the flicking screen's server requests and handles their replies. The requests are a scan
 * check, a prize exchange, task creation and a verification-code resend. Each request locks
 * GAUIMask and shows GAUILoading under NAME, packs its string arguments into a list and passes it
 * to SupportConnect with a callback. Each callback first releases the mask and the loading
 * indicator, then branches on the result character: '1' or '0' shows an alert, and any other value
 * shows nothing. The static `supermarket` and `orderid` are shared across calls. A successful
 * exchange writes both, Send_GetTask reads the supermarket fields, and ResendVerificationCode
 * sends the stored order id.
 */
using System.Collections.Generic;
using RenvoVio.BaseCom;
using RenvoVio.GameHall;
using PureMVC.Patterns;

namespace PelleVex
{
    /// <summary>
    /// 超市Proxy
    /// </summary>
    public class GAFlickingProxy : Proxy
    {
        /// <summary>
        /// 消息头
        /// </summary>
        public const string NAME = "FlickingProxy";
        /// <summary>
        /// 获取玩家信息
        /// </summary>
        private PlayerProxy playeproxy;
        /// <summary>
        /// 超市本身实体类
        /// </summary>
        public static Supermarket supermarket = new Supermarket();
        /// <summary>
        /// 订单号
        /// </summary>
        public static string orderid = string.Empty;

        /// <summary>
        /// .ctor
        /// </summary>
        public GAFlickingProxy():base(NAME)
        {
        }

        /// <summary>
        /// 发送扫码
        /// </summary>
        public void Send_QRCODE(string id)
        {
            // The lock and loading indicator are keyed by NAME and stay up until
            // Get_Send_QRCODE_CallBack releases them.
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> list = new List<string>();
            list.Add(id);
            // The scanned id is sent as the list's only element.
            SupportConnect.SendToSupportServer((DataCommand)CabinetTransmit.Protobuf.CabinteSendCommand.CHECK_SCAN, list, Get_Send_QRCODE_CallBack);
        }
        /// <summary>
        /// 发送扫码回调
        /// </summary>
        /// <param name="re_result"></param>
        /// <param name="msg"></param>
        internal void Get_Send_QRCODE_CallBack(char re_result, string msg)
        {
            // Only the mask and loading indicator are released here; neither re_result nor msg is
            // read.
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
        }






        /// <summary>
        /// 点击提交
        /// </summary>
        public void Send_Goods_Scan_Exchange(string SupermarketID,string PrizeID,string num)
        {
            // The three arguments are sent in the order supermarket id, prize id, quantity.
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> list = new List<string>();
            list.Add(SupermarketID);
            list.Add(PrizeID);
            list.Add(num);
            SupportConnect.SendToSupportServer((DataCommand)CabinetTransmit.Protobuf.CabinteSendCommand.EXCHANGE, list, Get_Goods_Scan_Exchange_CallBack);
        }
        /// <summary>
        /// 点击提交回调
        /// </summary>
        /// <param name="re_result"></param>
        /// <param name="msg"></param>
        internal void Get_Goods_Scan_Exchange_CallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            // On success, msg is a comma-separated list: field 1 is the exchanged quantity, field
            // 4 is the phone text shown in the alert, and field 5 is the order id. For example,
            // inventory "10" with field 1 "2" becomes "8". Fewer than six fields throws
            // IndexOutOfRangeException, and non-numeric values throw FormatException.
            if (re_result == '1')
            {
                string[] array = msg.Split(',');
                // Stored statically so that ResendVerificationCode can send it later.
                orderid = array[5];
                supermarket.PrizeInventory = (int.Parse(supermarket.PrizeInventory) - int.Parse(array[1])).ToString();
                GameFacade.Instance.SendNotification("update role info");
                // Confirming the alert calls RefreshSuccess, which sends REFRESHSUCCESS to the
                // mediator.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), "兑奖码已经发送到您的绑定手机号为：" + array[4], GATextManager.Instance.GetByID("260005"), RefreshSuccess));
            }
            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// 领取任务按钮
        /// </summary>
        public void Send_GetTask()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            List<string> list = new List<string>();
            // The task request reads the static supermarket fields rather than parameters, so
            // those fields must be filled before the task button is used.
            list.Add(supermarket.SupermarketID);
            list.Add(supermarket.PrizeID);
            list.Add(supermarket.BuyPrizeNum);
            SupportConnect.SendToSupportServer((DataCommand)CabinetTransmit.Protobuf.CabinteSendCommand.CreateTask, list, Get_TaskCallBack);
        }

        /// <summary>
        /// 领取任务按钮回调
        /// </summary>
        /// <param name="re_result"></param>
        /// <param name="msg"></param>
        private void Get_TaskCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // On success the server's msg is shown, and confirming the alert runs
                // CreateTaskSuccess.
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg, CreateTaskSuccess));
            }
            if (re_result == '0')
            {
                SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }

        /// <summary>
        /// 提交成功告知进度界面刷新多次兑换按钮
        /// </summary>
        private void RefreshSuccess()
        {
            SendNotification(GAFlickingMediator.REFRESHSUCCESS);
        }

        /// <summary>
        /// 成功创建任务，刷新新手任务界面回调
        /// </summary>
        private void CreateTaskSuccess()
        {
            // The task list is requested again, then DESTROY closes the flicking view.
            GATaskProxy taskProxy = GameFacade.Instance.RetrieveProxy("TaskProxy") as GATaskProxy;
            taskProxy.GetTaskList();
            SendNotification(GAFlickingMediator.DESTROY);
        }

        /// <summary>
        /// 重获验证码
        /// </summary>
        public void ResendVerificationCode()
        {
            GAUIMask.InstanceVar.Func_Lock(NAME, 30);
            GAUILoading.InstanceVar.Func_Show(NAME);
            // The list is created with capacity 1 because only the order id is sent.
            List<string> list = new List<string>(1);
            list.Add(orderid);
            SupportConnect.SendToSupportServer((DataCommand)CabinetTransmit.Protobuf.CabinteSendCommand.GetCaptcha, list, ResendVerificationCodeCallBack);
        }

        /// <summary>
        /// 重获验证码回调
        /// </summary>
        /// <param name="re_result"></param>
        /// <param name="msg"></param>
        private void ResendVerificationCodeCallBack(char re_result, string msg)
        {
            GAUIMask.InstanceVar.Func_UnLock(NAME);
            GAUILoading.InstanceVar.Func_Hide(NAME);
            if (re_result == '1')
            {
                // Success shows a fixed text looked up by ID, while failure shows the server's msg
                // directly.
                this.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), GATextManager.Instance.GetByID("140018")));
            }
            if (re_result == '0')
            {
                this.SendNotification("AlertMediatorshow_message_public", new AlertInfo(GATextManager.Instance.GetByID("260008"), msg));
            }
        }
    }
}
