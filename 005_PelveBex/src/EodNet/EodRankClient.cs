/*
 * Talks to a rank server over TCP and opens a fresh connection for each request. Each Rq method
 * calls Begin, which connects synchronously and starts a receive loop for that connection. It then
 * writes its arguments through Packet and queues the bytes with Send. Send shares mWriteBuffer and
 * mWritePos with SendCallback under mWriteLock. ReceiveCallback cuts the incoming stream into
 * length-prefixed packets, and ProcessRecv routes each one by protocol id through the mHandles
 * table that InitHandler fills. Each reply handler decodes its fields into a result object, closes
 * the connection the reply came on with End, and then raises the matching virtual vf method for a
 * subclass to override.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using WelraRel;

namespace EodNet
{
    /// <summary>
    /// The vf methods are raised from the socket's asynchronous callbacks, so an override can run
    /// on a thread other than the one that called the Rq method.
    /// </summary>
    public class EodRankClient
    {
        /// <summary>
        /// Begin resets this before BeginConnect. ConnectCallback sets it on both success and
        /// failure, so Begin's WaitOne returns in either case.
        /// </summary>
        private ManualResetEvent connectDone = new ManualResetEvent(false);
        private ManualResetEvent sendDone = new ManualResetEvent(false);
        private ManualResetEvent receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// The signature of every H_ reply handler. It receives one whole packet, with the 4-byte
        /// length and the 4-byte protocol id still at its start.
        /// </summary>
        private delegate void ProtocolHandler(ref byte[] data);
        private bool mSynchronousConnect;

        /// <summary>
        /// The connection of the most recent Begin, which each request replaces. Send and
        /// SendCallback write on it. End sets it to null only when it is still the link being
        /// closed.
        /// </summary>
        protected Socket mSocket;
        // The connection whose reply this socket thread is handling.
        [ThreadStatic] private static Socket mReplyLink;

        // recv: each connection gathers its own bytes, so the reply of an earlier request still
        // arriving does not mix with a newer request's.
        private sealed class RankReadState : RankStateObject
        {
            /// <summary>
            /// Three times the largest single read. rankBuffer receives each read, and the bytes
            /// are then appended here at readPos, so a partial packet can wait while further reads
            /// arrive.
            /// </summary>
            public byte[] readBuffer = new byte[RankStateObject.rank_max_packet_size * 3];
            /// <summary>
            /// The count of unconsumed bytes in readBuffer, starting at offset 0. It is also the
            /// offset where the next read is appended.
            /// </summary>
            public int readPos;
        }

        // send        
        private byte[] mWriteBuffer = new byte[RankStateObject.rank_max_packet_size * 2];
        /// <summary>
        /// The count of bytes queued in mWriteBuffer that the socket has not yet reported as sent.
        /// Send raises it and SendCallback lowers it by the bytes sent.
        /// </summary>
        private int mWritePos;
        /// <summary>
        /// Guards mWriteBuffer and mWritePos between the caller's thread in Send and the socket
        /// thread in SendCallback.
        /// </summary>
        private readonly object mWriteLock = new object();

        // ProtocolHandler
        private ProtocolHandler[] mHandles = new ProtocolHandler[100000];

        /// <summary>
        /// Every Rq method passes these two back into Begin, and Begin overwrites them with its own
        /// arguments, so a direct Begin call retargets all later requests.
        /// </summary>
        public string mServerIp = string.Empty;
        public int mServerPort;
        public string mPartyServerIp = string.Empty;
        public int mPartyServerPort;
        public int mPartyNo;
        public string mGameServerIp = string.Empty;
        public int mGameServerPort;
        public long mUserKey;                        //  서버 식별 키
        public int mUserSetp;
        public string mUserNick = string.Empty;      //  닉네임
        public byte[] mUserData;                     //  사용자 데이터
        public int mWaitMilisecond = 10000;

        public EodRankClient()
        {
        }

        //
        public virtual void vfConnect()
        {
        }
        /// <summary>
        /// Raised through OnDisconnect when a connect fails, when a read returns zero bytes, when
        /// the read buffer would overflow, when a length prefix is under 8, or when reassembly
        /// throws. End does not raise it.
        /// </summary>
        public virtual void vfDisconnect()
        {
        }

        //
        public virtual void vfPing(RP_SC_RANK_PING rp)
        {
        }

        //
        public virtual void vfPvpRankUpdate(RP_SC_PVP_RANK_UPDATE rp) { }
        public virtual void vfPvpNickRank(RP_SC_PVP_NICK_RANK rp) { }
        public virtual void vfPvpRangeRank(RP_SC_PVP_RANGE_RANK rp) { }
        public virtual void vfPvpFriendRank(RP_SC_PVP_FRIEND_RANK rp) { }
		public virtual void vfPvpLastWeekRank(RP_SC_PVP_LAST_WEEK_RANK rp) { }
        public virtual void vfPvpMyNickRank(RP_SC_PVP_MYNICK_RANK rp) { }

        //
        public virtual void vfPvpTranscendSoloRankUpdate(RP_SC_TRANSCEND_SOLO_RANK_UPDATE rp) { }
        public virtual void vfPvpTranscendSoloNickRank(RP_SC_TRANSCEND_SOLO_NICK_RANK rp) { }
        public virtual void vfPvpTranscendSoloRangeRank(RP_SC_TRANSCEND_SOLO_RANGE_RANK rp) { }

        //
        public virtual void vfPvpTranscendPartyRankUpdate(RP_SC_TRANSCEND_PARTY_RANK_UPDATE rp) { }
        public virtual void vfPvpTranscendPartyNickRank(RP_SC_TRANSCEND_PARTY_NICK_RANK rp) { }
        public virtual void vfPvpTranscendPartyRangeRank(RP_SC_TRANSCEND_PARTY_RANGE_RANK rp) { }

        //
        public virtual void vfOccupationRecord(RP_SC_OCCUPATION_RECORD rp) { }

        /// <summary>
        /// Connects synchronously. BeginConnect is followed by a blocking wait on connectDone,
        /// which ConnectCallback sets. The handler table and the write position are reset on
        /// every call, and any exception is swallowed, leaving false as the result. An earlier
        /// connection stays open for its reply, read into its own buffer.
        /// </summary>
        public bool Begin(string ip, int port)
        {
            // Stored before connecting so the Rq methods, which read mServerIp and mServerPort
            // back, keep using this target.
            mServerIp = ip;
            mServerPort = port;

            try
            {
                // Clears all 100000 handler slots and registers the reply handlers again, so every
                // request walks the whole table once.
                InitHandler();
                // Starts the shared send queue empty for the new connection. Any bytes still
                // counted from the previous one are discarded.
                mWritePos = 0;

                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Both socket buffers are sized to one maximum packet.
                mSocket.SendBufferSize = RankStateObject.rank_max_packet_size;
                mSocket.ReceiveBufferSize = RankStateObject.rank_max_packet_size;

                // Reset before BeginConnect so that a Set left over from an earlier call cannot
                // release WaitOne early.
                connectDone.Reset();
                mSocket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), mSocket);
                // Blocks the caller with no timeout until ConnectCallback finishes. That includes
                // raising vfConnect and posting the first Receive on success.
                connectDone.WaitOne();

                // Connected is false when EndConnect threw in ConnectCallback. The socket is then
                // closed and mSocket set to null, so the Send that follows in an Rq method returns
                // without sending.
                if (mSocket.Connected == true)
                {
                    return true;
                }
                else
                {
                    mSocket.Close();
                    mSocket = null;
                }
            }
            catch (Exception e)
            {
            }

            return false;
        }

        /// <summary>
        /// Safe to call more than once: after the first call mSocket is null and the call does
        /// nothing. Called by a reply handler, it ends the connection that reply came on, which a
        /// newer request may already have replaced in mSocket.
        /// </summary>
        public void End()
        {
            // Inside a reply handler, mReplyLink holds the connection that reply arrived on. On
            // any other thread it is null, and the current mSocket is closed instead.
            Socket link = mReplyLink ?? mSocket;
            if(link != null)
            {
                link.Shutdown(SocketShutdown.Both);
                link.Close();
                // The compare-exchange keeps a newer connection in mSocket if a later Begin
                // replaced the link being closed here.
                Interlocked.CompareExchange(ref mSocket, null, link);
            }
        }
		        
        /// <summary>
        /// Polls mSocket.Connected about once per millisecond until roughly 3000 ms of
        /// Environment.TickCount have passed, then returns false. For example, with chkTime at 5000
        /// the loop gives up once TickCount passes 8000.
        /// </summary>
        public bool WaitConnect()
        {
            int totalTime = 3000;
            int chkTime = Environment.TickCount;

            while(true)
            {
                if (chkTime + totalTime < Environment.TickCount)
                {
                    break;
                }
                else
                {
                    Thread.Sleep(1);

                    if (mSocket.Connected == true)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs when BeginConnect completes. On success it raises vfConnect and starts the
        /// connection's receive loop with a fresh RankReadState, so each connection reassembles
        /// into its own buffer. If EndConnect or anything after it throws, vfDisconnect is raised
        /// instead. connectDone is set last in both cases, after the first read has been posted.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The socket comes from AsyncState rather than mSocket, which ties this callback
                // to the connection it was started for even if mSocket has changed since.
                Socket clientLink = (Socket)ar.AsyncState;
                clientLink.EndConnect(ar);

                OnConnect();
                RankReadState state = new RankReadState();
                state.rankWorkSocket = clientLink;
                Receive(state);
            }
            catch (Exception e)
            {
                OnDisconnect();
            }

            connectDone.Set();
        }

        /// <summary>
        /// Posts one asynchronous read of up to rank_max_packet_size bytes into the connection's
        /// RankStateObject buffer.
        /// </summary>
        private void Receive(RankReadState state)
        {
            try
            {
                // If BeginReceive throws, for example because End has already closed this socket,
                // the exception is swallowed. The connection's read loop then ends without raising
                // vfDisconnect.
                state.rankWorkSocket.BeginReceive(state.rankBuffer, 0, RankStateObject.rank_max_packet_size, SocketFlags.None, new AsyncCallback(ReceiveCallback), state);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Reassembles the byte stream into packets. Each packet starts with a 4-byte total length
        /// that counts the whole packet, header included, followed by a 4-byte protocol id. Reads
        /// accumulate in the connection's readBuffer from offset 0 up to readPos.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            RankReadState state = (RankReadState)ar.AsyncState;
            Socket clientLink = state.rankWorkSocket;
            int nByte = 0;

            try
            {
                // If EndReceive throws, the callback returns without raising vfDisconnect and
                // without posting another read, so reading on this connection stops silently.
                nByte = clientLink.EndReceive(ar);
            }
            catch (Exception e)
            {
                return;
            }

            // Zero bytes means the peer closed its side. vfDisconnect is raised and no further
            // read is posted.
            if (nByte <= 0)
            {
                OnDisconnect();
                return;
            }

            // Example: if rank_max_packet_size were 1000, readBuffer would hold 3000 bytes. With
            // readPos at 2500 and a 1000-byte read, the sum 3500 exceeds it, and a disconnect is
            // reported instead of copying past the end.
            if (state.readPos + nByte > state.readBuffer.Length)
            {
                OnDisconnect();
                return;
            }

            try
            {
                // The read buffer is locked both for appending and for extracting, so one callback's
                // copy cannot interleave with a packet being cut out.
                lock (state.readBuffer)
                {
                    Array.Copy(state.rankBuffer, 0, state.readBuffer, state.readPos, nByte);
                    state.readPos += nByte;
                }

                // Runs while at least the 4-byte length prefix is present. Several packets from
                // one read are cut out one after another, and a trailing partial packet stays for
                // a later read.
                while (state.readPos >= 4)
                {
                    // 하나의 패킷을 충분히 받았는지 검사한다.
                    byte[] data;
                    lock (state.readBuffer)
                    {
                        // Example: readPos is 20 and the prefix says 12. Bytes 0 to 11 become one
                        // packet, the remaining 8 bytes move to offset 0, and readPos becomes 8,
                        // so the next pass reads the next prefix from offset 0.
                        int len = BitConverter.ToInt32(state.readBuffer, 0);

                        // 헤더(길이 + 프로토콜 아이디)보다 짧은 길이
                        if (len < 8)
                        {
                            // A length under 8 cannot cover the length and protocol id fields, so
                            // the stream cannot be framed any further. vfDisconnect is raised, and
                            // no further read is posted on this connection.
                            OnDisconnect();
                            return;
                        }

                        // 잘림
                        if (len > state.readPos)
                            break;

                        // Reached only when the whole packet is already buffered. A length above
                        // twice rank_max_packet_size leaves the loop without consuming any bytes,
                        // which stay at offset 0 while the next read is posted.
                        if (len > RankStateObject.rank_max_packet_size * 2)
                        {
                            // 이상한 뭔가다
                            break;
                        }

                        // 패킷 하나를 뽑아낸다.
                        data = new byte[len];
                        Array.Copy(state.readBuffer, 0, data, 0, len);

                        // 버퍼를 한칸씩 땡긴다.
                        int remain = state.readPos - len;
                        // Array.Copy gives the correct result when source and destination overlap
                        // in the same array, so the tail can be shifted down in place.
                        Array.Copy(state.readBuffer, len, state.readBuffer, 0, remain);
                        state.readPos = remain;
                    }

                    // 패킷을 처리한다.
                    mReplyLink = clientLink;
                    // mReplyLink is set around the dispatch so that End inside a handler closes
                    // this connection rather than whatever mSocket holds now. It is cleared
                    // afterwards so that End on this thread outside a handler falls back to
                    // mSocket. ProcessRecv catches its own exceptions, so the clearing line is
                    // always reached.
                    ProcessRecv(ref data);
                    mReplyLink = null;
                }

                // The next read is posted only after every complete packet has been handled, so
                // packets on one connection are processed in order. If a handler called End, this
                // read targets a closed socket, and Receive swallows the resulting exception.
                Receive(state);
            }
            catch (Exception e)
            {
                // Exceptions here come from the copying and framing steps, since ProcessRecv
                // catches its own. Any of them reports a disconnect and stops reading this
                // connection.
                OnDisconnect();
                return;
            }
        }

        public void OnConnect()
        {
            vfConnect();
        }

        public void OnDisconnect()
        {
            vfDisconnect();
        }        

        /// <summary>
        /// Appends data to the shared queue and posts BeginSend for everything queued, from offset
        /// 0. It returns without sending when mSocket is null, which happens after a failed Begin
        /// or after End has cleared it.
        /// </summary>
        private void Send(ref byte[] data)
        {
            if (mSocket == null)
                return;

            lock(mWriteLock)
            {
                if (data.Length > mWriteBuffer.Length - mWritePos)
                {
                    // Grows the buffer by exactly the shortfall. Example: with a 100-byte buffer,
                    // mWritePos 90 and 30 new bytes, 10 bytes are free, so growBytes is 20 and the
                    // new buffer is 120 bytes. Only the first mWritePos bytes are carried over.
                    int growBytes = (data.Length - (mWriteBuffer.Length - mWritePos));
                    byte[] newBuffer = new byte[mWriteBuffer.Length + growBytes];
                    Array.Copy(mWriteBuffer, 0, newBuffer, 0, mWritePos);
                    mWriteBuffer = newBuffer;
                }

                Array.Copy(data, 0, mWriteBuffer, mWritePos, data.Length);
                mWritePos += data.Length;

                // The send covers the whole queue from offset 0. SendCallback later removes from
                // the front however many bytes the socket reports as sent.
                mSocket.BeginSend(mWriteBuffer, 0, mWritePos, SocketFlags.None, new AsyncCallback(SendCallback), mSocket);            
            }
        }

        /// <summary>
        /// Runs when a send completes. It removes the sent bytes from the front of the queue and,
        /// if any remain, sends the rest from offset 0 on mSocket. Example: mWritePos 50 and nBytes
        /// 30 move the last 20 bytes to the front, set mWritePos to 20 and post one more send of 20
        /// bytes. Exceptions only print a stack trace.
        /// </summary>
        private void SendCallback(System.IAsyncResult ar)
        {
            try
            {
                Socket clientLink = (Socket)ar.AsyncState;

                int nBytes = clientLink.EndSend(ar);

                lock (mWriteLock)
                {
                    // 전송된 부분을 앞으로 옮긴다.
                    Array.Copy(mWriteBuffer, nBytes, mWriteBuffer, 0, mWritePos - nBytes);
                    mWritePos -= nBytes;

                    if (mWritePos <= 0)
                    {
                        mWritePos = 0;
                    }
                    else
                    {
                        mSocket.BeginSend(mWriteBuffer, 0, mWritePos, SocketFlags.None, new AsyncCallback(SendCallback), mSocket);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Reads the protocol id at offset 4 and calls the handler in that slot of mHandles. Ids
        /// with no registered handler are ignored. An id outside 0 to 99999 makes the index throw,
        /// which is caught and logged like any handler exception, so the receive loop carries on
        /// with the next packet.
        /// </summary>
        private void ProcessRecv(ref byte[] data)
        {     
            // 패킷에서 프로토콜 아이디를 찾는다.
            try
            {
                int len = BitConverter.ToInt32(data, 0);
                int msgId = BitConverter.ToInt32(data, 4);

                // 엔진 프로토콜
                ProtocolHandler handle = mHandles[msgId];

                UnityEngine.Debug.Log("msgId : " + msgId);

                if (handle == null)
                    return;

                handle(ref data);
            }
            catch(Exception e)
            {
                UnityEngine.Debug.Log(e.ToString());
            }
        }

        /// <summary>
        /// Sends the current Environment.TickCount on a new connection. H_SC_PING subtracts the int
        /// carried in the reply from its own tick at arrival, so the reply is expected to carry
        /// this value back.
        /// </summary>
        public void RqPing()
        {
            UnityEngine.Debug.Log("RqPing()");
            // The result of Begin is not checked here or in the other Rq methods. When the connect
            // fails, mSocket is null and Send returns without sending anything.
            Begin(mServerIp, mServerPort);

            int clientTickTime = Environment.TickCount;

            // The scratch buffer is one maximum packet long. Packet writes into it, and
            // GetWriteData returns the bytes that are handed to Send.
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_RANK_PING);
            packet.writeInt(clientTickTime);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// The write order here forms the request layout: nick, char_code, level, gd_level, result,
        /// point, then inven_data as a binary block. Reordering these calls changes the bytes sent.
        /// </summary>
        public void RqPvpRankUpdate(string nick, int char_code, int level, int gd_level, int result, int point, byte[] inven_data)
        {
            UnityEngine.Debug.Log("RqPvpRankUpdate() nick : " + nick);
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];

            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData,(int)EodGame.EodPacketType.CS_PVP_RANK_UPDATE);
            packet.write(nick);
            packet.write(char_code);
            packet.write(level);
            packet.write(gd_level);
            packet.write(result);
            packet.write(point);
            packet.writeBinary(ref inven_data);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        public void RqPvpNickRank(string nick)
        {
            UnityEngine.Debug.Log("RqPvpNickRank() nick : " + nick);
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_PVP_NICK_RANK);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();

            Send(ref data);
        }

        public void RqPvpRangeRank(int begin_no, int end_no)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_PVP_RANGE_RANK);
            packet.write(begin_no);
            packet.write(end_no);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// The friend count is written before the names so the list can be read back by count. An
        /// empty list sends a count of 0 and no names.
        /// </summary>
        public void RqPvpFriendRank(LinkedList<string> friends)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_PVP_FRIEND_RANK);
            packet.write(friends.Count);

            foreach(string item in friends)
            {
                packet.write(item);
            }

            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

		/// <summary>
		/// Same layout as RqPvpNickRank, a single nick string, under the CS_PVP_LAST_WEEK_RANK id.
		/// </summary>
		public void RqPvpLastWeekRank(string nick)
        {
            Begin(mServerIp, mServerPort);

            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_PVP_LAST_WEEK_RANK);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        public void RqPvpMyNickRank(string nick)
        {
            UnityEngine.Debug.Log("RqPvpMyNickRank() nick : " + nick);
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_PVP_MYNICK_RANK);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();

            Send(ref data);
        }

        /// <param name="char_class"> 캐릭터 직업 </param>
        /// <param name="nick"> 닉네임 </param>
        /// <param name="char_code"> 캐릭터 코드 </param>
        /// <param name="level"> 레벨 </param>
        /// <param name="score"> 점수 </param>
        /// <param name="inven_data"> 인벤토리 아이템 데이터 </param>
        public void RqTranscendSoloRankUpdate(
            int party_step,
            int play_time,
            int game_key,
            int char_class, string nick, int char_code, int level, int gd_level, int score, byte[] inven_data)
        {
            // party_step, play_time and game_key, which the param tags above leave out, are
            // written first, ahead of the character fields and the inventory block.
            UnityEngine.Debug.LogWarning("RqTranscendSoloRankUpdate()");
            Begin(mServerIp, mServerPort);

            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_SOLO_RANK_UPDATE);
            packet.write(party_step);
            packet.write(play_time);
            packet.write(game_key);
            packet.write(char_class);
            packet.write(nick);
            packet.write(char_code);
            packet.write(level);
            packet.write(gd_level);
            packet.write(score);
            packet.writeBinary(ref inven_data);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <param name="char_class"> 캐릭터 직업 </param>
        /// <param name="nick"> 닉네임 </param>
        public void RqTranscendSoloNickRank(int char_class, string nick)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_SOLO_NICK_RANK);
            packet.write(char_class);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <param name="begin"> 시작번호 </param>
        /// <param name="end"> 끝번호 </param>
        /// <param name="char_class"> 캐릭터 직업 </param>
        /// <param name="nick"> 닉네임 </param>
        public void RqTranscendSoloRangeRank(int begin, int end, int char_class, string nick)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_SOLO_RANGE_RANK);
            packet.write(begin);
            packet.write(end);
            packet.write(char_class);
            packet.write(nick);

            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <param name="players"> 플레이어 </param>
        public void RqTranscendPartyRankUpdate(int party_step, int play_time, int game_key, LinkedList<RqTranscendPartyUserData> players)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_PARTY_RANK_UPDATE);
            packet.write(party_step);
            packet.write(play_time);
            packet.write(game_key);
            // The player count precedes the entries. Each entry is nick, char_code, lv, gd_lv and
            // inven_data, the same per-member layout that H_CS_TRANSCEND_PARTY_NICK_RANK and
            // H_SC_TRANSCEND_PARTY_RANGE_RANK read back.
            packet.write(players.Count);

            foreach (RqTranscendPartyUserData item in players)
            {
                packet.write(item.nick);
                packet.write(item.char_code);
                packet.write(item.lv);
                packet.write(item.gd_lv);
                packet.writeBinary(ref item.inven_data);
            }

            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        public void RqTranscendPartyNickRank(string nick)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_PARTY_NICK_RANK);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// Writes begin, end and nick. Unlike RqTranscendSoloRangeRank, it sends no character
        /// class.
        /// </summary>
        public void RqTranscendPartyRangeRank(int begin, int end, string nick)
        {
            Begin(mServerIp, mServerPort);
            byte[] sendData = new byte[RankStateObject.rank_max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_TRANSCEND_PARTY_RANGE_RANK);
            packet.write(begin);
            packet.write(end);
            packet.write(nick);
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// 점유소 내 순위
        /// </summary>
        /// <param name="nick">채널:닉네임</param>
        public void RqOccupationRecord(string nick)
        {
            UnityEngine.Debug.Log("nick : " + nick);
            Begin(mServerIp, mServerPort);
            UnityEngine.Debug.Log("this.mServerIp : " + mServerIp);
            UnityEngine.Debug.Log("this.mServerPort : " + mServerPort);
            // This scratch buffer is sized from StateObject.max_packet_size, while the other
            // requests use RankStateObject.rank_max_packet_size.
            byte[] sendData = new byte[StateObject.max_packet_size];
            Packet packet = new Packet();
            packet.SetWritePacket(ref sendData, (int)EodGame.EodPacketType.CS_OCCUPATION_RECORD);
            packet.write(nick);  //  채널:닉네임
            packet.writeFlush();

            byte[] data = packet.GetWriteData();
            Send(ref data);
        }

        /// <summary>
        /// Nulls every slot and then registers one handler for each listed reply id, so ProcessRecv
        /// ignores any id not listed here. The SC_TRANSCEND_PARTY_NICK_RANK slot points at the
        /// method named H_CS_TRANSCEND_PARTY_NICK_RANK.
        /// </summary>
        private void InitHandler()
        {
            for (int i = 0; i < mHandles.Length; i++)
            {
                mHandles[i] = null;
            }

            mHandles[(int)EodGame.EodPacketType.SC_RANK_PING] = H_SC_PING;

            mHandles[(int)EodGame.EodPacketType.SC_PVP_RANK_UPDATE] = H_SC_PVP_RANK_UPDATE;
            mHandles[(int)EodGame.EodPacketType.SC_PVP_NICK_RANK] = H_SC_PVP_NICK_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_PVP_RANGE_RANK] = H_SC_PVP_RANGE_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_PVP_FRIEND_RANK] = H_SC_PVP_FRIEND_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_PVP_LAST_WEEK_RANK] = H_SC_PVP_LAST_WEEK_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_PVP_MYNICK_RANK] = H_SC_PVP_MYNICK_RANK;

            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_SOLO_RANK_UPDATE] = H_SC_TRANSCEND_SOLO_RANK_UPDATE;
            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_SOLO_NICK_RANK] = H_SC_TRANSCEND_SOLO_NICK_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_SOLO_RANGE_RANK] = H_SC_TRANSCEND_SOLO_RANGE_RANK;

            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_PARTY_RANK_UPDATE] = H_SC_TRANSCEND_PARTY_RANK_UPDATE;
            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_PARTY_NICK_RANK] = H_CS_TRANSCEND_PARTY_NICK_RANK;
            mHandles[(int)EodGame.EodPacketType.SC_TRANSCEND_PARTY_RANGE_RANK] = H_SC_TRANSCEND_PARTY_RANGE_RANK;

            mHandles[(int)EodGame.EodPacketType.SC_OCCUPATION_RECORD] = H_SC_OCCUPATION_RECORD;
        }

        /// <summary>
        /// Reads err_code, the echoed client tick and a long server tick. Example: a request sent
        /// at tick 1000 and answered at tick 1045 gives mPing 45 ms. On a read error, err_code
        /// becomes 1 unless the server already supplied a nonzero code.
        /// </summary>
        private void H_SC_PING(ref byte[] data)
        {
            // 변수
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_RANK_PING RP = new RP_SC_RANK_PING();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();
                RP.mPing = Environment.TickCount - packet.readInt();
                RP.mServerTick = packet.readLong();
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            // End runs before the callback in every handler. The override therefore sees this
            // reply's connection already closed, and it can start a new request, whose Begin opens
            // a separate connection.
            End();

            vfPing(RP);
        }

        /// <summary>
        /// When a read throws, err_code is set to 1 even if the server sent another code. The later
        /// handlers keep a nonzero server code instead.
        /// </summary>
        private void H_SC_PVP_RANK_UPDATE(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_RANK_UPDATE RP = new RP_SC_PVP_RANK_UPDATE();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                // PacketReadPvpUserData catches its own read errors and returns null. A short
                // record therefore leaves mMyRank null without reaching the catch below, and
                // err_code keeps the value the server sent.
                RP.mMyRank = PacketReadPvpUserData(ref packet);
            }
            catch (Exception e)
            {
                RP.err_code = 1;
            }

            End();

            vfPvpRankUpdate(RP);
        }

        private void H_SC_PVP_NICK_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_NICK_RANK RP = new RP_SC_PVP_NICK_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mRank = PacketReadPvpUserData(ref packet);
            }
            catch (Exception e)
            {
                RP.err_code = 1;
            }

            End();

            vfPvpNickRank(RP);
        }

        /// <summary>
        /// The count n comes from the packet. A record that fails to read comes back as null and is
        /// skipped, so mRanks can hold fewer than n entries while err_code stays unchanged.
        /// </summary>
        private void H_SC_PVP_RANGE_RANK(ref byte[] data)
        {
            UnityEngine.Debug.Log("data.Length : " + data.Length);

            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_RANGE_RANK RP = new RP_SC_PVP_RANGE_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();
                RP.mBeginNo = packet.readInt();
                RP.mEndNo = packet.readInt();

                {
                    int n = packet.readInt();
                    for (int i = 0; i < n; i++)
                    {
                        PvpUserData userData = PacketReadPvpUserData(ref packet);

                        if (userData == null)
                            continue;

                        RP.mRanks.AddLast(userData);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("e.Message : " + e.Message);
                RP.err_code = 1;
            }

            UnityEngine.Debug.LogError("H_SC_PVP_RANGE_RANK :: Success");

            End();

            vfPvpRangeRank(RP);
        }

        /// <summary>
        /// Same list decoding as the range reply, with no begin or end numbers before the count.
        /// </summary>
        private void H_SC_PVP_FRIEND_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_FRIEND_RANK RP = new RP_SC_PVP_FRIEND_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                {
                    int n = packet.readInt();
                    for (int i = 0; i < n; i++)
                    {
                        PvpUserData userData = PacketReadPvpUserData(ref packet);

                        if (userData == null)
                            continue;

                        RP.mRanks.AddLast(userData);
                    }
                }
            }
            catch (Exception e)
            {
                RP.err_code = 1;
            }

            End();

            vfPvpFriendRank(RP);
        }

        /// <summary>
        /// Reads a single PvpUserData record. A record that fails to read leaves mRank null,
        /// because the reader returns null rather than throwing.
        /// </summary>
        private void H_SC_PVP_LAST_WEEK_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_LAST_WEEK_RANK RP = new RP_SC_PVP_LAST_WEEK_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mRank = PacketReadPvpUserData(ref packet);
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpLastWeekRank(RP);
        }

        /// <summary>
        /// The two longs go to the DateTime(long) constructor, which treats them as 100-nanosecond
        /// ticks counted from DateTime.MinValue. A value outside DateTime's range throws and sets
        /// err_code to 1 if it was still 0.
        /// </summary>
        private void H_SC_PVP_MYNICK_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_PVP_MYNICK_RANK RP = new RP_SC_PVP_MYNICK_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mRank = PacketReadPvpUserData(ref packet);

                long begin = packet.readLong();
                long end = packet.readLong();
                RP.mCalcPvpRankBegin = new DateTime(begin);
                RP.mCalcPvpRankEnd = new DateTime(end);
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpMyNickRank(RP);
        }

        /// <summary>
        /// Reads nick, class, character code and a long rank directly, not through
        /// PacketReadTranscendUserData.
        /// </summary>
        private void H_SC_TRANSCEND_SOLO_RANK_UPDATE(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_SOLO_RANK_UPDATE RP = new RP_SC_TRANSCEND_SOLO_RANK_UPDATE();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mNick = packet.readString();
                RP.mClass = packet.readInt();
                RP.mCharCode = packet.readInt();
                RP.mRank = packet.readLong();
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpTranscendSoloRankUpdate(RP);
        }

        /// <summary>
        /// mTranscendUserData is null if its record fails to read, since
        /// PacketReadTranscendUserData swallows that error.
        /// </summary>
        private void H_SC_TRANSCEND_SOLO_NICK_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_SOLO_NICK_RANK RP = new RP_SC_TRANSCEND_SOLO_NICK_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mCharClass = packet.readInt();
                RP.mNick = packet.readString();
                RP.mNickRank = packet.readLong();

                RP.mTranscendUserData = PacketReadTranscendUserData(ref packet);
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpTranscendSoloNickRank(RP);
        }

        /// <summary>
        /// Reads the header fields and the caller's own record, then n ranked records. A record
        /// that fails to read is skipped, so mRanks can be shorter than n.
        /// </summary>
        private void H_SC_TRANSCEND_SOLO_RANGE_RANK(ref byte[] data)
        {
            UnityEngine.Debug.Log("H_SC_TRANSCEND_SOLO_RANGE_RANK");
            UnityEngine.Debug.Log("data.Length : " + data.Length);
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_SOLO_RANGE_RANK RP = new RP_SC_TRANSCEND_SOLO_RANGE_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mBegin = packet.readInt();
                RP.mEnd = packet.readInt();
                RP.mCharClass = packet.readInt();
                RP.mNick = packet.readString();
                RP.mNickRank = packet.readLong();

                RP.mMyRankData = PacketReadTranscendUserData(ref packet);

                {
                    int n = packet.readInt();
                    for (int i = 0; i < n; i++)
                    {
                        TranscendUserData transcendUserData = PacketReadTranscendUserData(ref packet);

                        if (transcendUserData == null)
                            continue;

                        RP.mRanks.AddLast(transcendUserData);
                    }
                }
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpTranscendSoloRangeRank(RP);
        }

        /// <summary>
        /// Reads a long rank followed by a count and that many member nicks. An error partway keeps
        /// the nicks already added.
        /// </summary>
        private void H_SC_TRANSCEND_PARTY_RANK_UPDATE(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_PARTY_RANK_UPDATE RP = new RP_SC_TRANSCEND_PARTY_RANK_UPDATE();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mResultRank = packet.readLong();

                {
                    int n = packet.readInt();

                    for (int i = 0; i < n; i++)
                    {
                        string nick = packet.readString();
                        RP.mPartyMembers.AddLast(nick);
                    }
                }
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpTranscendPartyRankUpdate(RP);
        }

        /// <summary>
        /// Reads one party record: step, play_time, rank, then the members in the layout
        /// RqTranscendPartyRankUpdate writes. RP.mRank is assigned only after the whole record has
        /// been read, so a failure partway leaves it unset.
        /// </summary>
        private void H_CS_TRANSCEND_PARTY_NICK_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_PARTY_NICK_RANK RP = new RP_SC_TRANSCEND_PARTY_NICK_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mPartyNick = packet.readString();

                TranscendPartyData member = new TranscendPartyData();
                member.step = packet.readInt();
                member.play_time = packet.readInt();
                member.rank = packet.readLong();

                {
                    int n = packet.readInt();
                    for (int i = 0; i < n; i++)
                    {
                        RqTranscendPartyUserData data_item = new RqTranscendPartyUserData();
                        data_item.nick = packet.readString();
                        data_item.char_code = packet.readInt();
                        data_item.lv = packet.readInt();
                        data_item.gd_lv = packet.readInt();
                        data_item.inven_data = packet.readBinary();

                        member.party_members.AddLast(data_item);
                    }
                }

                RP.mRank = member;
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfPvpTranscendPartyNickRank(RP);
        }

        /// <summary>
        /// Each of the n records carries its own member count m, so the loops nest. Member reads
        /// here are not guarded, so a failure jumps to the catch and keeps only the records
        /// completed before it.
        /// </summary>
        private void H_SC_TRANSCEND_PARTY_RANGE_RANK(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_TRANSCEND_PARTY_RANGE_RANK RP = new RP_SC_TRANSCEND_PARTY_RANGE_RANK();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.mBegin = packet.readInt();
                RP.mEnd = packet.readInt();

                int n = packet.readInt();
                UnityEngine.Debug.Log("n : " + n);
                for (int i = 0; i < n; i++)
                {
                    TranscendPartyData rank_data = new TranscendPartyData();
                    rank_data.step = packet.readInt();
                    rank_data.play_time = packet.readInt();
                    rank_data.rank = packet.readLong();

                    int m = packet.readInt();

                    for (int k = 0; k < m; k++)
                    {
                        RqTranscendPartyUserData data_item = new RqTranscendPartyUserData();
                        data_item.nick = packet.readString();
                        data_item.char_code = packet.readInt();
                        data_item.lv = packet.readInt();
                        data_item.gd_lv = packet.readInt();
                        data_item.inven_data = packet.readBinary();

                        rank_data.party_members.AddLast(data_item);
                    }

                    RP.mRanks.AddLast(rank_data);
                }
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            UnityEngine.Debug.Log("r.mRanks.Count : " + RP.mRanks.Count);
            End();

            vfPvpTranscendPartyRangeRank(RP);
        }

        /// <summary>
        /// Reads three OccupationRecord blocks in a fixed order and assigns them to record_2vs2,
        /// record_3vs3 and record_4vs4. A failure in any block leaves the later fields unset.
        /// </summary>
        private void H_SC_OCCUPATION_RECORD(ref byte[] data)
        {
            Packet packet = new Packet();
            packet.SetReadPacket(ref data);

            RP_SC_OCCUPATION_RECORD RP = new RP_SC_OCCUPATION_RECORD();
            try
            {
                RP.prtocol = packet.GetPacketID();
                RP.err_code = packet.readInt();

                RP.record_2vs2 = ReadOccupationRecode(packet);
                RP.record_3vs3 = ReadOccupationRecode(packet);
                RP.record_4vs4 = ReadOccupationRecode(packet);
            }
            catch (Exception e)
            {
                if (RP.err_code == 0) RP.err_code = 1;
            }

            End();

            vfOccupationRecord(RP);
        }

        /// <summary>
        /// Reads fifteen fields in a fixed order: the nick, then ints, with the two keep values
        /// read as floats. Exceptions reach the caller's catch, unlike the two user-data readers
        /// below.
        /// </summary>
        private OccupationRecord ReadOccupationRecode(Packet p)
        {
            OccupationRecord item = new OccupationRecord();
            item.mNick = p.readString();
            item.mType = p.readInt();
            item.mPlay = p.readInt();
            item.mWin = p.readInt();
            item.mLose = p.readInt();
            item.mWinContinue = p.readInt();
            item.mLoseContinue = p.readInt();
            item.mDamageAcc = p.readInt();
            item.mKillAcc = p.readInt();
            item.mDeathAcc = p.readInt();
            item.mKeepAcc = p.readFloat();
            item.mDamageMax = p.readInt();
            item.mKillMax = p.readInt();
            item.mDeathMax = p.readInt();
            item.mKeepMax = p.readFloat();
            return item;
        }

        /// <summary>
        /// Reads one ranked user record in wire order. Any read exception is swallowed and null is
        /// returned, so callers either skip the entry or store null in their result.
        /// </summary>
        private PvpUserData PacketReadPvpUserData(ref Packet p)
        {
            PvpUserData item = new PvpUserData();

            try
            {
                item.nick = p.readString();
                item.char_code = p.readInt();
                item.lv = p.readInt();
                item.gd_lv = p.readInt();
                item.inven_data = p.readBinary();
                item.point = p.readInt();
                item.win_continue_cur = p.readInt();
                item.win_continue_max = p.readInt();
                item.win_tot = p.readInt();
                item.loss_tot = p.readInt();
                item.rank_no = p.readLong();
                item.grade = p.readInt();
                item.win_point = p.readInt();
                item.bonus_point = p.readInt();
                return item;
            }
            catch (Exception e)
            {
            }

            return null;
        }

        /// <summary>
        /// Reads the shared user fields, then step, play_time and a long rank number. As with
        /// PacketReadPvpUserData, a read error returns null instead of throwing.
        /// </summary>
        private TranscendUserData PacketReadTranscendUserData(ref Packet p)
        {
            TranscendUserData item = new TranscendUserData();

            try
            {
                item.nick = p.readString();
                item.char_code = p.readInt();
                item.lv = p.readInt();
                item.gd_lv = p.readInt();
                item.inven_data = p.readBinary();
                item.step = p.readInt();
                item.play_time = p.readInt();
                item.rank_no = p.readLong();

                return item;
            }
            catch(Exception e)
            {
            }

            return null;
        }
    }
}
