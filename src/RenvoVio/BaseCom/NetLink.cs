using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RenvoVio.BaseCom
{
    /// <summary>
    /// One TCP connection to a server. A frame is a 4-byte big-endian length followed by that many
    /// bytes of UTF-8 text. A background thread reads frames and hands each text to onMessage (on
    /// that thread); onClose runs once when the connection ends.
    /// </summary>
    public class NetLink
    {
        /// <summary>Largest frame accepted (1 MB); a longer length closes the link.</summary>
        public const int MaxFrame = 1 << 20;

        private readonly Action<string> onMessage;
        private readonly Action onClose;
        private TcpClient tcp;
        private NetworkStream stream;
        private readonly object sendLock = new object();
        private volatile bool open;

        public NetLink(Action<string> onMessage, Action onClose)
        {
            this.onMessage = onMessage;
            this.onClose = onClose;
        }

        public bool IsOpen
        {
            get { return open; }
        }

        /// <summary>
        /// Connects within timeoutMs and starts the reader. Returns false when the server does not
        /// answer.
        /// </summary>
        public bool Connect(string host, int port, int timeoutMs)
        {
            try
            {
                TcpClient client = new TcpClient();
                IAsyncResult ar = client.BeginConnect(host, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(timeoutMs) || !client.Connected)
                {
                    client.Close();
                    return false;
                }
                client.EndConnect(ar);
                client.NoDelay = true;
                tcp = client;
                stream = client.GetStream();
                open = true;
                Thread reader = new Thread(ReadLoop);
                reader.IsBackground = true;
                reader.Name = "NetLink " + host + ":" + port;
                reader.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sends one frame; returns false when the link is closed or the write fails.</summary>
        public bool Send(string text)
        {
            if (!open)
                return false;
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] frame = new byte[body.Length + 4];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            try
            {
                lock (sendLock)
                {
                    stream.Write(frame, 0, frame.Length);
                    stream.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        public void Close()
        {
            bool was;
            lock (sendLock)
            {
                was = open;
                open = false;
            }
            if (!was)
                return;
            try { tcp.Close(); } catch (Exception) { }
            if (onClose != null)
            {
                try { onClose(); }
                catch (Exception) { }
            }
        }

        private void ReadLoop()
        {
            try
            {
                byte[] head = new byte[4];
                while (open)
                {
                    if (!ReadFull(head, 4))
                        break;
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (len < 0 || len > MaxFrame)
                        break;
                    byte[] body = new byte[len];
                    if (!ReadFull(body, len))
                        break;
                    try
                    {
                        onMessage(Encoding.UTF8.GetString(body));
                    }
                    catch (Exception ex)
                    {
                        // a message the client cannot read is dropped; the link stays up
                        System.Diagnostics.Debug.WriteLine("NetLink: " + ex);
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private bool ReadFull(byte[] buf, int count)
        {
            int got = 0;
            while (got < count)
            {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }
    }
}
