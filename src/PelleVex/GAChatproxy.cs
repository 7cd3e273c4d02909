/*
 * Keeps a voice-chat socket session running as a PureMVC proxy. Socket callbacks pass raw bytes to
 * a packet parser, which queues complete packets under a lock, and Main's update tick drains that
 * queue and dispatches each packet by protocol. The same tick joins the room after a connect,
 * sends a heartbeat after 10 seconds without sending, drops the link after 30 seconds without
 * receiving, and asks for a reconnect 3 seconds after a failure. Func_Init must run first, since
 * it creates the socket and subscribes the tick, and Func_Connect creates the parser that sending
 * and receiving depend on.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace PelleVex
{
	[Hotfix]
	public class GAChatproxy :PureMVC.Patterns.Proxy
	{
		/// <summary>
		/// Name passed to the base constructor when the proxy is created.
		/// </summary>
		public const string NAME = "Chatproxy";

		private Chat.Net.UnitySocket socketVar;

		private Chat.Net.NetPacketParser parserVar;

		/// <summary>
		/// Shared by the parser callback and Update, so every access locks on this list.
		/// </summary>
		private List<byte[]> receivedDataVar = new List<byte[]>();

		private float timeoutVar = 0f;

		/// <summary>
		/// Time of the last send; Func_Send resets it, so a heartbeat goes out only after 10
		/// seconds with no outgoing packet.
		/// </summary>
		private float heartVar = 0f;

		private bool heartCallbackVar = false;

		private int heartCountVar = 1;

		/// <summary>
		/// Gate for Update: when false the tick does nothing at all, including reconnects.
		/// </summary>
		public bool inFriendtableVar = false;

		public List<AudioClip> audioclipListVar;

		public List<byte[]> myDataVar = new List<byte[]>();

		public AudioSource audioSourceVar;

		public AudioSource audioSource0Var;

		public AudioSource audioSource1Var;

		public AudioSource audioSource2Var;

		public AudioSource audioSource3Var;

		public AudioSource audioSource4Var;

		public List<AudioSource> lAudioVar = new List<AudioSource>();

		public AudioClip recordClipVar;

		public int sampleVar;

		public int deviceFreqMaxVar;

		public int deviceFreqMinVar;

		public float inputGainVar = 1f;

		public float outputGainVar = 2f;

		public bool isSendRecordVar = true;

		public static List<string> exceptionMsgsVar = new List<string>();

		public string deviceNameVar = string.Empty;

		/// <summary>
		/// Set by a successful connect callback and consumed once by Update, so the join
		/// notification is sent from the update tick.
		/// </summary>
		public bool joinRoomVar = false;

		/// <summary>
		/// Time the last packet was drained; zero keeps the 30-second watchdog off until
		/// Func_Connect first sets it.
		/// </summary>
		private float lastgetmsgtimeVar = 0f;

		public Dictionary<int, bool> CanplayVoiceVar = new Dictionary<int, bool>();

		private static object lockObjectVar = new object ();

		private float preTimeVar = 0f;

		/// <summary>
		/// Set on a failed or dropped connection; Update turns it into a reconnect attempt after 3
		/// seconds.
		/// </summary>
		private bool connectFailVar = false;

		/// <summary>
		/// Tracks the current time while no failure is pending, so the 3-second wait counts from
		/// the moment of failure.
		/// </summary>
		private float preReconnectTimeVar = 0f;

		private GAChatPlayer _chatplayer;

		public GAChatproxy() : base(NAME)
		{
		}

		/// <summary>
		/// Keeps only the newest queued packet: a queue of [A, B, C] becomes [C], and an empty
		/// queue stays empty.
		/// </summary>
		public void Func_ClearChatData()
		{
			lock (receivedDataVar)
			{
				if (receivedDataVar.Count > 0) {
					var temp = receivedDataVar [receivedDataVar.Count - 1];
					receivedDataVar.Clear ();
					receivedDataVar.Add (temp);
				}
			}
		}

		/// <summary>
		/// Users with no stored entry are allowed to speak.
		/// </summary>
		public bool Func_GetCanSpeak(int uid)
		{
			if (CanplayVoiceVar.Count > 0 && CanplayVoiceVar.ContainsKey (uid)) {
				return CanplayVoiceVar [uid];
			}
			return true;
		}

		/// <summary>
		/// The socket and its four handlers are created only once, and the tick is removed before
		/// it is added, so repeated calls do not stack handlers. A child missing at any of the
		/// audio paths makes its GetComponent call throw.
		/// </summary>
		public void Func_Init()
		{
			if (socketVar == null) {
				socketVar = new Chat.Net.UnitySocket ();
				socketVar.onConnect += Func_OnConnected;
				socketVar.onData += Func_OnReceiveData;
				socketVar.onError += Func_OnError;
				socketVar.onDisconnect += Func_OnDisconnect;
			}
			inFriendtableVar = true;
			connectFailVar = false;
			CanplayVoiceVar.Clear ();
			audioclipListVar = new List<AudioClip> ();
			audioSourceVar = Main.instance.common.transform.Find ("Audio/audioRecord").GetComponent<AudioSource> ();
			audioSource0Var = Main.instance.common.transform.Find ("Audio/audioPlay0").GetComponent<AudioSource> ();
			audioSource1Var = Main.instance.common.transform.Find ("Audio/audioPlay1").GetComponent<AudioSource> ();
			audioSource2Var = Main.instance.common.transform.Find ("Audio/audioPlay2").GetComponent<AudioSource> ();
			audioSource3Var = Main.instance.common.transform.Find ("Audio/audioPlay3").GetComponent<AudioSource> ();
			audioSource4Var = Main.instance.common.transform.Find ("Audio/audioPlay4").GetComponent<AudioSource> ();
			Main.updateEvent -= this.Update;
			Main.updateEvent += this.Update;
			// After the loop deviceNameVar names the last listed device; with no devices it keeps
			// its earlier value.
			string[] array = Microphone.devices;
			for (int i = 0; i < array.Length; i++) {
				string name = array [i];
				Microphone.GetDeviceCaps (deviceNameVar, out deviceFreqMinVar, out deviceFreqMaxVar);
				deviceNameVar = name;
			}
			lAudioVar.Clear();
			lAudioVar.Add(audioSource0Var);
			lAudioVar.Add(audioSource1Var);
			lAudioVar.Add(audioSource2Var);
			lAudioVar.Add(audioSource3Var);
			lAudioVar.Add(audioSource4Var);
		}

		/// <summary>
		/// Until Func_Init resubscribes, no packets are drained, no heartbeats are sent and no
		/// reconnects happen.
		/// </summary>
		public void Func_StopUpdate()
		{
			connectFailVar = false;
			Main.updateEvent -= this.Update;
		}

		public static void Func_AddLog(string msg)
		{
		}

		private void Update()
		{
			if (!inFriendtableVar) {
				return;
			}
			try
			{
				// Draining first refreshes lastgetmsgtimeVar before the watchdog below reads it.
				Func_CheckReceivedData();
				if(Connected)
				{
					if(joinRoomVar)
					{
						joinRoomVar = false;
						Func_StartJoinRoom();
					}

					//消息30秒没有返回则断线重连
					if (lastgetmsgtimeVar > 0 && Time.time - lastgetmsgtimeVar > 30)
					{
						lastgetmsgtimeVar = Time.time;
						preTimeVar = lastgetmsgtimeVar;
						preReconnectTimeVar = lastgetmsgtimeVar;
						Func_Disconnect(false);
						return;
					}

					// An end score from the friend table ends the session for good, because
					// Func_Disconnect(true) clears inFriendtableVar.
					var endsocore = RenvoVio.BaseCom.FriendTable.GetFriendEndScore();
					if(endsocore != null)
					{
						Func_Disconnect(true);
					}

					if(Time.time - heartVar >= 10)
					{
						var data = new Chat.Net.NetPacket();
						data.WriteProtocol((short)ChatProtocol.CLIENT_TO_SERVER_HEART);
						Func_Send(data);
					}
				}

				// A failure raised during this tick, such as by the watchdog, still waits 3
				// seconds, because preReconnectTimeVar was just set.
				if(connectFailVar)
				{
					if (Time.time - preReconnectTimeVar > 3)
					{
						connectFailVar = false;
						Func_ReConnect();
						preReconnectTimeVar = Time.time;
					}
				}
				else
				{
					preReconnectTimeVar = Time.time;
				}
			}
			catch {
			}
		}

		/// <summary>
		/// On failure the tick schedules a retry; on success it sends the join request.
		/// </summary>
		private void Func_OnConnected(bool success)
		{
			connectFailVar = !success;
			joinRoomVar = success;
		}

		private void Func_StartJoinRoom()
		{
			this.SendNotification ("joinchatroom",new GAChatPack(chatplayer.uid, chatplayer.roomid, chatplayer.key, chatplayer.gid, chatplayer.sitounnt));
		}

		/// <summary>
		/// Connects only when the game client link is up and the chat socket is down, with a fresh
		/// parser each attempt. Stamping lastgetmsgtimeVar arms the watchdog, so a server that
		/// stays silent is dropped after 30 seconds. If the game link is down, a retry is flagged
		/// instead; if the socket is already connected, nothing happens.
		/// </summary>
		public void Func_Connect(string ip, int port)
		{
			if(RenvoVio.BaseCom.GameClient.IsConnectionOk() && !socketVar.Connected)
			{
				socketVar.Disconnect();

				parserVar = new Chat.Net.NetPacketParser();
				parserVar.onDataParsed -= Func_OnDataParsed;
				parserVar.onDataParsed += Func_OnDataParsed;

				socketVar.Connect(ip, port);
				lastgetmsgtimeVar = Time.time;
			}
			else if(!socketVar.Connected)
			{
				connectFailVar = true;
			}
		}

		/// <summary>
		/// The parser gathers complete packets and hands them back through Func_OnDataParsed.
		/// </summary>
		private void Func_OnReceiveData(byte[] data)
		{
			parserVar.Decode (data);
		}

		public bool Connected
		{
			get
			{
				if (socketVar != null) {
					return socketVar.Connected;
				}
				return false;
			}
		}

		/// <summary>
		/// true ends the session without retry; false flags a failure so Update reconnects after 3
		/// seconds.
		/// </summary>
		public void Func_Disconnect(bool connect)
		{
			if(socketVar != null)
			{
				socketVar.Disconnect();
			}
			connectFailVar = !connect;

			if (connect)
			{
				inFriendtableVar = false;
			}
		}

		/// <summary>
		/// Needs Func_Connect to have created the parser.
		/// </summary>
		public void Func_Send(Chat.Net.NetPacket data)
		{
			heartVar = Time.time;
			socketVar.Send ( parserVar.Encode (data));
		}

		private void Func_OnDataParsed(byte[] data)
		{
			lock (receivedDataVar)
			{
				receivedDataVar.Add (data);
			}
		}

		/// <summary>
		/// Each tick drains the whole queue, and every packet, even one with an unknown protocol,
		/// refreshes the watchdog time. Fields are read in order after GetProtocol.
		/// </summary>
		private void Func_CheckReceivedData()
		{
			lock (receivedDataVar)
			{
				while (receivedDataVar.Count > 0)
				{
					lastgetmsgtimeVar = Time.time;
					byte[] value = receivedDataVar[0];
					receivedDataVar.RemoveAt(0);
					Chat.Net.NetPacket data = new Chat.Net.NetPacket();
					short protocol = data.GetProtocol(value);
					switch (protocol)
					{
					case (short)ChatProtocol.SERVER_TO_CLIENT_SEND_MSG:
						int msgLen = data.GetInt();
						var msg = data.GetString(msgLen);
						break;
					// The packet is forwarded as the body of the playchatcontent notification.
					case (short)ChatProtocol.SERVER_TO_CLIENT_SEND_VOICE:
						this.SendNotification("playchatcontent",data);
						break;
					case (short)ChatProtocol.SERVER_TO_CLIENT_JOIN_ROOM:
						string text5 = string.Empty;
						short joinResult = data.GetShort();
						// A failed join drops the link and flags a retry.
						if(joinResult == (short)ChatResult.Success)
						{
							int joinPlayer = data.GetInt();
							text5 += "player :" + joinPlayer + "join room\n";
							int num = data.GetInt();
							text5 = text5 + "current room player count is " + num;
							if (num != 0)
							{
								text5 += " and they are : \n";
							}
							for (int i = 0; i < num; i++)
							{
								text5 += "player:" + data.GetInt() + " , ";
							}
						}
						else
						{
							Func_Disconnect(false);
						}
						break;
					case (short)ChatProtocol.SERVER_TO_CLIENT_LEAVE_ROOM:
						string text13 = string.Empty;
						int leavePlayer = data.GetInt();
						text13 += "player :" + leavePlayer + "leave room\n";
						int num5 = data.GetInt();
						text13 = text13 + "current room player count is " + num5;
						if (num5 != 0)
						{
							text13 += " and they are : \n";
						}
						for (int j = 0; j < num5; j++)
						{
							text13 += "player:" + data.GetInt() + " , ";
						}
						break;
					// Heartbeat reply from the server.
					case (short)ChatProtocol.SERVER_TO_CLIENT_HEART:
						heartCountVar = 1;
						heartCallbackVar = true;
						break;
					default:
						break;
					}
				}
			}
		}

		/// <summary>
		/// Socket errors and disconnects are both treated as failures, so Update retries after 3
		/// seconds.
		/// </summary>
		private void Func_OnError(System.Exception e)
		{
			Func_Disconnect(false);
		}

		private void Func_OnDisconnect()
		{
			Func_Disconnect(false);
		}

		/// <summary>
		/// Only sends a request; the handler of connectchatserver does the actual connecting.
		/// </summary>
		private void Func_ReConnect()
		{
			if(!Main.instance.GetStopUpdateValue)
			{
				this.SendNotification ("connectchatserver");
			}
		}

		public void Func_SendJunkData(byte[] data)
		{
			socketVar.Send (data);
		}

		public GAChatPlayer chatplayer
		{
			get
			{
				return _chatplayer;
			}
			set
			{
				_chatplayer = value;
			}
		}

		public void Func_SetOtherSoundEnable(bool flag)
		{
			// Saved volumes (default 1) come back only while the microphone is not recording;
			// false mutes both channels.
			if (flag) {
				bool bRecording = Microphone.IsRecording (deviceNameVar);
				if (!bRecording)
				{
					GAAudioClipManager.Instance.SetBKSoundVal(PlayerPrefs.GetFloat("SetVoiceMediatorbg",1f));
					GAAudioClipManager.Instance.SetSoundVal(PlayerPrefs.GetFloat("SetVoiceMediatoreffect",1f));
				}
			} else {
				GAAudioClipManager.Instance.SetBKSoundVal(0);
				GAAudioClipManager.Instance.SetSoundVal(0);
			}
		}

		public void Func_SetChatingValue(bool flag)
		{
			inFriendtableVar = flag;
		}
	}

	/// <summary>
	/// Credentials used to build the join request in Func_StartJoinRoom.
	/// </summary>
	public class GAChatPlayer
	{
		public int uid;

		public int roomid;

		public string key;
		public string gid;
		public short sitounnt;

		public GAChatPlayer(int _id , int _rid , string _key , string _gid,short _sitecount)
		{
			uid = _id;
			roomid = _rid;
			key = _key;
			gid = _gid;
			sitounnt = _sitecount;
		}
	}

	/// <summary>
	/// Fields a constructor does not set keep their defaults: empty strings, zero counts and
	/// canPlayVoice true.
	/// </summary>
	public class GAChatPack
	{
		public int userId;

		public int roomId;

		public string gameid = string.Empty;

		public string key = string.Empty;
		public short siteCount;

		public bool canPlayVoice = true;

		public GAChatPack(int uid, int rid,string gid,string _key,short count)
		{
			userId = uid;
			roomId = rid;
			key = _key;
			gameid = gid;
			siteCount = count;
		}

		public GAChatPack(int uid,int rid)
		{
			userId = uid;
			roomId = rid;
		}

		public GAChatPack(int uid,bool canplay)
		{
			userId = uid;
			canPlayVoice = canplay;
		}
	}
}
