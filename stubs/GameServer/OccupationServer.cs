// Stands in for the game's servers: the occupation war server (socket, the client's EodOccupationClient). A player makes
// a team (a room) of a team type (players a side: 2, 3 or 4) or joins one; a full team's leader starts the matching,
// and two matching teams of a type meet: side 1 and side 2. Each player's loading and count-down done, the war starts;
// play data goes from each player to the others. A player standing in the occupied zone (state 1) keeps it for its
// side; when the OccupationStage row's limitTimeSecond has passed (by World.Now) the side that kept it longer wins,
// and each player's record counts in World.OccupationRecords (the ranking server's occupation record), its ranks in the war
// in World.OccupationRanks (the game server's result).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using EodNet;
using WelraRel;

namespace GameServer
{
    public sealed class OccupationServer : SocketServer
    {
        // Message ids (JalvaVo.eOccupationProtocol).
        const int CsPing = 40001, CsServerList = 40003, CsTeamJoin = 42003, ScTeamJoin = 42004, ScUserTeamJoin = 42005, ScTeamComplete = 42006,
            ScTeamBreak = 42007, CsTeamLeave = 42008, ScTeamLeave = 42009, ScUserTeamLeave = 42010, CsMatchingStart = 42018, ScMatchingStart = 42019,
            ScMatchingComplete = 42024, ScUserMatchingComplete = 42025, CsReadyComplete = 42026, ScReadyComplete = 42027, ScUserReadyComplete = 42028,
            ScCountdown = 42029, CsCountdownComplete = 42030, ScStart = 42032, CsPlayData = 42033, ScPlayData = 42034, ScPlayResult = 42036,
            CsTeamCreate = 42037, ScTeamCreate = 42038, CsDamage = 42039, CsKill = 42042, CsState = 42045, ScUserState = 42047;
        const int Refused = 1;

        sealed class User
        {
            public Socket Socket;
            public string Nick = string.Empty;
            public byte[] Data = new byte[0];
            public Team Team;
            public int Side, Damage, Kills, Deaths;
            public bool Ready, Counted, InZone;
            public float Keep;
        }

        sealed class Team
        {
            public int No, Type;
            public bool Matching;
            public War War;
            public readonly List<User> Users = new List<User>();
            public string Leader { get { return Users.Count > 0 ? Users[0].Nick : string.Empty; } }
        }

        sealed class War
        {
            public readonly List<Team> Teams = new List<Team>();
            public DateTime Started, Kept;
            public bool Playing;
            public IEnumerable<User> Users { get { return Teams.SelectMany(t => t.Users); } }
        }

        readonly World world;
        readonly List<Team> teams = new List<Team>();
        int nextNo;

        public OccupationServer(int port, World world) : base("occupation", port)
        {
            this.world = world;
            new Thread(() => { while (true) { Thread.Sleep(100); lock (Lock) foreach (var war in teams.Select(t => t.War).Where(w => w != null && w.Playing).Distinct().ToList()) Tick(war); } }) { IsBackground = true }.Start();
        }

        protected override object Open(Socket socket) { return new User { Socket = socket }; }
        protected override void Close(object connection) { Leave((User)connection); }

