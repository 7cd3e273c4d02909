// Stand-in for the game's voice chat server (friend tables), on 127.0.0.1: rooms of players,
// joined with the room's key; voice and text messages are relayed to the others in the room and
// confirmed to the sender; heartbeats are answered. Frames as the client's Chat.Net.NetPacketParser
// frames them (a 24-byte header of six big-endian ints XOR-ed with a random key, the body XOR-ed
// with the key's low byte, a CRC of the body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Server.Net;

namespace Server.Chat
{
    public class ChatServer : IDisposable
    {
        // Chat protocol numbers (the client's ChatProtocol) and join results (ChatResult).
        const short JoinRoom = 0, JoinRoomRe = 1, LeaveRoom = 2, LeaveRoomRe = 3;
        const short SendVoice = 4, SendVoiceRe = 5, SendMsg = 6, SendMsgRe = 7, Heart = 8, HeartRe = 9;
        const short Success = 0, KeyNotValid = 2, NoPosition = 4;

        class Member
        {
            public TcpClient Tcp;
            public NetworkStream Stream;
            public readonly object SendLock = new object();
            public int Uid;
            public Room Room;
        }

        class Room
        {
            public int Id;
            public string Key;
            public string GameId;
            public int Seats;
            public readonly List<Member> Members = new List<Member>();
        }

        readonly TcpListener listener;
        readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        readonly object sync = new object();
        volatile bool running = true;

