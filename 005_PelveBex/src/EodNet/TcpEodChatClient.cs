/*
 * Implements a TCP client that talks to one server at a time: the address in mStateServerIP, the
 * one in mChatMasterIP, or a per-channel server from mChatServers. Every message on the wire
 * starts with a 4-byte length, and each reply is dispatched by the protocol id that follows that
 * length. The Rq methods build a request with Packet, call Begin first when the reply should come
 * from a different server, and queue the bytes through Send; SendCallback chains further sends
 * until the shared write buffer is empty. Connecting starts a read loop on socket callback
 * threads. In that loop, ReceiveCallback reassembles packets in mReadBuffer, ProcessRecv finds the
 * handler that InitHandler registered, and each H_ handler parses fields in a fixed order before
 * passing the result to an overridable vf hook. Handlers also keep mChatServers, mChannels and
 * mChannelUsers current, and the state, server-list, channel-info and SC_PING handlers close the
 * connection with End once their reply has arrived.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

namespace EodNet
{
	public class TcpEodChatClient
    {
        /// <summary>
        /// The one connection the client sends on. Begin replaces it, End closes it and sets it to
        /// null, and every Rq method writes to it, so moving to another server means leaving the
        /// previous one.
        /// </summary>
        protected Socket mSocket = null;		

		/// <summary>
		/// mReadPos counts bytes buffered in mReadBuffer that have not been dispatched yet.
		/// mWritePos counts bytes in mWriteBuffer that EndSend has not yet confirmed. Begin resets
		/// both.
		/// </summary>
		private int mReadPos = 0;
        private int mWritePos = 0;
		/// <summary>
		/// Reassembly area for incoming packets, 100 × max_packet_size bytes. Its size is fixed,
		/// and a read that would overflow it ends the connection.
		/// </summary>
		private byte[] mReadBuffer = new byte[StateObject.max_packet_size * 100];
		/// <summary>
		/// Outgoing queue. It starts at the same size as the read buffer, and Send replaces it with
		/// a larger array when a packet does not fit.
		/// </summary>
		private byte[] mWriteBuffer = new byte[StateObject.max_packet_size * 100];
		/// <summary>
		/// Guards mWriteBuffer and mWritePos between Send, which runs on the caller's thread, and
		/// SendCallback, which runs on a socket thread.
		/// </summary>
		private readonly object mWriteLock = new object();

		private bool mSynchronousConnect = false;
		private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent sendDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);
        private delegate void Handler(ref byte[] data);
        /// <summary>
        /// Dispatch table indexed directly by the protocol id at byte offset 4 of each packet. A
        /// packet whose slot is empty is dropped without notice.
        /// </summary>
        private Handler[] mHandlers = new Handler[100000];
        public TcpEodChatClient()
        {
            InitHandler();
        }
        /// <summary>
        /// Size of the scratch buffer handed to each outgoing Packet.
        /// </summary>
        public int mMaxPacketSize = 8192;

        public string mChatMasterIP;
        public int mChatMasterPort;
        WelraRel.ChatUserInfo mChatUserInfo;
        public int mChannelNo;

        public string mStateServerIP;
        public int mStateServerPort;

        /// <summary>
        /// Filled by H_SC_CHAT_SERVER_LIST. GetChatServerByChannelNo searches it in list order, and
        /// RqChannelInfo visits each entry.
        /// </summary>
        public System.Collections.Generic.LinkedList<WelraRel.ChatServerInfo> mChatServers = new LinkedList<WelraRel.ChatServerInfo>();
        /// <summary>
        /// Maps a channel number to its latest ChannelInfo, merged across every server's
        /// SC_CHANNEL_INFO reply. Nothing in this class clears it.
        /// </summary>
        public Dictionary<int, WelraRel.ChannelInfo> mChannels = new Dictionary<int, WelraRel.ChannelInfo>();
		/// <summary>
		/// The server the current chat connection is meant for. RqJoinChannel compares against it
		/// to decide whether to reconnect, and RqPingChatServer overwrites it, possibly with null.
		/// </summary>
		public WelraRel.ChatServerInfo mChatServerInfo = new WelraRel.ChatServerInfo();

        /// <summary>
        /// Users of the joined channel keyed by nick. It holds the same ChatUserInfo objects that
        /// H_SC_USER_MOVE and H_SC_USER_SET_USER_STATE update in place, and it is cleared by End,
        /// by channel join and by channel leave.
        /// </summary>
        public Dictionary<string, WelraRel.ChatUserInfo> mChannelUsers = new Dictionary<string, WelraRel.ChatUserInfo>();

        #region events....
        /// <summary>
        /// Overridable hooks, empty here. The handlers below call them from socket callback
        /// threads, so an override whose work needs a specific thread has to hand that work over
        /// itself.
        /// </summary>
        public virtual void vfConnect() { }
        public virtual void vfDisconnect() { }
        public virtual void vfPing(WelraRel.RP_PING rp) { }
        public virtual void vfEcho(WelraRel.RP_ECHO rp) { }

        //for server state....
        public virtual void vfServerState(WelraRel.RP_SC_SERVER_STATE rp) { }
        public virtual void vfChatServerList(WelraRel.RP_SC_CHAT_SERVER_LIST rp) { }

        //for chat....
        public virtual void vfChannelJoin(WelraRel.RP_SC_CHANNEL_JOIN rp) { }
        public virtual void vfChannelJoinUser(WelraRel.RP_SC_CHANNEL_JOIN_USER rp) { }
        public virtual void vfChannelLeave() { }
        public virtual void vfChannelLeaveUser(WelraRel.RP_SC_CHANNEL_LEAVE_USER rp) { }
        public virtual void vfChannelChat(WelraRel.RP_SC_CHANNEL_CHAT rp) { }
        public virtual void vfWhisper(WelraRel.RP_SC_WHISPER rp) { }
        /// <summary>
        /// Receives the mChannels field itself by reference rather than a copy, so changes the
        /// override makes persist in the client.
        /// </summary>
        public virtual void vfChannelInfo(ref Dictionary<int, WelraRel.ChannelInfo> channels) { }
        public virtual void vfUserMove(WelraRel.RP_SC_USER_MOVE rp) { }
        public virtual void vfUserData(WelraRel.RP_SC_USER_DATA rp) { }
        public virtual void vfPartyInvite(WelraRel.RP_SC_PARTY_INVITE rp) { }
        public virtual void vfOccupationInvite(WelraRel.RP_SC_OCCUPATION_INVITE rp) { }
        public virtual void vfSetUserState(WelraRel.RP_SC_SET_USER_STATE rp) { }
        public virtual void vfUserSetUserState(WelraRel.RP_SC_USER_SET_USER_STATE rp) { }
        public virtual void vfUserState(WelraRel.RP_SC_USER_STATE rp) { }
        public virtual void vfSendSystemMsg(WelraRel.RP_SC_SEND_SYSTEM_MSG rp) { }
        public virtual void vfGuildChat(WelraRel.RP_SC_GUILD_CHAT rp) { }
        public virtual void vfSystemMsg(WelraRel.RP_SC_SYSTEM_MSG rp) { }
        public virtual void vfNotifyMsg(WelraRel.RP_SC_NOTIFY_MSG rp) { }

        public virtual void vfSystemBlockUser(WelraRel.RP_SC_SYSTEM_BLOCK_USER rp) { }

		#endregion

        #region begin/end....
        /// <summary>
        /// Opens a fresh connection and blocks until the connect attempt finishes. True means the
        /// attempt ran to completion, not that it succeeded; WaitConnect or the
        /// vfConnect/vfDisconnect hooks tell which. It returns false only when creating the socket
        /// or starting the connect throws.
        /// </summary>
        public bool Begin(string ip, int port)
        {
            try
            {
				// Both queues start empty for the new connection; stale bytes past these positions
				// are overwritten before they are read.
				mReadPos = 0;
				mWritePos = 0;
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // OS-level buffers of 100000 bytes for sending and 200000 for receiving. They are
                // separate from mWriteBuffer and mReadBuffer.
                mSocket.SendBufferSize = 100000;
                mSocket.ReceiveBufferSize = 200000;

				// The socket travels as AsyncState so that ConnectCallback finishes the attempt on
				// the socket that started it, even if mSocket has been replaced since.
				IAsyncResult task = mSocket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), mSocket);
				// The wait handle is signalled when the connect completes, but ConnectCallback may
				// still be running, so vfConnect can fire after Begin has returned.
				task.AsyncWaitHandle.WaitOne();

				return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Clears the channel roster and closes the socket, ignoring close errors; with no
        /// connection it only clears the roster. A read still pending on the closed socket
        /// typically ends in an error, which ReceiveCallback reports through vfDisconnect.
        /// </summary>
        public void End()
        {
            mChannelUsers.Clear();
            if (mSocket != null)
            {
                try
                {
                    mSocket.Close();
                }
                catch (Exception)
                {

                }
                mSocket = null;
            }

        }
        #endregion....

		/// <summary>
		/// Polls every millisecond for about 3 seconds of Environment.TickCount and returns true as
		/// soon as mSocket reports Connected.
		/// </summary>
		public bool WaitConnect() {
			int timeout = 3 * 1000;
			int now = Environment.TickCount;
			while (true) {
                // The deadline is measured from the tick taken once before the loop. For example,
                // if the loop started at 5000 it gives up once TickCount passes 8000.
                if (now + timeout < Environment.TickCount) {
					break;
				}
				Thread.Sleep(1);
				if (mSocket.Connected) {
					return true;
				}
			}
			return false;
		}

		#region connect....
        /// <summary>
        /// Completes the connect on a socket thread. On success it reports vfConnect before arming
        /// the first read, so for this connection the hook comes before any packet handler. Any
        /// failure closes the socket and reports vfDisconnect instead.
        /// </summary>
        void ConnectCallback(IAsyncResult ar)
        {
			Thread.Sleep(1);
            try
            {
				Socket s = (Socket)ar.AsyncState;
                s.EndConnect(ar);
                OnConnect();
                Receive(s);
            }
            catch (Exception)
            {
                Socket s = (Socket)ar.AsyncState;
                s.Close();
                OnDisconnect();
            }
        }
        #endregion

        #region receive....
        /// <summary>
        /// Arms one asynchronous read of at most max_packet_size bytes on s into a fresh StateObject.
        /// ReceiveCallback calls this again after each chunk, which keeps the loop going.
        /// </summary>
        void Receive(Socket s)
        {
            try
            {
                StateObject state = new StateObject();
                state.workSocket = s;
                s.BeginReceive(state.buffer, 0, StateObject.max_packet_size, 0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception)
            {
                return;
            }
        }
		/// <summary>
		/// Runs on a socket thread for each completed read. It appends the chunk to mReadBuffer,
		/// splits out every complete length-prefixed packet, dispatches each through ProcessRecv,
		/// and then arms the next read.
		/// </summary>
		void ReceiveCallback(IAsyncResult ar)
		{
            StateObject state = (StateObject)ar.AsyncState;
            Socket s = state.workSocket;
			int read = 0;
			try {
                // If EndReceive throws, the loop stops and the connection is reported as dropped.
                read = s.EndReceive(ar);
            } catch (Exception) {
                OnDisconnect();
                return;
            }
            // A zero-byte read means the peer closed the connection.
            if (read <= 0) {
                OnDisconnect();
                return;
            }
			// The accumulated bytes must fit in mReadBuffer. A chunk that would overflow it drops
			// the connection instead of discarding data.
			if (mReadPos + read > mReadBuffer.Length) {
				OnDisconnect();
				return;
			}
			try {
				// Handlers run while this lock is held and before the next read is armed, so a
				// slow vf hook delays everything received after it.
				lock (mReadBuffer) {
					Array.Copy(state.buffer, 0, mReadBuffer, mReadPos, read);
					mReadPos += read;
					// Loops while at least a length prefix is buffered, so one chunk can yield
					// several packets and one packet can span several chunks.
					while (mReadPos >= 4) {
						// The prefix is the total packet length, including its own 4 bytes, read
						// with BitConverter in the host's byte order.
						int packet_size = BitConverter.ToInt32(mReadBuffer, 0);
						// A length below 4 cannot cover its own prefix, so the stream can no
						// longer be split and the connection is reported as dropped.
						if (packet_size < 4) {
							OnDisconnect();
							return;
						}
						// Partial packet: stop and keep the bytes. For example, a prefix of 20
						// with only 12 bytes buffered waits for the next read.
						if (packet_size > mReadPos) {
							break;
						}
                        if (packet_size > (StateObject.max_packet_size + StateObject.max_packet_size)) {
							break;
						}
						// Each packet gets its own array, so a handler may keep it after the
						// buffer is shifted.
						byte[] data = new byte[packet_size];
						Array.Copy(mReadBuffer, 0, data, 0, packet_size);

						// Example: with mReadPos 10 and a prefix of 6, data gets bytes 0–5, the
						// remaining 4 bytes move to offset 0, and mReadPos becomes 4. The loop
						// then reads the next prefix from those 4 bytes.
						int remain = mReadPos - packet_size;
						Array.Copy(mReadBuffer, packet_size, mReadBuffer, 0, remain);
						mReadPos = remain;

						// ProcessRecv catches exceptions from parsing and handlers, so a bad
						// packet does not end this loop.
						ProcessRecv(ref data);
					}
				}
				// The next read is armed only after every complete packet has been handled. If a
				// handler called End, s is closed, and Receive's own catch ends the loop without a
				// vfDisconnect.
				Receive(s);
			} catch (Exception) {
                OnDisconnect();
				return;
			}
		}
        #endregion

        /// <summary>
        /// Thin wrappers that fire the virtual hooks. OnDisconnect is reached on connect failure,
        /// read errors, a zero-byte read, a length prefix below 4 and buffer overflow.
        /// </summary>
        public void OnConnect()
        {
            vfConnect();
        }
        public void OnDisconnect()
        {
            vfDisconnect();
        }

        /// <summary>
        /// Appends data to the pending write buffer and, when no send is in flight, starts a send of
        /// everything pending; a send in flight goes on with it from SendCallback. When
        /// the buffer is too small, it is replaced by one sized exactly to the pending bytes plus
        /// data. Socket errors from BeginSend are swallowed.
        /// </summary>
        public void Send(ref byte[] data)
        {
			lock (mWriteLock) {
				// Example: with 8 bytes of room left and a 20-byte packet, newsize is mWritePos +
				// 20 and the pending bytes are carried over. Nothing already queued is lost, but
				// the new buffer has no spare room.
				if (data.Length > mWriteBuffer.Length - mWritePos) {
					int newsize = mWritePos + data.Length;
					byte[] grown = new byte[newsize];
					Array.Copy(mWriteBuffer, 0, grown, 0, mWritePos);
					mWriteBuffer = grown;
				}
				Array.Copy(data, 0, mWriteBuffer, mWritePos, data.Length);
				mWritePos += data.Length;
				// mWritePos equals data.Length only when the queue was empty before this call,
				// which means no send is in flight. Otherwise SendCallback picks these bytes up.
				if (mWritePos > data.Length) {
					return;
				}

				try {
					mSocket.BeginSend(mWriteBuffer, 0, mWritePos, 0, new AsyncCallback(SendCallback), mSocket);
				} catch (Exception) {
				}
			}
        }
        /// <summary>
        /// Runs on a socket thread after each send completes. It drops the bytes that went out and,
        /// while any remain, starts the next send, so the chain ends only when the queue is empty.
        /// Exceptions are written to the console.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket sender = (Socket)ar.AsyncState;
                int bytesSent = sender.EndSend(ar);

				lock (mWriteLock) {
					// Example: with 100 bytes pending and 60 sent, the last 40 move to the front
					// and mWritePos becomes 40. The next send covers those 40 plus anything Send
					// appended in the meantime.
					Array.Copy(mWriteBuffer, bytesSent, mWriteBuffer, 0, (mWritePos - bytesSent));
					mWritePos = mWritePos - bytesSent;
					if (mWritePos <= 0) {
						mWritePos = 0;
					} else {
						mSocket.BeginSend(mWriteBuffer, 0, mWritePos, 0, new AsyncCallback(SendCallback), mSocket);
					}
				}
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        #region chat procol....

        /// <summary>
        /// Connects to the state server and asks for the state of the listed servers, written as a
        /// name count followed by each name. H_SC_SERVER_STATE closes the connection after the
        /// reply.
        /// </summary>
        public bool RqServerState(LinkedList<string> server_names)
        {
			if (!Begin(mStateServerIP, mStateServerPort)) {
				return false;
			}
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.LOGIN_PROTOCOL.RQ_SC_SERVER_STATE);
            p.write(server_names.Count);
            foreach (string name in server_names)
            {
                p.write(name);
            }
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }
        /// <summary>
        /// Opens a fresh connection to the chat master and sends the current TickCount, so a
        /// handler that reads it back can subtract it from the tick at arrival.
        /// </summary>
        public bool RqPingChatMaster()
        {
			if (!Begin(mChatMasterIP, mChatMasterPort)) {
				return false;
			}
            int now = Environment.TickCount;
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_PING);
            p.writeInt(now);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }
        /// <summary>
        /// Sends on whichever connection is open, without calling Begin. The body is the current
        /// tick followed by echo_data, and H_RP_ECHO reads them back in that order.
        /// </summary>
        public bool RqEchoChatMaster(byte[] echo_data)
        {
            int now = Environment.TickCount;
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_ECHO);
            p.writeInt(now);
            p.writeBinary(ref echo_data);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }

        /// <summary>
        /// Opens a fresh chat master connection and asks for the server list. H_SC_CHAT_SERVER_LIST
        /// stores the list in mChatServers and then closes the connection.
        /// </summary>
        public bool RqChatServerList()
        {
			if (!Begin(mChatMasterIP, mChatMasterPort)) {
				return false;
			}
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHAT_SERVER_LIST);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }

        /// <summary>
        /// Channel -1 selects the first listed server, or none on an empty list. Otherwise it
        /// returns the first server whose inclusive range covers the channel, or null when none
        /// does.
        /// </summary>
        public WelraRel.ChatServerInfo GetChatServerByChannelNo(int channel_no)
        {
            if (channel_no == -1 && mChatServers.Count > 0)
            {
                return mChatServers.First.Value;
            }
            foreach (WelraRel.ChatServerInfo cs in mChatServers)
            {
                // Example: with servers covering 1–50 and 51–100, channel 51 picks the second.
                // Ranges are checked in list order, so an overlapping channel goes to the earlier
                // entry.
                if (cs.mFirstChannelNo <= channel_no && channel_no <= cs.mLastChannelNo)
                {
                    return cs;
                }
            }
            return null;
        }

        /// <summary>
        /// Needs a non-empty mChatServers, so the server list request must have been answered
        /// first. It records the chosen server in mChatServerInfo but does not connect; the ping
        /// goes over the current socket.
        /// </summary>
        public bool RqPingChatServer(int channel_no)
        {
            if (mChatServers==null || mChatServers.Count<=0)
            {
                return false;
            }

            mChatServerInfo = GetChatServerByChannelNo(channel_no);
            if (mChatServerInfo == null)
            {
                return false;
            }

            int now = Environment.TickCount;
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_PING);
            p.writeInt(now);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }
        /// <summary>
        /// Reuses the open connection when it already points at the server for channel_no;
        /// otherwise it closes that connection and connects to the right server. It then sends the
        /// join request, whose field order is fixed by the wire format: channel, nick, user data,
        /// x, y, z, guild.
        /// </summary>
        public bool RqJoinChannel(int channel_no, string nick, byte[] user_data, int x, int y, int z,string guild)
        {
            WelraRel.ChatServerInfo info = GetChatServerByChannelNo(channel_no);
            if (info == null)
            {
                return false;
            }
            if (mSocket != null)
            {
                // Servers are compared by IP and port. For example, moving from channel 10 to
                // channel 60 across a 1–50 / 51–100 split triggers End and a new Begin.
                if (!mChatServerInfo.mIP.Equals(info.mIP) ||  mChatServerInfo.mPort != info.mPort)
                {
                    End();
                    mChatServerInfo = info;

					if (!Begin(mChatServerInfo.mIP, mChatServerInfo.mPort)) {
						return false;
					}
                }
            }
            else
            {
                mChatServerInfo = info;
                if (!Begin(mChatServerInfo.mIP, mChatServerInfo.mPort))
                {
                    return false;
                }
            }
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHANNELJOIN);
            p.write(channel_no);
            p.write(nick);
            p.write(ref user_data);
            p.write(x);
            p.write(y);
            p.write(z);
            // A null guild is written as an empty string, so the packet always carries a guild
            // field.
            if(guild == null)
            {
                p.write(string.Empty);
            }
            else
            {
                p.write(guild);
            }
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }
        /// <summary>
        /// The leave, chat, whisper and channel-data requests send on the connection that
        /// RqJoinChannel opened and do not connect themselves.
        /// </summary>
        public void RqLeaveChannel()
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHANNELLEAVE);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }
        public void RqChannelChat(string msg)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHANNELCHAT);
            p.writeString(msg);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }
        public void RqWhisperChat(string nick, string msg)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_WHISPER);
            p.writeString(nick);
            p.writeString(msg);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }

		public void RqChannelData(byte[] arg)
		{
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
			p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHANNEL_DATA);
            p.writeBinary(ref arg);
            p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
		}
        
        public bool RqSetUserData(WelraRel.ChatUserInfo ui)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, 0);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }

        /// <summary>
        /// Connects to each known server in turn and sends it one channel-info request; a server is
        /// skipped if Begin fails. H_SC_CHANNEL_INFO counts the replies against mChatServers.Count
        /// before it reports.
        /// </summary>
        public void RqChannelInfo()
        {
            foreach (WelraRel.ChatServerInfo cs in mChatServers)
            {
                // Each successful Begin replaces mSocket. The earlier sockets keep their own read
                // loops, started from ConnectCallback, so each server's reply still reaches
                // H_SC_CHANNEL_INFO.
                if (!Begin(cs.mIP, cs.mPort))
                {
                    continue;
                }
                byte[] buffer = new byte[mMaxPacketSize];
                Packet p = new Packet();
                p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_CHANNEL_INFO);
                p.writeFlush();
                byte[] data = p.GetWriteData();
                Send(ref data);
            }
        }

        /// <summary>
        /// Eight ints in a fixed order. H_SC_USER_MOVE reads them back as nick and guild, then
        /// these same eight values, then state and channel.
        /// </summary>
        public void RqUserMove(int x, int y, int z, int direct, int speed, int index, int atk_speed, int act_code)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_USER_MOVE);
            p.writeInt(x);
            p.writeInt(y);
            p.writeInt(z);
            p.writeInt(direct);
            p.writeInt(speed);
            p.writeInt(index);
            p.writeInt(atk_speed);
            p.writeInt(act_code);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }

        public void RqUserData(byte[] user_data)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_USER_DATA);
            p.writeBinary(ref user_data);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// Sends the party details for the invitee. H_SC_PARTY_INVITE reads the same fields, in the
        /// same order, after an error code.
        /// </summary>
        public void RqPartyInvite(string party_server_ip, int party_server_port, int party_no, int party_step, int auth_key, string nick, string invite_nick, int group)
        {
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
			p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_PARTY_INVITE);
			p.write(party_server_ip);
			p.write(party_server_port);
			p.write(party_no);
			p.write(party_step);
            p.write(auth_key);
			p.write(nick);
			p.write(invite_nick);
            p.write(group);
			p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
        }

        /// <summary>
        /// Same pattern as the party invite. H_SC_OCCUPATION_INVITE reads these six fields back in
        /// this order after an error code.
        /// </summary>
        public void RqOccupationInvite(string occupation_server_ip, int occupation_server_port, int team_no, int type, string nick, string invite_nick)
        {
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_OCCUPATION_INVITE);
            p.write(occupation_server_ip);
            p.write(occupation_server_port);
            p.write(team_no);
			p.write(type);
			p.write(nick);
			p.write(invite_nick);
			p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
        }

        public void RqSetUserState(int state)
        {
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
			p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_SET_USER_STATE);
			p.write(state);
			p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
        }

        /// <summary>
        /// Asks for the state of each nick in nicks on behalf of nick, written as a count followed
        /// by the names. H_SC_USER_STATE reads a nick, a count and that many state entries.
        /// </summary>
        public void RqUserState(string nick, LinkedList<string> nicks)
        {
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
			p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_USER_STATE);
			p.write(nick);
            p.write(nicks.Count);
            foreach (string str in nicks)
            {
                p.write(str);
            }
			p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
        }

        /// <summary>
        /// Same tick-stamped body as the other pings, but under RQ_SC_PING, sent on the current
        /// connection.
        /// </summary>
        public void RqPingCuildChatServer()
        {
			int now = Environment.TickCount;
			byte[] buffer = new byte[mMaxPacketSize];
			Packet p = new Packet();
			p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_SC_PING);
			p.writeInt(now);
			p.writeFlush();
			byte[] data = p.GetWriteData();
			Send(ref data);
        }

        public void RqGuildChat(string msg, string guild)
        {
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_GUILD_CHAT);
			p.write(msg);
			p.write(guild);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// Drops the current connection and opens one to the given address just for this message.
        /// </summary>
        public bool RqSendSystemMsg(string ip, int port, string msg, int type, int area, int condition, int scroll_direct, int scroll_speed, int scroll_repeat, int scroll_keep, int scroll_term)
        {
            End();
            if (!Begin(ip, port))
            {
                return false;
            }
            byte[] buffer = new byte[mMaxPacketSize];
            Packet p = new Packet();
            p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_SEND_SYSTEM_MSG);
            p.write(msg);
            p.write(type);
            p.write(area);
            p.write(condition);
            p.write(scroll_direct);
            p.write(scroll_speed);
            p.write(scroll_repeat);
            p.write(scroll_keep);
            p.write(scroll_term);
            p.writeFlush();
            byte[] data = p.GetWriteData();
            Send(ref data);
            return true;
        }

        /// <summary>
        /// Sends on the current connection. It returns false only when building or queueing the
        /// packet throws, because Send swallows errors from starting the socket send.
        /// </summary>
        public bool RqSendNotifyMsg(string msg, int type, int area, int condition, int scroll_direct, int scroll_speed, int scroll_repeat, int scroll_keep, int scroll_term, int channel_no)
        {
            try
            {
                byte[] buffer = new byte[mMaxPacketSize];
                Packet p = new Packet();
                p.SetWritePacket(ref buffer, WelraRel.CHAT_PROTOCOL.RQ_SEND_NOTIFY_MSG);
                p.write(msg);
                p.write(type);
                p.write(area);
                p.write(condition);
                p.write(scroll_direct);
                p.write(scroll_speed);
                p.write(scroll_repeat);
                p.write(scroll_keep);
                p.write(scroll_term);
			    p.write(channel_no);
                p.writeFlush();
                byte[] data = p.GetWriteData();
                Send(ref data);

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        
        #endregion
        #region protocol_H/L

        /// <summary>
        /// Called from the constructor. Protocol ids index the table directly, so each must lie
        /// within 0–99999. LOGIN_PROTOCOL and CHAT_PROTOCOL ids share this one table, so if two ids
        /// have the same value the later assignment wins.
        /// </summary>
        void InitHandler()
        {
            mHandlers = new Handler[100000];
            mHandlers[WelraRel.CHAT_PROTOCOL.RP_PING] = H_RP_PING;
            mHandlers[WelraRel.CHAT_PROTOCOL.RP_ECHO] = H_RP_ECHO;

            mHandlers[WelraRel.LOGIN_PROTOCOL.SC_SERVER_STATE] = H_SC_SERVER_STATE;

            mHandlers[WelraRel.CHAT_PROTOCOL.SC_PING] = H_SC_PING;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHAT_SERVER_LIST] = H_SC_CHAT_SERVER_LIST;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNELJOIN] = H_SC_CHANNEL_JOIN;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNELJOIN_USER] = H_SC_CHANNEL_JOIN_USER;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNELLEAVE] = H_SC_CHANNEL_LEAVE;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNELLEAVE_USER] = H_SC_CHANNEL_LEAVE_USER;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNELCHAT] = H_SC_CHANNEL_CHAT;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_WHISPER] = H_SC_WHISPER;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_CHANNEL_INFO] = H_SC_CHANNEL_INFO;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_USER_MOVE] = H_SC_USER_MOVE;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_USER_DATA] = H_SC_USER_DATA;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_GUILD_CHAT] = H_SC_GUILD_CHAT;

            mHandlers[WelraRel.CHAT_PROTOCOL.SC_PARTY_INVITE] = H_SC_PARTY_INVITE;

            mHandlers[WelraRel.CHAT_PROTOCOL.SC_USER_STATE] = H_SC_USER_STATE;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_OCCUPATION_INVITE] = H_SC_OCCUPATION_INVITE;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_SET_USER_STATE] = H_SC_SET_USER_STATE;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_USER_SET_USER_STATE] = H_SC_USER_SET_USER_STATE;

            mHandlers[WelraRel.CHAT_PROTOCOL.SC_SYSTEM_MSG] = H_SC_SYSTEM_MSG;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_NOTIFY_MSG] = H_SC_NOTIFY_MSG;
            mHandlers[WelraRel.CHAT_PROTOCOL.SC_SYSTEM_BLOCK_USER] = H_SC_SYSTEM_BLOCK_USER;
        }
        /// <summary>
        /// Reads the protocol id from bytes 4–7 and calls its handler with the whole packet, length
        /// prefix included. An id with no handler is dropped. An id outside the table, a packet
        /// shorter than 8 bytes, or a handler exception is logged with Unity's Debug.Log and
        /// dropped.
        /// </summary>
        void ProcessRecv(ref byte[] data)
        {
            try
            {
                int first = BitConverter.ToInt32(data, 0 * 4);
                int second = BitConverter.ToInt32(data, 1 * 4);
                if (mHandlers[second] == null)
                {
                    return;
                }
				mHandlers[second](ref data);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// Each handler below parses inside a try, swallows read errors, and then reports whatever
        /// fields were filled; a truncated packet leaves the rest at their defaults. Here mPing is
        /// the current tick minus the tick carried in the packet: read at 10045 with 10000 in the
        /// packet gives 45 ms.
        /// </summary>
        void H_RP_PING(ref byte[] data)
        {
            WelraRel.RP_PING rp = new WelraRel.RP_PING();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mPing = System.Environment.TickCount - p.readInt();
            }
            catch (Exception)
            {
            }
            vfPing(rp);
        }
        /// <summary>
        /// Same timing as H_RP_PING, followed by the echoed bytes as mBody.
        /// </summary>
        void H_RP_ECHO(ref byte[] data)
        {
            WelraRel.RP_ECHO rp = new WelraRel.RP_ECHO();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mPing = System.Environment.TickCount - p.readInt();
                rp.mBody = p.readBinary();
            }
            catch (Exception)
            {
            }
            vfEcho(rp);
        }
        /// <summary>
        /// Same reply layout as H_RP_PING, but the connection is closed before the hook runs, so
        /// vfPing sees no open socket.
        /// </summary>
        void H_SC_PING(ref byte[] data)
        {
            WelraRel.RP_PING rp = new WelraRel.RP_PING();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mPing = System.Environment.TickCount - p.readInt();
            }
            catch (Exception)
            {
            }
            End();
            vfPing(rp);
        }

        /// <summary>
        /// Reads the error code and an entry count, then for each entry a name, a user count, the
        /// open text and m_TagNStateType. It closes the state-server connection before calling
        /// vfServerState.
        /// </summary>
        void H_SC_SERVER_STATE(ref byte[] data)
        {
            WelraRel.RP_SC_SERVER_STATE rp = new WelraRel.RP_SC_SERVER_STATE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                int err_code = p.readInt();
                rp.mErrCode = err_code;
                int count = p.readInt();
                for (int i = 0; i < count; i++)
				{
                    WelraRel.ServerState ss = new WelraRel.ServerState();
                    ss.m_server_name = p.readString();
                    ss.m_user_num = p.readInt();
                    ss.m_server_open = p.readString();
                    ss.m_TagNStateType = p.readInt();
					rp.mList.AddLast(ss);
				}
            }
            catch (Exception)
            {
            }
			End();
            vfServerState(rp);
		}
        /// <summary>
        /// Replaces mChatServers with the servers in the reply, each with its IP, port and the
        /// inclusive channel range that GetChatServerByChannelNo uses, then closes the chat master
        /// connection.
        /// </summary>
        void H_SC_CHAT_SERVER_LIST(ref byte[] data)
        {
            WelraRel.RP_SC_CHAT_SERVER_LIST rp = new WelraRel.RP_SC_CHAT_SERVER_LIST();
            try
            {
                // Cleared before parsing, so a reply that is cut short leaves only the entries
                // read before the failure.
                mChatServers.Clear();
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                int err_code = p.readInt();
                int count = p.readInt();
                rp.mErrCode = err_code;
                for (int i = 0; i < count; i++)
                {
                    WelraRel.ChatServerInfo info = new WelraRel.ChatServerInfo();
                    info.mIP = p.readString();
                    info.mPort = p.readInt();
                    info.mFirstChannelNo = p.readInt();
                    info.mLastChannelNo = p.readInt();
                    rp.mList.AddLast(info);
                    mChatServers.AddLast(info);
                }
            }
            catch (Exception)
            {
            }
			End();
            vfChatServerList(rp);
        }

        /// <summary>
        /// Reads one user record in wire order and returns null if any field can't be read.
        /// H_SC_CHANNEL_JOIN stops its list at the first null.
        /// </summary>
        WelraRel.ChatUserInfo readUser(ref Packet p)
        {
            try
            {
                WelraRel.ChatUserInfo rp = new WelraRel.ChatUserInfo();
                rp.mData = p.readBinary();
                rp.mNick = p.readString();
                rp.mGuild = p.readString();
                rp.mX = p.readInt();
                rp.mY = p.readInt();
                rp.mZ = p.readInt();
                rp.mDirect = p.readInt();
                rp.mSpeed = p.readInt();
                rp.mIndex = p.readInt();
                rp.mAtkSpeed = p.readInt();
                rp.mActCode = p.readInt();
                rp.mState = p.readInt();
                rp.mChannelNo = p.readInt();
                return rp;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Collects the existing members into rp.mList for the hook but clears mChannelUsers
        /// instead of filling it. The roster is then built only from later SC_CHANNELJOIN_USER
        /// packets.
        /// </summary>
        void H_SC_CHANNEL_JOIN(ref byte[] data)
        {
            WelraRel.RP_SC_CHANNEL_JOIN rp = new WelraRel.RP_SC_CHANNEL_JOIN();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mChannelNo = p.readInt();
                int count = p.readInt();
                for (int i = 0; i < count; i++)
                {
                    WelraRel.ChatUserInfo info = readUser(ref p);
                    if (info == null)
                    {
                        break;
                    }
                    rp.mList.AddLast(info);
                }
            }
            catch (Exception)
            {
            }
            mChannelUsers.Clear();
            vfChannelJoin(rp);
            
        }
        /// <summary>
        /// Adds the newcomer to mChannelUsers and reports it; a nick already present is ignored and
        /// the hook is not called. If the user record could not be read, rp.mUser is null, the
        /// lookup throws, and ProcessRecv logs the exception.
        /// </summary>
        void H_SC_CHANNEL_JOIN_USER(ref byte[] data)
        {
            WelraRel.RP_SC_CHANNEL_JOIN_USER rp = new WelraRel.RP_SC_CHANNEL_JOIN_USER();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mUser = readUser(ref p);
            }
            catch (Exception)
            {
            }
            if (!mChannelUsers.ContainsKey(rp.mUser.mNick))
            {
                mChannelUsers.Add(rp.mUser.mNick, rp.mUser);
                vfChannelJoinUser(rp);
            }

        }
        /// <summary>
        /// Whatever the error code says, the roster is cleared before vfChannelLeave runs.
        /// </summary>
        void H_SC_CHANNEL_LEAVE(ref byte[] data)
        {
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                int err_code = p.readInt();

            }
            catch (Exception)
            {
            }
            mChannelUsers.Clear();


            vfChannelLeave();
        }
        /// <summary>
        /// Removes the nick if it is present, and reports the departure either way.
        /// </summary>
        void H_SC_CHANNEL_LEAVE_USER(ref byte[] data)
        {
            WelraRel.RP_SC_CHANNEL_LEAVE_USER rp = new WelraRel.RP_SC_CHANNEL_LEAVE_USER();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
            }
            catch (Exception)
            {
            }
            if (mChannelUsers.ContainsKey(rp.mNick))
            {
                mChannelUsers.Remove(rp.mNick);
            }
            vfChannelLeaveUser(rp);
        }
        /// <summary>
        /// Reads the sender and the message; no local state changes. H_SC_WHISPER below has the
        /// same layout.
        /// </summary>
        void H_SC_CHANNEL_CHAT(ref byte[] data)
        {
            WelraRel.RP_SC_CHANNEL_CHAT rp = new WelraRel.RP_SC_CHANNEL_CHAT();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mSender = p.readString();
                rp.mMsg = p.readString();
            }
            catch (Exception)
            {
            }
            vfChannelChat(rp);
        }
        void H_SC_WHISPER(ref byte[] data)
        {
            WelraRel.RP_SC_WHISPER rp = new WelraRel.RP_SC_WHISPER();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mSender = p.readString();
                rp.mMsg = p.readString();
            }
            catch (Exception)
            {
            }
            vfWhisper(rp);
        }

        /// <summary>
        /// Counts SC_CHANNEL_INFO replies in the current sweep so that the hook fires once per
        /// round of RqChannelInfo.
        /// </summary>
        int mChannelInfoRecvCount = 0;
        void H_SC_CHANNEL_INFO(ref byte[] data)
        {
            int max = 0;
            int min = 0;
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                int err_code = p.readInt();
                int count = p.readInt();
                for (int i = 0; i < count; i++)
                {
                    WelraRel.ChannelInfo ci = new WelraRel.ChannelInfo();
                    ci.mChannelNo = p.readInt();
                    ci.mUserCount = p.readInt();
                    // Entries are replaced by channel number, so channels from different servers
                    // merge, and a later reply overwrites an earlier one for the same channel.
                    if (mChannels.ContainsKey(ci.mChannelNo))
                    {
                        mChannels[ci.mChannelNo] = ci;
                    }
                    else
                    {
                        mChannels.Add(ci.mChannelNo, ci);
                    }
                }
                max = p.readInt();
                min = p.readInt();
            }
            catch (Exception)
            {
            }

            // Example: with three servers in mChatServers, the third reply fires vfChannelInfo
            // with the merged map and resets the count. With an empty list, every reply fires it.
            mChannelInfoRecvCount++;
            if (mChannelInfoRecvCount >= mChatServers.Count)
            {
                vfChannelInfo(ref mChannels);
                mChannelInfoRecvCount = 0;
            }
            // Closes the connection after every reply, not only the last one.
            End();
        }
        /// <summary>
        /// Updates the position, state and channel of a known user in place and leaves mData
        /// untouched. A nick not in mChannelUsers returns early, so vfUserMove is not called for
        /// it.
        /// </summary>
        void H_SC_USER_MOVE(ref byte[] data)
        {
            WelraRel.RP_SC_USER_MOVE rp = new WelraRel.RP_SC_USER_MOVE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
                rp.mGuild = p.readString();
                rp.mX = p.readInt();
                rp.mY = p.readInt();
                rp.mZ = p.readInt();
                rp.mDirect = p.readInt();
                rp.mSpeed = p.readInt();
                rp.mIndex = p.readInt();
                rp.mAtkSpeed = p.readInt();
                rp.mActCode = p.readInt();
                rp.mState = p.readInt();
                rp.mChannelNo = p.readInt();
                if (!mChannelUsers.ContainsKey(rp.mNick))
                {
                    return;
                }
                // info is the same object held in mChannelUsers, so assigning its fields updates
                // the roster without re-inserting it.
                WelraRel.ChatUserInfo info = mChannelUsers[rp.mNick];
                info.mNick = rp.mNick;
                info.mGuild = rp.mGuild;
                info.mX = rp.mX;
                info.mY = rp.mY;
                info.mZ = rp.mZ;
                info.mDirect = rp.mDirect;
                info.mSpeed = rp.mSpeed;
                info.mIndex = rp.mIndex;
                info.mAtkSpeed = rp.mAtkSpeed;
                info.mActCode = rp.mActCode;
                info.mState = rp.mState;
                info.mChannelNo = rp.mChannelNo;
            }
            catch (Exception)
            {
            }
            vfUserMove(rp);
        }
        void H_SC_USER_DATA(ref byte[] data)
        {
            WelraRel.RP_SC_USER_DATA rp = new WelraRel.RP_SC_USER_DATA();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
                rp.mData = p.readBinary();
            }
            catch (Exception)
            {
            }
            vfUserData(rp);
        }
        /// <summary>
        /// Reads the fields RqPartyInvite writes, in the same order, after the error code.
        /// </summary>
        void H_SC_PARTY_INVITE(ref byte[] data)
        {
            WelraRel.RP_SC_PARTY_INVITE rp = new WelraRel.RP_SC_PARTY_INVITE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mGameServerIP = p.readString();
                rp.mGameServerPort = p.readInt();
                rp.mPartyNo = p.readInt();
                rp.mPartyStep = p.readInt();
                rp.mAuthKey = p.readInt();
                rp.mNick = p.readString();
                rp.mInviteNick = p.readString();
                rp.mGroup = p.readInt();
            }
            catch (Exception)
            {
            }
            vfPartyInvite(rp);
        }
        /// <summary>
        /// Reads the fields RqOccupationInvite writes, in the same order, after the error code.
        /// </summary>
        void H_SC_OCCUPATION_INVITE(ref byte[] data)
        {
            WelraRel.RP_SC_OCCUPATION_INVITE rp = new WelraRel.RP_SC_OCCUPATION_INVITE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mOccupationServerIP = p.readString();
                rp.mOccupationServerPort = p.readInt();
                rp.mTeamNo = p.readInt();
                rp.mType = p.readInt();
                rp.mNick = p.readString();
                rp.mInviteNick = p.readString();
            }
            catch (Exception)
            {
            }
            vfOccupationInvite(rp);
        }

        /// <summary>
        /// Reports the state the server set for this client; mChannelUsers is not touched.
        /// </summary>
        void H_SC_SET_USER_STATE(ref byte[] data)
        {
            WelraRel.RP_SC_SET_USER_STATE rp = new WelraRel.RP_SC_SET_USER_STATE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mChannelUserState = p.readInt();
            }
            catch (Exception)
            {
            }
            vfSetUserState(rp);
        }

        /// <summary>
        /// Updates mState of a known user in place. An unknown nick returns before
        /// vfUserSetUserState is called.
        /// </summary>
        void H_SC_USER_SET_USER_STATE(ref byte[] data)
        {
            WelraRel.RP_SC_USER_SET_USER_STATE rp = new WelraRel.RP_SC_USER_SET_USER_STATE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
                rp.mState = p.readInt();
                if (!mChannelUsers.ContainsKey(rp.mNick))
                {
                    return;
                }
                WelraRel.ChatUserInfo info = mChannelUsers[rp.mNick];
                info.mState = rp.mState;
            }
            catch (Exception)
            {
            }
            vfUserSetUserState(rp);
        }
        void H_SC_USER_STATE(ref byte[] data)
        {
            WelraRel.RP_SC_USER_STATE rp = new WelraRel.RP_SC_USER_STATE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                WelraRel.ChatUserState state = null;
                // The leading nick is consumed but not stored in rp. The hook gets the error code
                // and a list of entries, each with nick, state and channel.
                string mNick = p.readString();
                int count = p.readInt();
                for (int i = 0; i < count; i++)
                {
                    state = new WelraRel.ChatUserState();
                    state.mNick = p.readString();
                    state.mState = p.readInt();
                    state.mChannelNo = p.readInt();
                    rp.states.AddLast(state);
                }
            }
            catch (Exception)
            {
            }
            vfUserState(rp);
        }

        /// <summary>
        /// Reads the party invite layout without the trailing group field and reports it through
        /// vfPartyInvite.
        /// </summary>
        void H_SC_PARTY_INVITE_ABLE(ref byte[] data)
        {
            WelraRel.RP_SC_PARTY_INVITE rp = new WelraRel.RP_SC_PARTY_INVITE();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mGameServerIP = p.readString();
                rp.mGameServerPort = p.readInt();
                rp.mPartyNo = p.readInt();
                rp.mPartyStep = p.readInt();
                rp.mAuthKey = p.readInt();
                rp.mNick = p.readString();
                rp.mInviteNick = p.readString();
            }
            catch (Exception)
            {
            }
            vfPartyInvite(rp);
        }

        /// <summary>
        /// Logs each arrival to the Unity console, then reports the nick and the message.
        /// </summary>
        void H_SC_GUILD_CHAT(ref byte[] data)
        {
            UnityEngine.Debug.Log("H_SC_GUILD_CHAT");
            WelraRel.RP_SC_GUILD_CHAT rp = new WelraRel.RP_SC_GUILD_CHAT();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
                rp.mMsg = p.readString();
            }
            catch (Exception)
            {
            }
            vfGuildChat(rp);
        }

        /// <summary>
        /// Reads the text, then type, area and condition, then the five scroll settings, in the
        /// same order that RqSendSystemMsg writes them.
        /// </summary>
        void H_SC_SYSTEM_MSG(ref byte[] data)
        {
            WelraRel.RP_SC_SYSTEM_MSG rp = new WelraRel.RP_SC_SYSTEM_MSG();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mMsg = p.readString();
                rp.mType = p.readInt();
                rp.mArea = p.readInt();
                rp.mCondition = p.readInt();
                rp.mScrollDirect = p.readInt();
                rp.mScrollSpeed = p.readInt();
                rp.mScrollRepeat = p.readInt();
                rp.mScrollKeep = p.readInt();
                rp.mScrollTerm = p.readInt();
            }
            catch (Exception)
            {
            }
            vfSystemMsg(rp);
        }
        /// <summary>
        /// Same layout as H_SC_SYSTEM_MSG. The channel number that RqSendNotifyMsg appends is not
        /// read here.
        /// </summary>
        void H_SC_NOTIFY_MSG(ref byte[] data)
        {
            WelraRel.RP_SC_NOTIFY_MSG rp = new WelraRel.RP_SC_NOTIFY_MSG();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mMsg = p.readString();
                rp.mType = p.readInt();
                rp.mArea = p.readInt();
                rp.mCondition = p.readInt();
                rp.mScrollDirect = p.readInt();
                rp.mScrollSpeed = p.readInt();
                rp.mScrollRepeat = p.readInt();
                rp.mScrollKeep = p.readInt();
                rp.mScrollTerm = p.readInt();
            }
            catch (Exception)
            {
            }
            vfNotifyMsg(rp);
        }
        /// <summary>
        /// Reports a block on a nick with a player-state int and the expiry time as text.
        /// </summary>
        void H_SC_SYSTEM_BLOCK_USER(ref byte[] data)
        {
            WelraRel.RP_SC_SYSTEM_BLOCK_USER rp = new WelraRel.RP_SC_SYSTEM_BLOCK_USER();
            try
            {
                Packet p = new Packet();
                p.SetReadPacket(ref data);
                rp.mErrCode = p.readInt();
                rp.mNick = p.readString();
                rp.mPlayerState = p.readInt();
                rp.mExpireTime = p.readString();
            }
            catch (Exception)
            {
            }
            vfSystemBlockUser(rp);
        }
        #endregion
    }
}
