// Stands in for the game's servers: the chat master and chat server (TCP), framed as the client's
// EodNet.Packet frames them (int total length, int message id, body). One server holds the channels;
// what a user says or does in a channel reaches the others in it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using EodNet;
using P = WelraRel.CHAT_PROTOCOL;

namespace GameServer
{
    public sealed class ChatServer : SocketServer
    {
        public const int ChannelFirst = 1, ChannelLast = 10, UsersPerChannel = 50;

        sealed class User
        {
            public Socket Socket;
            public string Nick = string.Empty, Guild = string.Empty;
            public byte[] Data = new byte[0];
            public int X, Y, Z, Direct, Speed, Index, AtkSpeed, ActCode, State, Channel;
        }

        readonly List<User> users = new List<User>();

        public ChatServer(int port) : base("chat", port) { }

        protected override object Open(Socket socket)
        {
            var user = new User { Socket = socket };
            users.Add(user);
            return user;
        }

        protected override void Close(object connection)
        {
            Leave((User)connection);
            users.Remove((User)connection);
        }

        protected override void Handle(object connection, int id, Packet p)
        {
            var user = (User)connection;
            switch (id)
            {
                case P.RQ_PING: Send(user, P.RP_PING, w => w.write(0).write(p.readInt())); break;
                case P.RQ_SC_PING: Send(user, P.SC_PING, w => w.write(0).write(p.readInt())); break;
                case P.RQ_ECHO:
                    {
                        int tick = p.readInt();
                        var body = p.readBinary();
                        Send(user, P.RP_ECHO, w => w.write(0).write(tick).write(ref body));
                        break;
                    }
                case WelraRel.LOGIN_PROTOCOL.RQ_SC_SERVER_STATE:
                    {
                        var names = new List<string>();
                        for (int n = p.readInt(); n > 0; n--) names.Add(p.readString());
                        Send(user, WelraRel.LOGIN_PROTOCOL.SC_SERVER_STATE, w => { w.write(0).write(names.Count); foreach (var name in names) w.write(name).write(users.Count).write("").write((int)eServerStateCodeType.eSSCT_Free); });
                        break;
                    }
                case P.RQ_CHAT_SERVER_LIST: Send(user, P.SC_CHAT_SERVER_LIST, w => w.write(0).write(1).write("127.0.0.1").write(port).write(ChannelFirst).write(ChannelLast)); break;
                case P.RQ_CHANNEL_INFO:
                    Send(user, P.SC_CHANNEL_INFO, w =>
                    {
                        w.write(0).write(ChannelLast - ChannelFirst + 1);
                        for (int c = ChannelFirst; c <= ChannelLast; c++) w.write(c).write(users.Count(u => u.Channel == c));
                        w.write(UsersPerChannel).write(0);
                    });
                    break;
                case P.RQ_CHANNELJOIN: Join(user, p); break;
                case P.RQ_CHANNELLEAVE:
                    Leave(user);
                    Send(user, P.SC_CHANNELLEAVE, w => w.write(0));
                    break;
                case P.RQ_CHANNELCHAT:
                    {
                        string msg = p.readString();
                        foreach (var other in Others(user)) Send(other, P.SC_CHANNELCHAT, w => w.write(0).write(user.Nick).write(msg));
                        Program.Log("chat", "channel " + user.Channel + " " + user.Nick + ": " + msg + " (to " + Others(user).Count() + ")");
                        break;
                    }
                case P.RQ_WHISPER:
                    {
                        string nick = p.readString(), msg = p.readString();
                        var target = users.FirstOrDefault(u => u.Nick == nick && u != user);
                        if (target != null) Send(target, P.SC_WHISPER, w => w.write(0).write(user.Nick).write(msg));
                        else Send(user, P.SC_WHISPER, w => w.write(1).write(nick).write(msg));
                        Program.Log("chat", "whisper " + user.Nick + " -> " + nick + (target != null ? ": " + msg : " (not connected)"));
                        break;
                    }
                case P.RQ_GUILD_CHAT:
                    {
                        string msg = p.readString(), guild = p.readString();
                        foreach (var other in users.Where(u => u != user && u.Guild == guild && guild.Length > 0).ToList())
                            Send(other, P.SC_GUILD_CHAT, w => w.write(0).write(user.Nick).write(msg));
                        break;
                    }
                case P.RQ_USER_MOVE:
                    user.X = p.readInt(); user.Y = p.readInt(); user.Z = p.readInt(); user.Direct = p.readInt();
                    user.Speed = p.readInt(); user.Index = p.readInt(); user.AtkSpeed = p.readInt(); user.ActCode = p.readInt();
                    foreach (var other in Others(user))
                        Send(other, P.SC_USER_MOVE, w => w.write(0).write(user.Nick).write(user.Guild).write(user.X).write(user.Y).write(user.Z).write(user.Direct)
                            .write(user.Speed).write(user.Index).write(user.AtkSpeed).write(user.ActCode).write(user.State).write(user.Channel));
                    break;
                case P.RQ_USER_DATA:
                    user.Data = p.readBinary() ?? new byte[0];
                    foreach (var other in Others(user)) Send(other, P.SC_USER_DATA, w => w.write(0).write(user.Nick).write(ref user.Data));
                    break;
                case P.RQ_SET_USER_STATE:
                    user.State = p.readInt();
                    if (user.Channel == 0) break; // no channel joined yet: the chat server knows no user to set
                    Send(user, P.SC_SET_USER_STATE, w => w.write(0).write(user.State));
                    foreach (var other in Others(user)) Send(other, P.SC_USER_SET_USER_STATE, w => w.write(0).write(user.Nick).write(user.State));
                    break;
                case P.RQ_USER_STATE:
                    {
                        string nick = p.readString();
                        var nicks = new List<string>();
                        for (int i = p.readInt(); i > 0; i--) nicks.Add(p.readString());
                        var found = nicks.Select(n => users.FirstOrDefault(u => u.Nick == n)).Where(u => u != null).ToList();
                        Send(user, P.SC_USER_STATE, w => { w.write(0).write(nick).write(found.Count); foreach (var u in found) w.write(u.Nick).write(u.State).write(u.Channel); });
                        break;
                    }
                case P.RQ_PARTY_INVITE:
                    {
                        // A party's invitation: to the player named, or with no name to everyone in the inviter's channel.
                        string ip = p.readString();
                        int partyPort = p.readInt(), no = p.readInt(), step = p.readInt(), auth = p.readInt();
                        string nick = p.readString(), invited = p.readString();
                        int group = p.readInt();
                        var to = invited.Length > 0 ? users.Where(u => u.Nick == invited && u != user).ToList() : Others(user).ToList();
                        foreach (var u in to) Send(u, P.SC_PARTY_INVITE, w => w.write(0).write(ip).write(partyPort).write(no).write(step).write(auth).write(nick).write(invited).write(group));
                        Program.Log("chat", nick + " invites " + (invited.Length > 0 ? invited : "channel " + user.Channel) + " to party " + no + " (" + to.Count + " reached)");
                        break;
                    }
                case P.RQ_OCCUPATION_INVITE:
                    {
                        // An occupation room's invitation, as the party's: to the player named, or with no name to the inviter's channel.
                        string ip = p.readString();
                        int occupationPort = p.readInt(), team = p.readInt(), type = p.readInt();
                        string nick = p.readString(), invited = p.readString();
                        var to = invited.Length > 0 ? users.Where(u => u.Nick == invited && u != user).ToList() : Others(user).ToList();
                        foreach (var u in to) Send(u, P.SC_OCCUPATION_INVITE, w => w.write(0).write(ip).write(occupationPort).write(team).write(type).write(nick).write(invited));
                        Program.Log("chat", nick + " invites " + (invited.Length > 0 ? invited : "channel " + user.Channel) + " to occupation team " + team + " (" + to.Count + " reached)");
                        break;
                    }
                default:
                    Program.Log("chat", "message " + id + " not served");
                    break;
            }
        }

