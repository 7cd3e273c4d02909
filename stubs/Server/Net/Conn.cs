// Stand-in for the game's servers: one TCP connection, framed as the client's NetLink frames
// it (4-byte big-endian length, then UTF-8 text).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Server.Net
{
    public class Conn
    {
        public const char SEP = (char)2;
        const int MaxFrame = 1 << 20;

        readonly TcpClient tcp;
        readonly NetworkStream stream;
        readonly object sendLock = new object();
        volatile bool open = true;

        public Conn(TcpClient tcp)
        {
            this.tcp = tcp;
            tcp.NoDelay = true;
            stream = tcp.GetStream();
        }

        public bool IsOpen { get { return open; } }

        /// <summary>The address the client reached this server at (what it can reach the others at too).</summary>
        public string Local
        {
            get
            {
                try { return ((System.Net.IPEndPoint)tcp.Client.LocalEndPoint).Address.ToString(); }
                catch (Exception) { return "127.0.0.1"; }
            }
        }

        public string Remote
        {
            get
            {
                try { return ((System.Net.IPEndPoint)tcp.Client.RemoteEndPoint).Address.ToString(); }
                catch (Exception) { return "127.0.0.1"; }
            }
        }

        /// <summary>Sends head and fields joined by SEP.</summary>
        public void Send(string head, params object[] fields)
        {
            StringBuilder sb = new StringBuilder(head);
            foreach (object f in fields)
                sb.Append(SEP).Append(f == null ? string.Empty : f.ToString());
            SendRaw(sb.ToString());
        }

        public void SendRaw(string text)
        {
            if (!open)
                return;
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
                    stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>Reads one frame; null when the connection ended.</summary>
        public string Read()
        {
            try
            {
                byte[] head = new byte[4];
                if (!ReadFull(head))
                    return null;
                int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                if (len < 0 || len > MaxFrame)
                    return null;
                byte[] body = new byte[len];
                if (!ReadFull(body))
                    return null;
                return Encoding.UTF8.GetString(body);
            }
            catch (Exception)
            {
                return null;
            }
        }

        bool ReadFull(byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = stream.Read(buf, got, buf.Length - got);
                if (n <= 0)
                    return false;
                got += n;
            }
            return true;
        }

        public void Close()
        {
            open = false;
            try { tcp.Close(); } catch (Exception) { }
        }
    }

    /// <summary>Accepts connections on 127.0.0.1:port and runs handler on a thread each.</summary>
    public class Listener : IDisposable
    {
        readonly TcpListener listener;
        readonly Action<Conn> handler;
        volatile bool running = true;

        public Listener(int port, Action<Conn> handler)
        {
            this.handler = handler;
            listener = new TcpListener(System.Net.IPAddress.Loopback, port);
            listener.Start();
            Thread t = new Thread(AcceptLoop) { IsBackground = true, Name = "listen " + port };
            t.Start();
        }

        public int Port { get { return ((System.Net.IPEndPoint)listener.LocalEndpoint).Port; } }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                Conn conn = new Conn(c);
                Thread t = new Thread(() =>
                {
                    try { handler(conn); }
                    catch (Exception ex) { Log.Write("connection error: " + ex.Message); }
                    finally { conn.Close(); }
                }) { IsBackground = true };
                t.Start();
            }
        }

        public void Dispose()
        {
            running = false;
            try { listener.Stop(); } catch (Exception) { }
        }
    }

    public static class Log
    {
        public static bool Quiet;

        public static void Write(string text)
        {
            if (!Quiet)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
        }
    }
}
