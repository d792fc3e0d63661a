// Stands in for the game's servers: the ranking server's transcendence rankings (the client's EodRankClient). A clear
// alone (31101) keeps the player's best and one in party (31201) the party's: the highest step, then the shortest play
// time; ranks are that order, alone among the players of the asked class. A player not ranked in the asked class is
// answered with no record (the client reads none as null and shows "-"), save where the ranks of the asked range follow
// it, which the client reads after the record: there the record is empty. A party not ranked is answered with an empty
// record, as the client's ranking notice reads it (an empty nick).
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using EodNet;

namespace GameServer
{
    public sealed partial class RankServer
    {
        const int CsSoloUpdate = 31101, CsSoloNick = 31103, CsSoloRange = 31105, CsPartyUpdate = 31201, CsPartyNick = 31203, CsPartyRange = 31205;

        class Clear { public int Step, PlayTime; }

        sealed class Clearer : Clear
        {
            public string Nick = string.Empty;
            public int Class, CharCode, Level, GuardianLevel;
            public byte[] Inventory = new byte[0];
        }

        sealed class PartyClear : Clear { public List<Clearer> Members = new List<Clearer>(); }

        readonly Dictionary<string, Clearer> soloClears = new Dictionary<string, Clearer>();
        readonly Dictionary<string, PartyClear> partyClears = new Dictionary<string, PartyClear>();

        static List<T> InOrder<T>(IEnumerable<T> clears) where T : Clear { return clears.OrderByDescending(c => c.Step).ThenBy(c => c.PlayTime).ToList(); }

        // A clear kept when it is the first or better than the one kept.
        static bool Keeps(Clear kept, int step, int playTime) { return kept.Step == 0 || step > kept.Step || (step == kept.Step && playTime < kept.PlayTime); }

        List<Clearer> SoloRanks(int charClass) { return InOrder(soloClears.Values.Where(c => c.Class == charClass)); }

        // A party by its members' nicks, in either order ("A and B", as the client names a party).
        static string PartyKey(IEnumerable<string> nicks) { return string.Join(" and ", nicks.OrderBy(n => n, System.StringComparer.Ordinal)); }

        bool Transcendence(Socket socket, int id, Packet p)
        {
            switch (id)
            {
                case CsSoloUpdate:
                    {
                        int step = p.readInt(), playTime = p.readInt();
                        p.readInt(); // the mode (1000, alone)
                        int charClass = p.readInt();
                        string nick = p.readString();
                        Clearer c;
                        if (!soloClears.TryGetValue(nick, out c)) soloClears[nick] = c = new Clearer { Nick = nick };
                        c.Class = charClass; c.CharCode = p.readInt(); c.Level = p.readInt(); c.GuardianLevel = p.readInt();
                        p.readInt(); // the hero altar's level
                        c.Inventory = p.readBinary() ?? new byte[0];
                        if (Keeps(c, step, playTime)) { c.Step = step; c.PlayTime = playTime; }
                        long rank = SoloRanks(charClass).IndexOf(c) + 1;
                        Send(socket, id + 1, w => w.write(0).write(nick).write(charClass).write(c.CharCode).write(rank));
                        Program.Log("rank", nick + " cleared transcendence step " + step + " in " + playTime + ", best step " + c.Step + " in " + c.PlayTime + ", rank " + rank);
                        return true;
                    }
                case CsSoloNick:
                    {
                        int charClass = p.readInt();
                        string nick = p.readString();
                        var ranks = SoloRanks(charClass);
                        Send(socket, id + 1, w => WriteMine(w.write(0).write(charClass).write(nick), nick, ranks, false));
                        return true;
                    }
                case CsSoloRange:
                    {
                        int begin = System.Math.Max(1, p.readInt()), end = p.readInt(), charClass = p.readInt();
                        string nick = p.readString();
                        var ranks = SoloRanks(charClass);
                        var slice = ranks.Skip(begin - 1).Take(System.Math.Max(0, end - begin + 1)).ToList();
                        Send(socket, id + 1, w =>
                        {
                            if (!WriteMine(w.write(0).write(begin).write(end).write(charClass).write(nick), nick, ranks, slice.Count > 0)) return;
                            w.write(slice.Count);
                            foreach (var c in slice) WriteClearer(w, c, ranks.IndexOf(c) + 1);
                        });
                        return true;
                    }
                case CsPartyUpdate:
                    {
                        int step = p.readInt(), playTime = p.readInt();
                        p.readInt(); // the game's key
                        var members = new List<Clearer>();
                        for (int n = p.readInt(); n > 0; n--)
                            members.Add(new Clearer { Nick = p.readString(), CharCode = p.readInt(), Level = p.readInt(), GuardianLevel = p.readInt(), Inventory = p.readBinary() ?? new byte[0] });
                        string key = PartyKey(members.Select(m => m.Nick));
                        PartyClear c;
                        if (!partyClears.TryGetValue(key, out c)) partyClears[key] = c = new PartyClear();
                        c.Members = members;
                        if (Keeps(c, step, playTime)) { c.Step = step; c.PlayTime = playTime; }
                        long rank = InOrder(partyClears.Values).IndexOf(c) + 1;
                        Send(socket, id + 1, w => { w.write(0).write(rank).write(members.Count); foreach (var m in members) w.write(m.Nick); });
                        Program.Log("rank", key + " cleared transcendence step " + step + " in " + playTime + " together, rank " + rank);
                        return true;
                    }
                case CsPartyNick:
                    {
                        string nick = p.readString();
                        var ranks = InOrder(partyClears.Values);
                        var c = ranks.FirstOrDefault(x => PartyKey(x.Members.Select(m => m.Nick)) == PartyKey(nick.Split(new[] { " and " }, System.StringSplitOptions.None)));
                        Send(socket, id + 1, w => WriteParty(w.write(0).write(nick), c ?? new PartyClear(), c == null ? 0 : ranks.IndexOf(c) + 1));
                        return true;
                    }
                case CsPartyRange:
                    {
                        int begin = System.Math.Max(1, p.readInt()), end = p.readInt();
                        p.readString();
                        var ranks = InOrder(partyClears.Values);
                        var slice = ranks.Skip(begin - 1).Take(System.Math.Max(0, end - begin + 1)).ToList();
                        Send(socket, id + 1, w => { w.write(0).write(begin).write(end).write(slice.Count); foreach (var c in slice) WriteParty(w, c, ranks.IndexOf(c) + 1); });
                        return true;
                    }
            }
            return false;
        }

        // The asker's rank and record, or, when not ranked, no record (an empty one where something follows it); whether a
        // record was written.
        static bool WriteMine(Packet w, string nick, List<Clearer> ranks, bool followed)
        {
            var mine = ranks.FirstOrDefault(c => c.Nick == nick);
            long rank = mine == null ? 0 : ranks.IndexOf(mine) + 1;
            w.write(rank);
            if (mine == null && !followed) return false;
            WriteClearer(w, mine ?? new Clearer(), rank);
            return true;
        }

        static Packet WriteClearer(Packet w, Clearer c, long rank)
        {
            return w.write(c.Nick).write(c.CharCode).write(c.Level).write(c.GuardianLevel).write(ref c.Inventory).write(c.Step).write(c.PlayTime).write(rank);
        }

        static void WriteParty(Packet w, PartyClear c, long rank)
        {
            w.write(c.Step).write(c.PlayTime).write(rank).write(c.Members.Count);
            foreach (var m in c.Members) w.write(m.Nick).write(m.CharCode).write(m.Level).write(m.GuardianLevel).write(ref m.Inventory);
        }
    }
}