        // An operator's message to every user in a channel: an announcement or an event notice as a notify message, a system
        // message as a system message (errCode, text, eChatState type, then area, condition and the banner's scroll as the
        // client's own notices give them).
        public void Broadcast(eChatState type, string msg)
        {
            lock (Lock)
            {
                var to = users.Where(u => u.Channel != 0).ToList();
                foreach (var u in to)
                    Send(u, type == eChatState.eSystem ? P.SC_SYSTEM_MSG : P.SC_NOTIFY_MSG, w => w.write(0).write(msg).write((int)type).write(1).write(1).write(1).write(1).write(2).write(3).write(1));
                Program.Log("chat", type + " to " + to.Count + ": " + msg);
            }
        }

        // Channel -1 (or one out of range) puts the user in the first channel with room.
        void Join(User user, Packet p)
        {
            int channel = p.readInt();
            string nick = p.readString();
            var data = p.readBinary() ?? new byte[0];
            int x = p.readInt(), y = p.readInt(), z = p.readInt();
            string guild = p.readString();
            Leave(user);
            if (channel < ChannelFirst || channel > ChannelLast)
                channel = Enumerable.Range(ChannelFirst, ChannelLast - ChannelFirst + 1).FirstOrDefault(c => users.Count(u => u.Channel == c) < UsersPerChannel);
            if (channel == 0 || users.Count(u => u.Channel == channel) >= UsersPerChannel)
            {
                Send(user, P.SC_CHANNELJOIN, w => w.write(1).write(channel).write(0));
                return;
            }
            user.Nick = nick; user.Data = data; user.X = x; user.Y = y; user.Z = z; user.Guild = guild; user.Channel = channel;
            var others = Others(user).ToList();
            Send(user, P.SC_CHANNELJOIN, w => { w.write(0).write(channel).write(others.Count); foreach (var o in others) WriteUser(w, o); });
            foreach (var other in others) Send(other, P.SC_CHANNELJOIN_USER, w => WriteUser(w.write(0), user));
            Program.Log("chat", nick + " joined channel " + channel + " (" + (others.Count + 1) + " there)");
        }

        void Leave(User user)
        {
            if (user.Channel == 0) return;
            foreach (var other in Others(user)) Send(other, P.SC_CHANNELLEAVE_USER, w => w.write(0).write(user.Nick));
            user.Channel = 0;
        }

        IEnumerable<User> Others(User user)
        {
            return users.Where(u => u != user && user.Channel != 0 && u.Channel == user.Channel).ToList();
        }

        static void WriteUser(Packet w, User u)
        {
            w.write(ref u.Data).write(u.Nick).write(u.Guild).write(u.X).write(u.Y).write(u.Z).write(u.Direct).write(u.Speed)
                .write(u.Index).write(u.AtkSpeed).write(u.ActCode).write(u.State).write(u.Channel);
        }

        static void Send(User to, int id, Action<Packet> body) { Send(to.Socket, id, body); }
    }
}
