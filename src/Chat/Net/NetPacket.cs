/*
 * Builds and reads the payload of one chat message as a flat byte sequence. Writers append
 * big-endian numbers and UTF-16 text to a growing byte list and keep a running byte count, and the
 * parser later frames that list for the wire. Readers work on a received array with a cursor, and
 * each Get call advances the cursor by the number of bytes it consumed. Values must therefore be
 * read in exactly the order and sizes they were written, starting with GetProtocol.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;
using RenvoVio.BaseCom;

namespace Chat.Net
{
	/// <summary>
	/// 封包类
	/// </summary>
	public class NetPacket
	{
		//--------------------------------------------------------------------------------
		//类型变量
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 協議信息長度
		/// </summary>
		private const int ProtocolLength = 6;

		/// <summary>
		/// 協議信息
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct ProtocolHeader
		{
			/// <summary>
			/// 协议号
			/// </summary>
			public short Protocol;

			/// <summary>
			/// 动作
			/// </summary>
			public int Act;
		};

		//--------------------------------------------------------------------------------
		//成员变量
		//--------------------------------------------------------------------------------
		//协议头
		private ProtocolHeader _ProtocolHeader;
		//消息体长度
		private long _MsgLength;
		//消息体
		private List<byte> _MsgList;
		//接收到的消息
		private byte[] _ReceiveMsg;
		//已经读取的长度
		private int _ReceiveLength;

		/// <summary>
		/// 构造函数
		/// </summary>
		public NetPacket()
		{
			_ProtocolHeader = new ProtocolHeader();
			_MsgLength = 0;
			_MsgList = new List<byte>();
			// The read cursor starts at zero and nothing in this class resets it, so one instance
			// parses one received message.
			_ReceiveLength = 0;
		}

		//--------------------------------------------------------------------------------
		//写入处理函数，每种客户端可能不同，需要重载
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 写入协议头
		/// </summary>
		/// <param name="protocol">协议号</param>
		/// <param name="act">动作</param>
		public void WriteProtocol( short protocol, int act)
		{
			_ProtocolHeader.Protocol = protocol;
			_ProtocolHeader.Act = act;
			
			// Header fields go out big-endian, so WriteProtocol(5, 7) appends 00 05 00 00 00 07.
			// It has to be the first write, since GetProtocol reads these six bytes from the
			// cursor's start.
			WriteShort(_ProtocolHeader.Protocol);
			WriteInt(_ProtocolHeader.Act);
		}
		/// <summary>
		/// 写入协议头
		/// </summary>
		/// <param name="protocol">协议号</param>
		public void WriteProtocol( short protocol)
		{
			WriteProtocol(protocol, 0);
		}
		/// <summary>
		/// 写入字节数组
		/// </summary>
		/// <param name="uData"></param>
		public void WriteBytes(byte[] uData)
		{
			// Every writer funnels through here, so the count always equals the number of bytes in
			// the list, header included.
			_MsgLength += uData.Length;
			_MsgList.AddRange(uData);
		}
		/// <summary>
		/// 写入字符串
		/// </summary>
		/// <param name="uData"></param>
		public void WriteString(string uData)
		{
			// Text is UTF-16 little-endian with no length prefix. "ab" adds 4 bytes, and the
			// reader must already know that byte count to call GetString.
			WriteBytes(Encoding.Unicode.GetBytes(uData));
		}
		/// <summary>
		/// 写入字符
		/// </summary>
		/// <param name="uData"></param>
		public void WriteChar(char uData)
		{
			// Unlike strings, a single char is written big-endian: 'A' becomes 00 41.
			byte[] temp = BitConverter.GetBytes(uData);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			WriteBytes(temp);
		}
		/// <summary>
		/// 写入整型
		/// </summary>
		/// <param name="uData"></param>
		public void WriteInt(int uData)
		{
			// BitConverter follows the machine's byte order, so on little-endian hosts the bytes
			// are reversed to send big-endian; WriteInt(1) appends 00 00 00 01.
			byte[] temp = BitConverter.GetBytes(uData);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			WriteBytes(temp);
		}
		/// <summary>
		/// 写入浮点型
		/// </summary>
		/// <param name="uData"></param>
		public void WriteFloat(float uData)
		{
			byte[] temp = BitConverter.GetBytes(uData);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			WriteBytes(temp);
		}
		/// <summary>
		/// 写入短整型
		/// </summary>
		/// <param name="uData"></param>
		public void WriteShort(short uData)
		{
			byte[] temp = BitConverter.GetBytes(uData);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			WriteBytes(temp);
		}
		/// <summary>
		/// 写入布尔型
		/// </summary>
		/// <param name="uData"></param>
		public void WriteBool(bool uData)
		{
			// A bool is a single byte, 1 or 0, so the reversal has no effect.
			byte[] temp = BitConverter.GetBytes(uData);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			WriteBytes(temp);
		}

		//------------------------------------
		//读取处理函数，每种客户端可能不同，需要重载
		//------------------------------------
		/// <summary>
		/// 获取协议
		/// </summary>
		/// <param name="MSG"></param>
		public short GetProtocol(byte[] MSG)
		{
			// Stores the array and reads the 6-byte header from the cursor, which is at offset 0
			// only on a fresh instance. Later Get calls continue right after the header.
			_ReceiveMsg = MSG;
			_ProtocolHeader.Protocol = GetShort();
			_ProtocolHeader.Act  = GetInt();
			return _ProtocolHeader.Protocol;
		}
		/// <summary>
		/// 获取协议动作
		/// </summary>
		public int GetAct()
		{
			// Returns the act captured by the last GetProtocol or WriteProtocol call.
			return _ProtocolHeader.Act;
		}
		/// <summary>
		/// 获取字节数组
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		public byte[] GetBytes(int length)
		{
			byte[] temp = new byte[length];
			// Array.Copy throws if fewer than length bytes remain past the cursor, and the cursor
			// only advances after a successful copy.
			Array.Copy(_ReceiveMsg, _ReceiveLength, temp, 0, length);
			_ReceiveLength += length;
			return temp;
		}

		/// <summary>
		/// 读取字符串
		/// </summary>
		/// <param name="length"></param>
		/// <returns></returns>
		public string GetString(int length)
		{
			// The length is in bytes, two per UTF-16 unit, so a 3-character string needs
			// GetString(6).
			string s = Encoding.Unicode.GetString(GetBytes(length));
			char[] charArray = s.ToCharArray();
			string s1 = new string(charArray,0,charArray.Length);
			return s1;
		}
		/// <summary>
		/// 读取整型
		/// </summary>
		/// <returns></returns>
		public int GetInt()
		{
			int i;
			
			// This mirrors WriteInt: on little-endian hosts the four bytes are copied out and
			// reversed before conversion, while on big-endian hosts they convert in place.
			if (BitConverter.IsLittleEndian)
			{
				byte[] temp = new byte[4];
				Array.Copy(_ReceiveMsg, _ReceiveLength, temp, 0, 4);
				Array.Reverse(temp);
				i = BitConverter.ToInt32(temp, 0);
				
			}else{
				i = BitConverter.ToInt32(_ReceiveMsg, _ReceiveLength);
			}
			
			_ReceiveLength += 4;
			return i;
		}
		/// <summary>
		/// 读取短整型
		/// </summary>
		/// <returns></returns>
		public short GetShort()
		{
			short i;
			if (BitConverter.IsLittleEndian)
			{
				byte[] temp = new byte[2];
				Array.Copy(_ReceiveMsg, _ReceiveLength, temp, 0, 2);
				Array.Reverse(temp);
				i = BitConverter.ToInt16(temp, 0);
			}else{
				i = BitConverter.ToInt16(_ReceiveMsg, _ReceiveLength);
			}
			
			_ReceiveLength += 2;
			return i;
		}
		/// <summary>
		/// 读取布尔型
		/// </summary>
		/// <returns></returns>
		public bool GetBool()
		{
			// Any nonzero byte reads as true.
			bool i = BitConverter.ToBoolean(_ReceiveMsg, _ReceiveLength);
			_ReceiveLength += 1;
			return i;
		}
		/// <summary>
		/// 读取浮点型
		/// </summary>
		/// <returns></returns>
		public float GetFloat()
		{
			float i;
			if (BitConverter.IsLittleEndian)
			{
				byte[] temp = new byte[4];
				Array.Copy(_ReceiveMsg, _ReceiveLength, temp, 0, 4);
				Array.Reverse(temp);
				i = BitConverter.ToSingle(temp, 0);
			}else{
				i = BitConverter.ToSingle(_ReceiveMsg, _ReceiveLength);
			}
			_ReceiveLength += 4;
			return i;
		}

		//--------------------------------------------------------------------------------
		//get set函数
		//--------------------------------------------------------------------------------
		public long MsgLength
		{
			// Counts bytes written, not read, so it stays 0 on a packet that has only been parsed.
			get { return _MsgLength; }
		}
		public List<byte> MsgList
		{
			// Returns the live list, not a copy, so the parser sees everything written up to the
			// moment Encode is called.
			get { return _MsgList; }
		}
	}
}
