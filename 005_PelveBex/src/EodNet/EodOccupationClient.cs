/*
 * Runs a TCP client for the occupation match protocol. Begin connects by blocking on an
 * asynchronous connect. A chain of asynchronous receives then gathers bytes in a shared read
 * buffer, cuts them into length-prefixed frames and dispatches each frame through a table of
 * handlers indexed by protocol id. Each handler parses its frame with Packet into a WelraRel
 * response object and passes it to a virtual vf* hook that a subclass overrides. The Rq* methods
 * build outgoing frames with Packet and send them without waiting on the same socket. The team
 * join and create requests read fields set by SetUserInfo and need a received server list.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;


namespace EodNet
{
    // ReSharper disable once UnusedMember.Global
    public class EodOccupationClient
    {
        /// <summary>
        /// Handlers receive the whole frame as cut by ReceiveCallback, including its 4-byte length
        /// and its 4-byte protocol id.
        /// </summary>
        private delegate void ProtocolHandler(ref byte[] data);
        private bool mSynchronousConnect;

        /// <summary>
        /// Created by Begin and set to null by End or by a failed Begin. Every Rq* method sends on
        /// whatever socket this holds at the time.
        /// </summary>
        public Socket mSocket;
        
        /// <summary>
        /// ConnectCallback sets this on both success and failure, so the WaitOne in Begin returns
        /// once the connect attempt finishes either way.
        /// </summary>
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent sendDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);

        //서버
        public string mServerIp = string.Empty;
        public int mServerPort;

        //점령전 서버
        public string mOccupationServerIp = string.Empty;
        public int mOccupationServerPort;

        //게임 서버, 캐릭터 생성에 필요
        public string mGameServerIp = string.Empty;
        public int mGameServerPort;

        //계정키, 캐릭터 생성에 필요하다.
        public long mUserKey;
        public string mUserNick = string.Empty;
        /// <summary>
        /// Stays null until SetUserInfo runs. The join and create requests write it as a binary
        /// field.
        /// </summary>
        public byte[] mUserData;

        /// <summary>
        /// Count of valid bytes held at the front of mReadBuffer. Frames are always taken from
        /// offset 0 and the rest is shifted down.
        /// </summary>
        private int mReadPos;
        private int mWritePos;

        /// <summary>
        /// Holds received bytes until at least one whole frame is present. A receive that would
        /// push the total past 2,000,000 bytes triggers OnDisconnect. The array is also the lock
        /// object for frame extraction.
        /// </summary>
        private byte[] mReadBuffer = new byte[2000000];
        private byte[] mWriteBuffer = new byte[2000000];
        /// <summary>
        /// Indexed directly by protocol id. Slots left null by InitHandler make ProcessRecv drop
        /// the frame. A negative id or one of 100000 or more throws inside ProcessRecv, where the
        /// exception is logged.
        /// </summary>
        private ProtocolHandler[] mHandles = new ProtocolHandler[100000];

        //점령전 서버 목록
        public LinkedList<WelraRel.OccupationServerInfo> mOccupationServerList = new LinkedList<WelraRel.OccupationServerInfo>();
        public int mOccupationNo = 0;

        /// <summary>
        /// RqOccupationServerList clears it. The server-list handler sets it before parsing, so it
        /// becomes true even when parsing fails. Wait_SC_OCCUPATION_SERVER_LIST polls it.
        /// </summary>
        public bool mWait_SC_OCCUPATION_SERVER_LIST;
        /// <summary>
        /// RqPing clears this and WaitPing polls it. H_SC_PING does not set it, so WaitPing only
        /// returns true once other code sets it.
        /// </summary>
        public bool mWait_SC_PING;

        /// <summary>
        /// Timeout in milliseconds for Wait_SC_OCCUPATION_SERVER_LIST.
        /// </summary>
        public int mWaitMilisecond = 10000;

        //소켓관련함수
        public virtual void vfConnect() { }
        public virtual void vfDisconnect() { }

        //매칭서버 프로토콜관련함수
        public virtual void vfPing(WelraRel.RP_SC_OCCUPATIONPING rp) { }
        public virtual void vfOccupationServerList(WelraRel.RP_SC_OCCUPATION_SERVER_LIST rp) { }

        //점령전 프로토콜관련함수
        public virtual void vfOccupationTeamJoin(WelraRel.RP_SC_OCCUPATION_TEAM_JOIN rp) { }
        public virtual void vfUserOccupationTeamJoin(WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN rp) { }
        public virtual void vfOccupationTeamComplete(WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE rp) { }
        public virtual void vfOccupationTeamBreak(WelraRel.RP_SC_OCCUPATION_TEAM_BREAK rp) { }
        public virtual void vfOccupationTeamLeave(WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE rp) { }
        public virtual void vfUserOccupationTeamLeave(WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE rp) { }
        public virtual void vfOccupationTeamKick(WelraRel.RP_SC_OCCUPATION_TEAM_KICK rp) { }
        public virtual void vfUserOccupationTeamKick(WelraRel.RP_SC_USER_OCCUPATION_TEAM_KICK rp) { }
        public virtual void vfOccupationTeamReady(WelraRel.RP_SC_OCCUPATION_TEAM_READY rp) { }
        public virtual void vfUserOccupationTeamReady(WelraRel.RP_SC_USER_OCCUPATION_TEAM_READY rp) { }
        public virtual void vfOccupationTeamReadyComplete(WelraRel.RP_SC_OCCUPATION_TEAM_READY_COMPLETE rp) { }
        public virtual void vfOccupationMatchingStart(WelraRel.RP_SC_OCCUPATION_MATCHING_START rp) { }
        public virtual void vfUserOccupationMatchingComplete(WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE rp) { }
        public virtual void vfOccupationMatchingComplete(WelraRel.RP_SC_OCCUPATION_MATCHING_COMPLETE rp) { }
        public virtual void vfOccupationReadyComplete(WelraRel.RP_SC_OCCUPATION_READY_COMPLETE rp) { }
        public virtual void vfOccupationStartCountdown(WelraRel.RP_SC_OCCUPATION_START_COUNTDOWN rp) { }
        public virtual void vfUserOccupationReadyComplete(WelraRel.RP_SC_USER_OCCUPATION_READY_COMPLETE rp) { }
        public virtual void vfOccupationStart(WelraRel.RP_SC_OCCUPATION_START rp) { }
        public virtual void vfOccupationPlayStart(WelraRel.RP_SC_OCCUPATION_PLAY_START rp) { }
        public virtual void vfOccupationPlayData(WelraRel.RP_SC_OCCUPATION_PLAY_DATA rp) { }
        public virtual void vfOccupationTeamCreate(WelraRel.RP_SC_OCCUPATION_TEAM_CREATE rp) { }
        public virtual void vfUserOccupationState(WelraRel.RP_SC_USER_OCCUPATION_STATE rp) { }
        public virtual void vfOccupationPlayResult(WelraRel.RP_SC_OCCUPATION_PLAY_RESULT rp) { }
        public virtual void vfOccupationLeave(WelraRel.RP_SC_OCCUPATION_LEAVE rp) { }
        public virtual void vfUserOccupationLeave(WelraRel.RP_SC_USER_OCCUPATION_LEAVE rp) { }

        /// <summary>
        /// Stores the target, resets the handler table and buffer positions, opens a TCP socket,
        /// and blocks until ConnectCallback signals connectDone. ConnectCallback runs OnConnect and
        /// arms the first receive before signalling, so vfConnect has already run when this returns
        /// true. Returns false if the socket did not connect or if any step threw.
        /// </summary>
        public bool Begin(string ip, int port)
        {
            this.mServerIp = ip;
            this.mServerPort = port;

            try
            {
                InitHandler();
                // Resetting mReadPos discards any bytes left over from an earlier connection on
                // this client.
                this.mReadPos = 0;
                this.mWritePos = 0;
                this.mSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
                this.mSocket.SendBufferSize = 204800;
                this.mSocket.ReceiveBufferSize = 204800;

                // This reset is needed before connecting. Without it, a signal left over from an
                // earlier Begin would let WaitOne return before this attempt finishes.
                this.connectDone.Reset();
                this.mSocket.BeginConnect(ip, port, new AsyncCallback(this.ConnectCallback), this.mSocket);
                this.connectDone.WaitOne();

                // On failure ConnectCallback has already called OnDisconnect. Here the socket is
                // closed and set to null, so later Send calls return -1.
                if (this.mSocket.Connected)
                    return true;
                else
                {
                    this.mSocket.Close();
                    this.mSocket = null;
                    EodLogManager.Get.LogToGUI("Begin()::mSocket = null", this);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Shuts down and closes the socket, then sets the field to null. Errors are swallowed, and
        /// the call does nothing when there is no socket. The server-list handler calls this from
        /// the receive thread.
        /// </summary>
        public void End()
        {
            try
            {
                if (this.mSocket != null)
                {
                    this.mSocket.Shutdown(SocketShutdown.Both);
                    this.mSocket.Close();
                    this.mSocket = null;
                    EodLogManager.Get.LogToGUI("End()::mSocket = null", this);
                }
            }
            catch (Exception )
            {

            }
        }

        /// <summary>
        /// Polls mSocket.Connected about once per millisecond for up to 3000 ms of
        /// Environment.TickCount time. For example, started at tick 5000, it gives up once the tick
        /// passes 8000. It reads mSocket directly, so Begin must have created the socket.
        /// </summary>
        public bool WaitConnect()
        {
            int timout_millisecond = 3000;
            int start = System.Environment.TickCount;
            while (true)
            {
                if (start + timout_millisecond < System.Environment.TickCount) break;
                System.Threading.Thread.Sleep(1);

                if (this.mSocket.Connected == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same 3000 ms polling loop as WaitConnect but watches mWait_SC_PING, which
        /// RqPing clears before sending.
        /// </summary>
        public bool WaitPing()
        {
            int timout_millisecond = 3000;
            int start = System.Environment.TickCount;
            while (true)
            {
                if (start + timout_millisecond < System.Environment.TickCount) break;
                System.Threading.Thread.Sleep(1);

                if (mWait_SC_PING == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Completes the connect started in Begin. On success it fires OnConnect and arms the first
        /// receive. If EndConnect or vfConnect throws, it calls OnDisconnect instead. connectDone
        /// is set after either path, so Begin is released.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;

                client.EndConnect(ar);

                OnConnect();
                Receive();
            }
            catch (Exception)
            {
                OnDisconnect();
            }

            this.connectDone.Set();
        }

        /// <summary>
        /// Arms one asynchronous receive into the buffer of a new StateObject. ReceiveCallback
        /// calls this again after processing, which keeps one receive pending at a time. If mSocket
        /// is null or BeginReceive throws, the error is only logged and no further receive is
        /// armed.
        /// </summary>
        private void Receive()
        {
            try
            {
                StateObject so = new StateObject();
                so.workSocket = mSocket;
                mSocket.BeginReceive(so.buffer, 0, so.buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), so);

                if (mSocket == null)
                    EodLogManager.Get.LogToGUI("1 mSocket = " + mSocket, this);
            }
            catch (Exception e)
            {
                if (mSocket == null)
                    EodLogManager.Get.LogToGUI("2 mSocket = " + mSocket, this);

                EodLogManager.Get.LogToGUI("Receive() e.Message = " + e.Message, this);
            }
        }

        /// <summary>
        /// Appends the received chunk to mReadBuffer, then extracts and dispatches every complete
        /// frame before re-arming the receive. These cases call OnDisconnect and end the receive
        /// chain: a zero-byte read, an EndReceive error, a chunk that would overflow mReadBuffer,
        /// or a frame length below 4.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            StateObject so = (StateObject)ar.AsyncState;
            Socket s = so.workSocket;
            int read = 0;

            try
            {
                read = s.EndReceive(ar);
            }
            catch (Exception)
            {
                OnDisconnect();
                return;
            }

            if (read <= 0)
            {
                OnDisconnect();
                return;
            }

            // Example: with 1,999,000 bytes buffered, a 2,000-byte chunk would need 2,001,000
            // bytes, so it is not copied at all and the connection is treated as closed.
            if (this.mReadPos + read > this.mReadBuffer.Length)
            {
                OnDisconnect();
                return;
            }

            try
            {
                lock (this.mReadBuffer)
                {
                    Array.Copy(so.buffer, 0, this.mReadBuffer, this.mReadPos, read);
                    this.mReadPos += read;

                    // Each pass needs at least the 4-byte length prefix. That length counts the
                    // whole frame, prefix included.
                    while (this.mReadPos >= sizeof(Int32)) //패킷 길이 보다 크면
                    {
                        byte[] data;

                        lock (this.mReadBuffer)
                        {
                            Int32 length = BitConverter.ToInt32(this.mReadBuffer, 0);

                            if (length < sizeof(Int32))
                            {
                                OnDisconnect();
                                return;
                            }

                            // The frame is not complete yet: its bytes stay in place until the
                            // next receive appends the rest.
                            if (length > this.mReadPos) break;

                            // A frame longer than twice StateObject.max_packet_size is also left
                            // in the buffer and ends the loop without being dispatched.
                            if (length > StateObject.max_packet_size * 2) break;

                            data = new byte[length];

                            // Example: with mReadPos 10 and length 6, bytes 0 to 5 are copied out,
                            // the remaining 4 bytes move to offset 0, and mReadPos becomes 4. The
                            // loop then reads the next length from those 4 bytes.
                            Array.Copy(this.mReadBuffer, 0, data, 0, length);

                            int left = this.mReadPos - length;

                            Array.Copy(this.mReadBuffer, length, this.mReadBuffer, 0, left);

                            this.mReadPos = left;
                        }

                        // Runs while the outer lock on mReadBuffer is still held, so the handler
                        // and its vf* hook execute inside that lock on the receive thread.
                        this.ProcessRecv(ref data);
                    }
                }

                // Re-arms only after all complete frames are dispatched. ProcessRecv catches
                // handler exceptions itself; any other exception in this block is logged and
                // treated as a disconnect.
                this.Receive();
            }
            catch (Exception e)
            {
                NGUIDebug.Log(e);
                OnDisconnect();
                return;
            }
        }

        /// <summary>
        /// These public wrappers forward to the virtual hooks; the connect and receive paths call
        /// them.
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
        /// Starts an asynchronous send of the whole array and returns its length as soon as the
        /// send is started, not a count of delivered bytes. Returns -1 if BeginSend throws, which
        /// includes mSocket being null after End or a failed Begin.
        /// </summary>
        private int Send(ref byte[] data)
        {
            try
            {
                mSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(this.SendCallback), mSocket);
            }
            catch (Exception)
            {
                return -1;
            }
            return data.Length;
        }

        /// <summary>
        /// This callback does no work, so nothing that happens after the send starts is reported to
        /// callers.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
        }

        /// <summary>
        /// Clears every slot, then maps each server-to-client protocol id this class parses to its
        /// H_* handler. Ids not listed stay null, and ProcessRecv drops their frames.
        /// </summary>
        private void InitHandler()
        {
            for (int i = 0; i < this.mHandles.Length; i++) this.mHandles[i] = null;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATIONPING] = this.H_SC_PING;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_SERVER_LIST] = this.H_SC_OCCUPATION_SERVER_LIST;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_JOIN] = this.H_SC_OCCUPATION_TEAM_JOIN;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_TEAM_JOIN] = this.H_SC_USER_OCCUPATION_TEAM_JOIN;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_COMPLETE] = this.H_SC_OCCUPATION_TEAM_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_LEAVE] = this.H_SC_OCCUPATION_TEAM_LEAVE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_TEAM_LEAVE] = this.H_SC_USER_OCCUPATION_TEAM_LEAVE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_BREAK] = this.H_SC_OCCUPATION_TEAM_BREAK;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_KICK] = this.H_SC_OCCUPATION_TEAM_KICK;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_TEAM_KICK] = this.H_SC_USER_OCCUPATION_TEAM_KICK;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_READY] = this.H_SC_OCCUPATION_TEAM_READY;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_TEAM_READY] = this.H_SC_USER_OCCUPATION_TEAM_READY;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_READY_COMPLETE] = this.H_SC_OCCUPATION_TEAM_READY_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_MATCHING_START] = this.H_SC_OCCUPATION_MATCHING_START;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_MATCHING_COMPLETE] = this.H_SC_USER_OCCUPATION_MATCHING_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_MATCHING_COMPLETE] = this.H_SC_OCCUPATION_MATCHING_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_READY_COMPLETE] = this.H_SC_OCCUPATION_READY_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_START_COUNTDOWN] = this.H_SC_OCCUPATION_STATR_COUNTDOWN;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_READY_COMPLETE] = this.H_SC_USER_OCCUPATION_READY_COMPLETE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_START] = this.H_SC_OCCUPATION_START;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_PLAY_DATA] = this.H_SC_OCCUPATION_PLAY_DATA;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_TEAM_CREATE] = this.H_SC_OCCUPATION_TEAM_CREATE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_USER_OCCUPATION_STATE] = this.H_SC_USER_OCCUPATION_STATE;
            this.mHandles[(int)WelraRel.EN_PACKET.EN_SC_OCCUPATION_PLAY_RESULT] = this.H_SC_OCCUPATION_PLAY_RESULT;
        }

        /// <summary>
        /// Reads the protocol id from bytes 4 to 7 of the frame and calls the registered handler
        /// with the full frame. Exceptions are logged and swallowed, so the receive loop keeps
        /// running. This covers an id outside mHandles and anything thrown by a handler or its vf*
        /// hook.
        /// </summary>
        private void ProcessRecv(ref byte[] data)
        {
            try
            {
                Int32 length = BitConverter.ToInt32(data, 0);
                Int32 protocol_id = BitConverter.ToInt32(data, sizeof(Int32));

                ProtocolHandler handle = this.mHandles[protocol_id];
                if (handle == null)
                {
                    return;
                }

                handle(ref data);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// Stores the game server address and character details that RqOccupationTeamJoin and
        /// RqOccupationTeamCreate write into their packets, so call it before either. The byte
        /// array reference is kept as given, not copied.
        /// </summary>
        public void SetUserInfo(string game_server_ip, int game_server_port, long user_key, string user_nick, byte[] user_data)
        {
            this.mGameServerIp = game_server_ip;
            this.mGameServerPort = game_server_port;
            this.mUserKey = user_key;
            this.mUserNick = user_nick;
            this.mUserData = user_data;
        }

        /// <summary>
        /// Polls mWait_SC_OCCUPATION_SERVER_LIST for up to mWaitMilisecond, 10000 by default. For
        /// example, started at tick 0, it returns false once the tick passes 10000 without the flag
        /// being set.
        /// </summary>
        private bool Wait_SC_OCCUPATION_SERVER_LIST()
        {
            int timout_millisecond = this.mWaitMilisecond;
            int start = System.Environment.TickCount;
            while (true)
            {
                if (start + timout_millisecond < System.Environment.TickCount) break;
                System.Threading.Thread.Sleep(1);

                if (mWait_SC_OCCUPATION_SERVER_LIST) return true;
            }

            return false;
        }

        /// <summary>
        /// Clears the ping flag, then sends the current Environment.TickCount as the only body
        /// field. H_SC_PING reads that value back after err_code to measure the round trip.
        /// </summary>
        public void RqPing()
        {
            this.mWait_SC_PING = false;

            Int32 client_tick = System.Environment.TickCount;
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_PING);
            ep.writeInt(client_tick);
            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Clears the list flag, then sends a request with no body. The response handler refills
        /// mOccupationServerList and then closes this connection through End.
        /// </summary>
        public void RqOccupationServerList()
        {
            this.mWait_SC_OCCUPATION_SERVER_LIST = false;

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_SERVER_LIST);
            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Shuffles mOccupationServerList by moving a randomly chosen remaining entry into a new
        /// list until none are left, installs the new list, and returns its first entry. Example:
        /// from [A, B, C], picks of 1, 1 and 0 take B, then C from [A, C], then A, giving [B, C, A]
        /// and returning B. An empty list leaves First null, so callers check Count first.
        /// </summary>
        public WelraRel.OccupationServerInfo GetOccupationServerInfo()
        {
            int random_number = 0;

            int index_number = 0;

            System.Random random = new System.Random();

            LinkedList<WelraRel.OccupationServerInfo> select_occupation_server_list_manager = new LinkedList<WelraRel.OccupationServerInfo>();
            
            while (mOccupationServerList.Count > 0)
            {
                random_number = random.Next(0, mOccupationServerList.Count);

                index_number = 0;
                // Walks to the chosen index. The loop breaks right after Remove, so the enumerator
                // is not advanced over the changed list.
                foreach(WelraRel.OccupationServerInfo info in mOccupationServerList)
                {
                    if(random_number == index_number)
                    {
                        select_occupation_server_list_manager.AddLast(info);
                        mOccupationServerList.Remove(info);
                        break;
                    }
                    index_number++;
                }
            }

            mOccupationServerList = select_occupation_server_list_manager;

            return mOccupationServerList.First.Value;
        }

        /// <summary>
        /// Returns false without sending when no server list has been received. Otherwise it
        /// shuffles the list, records the first server's address in mOccupationServerIp and
        /// mOccupationServerPort, and sends the join request on the current socket. Returns true
        /// once Send is called, whatever Send returns.
        /// </summary>
        public bool RqOccupationTeamJoin(int team_no, int type)
        {
            Debug.Log("RqOccupationTeamJoin()");
            if (mOccupationServerList.Count <= 0)
            {
                Debug.Log("mOccupationServerList.Count <= 0");
                return false;
            }
            WelraRel.OccupationServerInfo info = GetOccupationServerInfo();
            mOccupationServerIp = info.mIP;
            mOccupationServerPort = info.mPort;

            Debug.Log("RqOccupationTeamJoin()");

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            // The body after the header is, in order: team number, type, game server ip, game
            // server port, nickname, user data. These values come from the arguments and from
            // SetUserInfo.
            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_JOIN);

            ep.write(team_no);
            ep.write(type);

            ep.write(this.mGameServerIp);
            ep.write(this.mGameServerPort);
            ep.write(this.mUserNick);//캐릭터 닉네임
            ep.writeBinary(ref this.mUserData);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);

            return true;
        }

        /// <summary>
        /// Uses the same server selection and user fields as the join request, minus the team
        /// number. Its return value is false both when the list is empty and after sending.
        /// </summary>
        public bool RqOccupationTeamCreate(int type)
        {
            if (mOccupationServerList.Count <= 0)
            {
                Debug.Log("return false");
                return false;
            }
            WelraRel.OccupationServerInfo info = GetOccupationServerInfo();
            mOccupationServerIp = info.mIP;
            mOccupationServerPort = info.mPort;

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_CREATE);

            ep.write(type);

            ep.write(this.mGameServerIp);
            ep.write(this.mGameServerPort);
            ep.write(this.mUserNick);//캐릭터 닉네임
            ep.writeBinary(ref this.mUserData);

            ep.writeFlush();

            Debug.Log("Send(ref data)");

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);

            return false;
        }

        /// <summary>
        /// Sends a leave request with no body; RqTeamLeave builds the identical frame but returns
        /// nothing.
        /// </summary>
        public bool RqOccupationTeamLeave()
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_LEAVE);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);

            return false;
        }

        /// <summary>
        /// The only body field is the nickname of the member to remove.
        /// </summary>
        public bool RqOccupationTeamKick(string kick_nick)
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_KICK);

            ep.write(kick_nick);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);

            return false;
        }

        /// <summary>
        /// Builds the same bodiless leave frame as RqOccupationTeamLeave.
        /// </summary>
        public void RqTeamLeave()
        {

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_LEAVE);


            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Sends a ready request with no body; the server's answer comes back through
        /// H_SC_OCCUPATION_TEAM_READY.
        /// </summary>
        public void RqOccupationTeamReady()
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_TEAM_READY);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Sends a matching start request with no body; replies arrive through
        /// H_SC_OCCUPATION_MATCHING_START.
        /// </summary>
        public void RqOccupationMatchingStart()
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_MATCHING_START);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Reports that the client is ready in game, with no body; H_SC_OCCUPATION_READY_COMPLETE
        /// handles the reply.
        /// </summary>
        public void RqOccupationReadyComplete()
        {
            Debug.LogWarning("RqOccupationReadyComplete() : 인게임 준비 완료!");

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_READY_COMPELTE);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Reports that the countdown has finished, using the countdown protocol id and no body.
        /// </summary>
        public void RqOccupationCountdownComplete()
        {
            Debug.LogWarning("RqOccupationCountdownComplete() : 카운트다운 완료!");

            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_START_COUNTDOWN);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Wraps caller-supplied game data followed by an enum value into a play-data frame.
        /// RqOccupationPlayData builds the same frame; here Send's result is stored in len.
        /// </summary>
        public void RqSendPlayData(ref byte[] game_data, int enum_value)
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_PLAY_DATA);

            ep.write(ref game_data);
            ep.write(enum_value);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            int len = this.Send(ref send_data);
        }

        /// <summary>
        /// The body is the damage amount followed by the target name.
        /// </summary>
        public void RqOccupationDamage(int demage, string dst)
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_DAMAGE);    //데미지!!

            ep.write(demage);

            ep.write(dst);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// The body is only the target name.
        /// </summary>
        public void RqOccupationKill(string dst)
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_KILL);    //죽었다!!

            ep.write(dst);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Any state other than 1 is logged as outside the zone, but the value itself is sent
        /// unchanged.
        /// </summary>
        public void RqOccupationState(int state)
        {
            if(state == 1)
            {
                Debug.LogWarning("RqOccupationState() : PvP Zone");
            }
            else
            {
                Debug.LogWarning("RqOccupationState() : Out Zone");
            }
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_STATE);

            ep.write(state);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Writes the game data before the enum value. Incoming play data is read in
        /// H_SC_OCCUPATION_PLAY_DATA as a nickname, then the data, then the enum value.
        /// </summary>
        public void RqOccupationPlayData(ref byte[] game_data, int enum_value)
        {
            byte[] data = new byte[StateObject.max_packet_size];
            Packet ep = new Packet();

            ep.SetWritePacket(ref data, (int)WelraRel.EN_PACKET.EN_CS_OCCUPATION_PLAY_DATA);

            ep.write(ref game_data);
            ep.write(enum_value);

            ep.writeFlush();

            byte[] send_data = ep.GetWriteData();
            this.Send(ref send_data);
        }

        /// <summary>
        /// Measures the round trip from the echoed client tick. For example, sent at tick 1000 and
        /// handled at tick 1045, mPing is 45 ms. The fields read after the id are err_code, the
        /// echoed tick, and a 64-bit server tick.
        /// </summary>
        private void H_SC_PING(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATIONPING rp = new WelraRel.RP_SC_OCCUPATIONPING();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                Int32 client_tick = ep.readInt();
                rp.mPing = System.Environment.TickCount - client_tick;
                rp.mServerTick = ep.readLong();
            }
            catch (Exception)
            {
                // A read failure replaces err_code but rp is still delivered, so overrides of
                // vfPing must check err_code before trusting mPing.
                rp.err_code = WelraRel.RP_SC_PING.DATA_ERROR;
            }

            this.vfPing(rp);
        }

        /// <summary>
        /// Sets the wait flag and clears the shared list before parsing. A count comes first; each
        /// entry is then ip, port, minimum step and maximum step, added to both rp and
        /// mOccupationServerList. If parsing fails partway, entries already read stay in the list.
        /// </summary>
        private void H_SC_OCCUPATION_SERVER_LIST(ref byte[] data)
        {
            this.mWait_SC_OCCUPATION_SERVER_LIST = true;
            this.mOccupationServerList.Clear();
            
            Packet ep = new Packet();
            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_SERVER_LIST rp = new WelraRel.RP_SC_OCCUPATION_SERVER_LIST();

            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();

                int server_count = ep.readInt();
                for (int i = 0; i < server_count; i++)
                {
                    WelraRel.OccupationServerInfo info = new WelraRel.OccupationServerInfo();
                    info.mIP = ep.readString();
                    info.mPort = ep.readInt();
                    info.mOccupationStepMin = ep.readInt();
                    info.mOccupationStepMax = ep.readInt();

                    rp.mOccupationServerList.AddLast(info);
                    mOccupationServerList.AddLast(info);
                }
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE.DATA_ERROR;
            }


            // Closes the connection before the hook runs, so vfOccupationServerList sees mSocket
            // already null, and further requests on this client need a new Begin.
            this.End();
            this.vfOccupationServerList(rp);
        }

        /// <summary>
        /// Carries only err_code after the protocol id.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_JOIN(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_JOIN rp = new WelraRel.RP_SC_OCCUPATION_TEAM_JOIN();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_JOIN.DATA_ERROR;
            }

            this.vfOccupationTeamJoin(rp);
        }

        /// <summary>
        /// Announces a member joining. It carries the team number, leader name, member nickname and
        /// that member's binary user data, in that order.
        /// </summary>
        private void H_SC_USER_OCCUPATION_TEAM_JOIN(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN rp = new WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mTeamNo = ep.readInt();
                rp.mLeader = ep.readString();
                rp.mNick = ep.readString();
                rp.mUserData = ep.readBinary();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_JOIN.DATA_ERROR;
            }

            this.vfUserOccupationTeamJoin(rp);
        }

        /// <summary>
        /// Reads the team number and then the leader name.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE rp = new WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mTeamNo = ep.readInt();
                rp.mLeader = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE.DATA_ERROR;
            }

            this.vfOccupationTeamComplete(rp);
        }

        /// <summary>
        /// Carries only err_code after the protocol id.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_LEAVE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE rp = new WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_LEAVE.DATA_ERROR;
            }

            this.vfOccupationTeamLeave(rp);
        }
        
        /// <summary>
        /// Reads the nickname of the kicked member after err_code.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_KICK(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_KICK rp = new WelraRel.RP_SC_OCCUPATION_TEAM_KICK();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mKickNick = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_KICK.DATA_ERROR;
            }

            this.vfOccupationTeamKick(rp);
        }

        /// <summary>
        /// Uses the same layout as H_SC_OCCUPATION_TEAM_KICK but is delivered to
        /// vfUserOccupationTeamKick.
        /// </summary>
        private void H_SC_USER_OCCUPATION_TEAM_KICK(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_TEAM_KICK rp = new WelraRel.RP_SC_USER_OCCUPATION_TEAM_KICK();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mKickNick = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_KICK.DATA_ERROR;
            }

            this.vfUserOccupationTeamKick(rp);
        }

        /// <summary>
        /// Reads the nickname of the member who left.
        /// </summary>
        private void H_SC_USER_OCCUPATION_TEAM_LEAVE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE rp = new WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mNick = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE.DATA_ERROR;
            }

            this.vfUserOccupationTeamLeave(rp);
        }

        /// <summary>
        /// Reads the number of the team that broke up.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_BREAK(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_BREAK rp = new WelraRel.RP_SC_OCCUPATION_TEAM_BREAK();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mTeamNo = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_COMPLETE.DATA_ERROR;
            }

            this.vfOccupationTeamBreak(rp);
        }

        /// <summary>
        /// Carries only err_code, as the answer to RqOccupationTeamReady.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_READY(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_READY rp = new WelraRel.RP_SC_OCCUPATION_TEAM_READY();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_READY.DATA_ERROR;
            }

            this.vfOccupationTeamReady(rp);
        }

        /// <summary>
        /// Reads the nickname of the member who became ready.
        /// </summary>
        private void H_SC_USER_OCCUPATION_TEAM_READY(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_TEAM_READY rp = new WelraRel.RP_SC_USER_OCCUPATION_TEAM_READY();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mNick = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_READY.DATA_ERROR;
            }

            this.vfUserOccupationTeamReady(rp);
        }

        /// <summary>
        /// Carries only err_code after the protocol id.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_READY_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_READY_COMPLETE rp = new WelraRel.RP_SC_OCCUPATION_TEAM_READY_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE.DATA_ERROR;
            }

            this.vfOccupationTeamReadyComplete(rp);
        }

        /// <summary>
        /// Carries only err_code, as the answer to RqOccupationMatchingStart.
        /// </summary>
        private void H_SC_OCCUPATION_MATCHING_START(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_MATCHING_START rp = new WelraRel.RP_SC_OCCUPATION_MATCHING_START();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_MATCHING_START.DATA_ERROR;
            }

            this.vfOccupationMatchingStart(rp);
        }

        /// <summary>
        /// Reads team, leader name, member nickname and binary user data, the same order as
        /// H_SC_USER_OCCUPATION_TEAM_JOIN with team in place of team number.
        /// </summary>
        private void H_SC_USER_OCCUPATION_MATCHING_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE rp = new WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mTeam = ep.readInt();
                rp.mLeader = ep.readString();
                rp.mNick = ep.readString();
                rp.mUserData = ep.readBinary();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE.DATA_ERROR;
            }

            this.vfUserOccupationMatchingComplete(rp);
        }

        /// <summary>
        /// Reads only the assigned team after err_code.
        /// </summary>
        private void H_SC_OCCUPATION_MATCHING_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_MATCHING_COMPLETE rp = new WelraRel.RP_SC_OCCUPATION_MATCHING_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mTeam = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_MATCHING_COMPLETE.DATA_ERROR;
            }

            this.vfOccupationMatchingComplete(rp);
        }

        /// <summary>
        /// Carries only err_code, as the answer to RqOccupationReadyComplete.
        /// </summary>
        private void H_SC_OCCUPATION_READY_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_READY_COMPLETE rp = new WelraRel.RP_SC_OCCUPATION_READY_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_READY_COMPLETE.DATA_ERROR;
            }

            this.vfOccupationReadyComplete(rp);
        }

        /// <summary>
        /// Carries only err_code for the countdown protocol id.
        /// </summary>
        private void H_SC_OCCUPATION_STATR_COUNTDOWN(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_START_COUNTDOWN rp = new WelraRel.RP_SC_OCCUPATION_START_COUNTDOWN();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_START_COUNTDOWN.DATA_ERROR;
            }

            this.vfOccupationStartCountdown(rp);
        }

        /// <summary>
        /// Reads the nickname of the player who reported ready.
        /// </summary>
        private void H_SC_USER_OCCUPATION_READY_COMPLETE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_READY_COMPLETE rp = new WelraRel.RP_SC_USER_OCCUPATION_READY_COMPLETE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mNick = ep.readString();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_USER_OCCUPATION_READY_COMPLETE.DATA_ERROR;
            }

            this.vfUserOccupationReadyComplete(rp);
        }

        /// <summary>
        /// Reads the server tick count as a 64-bit value into mServerTicks.
        /// </summary>
        private void H_SC_OCCUPATION_START(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_START rp = new WelraRel.RP_SC_OCCUPATION_START();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mServerTicks = ep.readLong();
                 
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_START.DATA_ERROR;
            }

            this.vfOccupationStart(rp);
        }
        /// <summary>
        /// Layout after err_code: the sender's nickname, the binary game data, then the enum value.
        /// </summary>
        private void H_SC_OCCUPATION_PLAY_DATA(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_PLAY_DATA rp = new WelraRel.RP_SC_OCCUPATION_PLAY_DATA();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mNick = ep.readString();
                rp.mData = ep.readBinary();
                rp.mEnumValue = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_PLAY_DATA.DATA_ERROR;
            }

            this.vfOccupationPlayData(rp);
        }

        /// <summary>
        /// Reads the leader name before the team number, the reverse of
        /// H_SC_OCCUPATION_TEAM_COMPLETE's order.
        /// </summary>
        private void H_SC_OCCUPATION_TEAM_CREATE(ref byte[] data)
        {
            Debug.LogWarning("H_SC_OCCUPATION_TEAM_CREATE");
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_TEAM_CREATE rp = new WelraRel.RP_SC_OCCUPATION_TEAM_CREATE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mLeder = ep.readString();
                rp.mTeamNo = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_TEAM_CREATE.DATA_ERROR;
            }

            this.vfOccupationTeamCreate(rp);
        }

        /// <summary>
        /// Reads two int ready counts, two float keep values and two int win-add counts, with red
        /// before blue in each pair.
        /// </summary>
        private void H_SC_USER_OCCUPATION_STATE(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_USER_OCCUPATION_STATE rp = new WelraRel.RP_SC_USER_OCCUPATION_STATE();
            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mRedTeamOccupationReadyCnt = ep.readInt();
                rp.mBlueTeamOccupationReadyCnt = ep.readInt();
                rp.mRedTeamOccupationKeepCnt = ep.readFloat();
                rp.mBlueTeamOccupationKeepCnt = ep.readFloat();
                rp.mRedTeamOccupationWinAddCnt = ep.readInt();
                rp.mBlueTeamOccupationWinAddCnt = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_USER_OCCUPATION_STATE.DATA_ERROR;
            }

            this.vfUserOccupationState(rp);
        }

        /// <summary>
        /// Reads one player's result: winning team, own team, nickname, then damage, kill and keep
        /// totals each followed by its rank. The keep total is read as a float and every other
        /// value as an int.
        /// </summary>
        private void H_SC_OCCUPATION_PLAY_RESULT(ref byte[] data)
        {
            Packet ep = new Packet();

            ep.SetReadPacket(ref data);

            WelraRel.RP_SC_OCCUPATION_PLAY_RESULT rp = new WelraRel.RP_SC_OCCUPATION_PLAY_RESULT();

            try
            {
                rp.prtocol = ep.GetPacketID();
                rp.err_code = ep.readInt();
                rp.mWinTeam = ep.readInt();
                rp.mTeam = ep.readInt();
                rp.mNick = ep.readString();
                rp.mDamageAcc = ep.readInt();
                rp.mDamageRank = ep.readInt();
                rp.mKillAcc = ep.readInt();
                rp.mKillRank = ep.readInt();
                rp.mKeepAcc = ep.readFloat();
                rp.mKeepRank = ep.readInt();
            }
            catch (Exception)
            {
                rp.err_code = WelraRel.RP_SC_OCCUPATION_PLAY_RESULT.DATA_ERROR;
            }

            this.vfOccupationPlayResult(rp);
        }
    }
}
