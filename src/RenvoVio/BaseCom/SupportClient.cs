using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// Requests to the support server (accounts, store, mall, tasks ...). Each request opens its own
    /// connection (NetLink framing) to the first answering port of ip:port .. port+portCount-1,
    /// sends "command SEP callbackId SEP userid SEP md5psw SEP param...", reads one reply and closes.
    /// The reply is a result character ('1' done, '0' refused, with the message after it) and goes
    /// back to the game as the hall event On_SupportServerData(callbackId, command, reply); a
    /// server that cannot be reached gives '0' and the network error text.
    /// </summary>
    public class SupportClient
    {
        private static string svrIp;
        private static int svrPort;
        private static int svrPortCount = 1;
        private static readonly object sync = new object();
        private static object[] lastRequest;
        private static string kvalue;
        private static string uploadText;
        private static string uploadImage;

        public static void InitNetSetting(string ip, int port, int portCount)
        {
            lock (sync)
            {
                svrIp = ip;
                svrPort = port;
                svrPortCount = Math.Max(1, portCount);
            }
        }

        /// <summary>The support server's key settings (config spsvr_kval), kept as given.</summary>
        public static void SetKValue(string value)
        {
            kvalue = value;
        }

        public static void SendDataToServer(DataCommand datacommand, int callbackID, List<string> param, bool to_background)
        {
            List<string> fields = param != null ? new List<string>(param) : new List<string>();
            if (datacommand == DataCommand.DC_FeedBack_Save && param == null && uploadText != null)
            {
                fields.Add(uploadText);
                fields.Add(uploadImage ?? string.Empty);
                uploadText = null;
                uploadImage = null;
            }
            object[] req = new object[] { datacommand, callbackID, fields };
            lock (sync)
                lastRequest = req;
            if (to_background)
            {
                Thread t = new Thread(() => Run(req));
                t.IsBackground = true;
                t.Start();
                return;
            }
            lock (pending)
            {
                pending.Enqueue(req);
                if (working)
                    return;
                working = true;
            }
            Thread w = new Thread(Work);
            w.IsBackground = true;
            w.Start();
        }

        private static readonly Queue<object[]> pending = new Queue<object[]>();
        private static bool working;

        /// <summary>
        /// Sends the game's requests one after the other, so that their answers come back in the
        /// order they were asked (the mall asks for the addresses before an exchange that reads
        /// them); background requests go on their own.
        /// </summary>
        private static void Work()
        {
            while (true)
            {
                object[] req;
                lock (pending)
                {
                    if (pending.Count == 0)
                    {
                        working = false;
                        return;
                    }
                    req = pending.Dequeue();
                }
                Run(req);
            }
        }

        /// <summary>Sends the last request again (the network-delay prompt's retry).</summary>
        public static void ReSendDataToServer()
        {
            object[] req;
            lock (sync)
                req = lastRequest;
            if (req == null)
                return;
            Thread t = new Thread(() => Run(req));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Stages a feedback text with an image (sent base64 by the next DC_FeedBack_Save with no
        /// parameters). The url is not called: the support server takes the upload. Returns null
        /// when staged, an error text when there is nothing to send.
        /// </summary>
        public static string SetUploadData(string url, string msg, string imagetype, byte[] image)
        {
            if (msg == null)
                return "no message";
            uploadText = msg;
            uploadImage = image != null ? imagetype + ":" + Convert.ToBase64String(image) : string.Empty;
            return null;
        }

        public static void CancelFeedBackUpload()
        {
            uploadText = null;
            uploadImage = null;
        }

        /// <summary>Asks the hall for the player's money again (after a purchase, ...).</summary>
        public static void FlushCurMoney(int type)
        {
            GameClient.RequestUserMoney();
        }

        /// <summary>A finished recharge: the hall is asked for the new money.</summary>
        public static void on_cz_ok(string result)
        {
            GameClient.RequestUserMoney();
        }

        private static void Run(object[] req)
        {
            DataCommand cmd = (DataCommand)req[0];
            int callbackId = (int)req[1];
            List<string> param = (List<string>)req[2];
            StringBuilder sb = new StringBuilder(cmd.ToString());
            sb.Append(GameClient.SEP).Append(callbackId);
            sb.Append(GameClient.SEP).Append(GameClient.GetMyUserIdStatic());
            sb.Append(GameClient.SEP).Append(GameClient.GetMyMd5PswStatic());
            foreach (string p in param)
                sb.Append(GameClient.SEP).Append(p ?? string.Empty);

            string reply = null;
            string ip;
            int port, count;
            lock (sync)
            {
                ip = svrIp;
                port = svrPort;
                count = svrPortCount;
            }
            for (int i = 0; i < count && reply == null && ip != null; i++)
                reply = Ask(ip, port + i, sb.ToString());
            if (string.IsNullOrEmpty(reply))
                reply = "0" + GameClient.NotifyText("130007");
            SupportData.OnReply(cmd, param.Count > 0 ? param[0] : string.Empty, reply);
            GameClient.PostClientEvent("On_SupportServerData", callbackId, (int)cmd, reply);
        }

        private static string Ask(string ip, int port, string request)
        {
            string reply = null;
            // not disposed: the link's reader may still signal it after the answer came
            ManualResetEvent done = new ManualResetEvent(false);
            NetLink link = new NetLink(text => { reply = text; done.Set(); }, () => done.Set());
            if (!link.Connect(ip, port, 3000))
                return null;
            if (link.Send(request))
                done.WaitOne(15000);
            link.Close();
            return reply;
        }
    }
}
