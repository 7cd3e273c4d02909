/*
 * Frames outgoing payloads and unframes incoming TCP data for the chat connection. Encode wraps a
 * NetPacket's bytes in a 24-byte header of six big-endian ints and checksums the plain body. It
 * then masks the header fields with a random per-packet key and the body with that key's low byte.
 * Decode reverses these steps and keeps incomplete input in savedData between calls. It raises
 * onDataParsed once per complete, checksum-valid frame and recurses over any bytes left after it.
 * The checksum table is static and is built by each constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using PelleVex;

namespace Chat.Net
{
    /// <summary>
    /// 解包类
    /// </summary>
    public class NetPacketParser : INetPacketParser
    {
        /// <summary>
        /// Serves as the polynomial when the checksum table is built. Encode also puts it in the
        /// header, but EncodeHead replaces it with a random key before anything is written.
        /// </summary>
        private const int key = 0x04c11db7;
        public delegate void DataHandler(byte[] data);
        /// <summary>
        /// Raised synchronously from Decode with the unmasked body of each frame whose checksum
        /// matches.
        /// </summary>
        public event DataHandler onDataParsed;
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct NetPackageHead
        {
            public int key;
            public int Version;
            public int type;
            public int Length;
            public int SessionID;
            public int Checksum;
        };
        /// <summary>
        /// Six 4-byte header fields, so 24 bytes precede every body.
        /// </summary>
        private const int HeadLength = 24;
        /// <summary>
        /// Holds a partial frame between Decode calls; an empty array means no bytes are pending.
        /// </summary>
        byte[] savedData = new byte[0];

        /// <summary>
        /// 构造函数
        /// </summary>
        public NetPacketParser()
        {
            CRCInit();
        }
        /// <summary>
        /// 封包函数
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public byte[] Encode(NetPacket p)
        {
            // The copy is masked in place below, so the packet's own list is left untouched.
            byte[] buffer = p.MsgList.ToArray();//先拷贝buffer,,可能有效率问题
            NetPackageHead head = new NetPackageHead();
            head.key = key;
            head.Version = 0;
            head.type = 1;
            head.SessionID = 0;
            head.Length = buffer.Length;

            // The checksum covers the plain body and is taken before masking. Decode matches this
            // by unmasking first and checking afterwards.
            head.Checksum = CRCChecksum(ref buffer, buffer.Length);
            EncodeHead(ref head);
            EncodeBody(head.key, ref buffer, buffer.Length);
			UnityEngine.Debug.Log("header.key:"+head.key);
            List<byte> ld = new List<byte>();
            // Fields are written in struct order, each big-endian, so the receiver reads them back
            // with GetInt in the same order.
            ld.AddRange(IntToBytes(head.key));
            ld.AddRange(IntToBytes(head.Version));
            ld.AddRange(IntToBytes(head.type));
            ld.AddRange(IntToBytes(head.Length));
            ld.AddRange(IntToBytes(head.SessionID));
            ld.AddRange(IntToBytes(head.Checksum));
            byte[] headBuffer = ld.ToArray();
            byte[] rt = new byte[buffer.Length + headBuffer.Length];
            Array.Copy(headBuffer, 0, rt, 0, headBuffer.Length);
            Array.Copy(buffer, 0, rt, headBuffer.Length, buffer.Length);
            return rt;
        }
        private void EncodeHead(ref NetPackageHead head)
        {
            System.Random rand = new System.Random();
            // The key is built from two random draws. The shift drops the upper bits of the first
            // draw, and the addition wraps silently in the default unchecked context.
            head.key = rand.Next();
            head.key = head.key << 16; 
            head.key =head.key + rand.Next();
            // XOR with the key hides every field except key itself. The key travels unmasked so
            // DecodeHead can apply the same XOR again and restore each value.
            head.Version ^= head.key;
            head.type ^= head.key;
            head.Length ^= head.key;
            head.SessionID ^= head.key;
            head.Checksum ^= head.key;
        }
        private void EncodeBody(int key, ref byte[] data, int size)
        {
			UnityEngine.Debug.Log("(byte)key:"+(byte)key);
            for (uint i = 0; i < size; i++)
            {
                // Only the low byte of the key masks the body: a key of 0x12345678 XORs every byte
                // with 0x78, and the same step undoes it.
                data[i] ^= (byte)key;
            }
        }

        /// <summary>
        /// 解包函数
        /// </summary>
        /// <param name="ReceiveMsg"></param>
        /// <returns></returns>
        public byte[] Decode(byte[] ReceiveMsg)
        {
           // With nothing pending, the input must start at a frame header.
           if (savedData.Length == 0)
            {
                // The input is too short to hold a header, so it is stashed as is and returned,
                // and the next call prepends it.
                if (ReceiveMsg.Length < HeadLength)
                {
                    savedData = ReceiveMsg;
					GAChatproxy.Func_AddLog("Decode 0:" + HeadLength + "," + ReceiveMsg.Length);
                    return savedData;
                }
                NetPackageHead head = new NetPackageHead();
                int index = 0;
                head.key = GetInt(ReceiveMsg, ref index);
                head.Version = GetInt(ReceiveMsg, ref index);
                head.type = GetInt(ReceiveMsg, ref index);
                head.Length = GetInt(ReceiveMsg, ref index);
                head.SessionID = GetInt(ReceiveMsg, ref index);
                head.Checksum = GetInt(ReceiveMsg, ref index);
                DecodeHead(ref head);
                
                // A negative decoded length means the header does not unmask to a usable frame, so
                // the input is dropped and an empty array returned.
                if (head.Length < 0)
                {
					GAChatproxy.Func_AddLog("Decode 1:" + HeadLength + "," + ReceiveMsg.Length+","+head.Length);
                    return new byte[0];
                }
                // The body is incomplete, so the whole input, header included, waits in savedData.
                // For example, 24 header bytes plus 10 bytes of a 16-byte body are kept until at
                // least 6 more bytes arrive.
                if (ReceiveMsg.Length - HeadLength < head.Length)
                {
                    savedData = ReceiveMsg;
					GAChatproxy.Func_AddLog("Decode 2:" + HeadLength + "," + ReceiveMsg.Length+","+head.Length);
                    return savedData;
                }
                byte[] buffer = new byte[head.Length];
                Array.Copy(ReceiveMsg, HeadLength, buffer, 0, head.Length);
                DecodeBody(head.key, ref buffer, head.Length);
                int cr = CRCChecksum(ref buffer, head.Length);
                // On a mismatch the unmasked body is returned, but onDataParsed is not raised and
                // any bytes after this frame are not decoded.
                if (cr != head.Checksum)
                {
					GAChatproxy.Func_AddLog("CRC Check error:crcResult:" + cr + "~~~head.checksum:" + head.Checksum) ;
                    return buffer;
                }
                if (onDataParsed != null)
                {
                    onDataParsed(buffer);
                }
                // Several frames can arrive in one read. With 40 bytes and a 4-byte body, the
                // first 28 bytes form this frame and the other 12 are decoded recursively, which
                // stashes them because they are shorter than a header.
                if (ReceiveMsg.Length > (HeadLength + head.Length))
                {
                    byte[] buf = new byte[ReceiveMsg.Length - HeadLength - head.Length];
                    Array.Copy(ReceiveMsg, HeadLength + head.Length, buf, 0, buf.Length);
                    Decode(buf);
                }
                return buffer;
            }else{
                // Pending bytes are joined with the new input and the pending buffer is cleared
                // before recursing, so the combined data parses as if it had arrived at once. This
                // path returns an empty array, so frames reach callers only through onDataParsed.
                List<byte> ld = new List<byte>();
                ld.AddRange(savedData);
                ld.AddRange(ReceiveMsg);
                savedData = new byte[0];
                Decode(ld.ToArray());
            }
            return new byte[0];
        }

        public byte[] IntToBytes(int val)
        {
            byte[] temp = BitConverter.GetBytes(val);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp);
            }
            return temp;
        }
        /// <summary>
        /// Reads a big-endian int at index and advances index by 4, the mirror of IntToBytes.
        /// </summary>
        public int GetInt(byte[] bytes, ref int index)
        {
            int i;
            if (BitConverter.IsLittleEndian)
            {
                byte[] temp = new byte[4];
                Array.Copy(bytes, index, temp, 0, 4);
                Array.Reverse(temp);
                i = BitConverter.ToInt32(temp, 0);
            }
            else
            {
                i = BitConverter.ToInt32(bytes, index);
            }

            index += 4;
            return i;
        }
        private void DecodeHead(ref NetPackageHead head)
        {
            // The key field is left alone because it is the mask itself.
            head.Version ^= head.key;
            head.type ^= head.key;
            head.Length ^= head.key;
            head.SessionID ^= head.key;
            head.Checksum ^= head.key;

        }
        private void DecodeBody(int key, ref byte[] data, int size)
        {
            for (uint i = 0; i < size; i++)
            {
                data[i] ^= (byte)key;
            }
        }

        private static int[] table = new int[257];

        //create a table for CRC calculation
        void CRCInit()
        {
            for (int i = 0; i < 257; ++i)
            {
                // Each entry places the byte at the top of the register and runs eight
                // shift-and-XOR steps, giving an MSB-first table; table[0] stays 0.
                int crc = i << 24;
                for (int j = 0; j < 8; ++j)
                {
                    bool bit = (crc & 0x80000000) != 0;
                    crc <<= 1;
                    if (bit)
                    {
                        crc ^= key;
                    }
                }
                table[i] = crc;
            }
        }

        //do a CRC calculation
        int CRCChecksum(ref byte[] data, int size)
        {
            int crc = 0;
            for (int i = 0; i < size; ++i)
            {
                // Each step combines the register's top byte with the next data byte. For the
                // first byte b the register is 0, so idx is b and crc becomes table[b]. When crc
                // is negative, the right shift sign-extends, which is how idx can come out
                // negative.
                int idx = ((crc >> 24) ^ data[i]);
                //In order to compatible with c#,fix generate negetive number
                idx = Math.Abs(idx);
                crc = (crc << 8) ^ table[idx];
            }
            return crc;
        }
   }

}
