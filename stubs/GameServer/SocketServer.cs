// Stands in for the game's servers: the socket side shared by the chat, ranking and party servers. A frame is
// the client's EodNet.Packet: int total length (header included), int message id, body.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EodNet;

namespace GameServer
{
    public abstract class SocketServer
    {
        const int MaxFrame = 200000;
        protected readonly int port;
        protected readonly object Lock = new object();
        readonly string name;

        protected SocketServer(string name, int port) { this.name = name; this.port = port; }

        public void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => { while (true) { var socket = listener.AcceptSocket(); new Thread(() => Serve(socket)) { IsBackground = true }.Start(); } }) { IsBackground = true, Name = name }.Start();
        }

        protected abstract object Open(Socket socket);
        protected abstract void Handle(object connection, int id, Packet p);
        protected virtual void Close(object connection) { }

        void Serve(Socket socket)
        {
            object connection;
            lock (Lock) connection = Open(socket);
            var buffer = new byte[MaxFrame];
            int filled = 0;
            try
            {
                while (true)
                {
                    int read = socket.Receive(buffer, filled, buffer.Length - filled, SocketFlags.None);
                    if (read <= 0) break;
                    filled += read;
                    while (filled >= 8)
                    {
                        int size = BitConverter.ToInt32(buffer, 0);
                        if (size < 8 || size > MaxFrame) throw new InvalidOperationException("bad frame length " + size);
                        if (size > filled) break;
                        var frame = new byte[size];
                        Array.Copy(buffer, frame, size);
                        Array.Copy(buffer, size, buffer, 0, filled - size);
                        filled -= size;
                        var p = new Packet();
                        p.SetReadPacket(ref frame);
                        lock (Lock) Handle(connection, p.GetPacketID(), p);
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException || e is ObjectDisposedException) { }
            lock (Lock) Close(connection);
            try { socket.Close(); } catch (Exception) { }
        }

        protected static void Send(Socket to, int id, Action<Packet> body)
        {
            var buffer = new byte[MaxFrame];
            var p = new Packet();
            p.SetWritePacket(ref buffer, id);
            body(p);
            p.writeFlush();
            var data = p.GetWriteData();
            try { to.Send(data); } catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
        }
    }
}