        public ChatServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "chat " + port }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                Member m = new Member { Tcp = c, Stream = c.GetStream() };
                new Thread(() => Serve(m)) { IsBackground = true }.Start();
            }
        }

        void Serve(Member m)
        {
            try
            {
                while (running)
                {
                    byte[] body = ReadFrame(m.Stream);
                    if (body == null)
                        break;
                    Handle(m, new Reader(body));
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException))
                    Log.Write("chat: " + ex.Message);
            }
            finally
            {
                Leave(m);
                try { m.Tcp.Close(); } catch (Exception) { }
            }
        }

        void Handle(Member m, Reader r)
        {
            short protocol = r.Short();
            r.Int(); // act
            switch (protocol)
            {
                case JoinRoom:
                    {
                        int uid = r.Int();
                        int roomId = r.Int();
                        string key = r.Text();
                        string gameId = r.Text();
                        short seats = r.Short();
                        Join(m, uid, roomId, key, gameId, seats);
                    }
                    break;
                case LeaveRoom:
                    Leave(m);
                    break;
                case SendVoice:
                    {
                        int samples = r.Int();
                        int len = r.Int();
                        byte[] data = r.Bytes(len);
                        Room room = m.Room;
                        if (room == null)
                            return;
                        Send(m, new Writer(SendVoiceRe).Short(0));
                        foreach (Member o in Others(room, m))
                            Send(o, new Writer(SendVoiceRe).Short(1).Int(m.Uid).Int(samples).Int(data.Length).Bytes(data));
                    }
                    break;
                case SendMsg:
                    {
                        int len = r.Int();
                        byte[] text = r.Bytes(len);
                        Room room = m.Room;
                        if (room == null)
                            return;
                        List<Member> all;
                        lock (sync)
                            all = new List<Member>(room.Members);
                        foreach (Member o in all)
                            Send(o, new Writer(SendMsgRe).Int(text.Length).Bytes(text));
                    }
                    break;
                case Heart:
                    Send(m, new Writer(HeartRe));
                    break;
            }
        }

        void Join(Member m, int uid, int roomId, string key, string gameId, short seats)
        {
            Leave(m);
            List<Member> all;
            lock (sync)
            {
                Room room;
                if (!rooms.TryGetValue(roomId, out room))
                {
                    room = new Room { Id = roomId, Key = key, GameId = gameId, Seats = Math.Max((short)1, seats) };
                    rooms[roomId] = room;
                }
                short result = Success;
                if (room.Key != key)
                    result = KeyNotValid;
                else if (room.Members.Exists(o => o.Uid == uid))
                    room.Members.RemoveAll(o => o.Uid == uid);
                if (result == Success && room.Members.Count >= room.Seats)
                    result = NoPosition;
                if (result != Success)
                {
                    Send(m, new Writer(JoinRoomRe).Short(result));
                    return;
                }
                m.Uid = uid;
                m.Room = room;
                room.Members.Add(m);
                all = new List<Member>(room.Members);
            }
            foreach (Member o in all)
            {
                Writer w = new Writer(JoinRoomRe).Short(Success).Int(uid).Int(all.Count);
                foreach (Member p in all)
                    w.Int(p.Uid);
                Send(o, w);
            }
        }

        void Leave(Member m)
        {
            Room room = m.Room;
            if (room == null)
                return;
            List<Member> rest;
            lock (sync)
            {
                room.Members.Remove(m);
                m.Room = null;
                rest = new List<Member>(room.Members);
                if (rest.Count == 0)
                    rooms.Remove(room.Id);
            }
            rest.Add(m);
            foreach (Member o in rest)
            {
                Writer w = new Writer(LeaveRoomRe).Int(m.Uid).Int(rest.Count - 1);
                for (int i = 0; i < rest.Count - 1; i++)
                    w.Int(rest[i].Uid);
                Send(o, w);
            }
        }

        List<Member> Others(Room room, Member m)
        {
            lock (sync)
                return room.Members.FindAll(o => o != m);
        }

        void Send(Member m, Writer w)
        {
            byte[] frame = Frame(w.ToArray());
            lock (m.SendLock)
            {
                try { m.Stream.Write(frame, 0, frame.Length); }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            running = false;
            try { listener.Stop(); } catch (Exception) { }
            lock (sync)
            {
                foreach (Room r in rooms.Values)
                    foreach (Member m in r.Members)
                        try { m.Tcp.Close(); } catch (Exception) { }
                rooms.Clear();
            }
        }

        // ------------------------------------------------------------------ framing

        const int CrcKey = 0x04c11db7;
        const int HeadLength = 24;
        static readonly int[] crcTable = MakeCrcTable();
        static readonly Random rnd = new Random();

        static int[] MakeCrcTable()
        {
            int[] table = new int[257];
            for (int i = 0; i < 257; ++i)
            {
                int crc = i << 24;
                for (int j = 0; j < 8; ++j)
                {
                    bool bit = (crc & 0x80000000) != 0;
                    crc <<= 1;
                    if (bit)
                        crc ^= CrcKey;
                }
                table[i] = crc;
            }
            return table;
        }

        static int Crc(byte[] data)
        {
            int crc = 0;
            for (int i = 0; i < data.Length; ++i)
                crc = (crc << 8) ^ crcTable[Math.Abs((crc >> 24) ^ data[i])];
            return crc;
        }

        static byte[] Frame(byte[] body)
        {
            int key;
            lock (rnd)
                key = (rnd.Next() << 16) + rnd.Next();
            int checksum = Crc(body);
            byte[] frame = new byte[HeadLength + body.Length];
            int[] head = { key, 0 ^ key, 1 ^ key, body.Length ^ key, 0 ^ key, checksum ^ key };
            for (int i = 0; i < head.Length; i++)
                PutInt(frame, i * 4, head[i]);
            for (int i = 0; i < body.Length; i++)
                frame[HeadLength + i] = (byte)(body[i] ^ (byte)key);
            return frame;
        }

        /// <summary>The next frame's body, decoded and checked; null at the end of the stream.</summary>
        static byte[] ReadFrame(Stream s)
        {
            byte[] head = ReadExactly(s, HeadLength);
            if (head == null)
                return null;
            int key = GetInt(head, 0);
            int length = GetInt(head, 12) ^ key;
            int checksum = GetInt(head, 20) ^ key;
            if (length < 0 || length > (1 << 22))
                throw new IOException("bad chat frame length");
            byte[] body = ReadExactly(s, length);
            if (body == null)
                return null;
            for (int i = 0; i < body.Length; i++)
                body[i] ^= (byte)key;
            if (Crc(body) != checksum)
                throw new IOException("chat frame checksum");
            return body;
        }

        static byte[] ReadExactly(Stream s, int n)
        {
            byte[] b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Read(b, got, n - got);
                if (r <= 0)
                    return null;
                got += r;
            }
            return b;
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static int GetInt(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        /// <summary>A packet body: protocol and act, then big-endian fields, as the client's NetPacket writes them.</summary>
        class Writer
        {
            readonly List<byte> bytes = new List<byte>();

            public Writer(short protocol)
            {
                Short(protocol);
                Int(0);
            }

            public Writer Short(short v)
            {
                bytes.Add((byte)(v >> 8));
                bytes.Add((byte)v);
                return this;
            }

            public Writer Int(int v)
            {
                bytes.Add((byte)(v >> 24));
                bytes.Add((byte)(v >> 16));
                bytes.Add((byte)(v >> 8));
                bytes.Add((byte)v);
                return this;
            }

            public Writer Bytes(byte[] b)
            {
                bytes.AddRange(b);
                return this;
            }

            public byte[] ToArray()
            {
                return bytes.ToArray();
            }
        }

        class Reader
        {
            readonly byte[] b;
            int at;

            public Reader(byte[] body)
            {
                b = body;
            }

            public short Short()
            {
                short v = (short)((b[at] << 8) | b[at + 1]);
                at += 2;
                return v;
            }

            public int Int()
            {
                int v = GetInt(b, at);
                at += 4;
                return v;
            }

            public byte[] Bytes(int n)
            {
                if (n < 0 || at + n > b.Length)
                    throw new IOException("short chat packet");
                byte[] r = new byte[n];
                Array.Copy(b, at, r, 0, n);
                at += n;
                return r;
            }

            /// <summary>A length in bytes, then UTF-16 text.</summary>
            public string Text()
            {
                return Encoding.Unicode.GetString(Bytes(Int()));
            }
        }
    }
}
