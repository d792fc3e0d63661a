// Stands in for the game's servers: the asynchronous arena (PvP): the match, the entry, the result, the reset of the
// day's plays and the weekly reward; the character's arena record is its StageRecord's arenaAsync fields.
using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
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
    }
}
