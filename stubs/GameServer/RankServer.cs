// Stands in for the game's servers: the ranking server (socket, the client's EodRankClient), PvP ranking: a result
// updates the player's points (the DefaultValue rows PVPVictoryPoint and PVPDefeatPoint), ranks are the order by
// points, grades the PVPRanking rows that hold the rank (minCount..maxCount) or its share of the ranked in percent
// (minRate..maxRate). A new week (from Monday, by World.Now) closes the week's ranking: it is kept as last week's and
// the points start again. A player's occupation war records are the occupation server's (World.OccupationRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using EodNet;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace GameServer
{
    public sealed partial class RankServer : SocketServer
    {
        // Message ids of the ranking server (JalvaVo.eRankProtocol); a reply is its request plus one.
        const int CsPing = 10001, CsPvpUpdate = 31001, CsPvpNick = 31003, CsPvpRange = 31005, CsPvpFriend = 31007, CsPvpLastWeek = 31009, CsPvpMyNick = 31011, CsOccupationRecord = 31207;

        sealed class Entry
        {
            public string Nick;
            public int CharCode, Level, GuardianLevel, Point, WinStreak, WinStreakMax, Wins, Losses, LastWinPoint;
            public byte[] Inventory = new byte[0];
        }

        readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
        readonly World world;
        List<Entry> lastWeek = new List<Entry>();
        DateTime week;

        public RankServer(int port, World world) : base("rank", port) { this.world = world; week = Monday(World.Now); }

        static DateTime Monday(DateTime t) { return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7)); }

        // The week's ranking closed once Monday has come: last week's grades are the game server's for the weekly reward.
        void CloseTheWeek()
        {
            if (Monday(World.Now) <= week) return;
            week = Monday(World.Now);
            lastWeek = Ranked();
            entries.Clear();
            lock (world.Lock)
            {
                world.PvpLastWeek.Clear();
                foreach (var e in lastWeek) world.PvpLastWeek[e.Nick] = new[] { lastWeek.IndexOf(e) + 1, Grade(e, lastWeek) };
            }
        }

        static int Grade(Entry e, List<Entry> ranked)
        {
            int rank = ranked.IndexOf(e) + 1, rate = rank * 100 / ranked.Count;
            return World.Table("PVPRanking").Values.Select(r => r.Select(int.Parse).ToArray()).OrderBy(r => r[1])
                .Where(r => (rank >= r[3] && rank <= r[4]) || (rate >= r[5] && rate <= r[6])).Select(r => r[1]).FirstOrDefault();
        }

        protected override object Open(Socket socket) { return socket; }

        List<Entry> Ranked() { return entries.Values.OrderByDescending(e => e.Point).ThenByDescending(e => e.Wins).ThenBy(e => e.Nick, StringComparer.Ordinal).ToList(); }

        protected override void Handle(object connection, int id, Packet p)
        {
            var socket = (Socket)connection;
            CloseTheWeek();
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
                        int points = (int)float.Parse(World.Table("DefaultValue")[win ? DefaultValueDefine.PVPVictoryPoint : DefaultValueDefine.PVPDefeatPoint][1], System.Globalization.CultureInfo.InvariantCulture);
                        if (win) { e.Wins++; e.WinStreak++; e.WinStreakMax = Math.Max(e.WinStreakMax, e.WinStreak); e.LastWinPoint = points; }
                        else { e.Losses++; e.WinStreak = 0; e.LastWinPoint = 0; }
                        e.Point = Math.Max(0, e.Point + points);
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
                case CsPvpLastWeek:
                    {
                        var e = lastWeek.FirstOrDefault(l => l.Nick == p.readString());
                        Send(socket, id + 1, w => { if (e == null) w.write(1); else Write(w.write(0), e, lastWeek); });
                        break;
                    }
                // The player's occupation war records (the occupation server's, World.OccupationRecords): 2, 3 and 4 a side.
                case CsOccupationRecord:
                    {
                        string nick = p.readString();
                        WelraRel.OccupationRecord[] records;
                        lock (world.Lock) if (!world.OccupationRecords.TryGetValue(nick, out records)) records = new[] { 2, 3, 4 }.Select(t => new WelraRel.OccupationRecord { mNick = nick, mType = t }).ToArray();
                        Send(socket, id + 1, w => { w.write(0); foreach (var r in records) w.write(r.mNick).write(r.mType).write(r.mPlay).write(r.mWin).write(r.mLose).write(r.mWinContinue).write(r.mLoseContinue)
                            .write(r.mDamageAcc).write(r.mKillAcc).write(r.mDeathAcc).write(r.mKeepAcc).write(r.mDamageMax).write(r.mKillMax).write(r.mDeathMax).write(r.mKeepMax); });
                        break;
                    }
                default: if (!Transcendence(socket, id, p)) Program.Log("rank", "message " + id + " not served"); break;
            }
        }

        static void Write(Packet w, Entry e, List<Entry> ranked)
        {
            w.write(e.Nick).write(e.CharCode).write(e.Level).write(e.GuardianLevel).write(ref e.Inventory).write(e.Point).write(e.WinStreak).write(e.WinStreakMax)
                .write(e.Wins).write(e.Losses).write((long)(ranked.IndexOf(e) + 1)).write(Grade(e, ranked)).write(e.LastWinPoint).write(0);
        }
    }
}
