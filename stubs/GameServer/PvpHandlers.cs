// Stands in for the game's servers: the asynchronous arena (PvP): the match, the entry, the result, the reset of the
// day's plays and the weekly reward; the character's arena record is its StageRecord's arenaAsync fields. The guild
// war: the squads, the match with another guild, the entry, the result and last week's contribution reward, by the
// DefaultValue rows its keys name (DefaultValueDefine); a player's part of it is its Account.GuildWar. The occupation
// war's entry and result at the game server (the war itself is OccupationServer's).
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    // A player's guild war: its squads, the day's battles, the week's contribution and the members it beat.
    public sealed class GuildWarMember
    {
        public ulong[] Attack, Defense;
        public int Plays, StraightWins;
        public DateTime Day, Week;
        public uint Contribution, LastWeekContribution;
        public bool LastWeekRewarded;
        public ulong Against;
        public readonly HashSet<ulong> Beaten = new HashSet<ulong>();
    }

    public sealed partial class Handlers
    {
        const int ArenaTown = 120800001; // the arena's Town row, which the client loads after the entry

        // The arena record; a new day gives back the day's plays (DefaultValue 1007005) and resets.
        static StageRecord Arena(Character character)
        {
            var s = character.Data.stageRecord;
            if (s.arenaAsyncResetDateTime.Date != World.Now.Date)
            {
                s.arenaAsyncResetDateTime = World.Now;
                s.arenaAsyncRemainPlayCount = s.arenaAsyncPlayCountMax = (int)DefaultValue(1007005);
                s.arenaAsyncResetCount = 0;
            }
            return s;
        }

        void AddPvp()
        {
            // The opponent is the other player who logged in last, with the character it played last.
            On<MatchStageArenaAsync.Request>(MatchStageArenaAsync.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var s = Arena(CharacterOf(account, r.characterId));
                var other = world.Accounts.Where(a => a != account && a.Characters.Count > 0).OrderByDescending(a => a.LastLogin).FirstOrDefault();
                if (other == null) throw new Fail(Results.NotEnoughPoint);
                var cache = world.Cache(other);
                c.Note = "matched " + cache.nickname;
                return new MatchStageArenaAsync.Response { matchedPlayer = cache, matchedPlayerCharacter = CharacterOf(other, cache.lastPlayedCharacterId).Data.basicInfo,
                    remainPlayCount = s.arenaAsyncRemainPlayCount, resetCount = s.arenaAsyncResetCount };
            });

            // An entry takes one of the day's plays and hands out the number the result brings back.
            On<EnterStageArenaAsync.Request>(EnterStageArenaAsync.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var s = Arena(character);
                if (s.arenaAsyncRemainPlayCount <= 0) throw new Fail(Results.NotEnoughPoint);
                s.arenaAsyncRemainPlayCount--;
                s.arenaAsyncAuthNumber = world.NextId();
                return new EnterStageArenaAsync.Response { areanAsyncAuthNumber = s.arenaAsyncAuthNumber, remainPlayCount = s.arenaAsyncRemainPlayCount,
                    playCountMax = s.arenaAsyncPlayCountMax, resetCount = s.arenaAsyncResetCount, resetDateTime = s.arenaAsyncResetDateTime };
            });

            // The result of the entry its number names counts in the straight wins or defeats.
            On<StageResultArenaAsync.Request>(StageResultArenaAsync.ProtocolCode, (c, r) =>
            {
                var s = Arena(CharacterOf(c, r));
                if (r.arenaAsyncAuthNumber == 0 || r.arenaAsyncAuthNumber != s.arenaAsyncAuthNumber) throw new Fail(Results.InvalidStage);
                s.arenaAsyncAuthNumber = 0;
                bool win = r.stageResult == (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win;
                s.arenaAsyncStraightWinCount = win ? s.arenaAsyncStraightWinCount + 1 : 0;
                s.arenaAsyncStraightDefeatCount = win ? 0 : s.arenaAsyncStraightDefeatCount + 1;
                c.Note = win ? "won" : "lost";
                return new StageResultArenaAsync.Response { straightWinCount = s.arenaAsyncStraightWinCount, straightDefeatCount = s.arenaAsyncStraightDefeatCount };
            });

            // Once the day's plays are spent, a reset gives them back for the gems the client prices: DefaultValue 1000016 times
            // the resets made plus one, at most DefaultValue 1014014 resets a day.
            On<ResetPlayCountStageArenaAsync.Request>(ResetPlayCountStageArenaAsync.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var s = Arena(CharacterOf(account, r.characterId));
                if (s.arenaAsyncRemainPlayCount > 0 || s.arenaAsyncResetCount >= (int)DefaultValue(1014014)) throw new Fail((int)eResultCode.PVP_NOT_RESET_PERMISSION);
                int price = (int)DefaultValue(1000016) * (s.arenaAsyncResetCount + 1);
                if (account.Player.moneyGameCash < price) throw new Fail((int)eResultCode.INSUFFICIENT_WORTH_DIAMOND);
                account.Player.moneyGameCash -= price;
                s.arenaAsyncResetCount++;
                s.arenaAsyncRemainPlayCount = s.arenaAsyncPlayCountMax;
                return new ResetPlayCountStageArenaAsync.Response { remainPlayCount = s.arenaAsyncRemainPlayCount, playCountMax = s.arenaAsyncPlayCountMax,
                    resetCount = s.arenaAsyncResetCount, resetDateTime = s.arenaAsyncResetDateTime };
            });

            // Last week's grade (the ranking server's, by nickname) gives its PVPRanking row's gems and items, once.
            On<RewardStageArenaAsyncWeekly.Request>(RewardStageArenaAsyncWeekly.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                int[] last;
                var row = world.PvpLastWeek.TryGetValue(account.Player.nickname, out last) ? World.Table("PVPRanking").Values.FirstOrDefault(v => int.Parse(v[1]) == last[1]) : null;
                if (row == null) throw new Fail((int)eResultCode.NOT_WEEKLY_RANKING_REWARD);
                world.PvpLastWeek.Remove(account.Player.nickname);
                var rewards = new[] { new Worth((int)eEquipType.Gem, int.Parse(row[7])), new Worth(int.Parse(row[8]), int.Parse(row[9])) };
                foreach (var w in rewards) SetWorth(account, character, w.worthCode, GetWorth(account, character, w.worthCode) + w.amount);
                return new RewardStageArenaAsyncWeekly.Response { rankLastWeek = last[0], rewards = rewards };
            });
        }

        // The player's guild war, a new day giving back the day's battles (DefaultValue 1014027) and a new week (from Monday)
        // keeping the week's contribution as last week's.
        static GuildWarMember GuildWarOf(Account account)
        {
            var w = account.GuildWar;
            if (w.Day != World.Now.Date) { w.Day = World.Now.Date; w.Plays = (int)DefaultValue(DefaultValueDefine.EntryLimitCount_GuildWar); }
            var monday = World.Now.Date.AddDays(-(((int)World.Now.DayOfWeek + 6) % 7));
            if (w.Week != monday)
            {
                w.LastWeekContribution = w.Week == monday.AddDays(-7) ? w.Contribution : 0;
                w.LastWeekRewarded = false;
                w.Contribution = 0;
                w.Beaten.Clear();
                w.Week = monday;
            }
            return w;
        }

        Character Representative(Account account) { return account.Characters.FirstOrDefault(c => c.Id == world.Cache(account).representativeCharacterId) ?? account.Characters.First(); }

        // A squad as it is kept, or the player alone.
        static ulong[] Squad(ulong[] kept, Account account) { return kept != null && kept.Length > 0 ? kept : new[] { account.Player.userId }; }

        static GuildWarRecord WarRecord(Guild guild) { return guild.guildWarRecord ?? (guild.guildWarRecord = new GuildWarRecord { guildId = guild.guildId }); }

        void AddGuildWar()
        {
            // The guild's record and rank by war points, the other members with their contribution, the player's squads.
            On<GetStageGuildWarAsyncPartySquad.Request>(GetStageGuildWarAsyncPartySquad.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var guild = GuildOf(account, eGuildMembership.Master, eGuildMembership.Elder, eGuildMembership.Member);
                var w = GuildWarOf(account);
                var members = world.Accounts.Where(a => a.Player.guildId == guild.guildId && a != account && a.Characters.Count > 0);
                return new GetStageGuildWarAsyncPartySquad.Response { rankByGuildWar = RankedGuilds(true).FindIndex(g => g.guildId == guild.guildId) + 1, guildWarRecord = WarRecord(guild),
                    myGuildWarContributionPoint = w.Contribution, isExistLastWeekReward = w.LastWeekContribution > 0 && !w.LastWeekRewarded, remainCount = w.Plays,
                    guildMembers = members.Select(a => new GuildMember { player = world.Cache(a), characterCache = Representative(a).Data.basicInfo, contributionPoint = GuildWarOf(a).Contribution }).ToArray(),
                    attackDeckSquad = Squad(w.Attack, account), defenseDeckSquad = Squad(w.Defense, account) };
            });

            On<SaveGuildWarDeckSquad.Request>(SaveGuildWarDeckSquad.ProtocolCode, (c, r) =>
            {
                var w = GuildWarOf(Session(c, r));
                w.Attack = (r.attackDeckSquad ?? new ulong[0]).Where(id => id != 0).ToArray();
                w.Defense = (r.defenseDeckSquad ?? new ulong[0]).Where(id => id != 0).ToArray();
                return new SaveGuildWarDeckSquad.Response();
            });

            // The other guild made last, its members with their defence squads; none to fight answers 5118 (the window's message 413).
            On<MatchStageGuildWarAsync.Request>(MatchStageGuildWarAsync.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var mine = GuildOf(account, eGuildMembership.Master, eGuildMembership.Elder, eGuildMembership.Member);
                var w = GuildWarOf(account);
                var matched = world.Guilds.Values.Where(g => g.guildId != mine.guildId && world.Accounts.Any(a => a.Player.guildId == g.guildId && a.Characters.Count > 0))
                    .OrderByDescending(g => g.guildId).FirstOrDefault();
                if (matched == null) throw new Fail(5118);
                c.Note = "matched " + matched.name;
                return new MatchStageGuildWarAsync.Response { matchedGuild = GuildView(matched), battledGuildWarUsers = w.Beaten.ToArray(), remainPlayCount = w.Plays,
                    matchedGuildMembers = world.Accounts.Where(a => a.Player.guildId == matched.guildId && a.Characters.Count > 0)
                        .Select(a => new MatchedUser { player = world.Cache(a), character = Representative(a).Data.basicInfo, deckSquad = Squad(a.GuildWar.Defense, a) }).ToArray() };
            });

            // An entry takes one of the day's battles against the chosen member, whose defence squad the client fights.
            On<EnterStageGuildWarAsync.Request>(EnterStageGuildWarAsync.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var w = GuildWarOf(account);
                var enemy = world.ByUser(r.requestBattleUserId);
                if (enemy == null || enemy.Player.guildId != r.matchedGuildId) throw new Fail(Results.BadParameter);
                if (w.Plays <= 0) throw new Fail(Results.NotEnoughPoint);
                w.Plays--;
                w.Against = enemy.Player.userId;
                return new EnterStageGuildWarAsync.Response { defenseDeckSquad = Squad(enemy.GuildWar.Defense, enemy), remainPlayCount = w.Plays };
            });

            // The result adds the win's or defeat's guild war points to the guild (DefaultValue 1002105/1002106) and its contribution
            // points and guild coins to the player (1002107/1002108, GuildWarRanking); a win counts the member beaten for the week.
            On<StageResultGuildWarAsync.Request>(StageResultGuildWarAsync.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var record = WarRecord(GuildOf(account, eGuildMembership.Master, eGuildMembership.Elder, eGuildMembership.Member));
                var w = GuildWarOf(account);
                if (w.Against == 0) throw new Fail(Results.InvalidStage);
                bool win = r.stageResult == (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win;
                int points = (int)DefaultValue(win ? DefaultValueDefine.GuildPVPWinGuildWarPoint : DefaultValueDefine.GuildPVPDefeatGuildWarPoint);
                int contribution = (int)DefaultValue(win ? DefaultValueDefine.GuildPVPWinGuildContributionPoint : DefaultValueDefine.GuildPVPDefeatGuildContributionPoint);
                record.warCount++;
                if (win) { record.winCount++; w.Beaten.Add(w.Against); w.StraightWins++; } else { record.loseCount++; w.StraightWins = 0; }
                record.warPoint += (ulong)points;
                w.Contribution += (uint)contribution;
                w.Against = 0;
                // The guild coins of the GuildWarRanking WinReward (LoseReward) row, the reward the client adds to the war's result.
                var reward = World.Table("GuildWarRanking").Values.FirstOrDefault(v => v[1] == (win ? eGuildRewardType.WinReward : eGuildRewardType.LoseReward).ToString());
                int coins = 0;
                for (int i = 10; reward != null && i + 1 < reward.Length - 1; i += 2)
                    if (WorthOf(int.Parse(reward[i])) == (int)eEquipType.GuildCoin) coins += int.Parse(reward[i + 1]);
                account.Player.guildCoin += coins;
                c.Note = (win ? "won, " : "lost, ") + record.warPoint + " war points, " + coins + " guild coins";
                return new StageResultGuildWarAsync.Response { addGuildWarPoint = points, addGuildWarContributionPoint = contribution, addGuildCoin = coins, straightWinCount = w.StraightWins };
            });

            // Last week's contribution gives the GuildWarRanking ContributeReward row that holds it (requirePointMin..Max), once;
            // none answers 7002 (the window's message 407).
            On<RewardStageGuildWarAsyncWeekly.Request>(RewardStageGuildWarAsyncWeekly.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var w = GuildWarOf(account);
                var row = World.Table("GuildWarRanking").Values.FirstOrDefault(v => v[1] == eGuildRewardType.ContributeReward.ToString() && int.Parse(v[4]) <= w.LastWeekContribution && w.LastWeekContribution <= int.Parse(v[5]));
                if (w.LastWeekContribution == 0 || w.LastWeekRewarded || row == null) throw new Fail(7002);
                w.LastWeekRewarded = true;
                for (int i = 10; i + 1 < row.Length - 1; i += 2)
                    if (int.Parse(row[i]) != 0) SetWorth(account, character, int.Parse(row[i]), GetWorth(account, character, int.Parse(row[i])) + int.Parse(row[i + 1]));
                var guildmates = world.Accounts.Where(a => a.Player.guildId == account.Player.guildId).Select(a => GuildWarOf(a).LastWeekContribution);
                return new RewardStageGuildWarAsyncWeekly.Response { rankLastWeek = guildmates.Count(p => p > w.LastWeekContribution) + 1, contribtuionPointLastWeek = w.LastWeekContribution };
            });
        }

        // The OccupationStage row of a mode (its occupationType): its code, entry cost (entryCostType, entryCostAmount) and gold.
        static string[] OccupationStage(int mode)
        {
            var row = World.Table("OccupationStage").Values.FirstOrDefault(r => int.Parse(r[3]) == mode);
            if (row == null) throw new Fail(Results.InvalidStage);
            return row;
        }

        void AddOccupationWar()
        {
            // An entry takes the mode's entry cost and answers the season's wins and defeats (the occupation server's record of
            // the mode's team size, its partyUserCount).
            On<EnterStageOccupationWar.Request>(EnterStageOccupationWar.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = OccupationStage(r.stageMode);
                int cost = int.Parse(row[19]), costType = int.Parse(row[18]);
                if (cost > 0 && GetWorth(account, character, costType) < cost) throw new Fail(Results.NotEnoughPoint);
                if (cost > 0) SetWorth(account, character, costType, GetWorth(account, character, costType) - cost);
                character.EnteredStageCode = int.Parse(row[0]);
                character.EnteredStageAuth = world.NextId();
                WelraRel.OccupationRecord[] records;
                var record = world.OccupationRecords.TryGetValue(account.Player.nickname, out records) ? records.FirstOrDefault(x => x.mType == int.Parse(row[2])) : null;
                var w = character.Data.worthCore;
                return new EnterStageOccupationWar.Response { stageAuthNumber = character.EnteredStageAuth, seasonWinCount = record?.mWin ?? 0,
                    seasonDefeatCount = record?.mLose ?? 0, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            // The result of the war entered: a win gives the row's stageGold; the player's ranks in the war (damage, kills, zone kept:
            // the occupation server's) each give the PartyContributivenessReward row of the stage's partyRewardGroupCode, its team
            // size (partyUserCount), the rank's type and the rank (combatRank), if any: its goods (rewardCode, itemMinCount to
            // itemMaxCount).
            On<StageResultOccupationWar.Request>(StageResultOccupationWar.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = OccupationStage(r.stageMode);
                if (character.EnteredStageCode != int.Parse(row[0])) throw new Fail(Results.InvalidStage);
                character.EnteredStageCode = 0;
                int gold = r.stageResult == (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win ? int.Parse(row[8]) : 0;
                var w = character.Data.worthCore;
                w.moneyGamePlay += gold;
                int[] ranks;
                lock (world.Lock) if (!world.OccupationRanks.TryGetValue(account.Player.nickname, out ranks)) ranks = new int[0];
                var partyRanks = ranks.Select((rank, i) => new PartyPlayRank((ePartyPlayRankType)(i + 1), rank)).ToArray();
                var rewards = partyRanks.Select(rank => World.Table("PartyContributivenessReward").Values.FirstOrDefault(v => v[1] == row[17] && v[2] == row[2]
                    && int.Parse(v[3]) == rank.rankType && int.Parse(v[4]) == rank.ranking)).Where(v => v != null).Select(v =>
                {
                    int amount = new Random().Next(int.Parse(v[7]), int.Parse(v[8]) + 1);
                    Add(account, character, WorthOf(int.Parse(v[6])), amount);
                    return new PartyPlayRankReward((ePartyPlayRankType)int.Parse(v[3]), null, new[] { new Worth(int.Parse(v[6]), amount) });
                }).ToArray();
                c.Note = r.stageResult == (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win ? "won" : "lost";
                return new StageResultOccupationWar.Response { rewardMoneyGamePlay = gold, partyRanks = partyRanks, partyPlayRewards = rewards, admission = w.admission,
                    admissionRechargeDateTime = w.admissionRechargeDateTime };
            });
        }
    }
}
