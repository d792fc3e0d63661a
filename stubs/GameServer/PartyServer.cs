// Stands in for the game's servers: the party server (socket, the client's EodPartyClient). Players
// are matched into parties by step (or join one by invitation), get ready, and once all are ready the
// play starts and each one's play data reaches the others. A party is two players: the matching window
// has the leader's slot and one partner's, and the play gives the leader entity key 1 and the other 2.
// Every member hears of each one who joins, the joining one included (its own slot is made from that).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using EodNet;

namespace GameServer
{
    public sealed class PartyServer : SocketServer
    {
        // Message ids of the party server (JalvaVo party protocol); a reply is its request plus one.
        const int CsPing = 20001, CsServerList = 20003, CsJoin = 21005, ScJoin = 21006, ScUserJoin = 21007, ScComplete = 21008,
            CsLeave = 21009, ScLeave = 21010, ScUserLeave = 21011, CsReady = 21012, ScReady = 21013, ScUserReady = 21014, ScPlayStart = 21015,
            CsData = 21016, ScData = 21017, CsInviteCreate = 21018, ScInviteCreate = 21019, CsInviteJoin = 21020, ScInviteJoin = 21021,
            CsIngJoin = 21022, ScIngJoin = 21023, ScUserIngJoin = 21024, CsKick = 21025, ScKick = 21026, ScUserKick = 21027,
            CsClear = 21028, ScClear = 21029, ScUserClear = 21030;
        public const int PartySize = 2;
        const int Refused = 1;

        sealed class Member
        {
            public Socket Socket;
            public string Nick = string.Empty;
            public byte[] Data = new byte[0];
            public bool Ready;
            public Party Party;
        }

        sealed class Party
        {
            public int No, Step, AuthKey;
            public bool ByInvitation, Playing;
            public readonly List<Member> Members = new List<Member>();
            public string Master { get { return Members.Count > 0 ? Members[0].Nick : string.Empty; } }
        }

        readonly List<Party> parties = new List<Party>();
        readonly Random random = new Random();
        int nextNo;

        public PartyServer(int port) : base("party", port) { }

        protected override object Open(Socket socket) { return new Member { Socket = socket }; }
        protected override void Close(object connection) { Leave((Member)connection); }