        protected override void Handle(object connection, int id, Packet p)
        {
            var u = (User)connection;
            switch (id)
            {
                case CsPing: { int tick = p.readInt(); Send(u.Socket, id + 1, w => w.write(0).write(tick).write(DateTime.Now.Ticks)); break; }
                case CsServerList: Send(u.Socket, id + 1, w => w.write(0).write(1).write("127.0.0.1").write(port).write(0).write(int.MaxValue)); break;
                case CsTeamCreate:
                    {
                        int type = p.readInt();
                        ReadUser(u, p);
                        Leave(u);
                        var team = new Team { No = ++nextNo, Type = type };
                        teams.Add(team);
                        Enter(u, team);
                        Send(u.Socket, ScTeamCreate, w => w.write(0).write(team.Leader).write(team.No));
                        Program.Log("occupation", u.Nick + " made team " + team.No + " of " + type);
                        break;
                    }
                case CsTeamJoin:
                    {
                        int no = p.readInt(), type = p.readInt();
                        ReadUser(u, p);
                        var team = teams.FirstOrDefault(t => (no > 0 ? t.No == no : t.Type == type) && !t.Matching && t.War == null && t.Users.Count < type);
                        if (team == null) { Send(u.Socket, ScTeamJoin, w => w.write(Refused)); break; }
                        Leave(u);
                        Send(u.Socket, ScTeamJoin, w => w.write(0));
                        foreach (var other in team.Users)
                        {
                            Send(u.Socket, ScUserTeamJoin, w => w.write(0).write(team.No).write(team.Leader).write(other.Nick).write(ref other.Data));
                            Send(other.Socket, ScUserTeamJoin, w => w.write(0).write(team.No).write(team.Leader).write(u.Nick).write(ref u.Data));
                        }
                        Enter(u, team);
                        if (team.Users.Count == team.Type) foreach (var x in team.Users) Send(x.Socket, ScTeamComplete, w => w.write(0).write(team.No).write(team.Leader));
                        Program.Log("occupation", u.Nick + " joined team " + team.No);
                        break;
                    }
                case CsTeamLeave: Leave(u); Send(u.Socket, ScTeamLeave, w => w.write(0)); break;
                case CsMatchingStart:
                    {
                        var team = u.Team;
                        if (team == null || team.War != null) break;
                        team.Matching = true;
                        foreach (var x in team.Users) Send(x.Socket, ScMatchingStart, w => w.write(0));
                        var other = teams.FirstOrDefault(t => t != team && t.Matching && t.War == null && t.Type == team.Type);
                        if (other != null) Match(other, team);
                        break;
                    }
                case CsPlayData:
                    {
                        var data = p.readBinary() ?? new byte[0];
                        int kind = p.readInt();
                        foreach (var x in Others(u)) Send(x.Socket, ScPlayData, w => w.write(0).write(u.Nick).write(ref data).write(kind));
                        break;
                    }
                case CsReadyComplete:
                    {
                        var war = u.Team?.War;
                        if (war == null) break;
                        u.Ready = true;
                        foreach (var x in Others(u)) Send(x.Socket, ScUserReadyComplete, w => w.write(0).write(u.Nick));
                        if (war.Users.All(x => x.Ready)) foreach (var x in war.Users) { Send(x.Socket, ScReadyComplete, w => w.write(0)); Send(x.Socket, ScCountdown, w => w.write(0)); }
                        break;
                    }
                case CsCountdownComplete:
                    {
                        var war = u.Team?.War;
                        if (war == null || war.Playing) break;
                        u.Counted = true;
                        if (!war.Users.All(x => x.Counted)) break;
                        war.Playing = true;
                        war.Started = war.Kept = World.Now;
                        foreach (var x in war.Users) Send(x.Socket, ScStart, w => w.write(0).write(DateTime.Now.Ticks));
                        Program.Log("occupation", "war of teams " + string.Join(", ", war.Teams.Select(t => t.No)) + " started");
                        break;
                    }
                case CsState:
                    {
                        int state = p.readInt();
                        var war = u.Team?.War;
                        if (war == null || !war.Playing) break;
                        Keep(war);
                        u.InZone = state == 1;
                        States(war);
                        break;
                    }
                case CsDamage: { u.Damage += p.readInt(); p.readString(); break; }
                case CsKill:
                    {
                        string dead = p.readString();
                        u.Kills++;
                        var victim = u.Team?.War?.Users.FirstOrDefault(x => x.Nick == dead);
                        if (victim != null) victim.Deaths++;
                        break;
                    }
                default: Program.Log("occupation", "message " + id + " not served"); break;
            }
        }

        static void ReadUser(User u, Packet p)
        {
            p.readString(); p.readInt(); // the game server's address the client sends along
            u.Nick = p.readString();
            u.Data = p.readBinary() ?? new byte[0];
        }

        void Enter(User u, Team team) { team.Users.Add(u); u.Team = team; u.Ready = u.Counted = u.InZone = false; u.Side = 0; u.Keep = 0; u.Damage = u.Kills = u.Deaths = 0; }

        IEnumerable<User> Others(User u)
        {
            var all = u.Team?.War != null ? u.Team.War.Users : (IEnumerable<User>)u.Team?.Users ?? new User[0];
            return all.Where(x => x != u).ToList();
        }

        // A player leaves its team; the leader's leaving breaks it up. A player leaving a war leaves only the war's list.
        void Leave(User u)
        {
            var team = u.Team;
            if (team == null) return;
            bool leader = team.Users.FirstOrDefault() == u;
            u.Team = null;
            team.Users.Remove(u);
            if (team.War != null) return;
            foreach (var x in team.Users)
            {
                if (leader) { x.Team = null; Send(x.Socket, ScTeamBreak, w => w.write(0).write(team.No)); }
                else Send(x.Socket, ScUserTeamLeave, w => w.write(0).write(u.Nick));
            }
            if (leader) team.Users.Clear();
            if (team.Users.Count == 0) teams.Remove(team);
        }

