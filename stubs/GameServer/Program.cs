// Stands in for the game's servers: one console program on 127.0.0.1 with the authentication server,
// the game server (HTTP, JSON ProtocolBase) on the ports that the client's local-development settings
// name (a GET there is the CDN, the files of cdn/), and the chat, ranking, party and occupation servers (sockets) on the
// ports its login answer gives the client. Its console takes the operator's lines (Operator).
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        static readonly object logLock = new object();
        static readonly List<ChatServer> chats = new List<ChatServer>(); // the chat servers started in this process (one a program)

        public static void Log(string who, string line)
        {
            lock (logLock) Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + who + ": " + line);
        }

        // Arguments: [--auth PORT] [--game PORT] [--chat PORT] [--rank PORT] [--party PORT] [--occupation PORT]
        public static int Main(string[] args)
        {
            var ports = new Ports();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int value;
                if (!int.TryParse(args[i + 1], out value)) { Console.Error.WriteLine("not a port: " + args[i + 1]); return 2; }
                switch (args[i])
                {
                    case "--auth": ports.Authentication = value; break;
                    case "--game": ports.Game = value; break;
                    case "--chat": ports.Chat = value; break;
                    case "--rank": ports.Rank = value; break;
                    case "--party": ports.Party = value; break;
                    case "--occupation": ports.Occupation = value; break;
                    default: Console.Error.WriteLine("usage: GameServer.exe [--auth PORT] [--game PORT] [--chat PORT] [--rank PORT] [--party PORT] [--occupation PORT]"); return 2;
                }
            }

            var registry = new ProtocolRegistry(typeof(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolBase).Assembly);
            var world = new World();
            var handlers = new Handlers(world, registry, ports);
            var chat = new ChatServer(ports.Chat);
            BundleCdn.Make(AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                new HttpFront("auth", ports.Authentication, handlers).Start();
                new HttpFront("game", ports.Game, handlers).Start();
                chat.Start();
                new RankServer(ports.Rank, world).Start();
                new PartyServer(ports.Party).Start();
                new OccupationServer(ports.Occupation, world).Start();
            }
            catch (Exception e) when (e is System.Net.HttpListenerException || e is System.Net.Sockets.SocketException)
            {
                Console.Error.WriteLine("cannot listen: " + e.Message);
                return 1;
            }
            Log("server", string.Format("authentication http://localhost:{0}/Index, game http://localhost:{1}/Index, chat 127.0.0.1:{2}, ranking 127.0.0.1:{3}, party 127.0.0.1:{4}, occupation 127.0.0.1:{5}; {6} protocols known, {7} handled",
                ports.Authentication, ports.Game, ports.Chat, ports.Rank, ports.Party, ports.Occupation, registry.Count, handlers.Count));
            lock (chats) chats.Add(chat);
            for (string line; (line = Console.ReadLine()) != null;)
                if (line.Trim().Length > 0 && !Operator(line)) Console.Error.WriteLine("operator: notice TEXT, event TEXT or system TEXT");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        // The operator's line: "notice TEXT" (an announcement), "event TEXT" (an event notice) or "system TEXT" (a system
        // message), sent by the chat server to every player in its channels; any other line, or one without a text, sends nothing.
        public static bool Operator(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2);
            int type = Array.IndexOf(new[] { "notice", "event", "system" }, words[0]); // eChatState's order
            if (type < 0 || words.Length < 2) return false;
            lock (chats) foreach (var chat in chats) chat.Broadcast((eChatState)type, words[1]);
            return true;
        }
    }

    public sealed class Ports
    {
        public int Authentication = 60468;
        public int Game = 24514;
        public int Chat = 24600;
        public int Rank = 24601;
        public int Party = 24602;
        public int Occupation = 24603;
    }
}
