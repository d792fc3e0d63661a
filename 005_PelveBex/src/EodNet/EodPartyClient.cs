/*
 * Runs a TCP client for a party server and turns its replies into calls on overridable hooks.
 * Begin opens the socket and blocks until ConnectCallback signals, and that callback starts a
 * receive loop that re-arms itself after each chunk. Received bytes collect in mReadBuffer and are
 * cut into frames whose first int32 is the whole frame length and second int32 the protocol id.
 * ProcessRecv uses that id to pick a handler from mHandles, which parses the frame with Packet and
 * calls the matching vf hook. Request methods build frames with Packet and queue them through
 * Send, which keeps one BeginSend in flight under mWriteLock.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using UnityEngine;
using WelraRel;

namespace EodNet
{
    public class EodPartyClient
    {
        /// <summary>
        /// Handler signature used in mHandles; each handler receives one complete frame, header
        /// included, as cut out by ReceiveCallback.
        /// </summary>
        private delegate void ProtocolHandler(ref byte[] data);

        private bool mSynchronousConnect;
        /// <summary>
        /// Signalled by ConnectCallback on both its success and failure paths, so Begin's WaitOne
        /// always gets released once the connect attempt ends.
        /// </summary>
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent sendDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// Created fresh by each Begin and set to null by End or by a failed Begin, so callers
        /// should check it before use.
        /// </summary>
        protected Socket mSocket;
        /// <summary>
        /// Count of valid bytes at the start of mReadBuffer; consumed frames are shifted out, so
        /// the next frame always starts at index 0.
        /// </summary>
        private int mReadPos;
        /// <summary>
        /// Count of queued bytes at the start of mWriteBuffer that EndSend has not yet reported as
        /// sent.
        /// </summary>
        private int mWritePos;

        /// <summary>
        /// Holds partial and complete frames between receives; incoming data that would overflow it
        /// is treated as a disconnect rather than grown.
        /// </summary>
        private byte[] mReadBuffer = new byte[StateObject.max_packet_size * 10];

        /// <summary>
        /// Send swaps in a larger array when queued data would not fit, so this buffer can grow but
        /// is never shrunk.
        /// </summary>
        private byte[] mWriteBuffer = new byte[StateObject.max_packet_size * 10];

        /// <summary>
        /// Guards mWriteBuffer, mWritePos and mWriteIng between callers of Send and SendCallback,
        /// which runs on the socket's completion thread.
        /// </summary>
        private readonly object mWriteLock = new object();

        public string mServerIp = string.Empty;
        public int mServerPort;

        /// <summary>
        /// Copied from the current connection endpoint by the join and create requests.
        /// </summary>
        public string mPartyServerIp = string.Empty;
        public int mPartyServerPort;

        /// <summary>
        /// Set from replies to join, invite, in-progress join and kick, and reset to 0 when a
        /// party-leave reply arrives.
        /// </summary>
        public int mPartyNo;

        public string mGameServerIp = string.Empty;
        public int mGameServerPort;

        public long mUserKey;
        public string mUserNick = string.Empty;
        public int mUserSetp;

        public byte[] mUserData;

        /// <summary>
        /// Each flag is cleared by its request method and set by its reply handler; the Wait
        /// methods poll these flags.
        /// </summary>
        public bool mWait_SC_PARTY_SERVER_LIST;
        public bool mWait_SC_PING;

        /// <summary>
        /// Largest party-data frame sent so far; RqPartySendData logs whenever a frame reaches or
        /// passes it.
        /// </summary>
        public int m_nPacketLength;

        /// <summary>
        /// Indexed directly by protocol id, so ids 0 to 99999 fit; an id outside that range throws
        /// in ProcessRecv, which catches and logs the exception.
        /// </summary>
        private ProtocolHandler[] mHandles = new ProtocolHandler[100000];

        /// <summary>
        /// Filled by the server-list reply and reordered at random by GetPartyServerInfo; most
        /// party requests refuse to send while it is empty.
        /// </summary>
        public LinkedList<PartyServerInfo> mPartyServerList = new LinkedList<PartyServerInfo>();

        #region Event

        /// <summary>
        /// The vf hooks do nothing here so that a subclass overrides only the events it needs. They
        /// are called from the connect and receive callbacks, not from the thread that called Begin
        /// or a request method.
        /// </summary>
        public virtual void vfConnect()
        {
        }

        public virtual void vfDisconnect()
        {
        }

        public virtual void vfPing(RP_SC_PING rp)
        {
        }

        public virtual void vfPartyServerList(RP_SC_PARTY_SERVER_LIST rp)
        {
        }

        public virtual void vfPartyJoin(RP_SC_PARTY_JOIN rp)
        {
        }

        public virtual void vfUserPartyJoin(RP_SC_USER_PARTY_JOIN rp)
        {
        }

        public virtual void vfPartyComplete(RP_SC_PARTY_COMPLETE rp)
        {
        }

        public virtual void vfPartyLeave(RP_SC_PARTY_LEAVE rp)
        {
        }

        public virtual void vfUserPartyLeave(RP_SC_USER_PARTY_LEAVE rp)
        {
        }

        public virtual void vfPartyReadyComplete(RP_SC_PARTY_READY_COMPLETE rp)
        {
        }

        public virtual void vfUserPartyReadyComplete(RP_SC_USER_PARTY_READY_COMPLETE rp)
        {
        }

        public virtual void vfPartyPlayStart(RP_SC_PARTY_PLAY_START rp)
        {
        }

        public virtual void vfPartyPlayData(RP_SC_PARTY_PLAY_DATA rp)
        {
        }

        public virtual void vfPartyPlayEnd(RP_SC_PARTY_COMPLETE rp)
        {
        }

        public virtual void vfPartyPlayReward(RP_SC_PARTY_COMPLETE rp)
        {
        }

        public virtual void vfInvitePartyCreate(RP_SC_INVITE_PARTY_CREATE rp)
        {
        }

        public virtual void vfInvitePartyJoin(RP_SC_INVITE_PARTY_JOIN rp)
        {
        }

        public virtual void vfIngPartyJoin(RP_SC_ING_PARTY_JOIN rp)
        {
        }

        public virtual void vfUserIngPartyJoin(RP_SC_USER_ING_PARTY_JOIN rp)
        {
        }

        public virtual void vfPartyKick(RP_SC_PARTY_KICK rp)
        {

        }

        public virtual void vfUserPartyKick(RP_SC_USER_PARTY_KICK rp)
        {

        }
        
        public virtual void vfPartyClear(RP_SC_PARTY_CLEAR rp)
        {
        }

        public virtual void vfUserPartyClear(RP_SC_USER_PARTY_CLEAR rp)
        {
        }

        #endregion Event

        /// <summary>
        /// Stores the endpoint, resets the handler table and both buffer positions, then connects
        /// an IPv4 TCP socket and blocks until the attempt ends. It returns true only if the socket
        /// is connected; on failure the socket is closed and nulled, and any exception is swallowed
        /// and also gives false.
        /// </summary>
        public bool Begin(string ip, int port)
        {
            mServerIp = ip;
            mServerPort = port;

            try
            {
                InitHandler();

                mReadPos = 0;
                mWritePos = 0;
                mWriteIng = false;

                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Reset has to come before BeginConnect, otherwise a signal left over from an
                // earlier Begin would let WaitOne return before this attempt finished.
                connectDone.Reset();
                mSocket.BeginConnect(ip, port,
                    new AsyncCallback(ConnectCallback), mSocket);
                // No timeout is given, so Begin waits as long as the socket layer takes to
                // complete or fail the connect.
                connectDone.WaitOne();

                // On a failed connect ConnectCallback has already called OnDisconnect, so a false
                // return here follows a vfDisconnect call.
                if (mSocket.Connected)
                {
                    return true;
                }

                mSocket.Close();
                mSocket = null;
            }
            catch (System.Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Shuts down both directions, then closes and drops the socket; any error is only logged,
        /// and no hook is called from here.
        /// </summary>
        public void End()
        {
            try
            {
                if (mSocket != null)
                {
                    mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Close();
                    mSocket = null;
                }
            }
            catch (Exception e)
            {
                Debug.Log("e.ToString() = " + e.ToString());
            }
           
        }

        /// <summary>
        /// Timeout in milliseconds for Wait_SC_PARTY_SERVER_LIST; WaitConnect and WaitPing use
        /// their own fixed 3000 ms.
        /// </summary>
        public int mWaitMilisecond = 10000;

        /// <summary>
        /// Polls about once per millisecond until the socket reports connected or 3000 ms pass
        /// since the start. For example, starting at tick 1000 it gives up once TickCount exceeds
        /// 4000. mSocket must be non-null.
        /// </summary>
        public bool WaitConnect()
        {
            int interval = 3000;
            int tick = System.Environment.TickCount;

            while (true)
            {
                if (tick + interval < System.Environment.TickCount)
                {
                    break;
                }

                Thread.Sleep(1);

                if (mSocket.Connected)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Polls the ping flag in the same way as WaitConnect, for up to 3000 ms. H_SC_PING sets
        /// the flag only after vfPing returns, so a true result means the hook has already run.
        /// </summary>
        public bool WaitPing()
        {
            int interval = 3000;
            int tick = System.Environment.TickCount;

            while (true)
            {
                if (tick + interval < System.Environment.TickCount)
                {
                    break;
                }

                Thread.Sleep(1);

                if (mWait_SC_PING == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// EndConnect throws when the connect failed, and that path reports OnDisconnect. On
        /// success the connect hook fires and the first receive is posted before connectDone is
        /// set, so Begin returns with reading already under way.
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
            catch (System.Exception)
            {
                OnDisconnect();
            }

            connectDone.Set();
        }

        /// <summary>
        /// Posts one receive of up to max_packet_size bytes into a fresh StateObject buffer.
        /// ReceiveCallback calls this again only after it has dispatched every complete frame, so
        /// at most one receive is pending. A failure to post is only logged and does not call
        /// OnDisconnect.
        /// </summary>
        private void Receive()
        {
            try
            {
                StateObject state = new StateObject();
                state.workSocket = mSocket;

                mSocket.BeginReceive(state.buffer, 0, StateObject.max_packet_size,
                    0, new AsyncCallback(ReceiveCallback), state);
            }
            catch (System.Exception e)
            {
                if (e == null)
                {
                    return;
                }

                Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// Appends the chunk to mReadBuffer, then extracts and dispatches every complete frame in
        /// order. Example: with mReadPos 0, 30 bytes arrive and the first int32 is 20. A 20-byte
        /// frame is dispatched, the other 10 bytes move to index 0 and mReadPos becomes 10. If the
        /// next length reads 40, the loop breaks and waits for more data.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = state.workSocket;

            int read = 0;

            try
            {
                read = client.EndReceive(ar);
            }
            catch (System.Exception)
            {
                OnDisconnect();
                return;
            }

            // A read of zero bytes means the peer closed the connection; returning without calling
            // Receive ends the read loop.
            if (read <= 0)
            {
                OnDisconnect();
                return;
            }

            // Refuses a chunk that would overflow the fixed read buffer and treats it as a
            // disconnect instead.
            if (mReadPos + read > mReadBuffer.Length)
            {
                OnDisconnect();
                return;
            }
            try
            {
                lock (mReadBuffer)
                {
                    Array.Copy(state.buffer, 0, mReadBuffer, mReadPos, read);
                    mReadPos += read;

                    // Four bytes are enough to read the length prefix; the rest of the frame is
                    // checked against mReadPos below.
                    while (mReadPos >= 4)
                    {
                        byte[] recv_stream;

                        lock (mReadBuffer)
                        {
                            // BitConverter uses the machine's byte order, so the server must write
                            // the prefix in that same order.
                            int length = BitConverter.ToInt32(mReadBuffer, 0);

                            // A length under 8 cannot hold the length and protocol ints, and one
                            // over twice max_packet_size is refused. Both cases drop the
                            // connection, since the stream can no longer be split into frames.
                            if (length < 8 || length > StateObject.max_packet_size * 2)
                            {
                                OnDisconnect();
                                return;
                            }

                            if (length > mReadPos)
                            {
                                break;
                            }

                            recv_stream = new byte[length];
                            Array.Copy(mReadBuffer, 0, recv_stream, 0, length);

                            // Shifts the unread tail to the front so that the next frame starts at
                            // index 0 again.
                            int new_length = mReadPos - length;
                            Array.Copy(mReadBuffer, length, mReadBuffer, 0, new_length);
                            mReadPos = new_length;
                        }

                        // Dispatch happens while the read buffer lock is held, so a slow handler
                        // delays processing of the frames after it.
                        ProcessRecv(ref recv_stream);
                    }
                }

                // Only a pass with no error reaches this call, so every error path above also
                // stops reading.
                Receive();
            }
            catch (System.Exception)
            {
                OnDisconnect();
            }
        }

        #region EodNetCommon.EodNet Process

        public void OnConnect()
        {
            vfConnect();
        }

        public void OnDisconnect()
        {
            vfDisconnect();
        }

        #endregion EodNetCommon.EodNet Process

        /// <summary>
        /// Appends the frame to the write queue. If it does not fit, the buffer is replaced by one
        /// exactly mWritePos plus data.Length long; for example, with length 100, mWritePos 90 and
        /// a 20-byte frame, a 110-byte array is made and 90 bytes copied over. A BeginSend starts
        /// only when none is pending; otherwise SendCallback picks the queued bytes up.
        /// </summary>
        private void Send(ref byte[] data)
        {
            lock (mWriteLock)
            {
                if (data.Length > mWriteBuffer.Length - mWritePos)
                {
                    int length = mWritePos + data.Length;
                    byte[] newWrite = new byte[length];

                    Array.Copy(mWriteBuffer, 0, newWrite, 0, mWritePos);
                    mWriteBuffer = newWrite;
                }

                Array.Copy(data, 0, mWriteBuffer, mWritePos, data.Length);
                mWritePos += data.Length;

                if (mWriteIng == true)
                {
                    return;
                }

                // If BeginSend throws, mWriteIng stays false, so the queued bytes go out with the
                // next BeginSend that a later Send starts.
                try
                {
                    mSocket.BeginSend(mWriteBuffer, 0, mWritePos, 0,
                        new AsyncCallback(SendCallback), mSocket);

                    mWriteIng = true;
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// EndSend may report fewer bytes than were requested, and any bytes Send queued meanwhile
        /// also sit in the buffer. Both are sent by the follow-up BeginSend. Exceptions from
        /// EndSend are written to the console, and no further send is started from here.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                int bytesSent = socket.EndSend(ar);

                lock (mWriteLock)
                {
                    mWriteIng = false;

                    // Example: with mWritePos 50 and bytesSent 30, the remaining 20 bytes move to
                    // index 0, mWritePos becomes 20, and a 20-byte BeginSend follows.
                    Array.Copy(mWriteBuffer, bytesSent, mWriteBuffer, 0, mWritePos - bytesSent);
                    mWritePos -= bytesSent;

                    if (mWritePos <= 0)
                    {
                        mWritePos = 0;
                        return;
                    }

                    if (mWriteIng == true)
                    {
                        return;
                    }

                    try
                    {
                        mSocket.BeginSend(mWriteBuffer, 0, mWritePos, 0,
                            new AsyncCallback(SendCallback), mSocket);
                        mWriteIng = true;
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Clears every slot, then registers handlers by server protocol id. In the pairs visible
        /// here, such as 20001 to 20002 and 21005 to 21006, a reply id is the request id plus one.
        /// A frame whose id has no handler is silently dropped by ProcessRecv.
        /// </summary>
        private void InitHandler()
        {
            for (int i = 0; i < mHandles.Length; i++)
            {
                mHandles[i] = null;
            }

            mHandles[20002] = H_SC_PING;
            mHandles[20004] = H_SC_PARTY_SERVER_LIST;

            mHandles[21006] = H_SC_PARTY_JOIN;
            mHandles[21007] = H_SC_USER_PARTY_JOIN;
            mHandles[21008] = H_SC_PARTY_COMPLETE;

            mHandles[21010] = H_SC_PARTY_LEAVE;
            mHandles[21011] = H_SC_USER_PARTY_LEAVE;

            mHandles[21013] = H_SC_PARTY_READY_COMPLETE;
            mHandles[21014] = H_SC_USER_PARTY_READY_COMPLETE;
            mHandles[21015] = H_SC_PARTY_PLAY_START;
            mHandles[21017] = H_SC_PARTY_PLAY_DATA;
            mHandles[21019] = H_SC_INVITE_PARTY_CREATE;
            mHandles[21021] = H_SC_INVITE_PARTY_JOIN;

            mHandles[21023] = H_SC_ING_PARTY_JOIN;
            mHandles[21024] = H_SC_USER_ING_PARTY_JOIN;

            mHandles[21026] = H_SC_PARTY_KICK;
            mHandles[21027] = H_SC_USER_PARTY_KICK;

            mHandles[21029] = H_SC_PARTY_CLEAR;
            mHandles[21030] = H_SC_USER_PARTY_CLEAR;
        }

        /// <summary>
        /// Reads the protocol id at byte offset 4 of the frame and passes the whole frame to its
        /// handler. An exception from a handler or from the table lookup is logged and the frame is
        /// lost, but the read loop goes on.
        /// </summary>
        private void ProcessRecv(ref byte[] data)
        {
            try
            {
                int len = BitConverter.ToInt32(data, 0);
                int protocol = BitConverter.ToInt32(data, 4);

                ProtocolHandler handle = mHandles[protocol];

                if (handle == null)
                {
                    return;
                }

                handle(ref data);
            }
            catch (System.Exception e)
            {
                Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// user_step is stored in mUserSetp, the step field sent in requests.
        /// </summary>
        public void SetUserInfo(string game_server_ip, int game_server_port, long user_key, string user_nick, int user_step, byte[] user_data)
        {
            // The join, create and invite requests send these stored values rather than the server
            // address they take as parameters, so this must be called before them.
            mGameServerIp = game_server_ip;
            mGameServerPort = game_server_port;

            mUserKey = user_key;
            mUserNick = user_nick;
            mUserSetp = user_step;
            mUserData = user_data;
        }

        /// <summary>
        /// Same polling as WaitPing, but for the server-list flag and bounded by mWaitMilisecond.
        /// </summary>
        private bool Wait_SC_PARTY_SERVER_LIST()
        {
            int interval = mWaitMilisecond;
            int tick = System.Environment.TickCount;

            while (true)
            {
                if (tick + interval < System.Environment.TickCount)
                {
                    break;
                }

                Thread.Sleep(1);

                if (mWait_SC_PARTY_SERVER_LIST == true)
                {
                    return true;
                }
            }

            return false;
        }

        #region REQUEST FUNCTION

        // rq

        public void RqPing()
        {
            // Cleared before sending so that WaitPing waits for this ping's reply and not for an
            // earlier one.
            mWait_SC_PING = false;

            // The server echoes this tick back, and H_SC_PING subtracts it from the current tick
            // to get the round trip. Example: sent at 5000 and answered at 5042 gives mPing 42.
            int tick = System.Environment.TickCount;

            byte[] data = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref data, 20001);
            packet.writeInt(tick);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);
        }

        public void RqPartyServerList()
        {
            // Cleared so that Wait_SC_PARTY_SERVER_LIST waits for the reply to this request.
            mWait_SC_PARTY_SERVER_LIST = false;

            byte[] data = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref data, 20003);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);
        }

        /// <summary>
        /// Moves the servers one at a time, each picked at a random index, into a new list, then
        /// replaces mPartyServerList with it. It returns the first server whose range holds
        /// party_step, both ends included, or null if none does or the list is empty. Example:
        /// ranges 1 to 5 and 6 to 10 with step 5 pick the first; where ranges overlap, the random
        /// order decides.
        /// </summary>
        public PartyServerInfo GetPartyServerInfo(int party_step)
        {
            int nGenerateRand = 0;
            int nCnt;

            System.Random rand = new System.Random();

            LinkedList<PartyServerInfo> mRandomPartyServerList = new LinkedList<PartyServerInfo>();

            while (mPartyServerList.Count > 0)
            {
                nGenerateRand = rand.Next(0, mPartyServerList.Count);
                nCnt = 0;
                foreach (PartyServerInfo p in mPartyServerList)
                {
                    if (nGenerateRand == nCnt)
                    {
                        mRandomPartyServerList.AddLast(p);
                        mPartyServerList.Remove(p);
                        break;
                    }
                    nCnt++;
                }
            }

            mPartyServerList = mRandomPartyServerList;

            PartyServerInfo partserverInfo = null;

            foreach(PartyServerInfo p in mPartyServerList)
            {
                if (p.mPartyStepMin <= party_step && party_step <= p.mPartyStepMax)
                {
                    partserverInfo = p;
                    break;
                }
            }

            return partserverInfo;
        }

        public bool RqPartyJoin(string game_server_ip, int game_server_port, int party_no, int party_step)
        {
            // Returns false without sending until a server list has been received.
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            // Records the current connection as the party server, since the request goes over this
            // same socket.
            mPartyServerIp = mServerIp;
            mPartyServerPort = mServerPort;

            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21005);
            packet.write(party_no);
            packet.write(party_step);

            packet.write(mGameServerIp);
            packet.write(mGameServerPort);

            packet.write(mUserKey);
            packet.write(mUserNick);
            packet.write(mUserSetp);

            packet.writeBinary(ref mUserData);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }

        public void RqPartyLeave()
        {
            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21009);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);
        }

        public void RqPartyReadyComplete()
        {
            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21012);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);
        }

        public void RqPartySendData(ref byte[] game_data, int enum_value)
        {
            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21016);
            packet.write(ref game_data);
            packet.write(enum_value);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            // Logs the frame size whenever it reaches or exceeds the largest seen so far, and
            // tracks that maximum.
            if (send_data.Length >= m_nPacketLength)
            {
                UnityEngine.Debug.Log("data.Length = " + send_data.Length);
                m_nPacketLength = send_data.Length;
            }

            Send(ref send_data);
        }

        public bool RqInvitePartyCreate(string game_server_ip, int game_server_port, int party_step)
        {
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            mPartyServerIp = mServerIp;
            mPartyServerPort = mServerPort;

            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21018);
            packet.write(party_step);

            packet.write(mGameServerIp);
            packet.write(mGameServerPort);

            packet.write(mUserKey);
            packet.write(mUserNick);
            packet.write(mUserSetp);

            packet.writeBinary(ref mUserData);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }

        public bool RqInvitePartyJoin(string game_server_ip, int game_server_port, int party_no, int auth_key)
        {
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            mPartyServerIp = mServerIp;
            mPartyServerPort = mServerPort;

            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21020);
            packet.write(party_no);

            packet.write(mGameServerIp);
            packet.write(mGameServerPort);

            packet.write(mUserKey);
            packet.write(mUserNick);
            packet.write(mUserSetp);
            packet.write(auth_key);

            packet.writeBinary(ref mUserData);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }

        public bool RqPartyKick(string nick)
        {
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21025);
            packet.write(nick);

            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }

        public bool RqIngPartyJoin(string game_server_ip, int game_server_port, int party_no, int auth_key)
        {
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            mPartyServerIp = mServerIp;
            mPartyServerPort = mServerPort;

            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21022);
            packet.write(party_no);

            packet.write(mGameServerIp);
            packet.write(mGameServerPort);

            packet.write(mUserKey);
            packet.write(mUserNick);
            packet.write(mUserSetp);
            packet.write(auth_key);

            packet.writeBinary(ref mUserData);
            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }

        public bool RqPartyClear(int entty_key)
        {
            if (mPartyServerList.Count <= 0)
            {
                return false;
            }
            byte[] head = new byte[StateObject.max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref head, 21028);
            packet.write(entty_key);

            packet.writeFlush();

            byte[] send_data = packet.GetWriteData();

            Send(ref send_data);

            return true;
        }
        #endregion

        #region PROTOCOL HANDLE

        // handle

        private void H_SC_PING(ref byte[] data)
        {
            // Each handler follows one pattern: it reads the packet id, then err_code, then the
            // reply fields. Any read failure sets err_code to 1, and the hook is still called with
            // whatever fields were filled before the failure.
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PING result = new RP_SC_PING();

            try
            {
                result.prtocol = ret.GetPacketID();
                result.err_code = ret.readInt();

                // Round trip in milliseconds, computed from the tick that RqPing put into the
                // request.
                result.mPing = System.Environment.TickCount - ret.readInt();
                result.mServerTick = ret.readLong();
            }
            catch (System.Exception)
            {
                result.err_code = 1;
            }

            vfPing(result);

            // Set after the hook returns, so WaitPing cannot return true before vfPing has
            // finished.
            mWait_SC_PING = true;
        }

        private void H_SC_PARTY_SERVER_LIST(ref byte[] data)
        {
            mWait_SC_PARTY_SERVER_LIST = true;

            // Old entries are dropped first; if parsing fails partway, the servers read before the
            // failure stay in the list.
            mPartyServerList.Clear();

            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_SERVER_LIST rp = new RP_SC_PARTY_SERVER_LIST();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                int count = ret.readInt();
                for (int i = 0; i < count; i++)
                {
                    PartyServerInfo pinfo = new PartyServerInfo();
                    pinfo.mIP = ret.readString();
                    pinfo.mPort = ret.readInt();
                    pinfo.mPartyStepMin = ret.readInt();
                    pinfo.mPartyStepMax = ret.readInt();

                    rp.mPartyServerList.AddLast(pinfo);

                    // The same PartyServerInfo object goes into both lists, so a change through
                    // one list shows in the other.
                    mPartyServerList.AddLast(pinfo);
                }
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyServerList(rp);
        }

        private void H_SC_PARTY_JOIN(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_JOIN result = new RP_SC_PARTY_JOIN();

            try
            {
                result.prtocol = ret.GetPacketID();
                result.err_code = ret.readInt();

                result.mPartyNo = ret.readInt();
                result.mRoomMaster = ret.readString();

                // mPartyNo is updated only when every read above succeeded, because a failure
                // jumps to the catch.
                mPartyNo = result.mPartyNo;
               
            }
            catch (System.Exception)
            {
                result.err_code = 1;
            }

            vfPartyJoin(result);
        }

        private void H_SC_USER_PARTY_JOIN(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_PARTY_JOIN rp = new RP_SC_USER_PARTY_JOIN();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mNick = ret.readString();

                rp.mUserData = ret.readBinary();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserPartyJoin(rp);
        }

        private void H_SC_PARTY_COMPLETE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_COMPLETE rp = new RP_SC_PARTY_COMPLETE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyComplete(rp);
        }

        private void H_SC_PARTY_LEAVE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_LEAVE rp = new RP_SC_PARTY_LEAVE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            // Reset even when err_code reports a failure, since it lies outside the try block.
            mPartyNo = 0;

            vfPartyLeave(rp);
        }

        private void H_SC_USER_PARTY_LEAVE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_PARTY_LEAVE rp = new RP_SC_USER_PARTY_LEAVE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mNick = ret.readString();

                rp.mRoomMaster = ret.readString();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserPartyLeave(rp);
        }

        private void H_SC_PARTY_READY_COMPLETE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_READY_COMPLETE rp = new RP_SC_PARTY_READY_COMPLETE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyReadyComplete(rp);
        }

        private void H_SC_USER_PARTY_READY_COMPLETE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_PARTY_READY_COMPLETE rp = new RP_SC_USER_PARTY_READY_COMPLETE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mNick = ret.readString();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserPartyReadyComplete(rp);
        }

        private void H_SC_PARTY_PLAY_START(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_PLAY_START rp = new RP_SC_PARTY_PLAY_START();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyPlayStart(rp);
        }

        private void H_SC_PARTY_PLAY_DATA(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_PLAY_DATA rp = new RP_SC_PARTY_PLAY_DATA();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mNick = ret.readString();

                rp.mData = ret.readBinary();
                rp.mEnumValue = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyPlayData(rp);
        }

        private void H_SC_INVITE_PARTY_CREATE(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_INVITE_PARTY_CREATE rp = new RP_SC_INVITE_PARTY_CREATE();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mRoomMaster = ret.readString();
                rp.mAuthKey = ret.readInt();

                // Like a join, an invite-create reply sets the current party number.
                mPartyNo = rp.mPartyNo;
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfInvitePartyCreate(rp);
        }

        private void H_SC_INVITE_PARTY_JOIN(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_INVITE_PARTY_JOIN rp = new RP_SC_INVITE_PARTY_JOIN();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mRoomMaster = ret.readString();

                mPartyNo = rp.mPartyNo;
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfInvitePartyJoin(rp);
        }

        private void H_SC_ING_PARTY_JOIN(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_ING_PARTY_JOIN rp = new RP_SC_ING_PARTY_JOIN();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mRoomMaster = ret.readString();

                mPartyNo = rp.mPartyNo;
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfIngPartyJoin(rp);
        }

        private void H_SC_USER_ING_PARTY_JOIN(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_ING_PARTY_JOIN rp = new RP_SC_USER_ING_PARTY_JOIN();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mNick = ret.readString();
                rp.mUserData = ret.readBinary();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserIngPartyJoin(rp);
        }

        private void H_SC_PARTY_KICK(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_KICK rp = new RP_SC_PARTY_KICK();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mNick = ret.readString();
                rp.mRoomMaster = ret.readString();

                // The kick reply also moves mPartyNo to the party number it carries.
                mPartyNo = rp.mPartyNo;
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyKick(rp);
        }

        private void H_SC_USER_PARTY_KICK(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_PARTY_KICK rp = new RP_SC_USER_PARTY_KICK();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
                
                rp.mPartyNo = ret.readInt();
                rp.mNick = ret.readString();
                rp.mRoomMaster = ret.readString();

                // A kick notice for another user also overwrites mPartyNo with the number it
                // carries.
                mPartyNo = rp.mPartyNo;
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserPartyKick(rp);
        }
        

        private void H_SC_PARTY_CLEAR(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_PARTY_CLEAR rp = new RP_SC_PARTY_CLEAR();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfPartyClear(rp);
        }

        private void H_SC_USER_PARTY_CLEAR(ref byte[] data)
        {
            Packet ret = new Packet();
            ret.SetReadPacket(ref data);

            RP_SC_USER_PARTY_CLEAR rp = new RP_SC_USER_PARTY_CLEAR();

            try
            {
                rp.prtocol = ret.GetPacketID();
                rp.err_code = ret.readInt();

                rp.mPartyNo = ret.readInt();
                rp.mEnttyKey = ret.readInt();
            }
            catch (System.Exception)
            {
                rp.err_code = 1;
            }

            vfUserPartyClear(rp);
        }
        #endregion
        /// <summary>
        /// True while a BeginSend is pending; it is read and written only under mWriteLock.
        /// </summary>
        private bool mWriteIng;
    }
}
