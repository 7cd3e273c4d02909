/*
 * Routes support-server requests and their replies. SendToSupportServer stores the caller's
 * callback in a fixed table indexed by the command's numeric value, refreshes the base client's
 * network state, and hands the request to SupportClient. When a reply arrives,
 * On_SupportServerData uses that same id to find the callback and calls it with the first reply
 * character passed separately from the rest. For the unread-count command it also copies the
 * counts into MyTableInfo.
 */
using System;
using System.Collections.Generic;

using RenvoVio.BaseCom;

namespace RenvoVio.GameHall
{
    public class SupportConnect
    {
        /// <summary>
        /// One slot per command value; a later send for the same command replaces the earlier
        /// callback, so only the latest caller is notified.
        /// </summary>
        private static SupportConnCallBack[] callback_list = new SupportConnCallBack[100];

        public SupportConnect()
        {
        }


        /// <summary>
        /// 收到client发送到server的消息的回调结果
        /// </summary>
        /// <param name="callbackId"></param>
        /// <param name="datacommand"></param>
        /// <param name="msg"></param>
        internal static void On_SupportServerData(int callbackId, int datacommand, String msg)
        {
            if (callbackId < 0)
                return;

            // the lobby's badges ("messages,bills,gifts,chats,pushes") are the hall's counts that its views read
            if (datacommand == (int)DataCommand.ENUM_CMDID_GETNOLOOK_COUNT && msg.Length > 1 && msg[0] == '1')
            {
                // E.g. msg '13,0,2' yields counts 3, 0 and 2; fields beyond the array's length are
                // ignored, and a non-numeric field stores 0.
                string[] counts = msg.Substring(1).Split(',');
                for (int i = 0; i < counts.Length && i < MyTableInfo.pup_msgcount.Length; i++)
                    int.TryParse(counts[i], out MyTableInfo.pup_msgcount[i]);
            }

            if (callbackId < callback_list.Length)
            {
                SupportConnCallBack spCallback = callback_list[callbackId];
                if (spCallback != null)
                    spCallback(msg[0], msg.Substring(1));
            }
        }

        /// <summary>
        /// 客户端发送到 support server
        /// </summary>
        /// <param name="datacommand"></param>
        /// <param name="param"></param>
        /// <param name="spCallback"></param>
        public static void SendToSupportServer(DataCommand datacommand, List<String> param, SupportConnCallBack spCallback)
        {
            SendToSupportServer(datacommand, param, spCallback, false);
        }

        public static void SendToSupportServer(DataCommand datacommand, List<String> param, SupportConnCallBack spCallback, Boolean to_background)
        {
            int network_state = XDataMessage.GetNetWorkState();
            GameClient.SetNetWorkState(network_state);

            int callbackID = (int)datacommand;
            callback_list[callbackID] = spCallback;
            SupportClient.SendDataToServer(datacommand, callbackID, param, to_background);
        }
    }
}
