/*
 * Wraps a TCP socket with asynchronous connect and receive and reports results through events.
 * Connect opens an IPv4 or IPv6 socket depending on a global setting, starts BeginConnect and
 * polls a 15-second timeout each frame through Main.updateEvent. On success the connect callback
 * raises onConnect(true) and starts a receive loop. Each completed read is passed to onData before
 * the next read starts, and a zero-byte read raises onDisconnect. A static id, bumped by every
 * Connect, tags each state object so that callbacks from an earlier socket are ignored.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using RenvoVio.BaseCom;
using PelleVex;

namespace Chat.Net
{
    /// <summary>
    /// Per-operation state carried through the async calls: the socket, the connection id it
    /// belongs to, a 1024-byte read buffer and a list collecting that read's bytes.
    /// </summary>
    public class StateObject
    {
        //the id of socket
        public int sockerid;

        // Client socket.
        public Socket workSocket = null;
        // Size of receive buffer.
        public const int bufferSize = 1024;
        // Receive buffer.
		public byte[] buffer = new byte[bufferSize];
		/// <summary>
		/// Receive creates a fresh instance for every read, so this list holds only one read's
		/// bytes when onData gets it.
		/// </summary>
		public List<byte> list = new List<byte>();
    }
	public class UnitySocket {
        //new callback with bool
		public delegate void ConnectHandler(bool success);
		public event ConnectHandler onConnect;

		public delegate void DataHandler(byte[] data);
		public event DataHandler onData;
        
		public delegate void ErrorHandler(Exception e);
		public event ErrorHandler onError;

		public delegate void DisconnectHandler();
		public event DisconnectHandler onDisconnect;

        //instance of state object
		StateObject socketObject;

	    //flag of connect result
	    bool IsConnectionSuccessful = false;
        //flag of connect time
	    float currentConnectTime = 0.0f;
        //connect timeout value
        float connecttimeOutTime = 15.0f;
        //the id of scoket
        static int currentSockerId = 0;

		public void Connect(string ip, int port){
			try {
				string hostName = ip;
				UnityEngine.Debug.Log("Connect RenvoVio.BaseCom.GlobalVar.NetIsIpV6() = " + RenvoVio.BaseCom.GlobalVar.NetIsIpV6());
				socketObject = new StateObject();
                // Each Connect gets a new id; callbacks still carrying an older id return without
                // raising events.
                currentSockerId++;
                //set  the id to state object
                socketObject.sockerid = currentSockerId;
				if (RenvoVio.BaseCom.GlobalVar.NetIsIpV6())
				{
					socketObject.workSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
				}
				else
				{
					socketObject.workSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				}
				
				// Parse accepts only a literal address, not a host name. A failure lands in the
				// catch and is reported as onConnect(false).
				IPAddress address = IPAddress.Parse (hostName);
				IPEndPoint iep = new IPEndPoint(address, port);
				// Asks Unity to fetch the socket policy from port 843 of the same host before
				// connecting.
				UnityEngine.Security.PrefetchSocketPolicy(ip, 843);
				IsConnectionSuccessful = false;
				socketObject.workSocket.BeginConnect(iep, new AsyncCallback(ConnectCallback), socketObject);
			    //start count time 
			    currentConnectTime = UnityEngine.Time.time;
			    // Removing before adding keeps a single subscription even when Connect is called
			    // again before the previous timeout check has ended.
			    Main.updateEvent -= CheckConnectTimeOut;
			    Main.updateEvent += CheckConnectTimeOut;
			} 
			catch
			{
				onConnect(false);
			}
		}

        //chekc the time that connect spend
	    private void CheckConnectTimeOut()
	    {
	        // Uses Unity game time, so the 15 seconds are counted from the Time.time value that
	        // Connect stored.
	        if (UnityEngine.Time.time - currentConnectTime > connecttimeOutTime)
            {
                if (!IsConnectionSuccessful)
                {
                    try
                    {
                        //disconnect socket
                        Disconnect();
                        onConnect(false);
                    }
                    catch
                    {

                    }
                }
	            // Once the limit has passed, the check unsubscribes itself whether or not the
	            // connection succeeded.
	            Main.updateEvent -= CheckConnectTimeOut;
	        }
	    }

		private void ConnectCallback(IAsyncResult result){
			// Retrieve the socket from the state object.
			StateObject state = (StateObject)result.AsyncState;
			try
			{
			    IsConnectionSuccessful = false;
                //if sockerid is no equals current socker id
                if (state.sockerid != currentSockerId)
                {
                    //just return
                    return;
                }

                // Complete the connection.

				Socket	handler = state.workSocket;
				// EndConnect throws if the connection failed, which routes control to the catch
				// and to onConnect(false).
				handler.EndConnect(result);

				//check if the connect is successful
				if (handler != null)
				{
				   IsConnectionSuccessful = true;
				}
			}
			catch (Exception)
			{
			    IsConnectionSuccessful = false;
				onConnect(false);
				return;
			}
			// The receive loop starts only after listeners have been told the connection
			// succeeded.
			onConnect(true);
			Receive(state);
		}

		public bool Connected
		{
			get {
				if (socketObject != null && socketObject.workSocket != null) {
					return socketObject.workSocket.Connected;
				}
				return false;
			}
		}

		public void Disconnect()
		{
			if (socketObject != null && socketObject.workSocket != null) {
				try {
					//close socket
					socketObject.workSocket.Close();
				}
				catch (Exception)
				{

				}
				// Clearing the reference makes Connected false and turns Send into a no-op until
				// the next Connect.
				socketObject.workSocket = null;
			}
		}

	    //send data to server
		public void Send(byte[] data){
			try
			{
				if (socketObject != null && socketObject.workSocket != null)
				{
                    //send data
                    socketObject.workSocket.Send(data);
				}
			}
			catch (Exception e) {
				// Send is synchronous, and any socket error is reported through onError instead of
				// being thrown.
				onError(e);
			}
		}

        //Receive data from server
		public void Receive(StateObject state){
			try {
                StateObject newState= new StateObject();
                newState.workSocket = state.workSocket;
                // The new state carries the same socket and id, but a fresh buffer and an empty
                // list.
                newState.sockerid = state.sockerid;
                //if sockerid is equals current socker id
                if (state.sockerid == currentSockerId)
                {
                    //receive data from server
                    socketObject.workSocket.BeginReceive(newState.buffer, 0, StateObject.bufferSize, 0, new AsyncCallback(ReceiveCallback), newState);
                }
			} catch (Exception e) {
				onError(e);
			}
		}

        //call this function when new data received 
		private void ReceiveCallback(IAsyncResult result){
			try {
				StateObject state = (StateObject)result.AsyncState;
				Socket handler = state.workSocket;
                //if sockerid is no equals current socker id
                if (state.sockerid != currentSockerId)
                {
                    //just return
                    return;
                }
			    if (handler == null)
			    {
					onDisconnect();
			        return;
			    }

				// Read data from the remote device.
				int bytesRead = 0;
				// A return of 0 means the remote side closed the connection, which raises
				// onDisconnect and ends the loop.
				bytesRead = handler.EndReceive(result);
				if (bytesRead > StateObject.bufferSize)
				{
					state.list.AddRange(state.buffer);
					handler.BeginReceive(state.buffer, 0, StateObject.bufferSize, 0, new AsyncCallback(ReceiveCallback), state);
				}
				else if (bytesRead > 0)
				{
					// Only the first bytesRead bytes of the buffer were filled, so just those are
					// handed to onData before the next read is started.
					byte[] cache = new byte[bytesRead];
					Array.Copy(state.buffer, cache, bytesRead);
					state.list.AddRange(cache);
					onData(state.list.ToArray());
					Receive(state);
				}else{
					onDisconnect();
				}
			} catch (Exception e) {
				// Errors are logged and reported through onError, and no further read is started
				// after an exception.
				GAChatproxy.Func_AddLog("Error ReceiveCallback : "+e.ToString());
				onError(e);
			}
		}
	}
}