        protected override void Handle(object connection, int id, Packet p)
        {
            var m = (Member)connection;
            switch (id)
            {
                case CsPing: { int tick = p.readInt(); Send(m.Socket, id + 1, w => w.write(0).write(tick).write(DateTime.Now.Ticks)); break; }
                case CsServerList: Send(m.Socket, id + 1, w => w.write(0).write(1).write("127.0.0.1").write(port).write(0).write(int.MaxValue)); break;
                case CsJoin:
                    {
                        int no = p.readInt(), step = p.readInt();
                        ReadUser(m, p, false);
                        var party = no > 0 ? parties.FirstOrDefault(x => x.No == no && !x.ByInvitation)
                            : parties.FirstOrDefault(x => !x.ByInvitation && !x.Playing && x.Step == step && x.Members.Count < PartySize);
                        if (party == null && no <= 0) parties.Add(party = new Party { No = ++nextNo, Step = step });
                        if (party == null || party.Playing || party.Members.Count >= PartySize) { Send(m.Socket, ScJoin, w => w.write(Refused).write(no).write(string.Empty)); break; }
                        Join(m, party, ScJoin);
                        break;
                    }
                case CsInviteCreate:
                    {
                        int step = p.readInt();
                        ReadUser(m, p, false);
                        var party = new Party { No = ++nextNo, Step = step, ByInvitation = true, AuthKey = random.Next(1, int.MaxValue) };
                        parties.Add(party);
                        Leave(m);
                        party.Members.Add(m);
                        m.Party = party;
                        Send(m.Socket, ScInviteCreate, w => w.write(0).write(party.No).write(party.Master).write(party.AuthKey));
                        Send(m.Socket, ScUserJoin, w => w.write(0).write(m.Nick).write(ref m.Data));
                        break;
                    }
                case CsInviteJoin:
                case CsIngJoin:
                    {
                        int no = p.readInt();
                        int auth = ReadUser(m, p, true);
                        var party = parties.FirstOrDefault(x => x.No == no);
                        int reply = id == CsInviteJoin ? ScInviteJoin : ScIngJoin;
                        bool open = party != null && party.Members.Count < PartySize && (!party.ByInvitation || party.AuthKey == auth) && (id == CsIngJoin) == party.Playing;
                        if (!open) { Send(m.Socket, reply, w => w.write(Refused).write(no).write(string.Empty)); break; }
                        Join(m, party, reply);
                        break;
                    }
                case CsLeave:
                    Leave(m);
                    Send(m.Socket, ScLeave, w => w.write(0));
                    break;
                case CsReady:
                    {
                        var party = m.Party;
                        if (party == null) { Send(m.Socket, ScReady, w => w.write(Refused)); break; }
                        m.Ready = true;
                        Send(m.Socket, ScReady, w => w.write(0));
                        foreach (var o in Others(m)) Send(o.Socket, ScUserReady, w => w.write(0).write(m.Nick));
                        if (!party.Playing && party.Members.All(x => x.Ready))
                        {
                            party.Playing = true;
                            foreach (var o in party.Members) Send(o.Socket, ScPlayStart, w => w.write(0));
                            Program.Log("party", "party " + party.No + " starts with " + string.Join(", ", party.Members.Select(x => x.Nick)));
                        }
                        break;
                    }
                case CsData:
                    {
                        var data = p.readBinary() ?? new byte[0];
                        int value = p.readInt();
                        foreach (var o in Others(m)) Send(o.Socket, ScData, w => w.write(0).write(m.Nick).write(ref data).write(value));
                        break;
                    }
                case CsKick:
                    {
                        string nick = p.readString();
                        var party = m.Party;
                        var target = party?.Members.FirstOrDefault(x => x.Nick == nick && x != m);
                        if (target == null || party.Master != m.Nick) { Send(m.Socket, ScKick, w => w.write(Refused).write(party?.No ?? 0).write(nick).write(party?.Master ?? string.Empty)); break; }
                        party.Members.Remove(target);
                        target.Party = null;
                        Send(target.Socket, ScKick, w => w.write(0).write(party.No).write(nick).write(party.Master));
                        foreach (var o in party.Members) Send(o.Socket, ScUserKick, w => w.write(0).write(party.No).write(nick).write(party.Master));
                        break;
                    }
                case CsClear:
                    {
                        int key = p.readInt();
                        if (m.Party == null) { Send(m.Socket, ScClear, w => w.write(Refused)); break; }
                        Send(m.Socket, ScClear, w => w.write(0));
                        foreach (var o in Others(m)) Send(o.Socket, ScUserClear, w => w.write(0).write(m.Party.No).write(key));
                        break;
                    }
                default: Program.Log("party", "message " + id + " not served"); break;
            }
        }

        // The joining user's game server, key, nick, step (and for invitations the party's key) and data.
        static int ReadUser(Member m, Packet p, bool withAuth)
        {
            p.readString(); p.readInt(); p.readLong();
            m.Nick = p.readString();
            p.readInt();
            int auth = withAuth ? p.readInt() : 0;
            m.Data = p.readBinary() ?? new byte[0];
            return auth;
        }

        void Join(Member m, Party party, int reply)
        {
            Leave(m);
            var others = party.Members.ToList();
            party.Members.Add(m);
            m.Party = party;
            m.Ready = false;
            Send(m.Socket, reply, w => w.write(0).write(party.No).write(party.Master));
            foreach (var o in others)
            {
                Send(m.Socket, ScUserJoin, w => w.write(0).write(o.Nick).write(ref o.Data));
                if (party.Playing) Send(o.Socket, ScUserIngJoin, w => w.write(0).write(party.No).write(m.Nick).write(ref m.Data));
                else Send(o.Socket, ScUserJoin, w => w.write(0).write(m.Nick).write(ref m.Data));
            }
            if (!party.Playing) Send(m.Socket, ScUserJoin, w => w.write(0).write(m.Nick).write(ref m.Data));
            if (party.Members.Count == PartySize && !party.Playing) foreach (var o in party.Members) Send(o.Socket, ScComplete, w => w.write(0));
            Program.Log("party", m.Nick + " joined party " + party.No + " (" + party.Members.Count + "/" + PartySize + ")");
        }

        void Leave(Member m)
        {
            var party = m.Party;
            if (party == null) return;
            party.Members.Remove(m);
            m.Party = null;
            foreach (var o in party.Members) Send(o.Socket, ScUserLeave, w => w.write(0).write(m.Nick).write(party.Master));
            if (party.Members.Count == 0) parties.Remove(party);
        }

        static IEnumerable<Member> Others(Member m)
        {
            return m.Party == null ? Enumerable.Empty<Member>() : m.Party.Members.Where(x => x != m).ToList();
        }
    }
}