        // Two teams meet: each player learns every player of both sides (its side, its team's leader), then its own side.
        void Match(Team first, Team second)
        {
            var war = new War();
            war.Teams.Add(first);
            war.Teams.Add(second);
            for (int i = 0; i < 2; i++) { war.Teams[i].War = war; war.Teams[i].Matching = false; foreach (var x in war.Teams[i].Users) x.Side = i + 1; }
            foreach (var to in war.Users)
            {
                foreach (var x in war.Users) Send(to.Socket, ScUserMatchingComplete, w => w.write(0).write(x.Side).write(x.Team.Leader).write(x.Nick).write(ref x.Data));
                Send(to.Socket, ScMatchingComplete, w => w.write(0).write(to.Side));
            }
            Program.Log("occupation", "teams " + first.No + " and " + second.No + " matched");
        }

        // The zone's keeping counted to now: each player in it keeps it for its side.
        static void Keep(War war)
        {
            var now = World.Now;
            foreach (var x in war.Users.Where(x => x.InZone)) x.Keep += (float)(now - war.Kept).TotalSeconds;
            war.Kept = now;
        }

        float Kept(War war, int side) { return war.Users.Where(x => x.Side == side).Sum(x => x.Keep); }

        // Side 1 is blue, side 2 red (EodOccupationManager.SetForceTeam).
        void States(War war)
        {
            int red = war.Users.Count(x => x.Side == 2 && x.InZone), blue = war.Users.Count(x => x.Side == 1 && x.InZone);
            float redKeep = Kept(war, 2), blueKeep = Kept(war, 1);
            foreach (var x in war.Users) Send(x.Socket, ScUserState, w => w.write(0).write(red).write(blue).write(redKeep).write(blueKeep).write(0).write(0));
        }

        void Tick(War war)
        {
            var row = World.Table("OccupationStage").Values.FirstOrDefault(r => int.Parse(r[2]) == war.Teams[0].Type);
            float limit = row == null ? 0 : float.Parse(row[14], System.Globalization.CultureInfo.InvariantCulture);
            if ((World.Now - war.Started).TotalSeconds < limit) return;
            Keep(war);
            war.Playing = false;
            float blue = Kept(war, 1), red = Kept(war, 2);
            int kBlue = war.Users.Where(x => x.Side == 1).Sum(x => x.Kills), kRed = war.Users.Where(x => x.Side == 2).Sum(x => x.Kills);
            int winner = blue != red ? (blue > red ? 1 : 2) : kBlue != kRed ? (kBlue > kRed ? 1 : 2) : 0;
            var users = war.Users.ToList();
            foreach (var x in users)
            {
                Record(x, war.Teams[0].Type, winner);
                int damageRank = users.Count(o => o.Damage > x.Damage) + 1, killRank = users.Count(o => o.Kills > x.Kills) + 1, keepRank = users.Count(o => o.Keep > x.Keep) + 1;
                lock (world.Lock) world.OccupationRanks[x.Nick] = new[] { damageRank, killRank, keepRank };
                Send(x.Socket, ScPlayResult, w => w.write(0).write(winner).write(x.Side).write(x.Nick).write(x.Damage).write(damageRank).write(x.Kills).write(killRank).write(x.Keep).write(keepRank));
            }
            foreach (var t in war.Teams) teams.Remove(t);
            Program.Log("occupation", "war ended: " + (winner == 0 ? "a draw" : "side " + winner + " won") + ", zone kept " + blue + " / " + red + " s");
        }

        void Record(User x, int type, int winner)
        {
            lock (world.Lock)
            {
                OccupationRecord[] records;
                if (!world.OccupationRecords.TryGetValue(x.Nick, out records))
                    world.OccupationRecords[x.Nick] = records = new[] { 2, 3, 4 }.Select(t => new OccupationRecord { mNick = x.Nick, mType = t }).ToArray();
                var r = records.FirstOrDefault(c => c.mType == type);
                if (r == null) return;
                bool won = winner == x.Side;
                r.mPlay++;
                if (won) { r.mWin++; r.mWinContinue++; r.mLoseContinue = 0; } else { r.mLose++; r.mLoseContinue++; r.mWinContinue = 0; }
                r.mDamageAcc += x.Damage; r.mKillAcc += x.Kills; r.mDeathAcc += x.Deaths; r.mKeepAcc += x.Keep;
                r.mDamageMax = Math.Max(r.mDamageMax, x.Damage); r.mKillMax = Math.Max(r.mKillMax, x.Kills); r.mDeathMax = Math.Max(r.mDeathMax, x.Deaths); r.mKeepMax = Math.Max(r.mKeepMax, x.Keep);
            }
        }
    }
}
