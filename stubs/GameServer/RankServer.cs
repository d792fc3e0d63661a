// Stands in for the game's servers: the ranking server (socket, the client's EodRankClient), PvP
// ranking: a result updates the player's points, ranks are the order by points.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using EodNet;

namespace GameServer
{
    public sealed partial class RankServer : SocketServer
    {
        // Message ids of the ranking server (JalvaVo.eRankProtocol); a reply is its request plus one.
        const int CsPing = 10001, CsPvpUpdate = 31001, CsPvpNick = 31003, CsPvpRange = 31005, CsPvpFriend = 31007, CsPvpLastWeek = 31009, CsPvpMyNick = 31011;
        const int WinPoint = 10, DefeatPoint = -5, PointsPerGrade = 100;

        sealed class Entry
        {
            public string Nick;
            public int CharCode, Level, GuardianLevel, Point, WinStreak, WinStreakMax, Wins, Losses, LastWinPoint;
            public byte[] Inventory = new byte[0];
        }

        readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

        public RankServer(int port) : base("rank", port) { }

        protected override object Open(Socket socket) { return socket; }

        List<Entry> Ranked() { return entries.Values.OrderByDescending(e => e.Point).ThenByDescending(e => e.Wins).ThenBy(e => e.Nick, StringComparer.Ordinal).ToList(); }

        protected override void Handle(object connection, int id, Packet p)
        {
            var socket = (Socket)connection;
            var ranked = Ranked();
            switch (id)
            {
                case CsPing: { int tick = p.readInt(); Send(socket, id + 1, w => w.write(0).write(tick).write(DateTime.Now.Ticks)); break; }
                case CsPvpUpdate:
                    {
                        string nick = p.readString();
                        Entry e;
                        if (!entries.TryGetValue(nick, out e)) entries[nick] = e = new Entry { Nick = nick };
                        e.CharCode = p.readInt(); e.Level = p.readInt(); e.GuardianLevel = p.readInt();
                        bool win = p.readInt() == (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win;
                        p.readInt();
                        e.Inventory = p.readBinary() ?? new byte[0];
                        if (win) { e.Wins++; e.WinStreak++; e.WinStreakMax = Math.Max(e.WinStreakMax, e.WinStreak); e.LastWinPoint = WinPoint; }
                        else { e.Losses++; e.WinStreak = 0; e.LastWinPoint = 0; }
                        e.Point = Math.Max(0, e.Point + (win ? WinPoint : DefeatPoint));
                        ranked = Ranked();
                        Send(socket, id + 1, w => Write(w.write(0), e, ranked));
                        Program.Log("rank", nick + (win ? " won" : " lost") + ", " + e.Point + " points, rank " + (ranked.IndexOf(e) + 1));
                        break;
                    }
                case CsPvpNick:
                case CsPvpMyNick:
                    {
                        Entry e;
                        if (!entries.TryGetValue(p.readString(), out e)) { Send(socket, id + 1, w => w.write(1)); break; }
                        var monday = DateTime.Now.Date.AddDays(-(((int)DateTime.Now.DayOfWeek + 6) % 7));
                        Send(socket, id + 1, w => { Write(w.write(0), e, ranked); if (id == CsPvpMyNick) w.write(monday.Ticks).write(monday.AddDays(7).Ticks); });
                        break;
                    }
                case CsPvpRange:
                    {
                        int begin = Math.Max(1, p.readInt()), end = p.readInt();
                        var slice = ranked.Skip(begin - 1).Take(Math.Max(0, end - begin + 1)).ToList();
                        Send(socket, id + 1, w => { w.write(0).write(begin).write(end).write(slice.Count); foreach (var e in slice) Write(w, e, ranked); });
                        break;
                    }
                case CsPvpFriend:
                    {
                        var nicks = new HashSet<string>();
                        for (int n = p.readInt(); n > 0; n--) nicks.Add(p.readString());
                        var found = ranked.Where(e => nicks.Contains(e.Nick)).ToList();
                        Send(socket, id + 1, w => { w.write(0).write(found.Count); foreach (var e in found) Write(w, e, ranked); });
                        break;
                    }
                // Rankings are kept only since the server started, so there is no last week to report.
                case CsPvpLastWeek: p.readString(); Send(socket, id + 1, w => w.write(1)); break;
                default: if (!Transcendence(socket, id, p)) Program.Log("rank", "message " + id + " not served"); break;
            }
        }

        static void Write(Packet w, Entry e, List<Entry> ranked)
        {
            w.write(e.Nick).write(e.CharCode).write(e.Level).write(e.GuardianLevel).write(ref e.Inventory).write(e.Point).write(e.WinStreak).write(e.WinStreakMax)
                .write(e.Wins).write(e.Losses).write((long)(ranked.IndexOf(e) + 1)).write(e.Point / PointsPerGrade).write(e.LastWinPoint).write(0);
        }
    }
}
