// Stands in for the game's servers: what a normal stage gives when it is won (its Stage row's experience and gold, the items of its
// StageReward rows), and the stage's other requests.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        readonly Random stageRandom = new Random();
        const int StarsShort = 2001; // the number the star reward's panel (EodUIStarAccumulationReward) answers with its message

        // A table's rows (a table whose first column repeats, as StageReward's reward code does).
        static IEnumerable<string[]> Rows(string name)
        {
            return System.IO.File.ReadAllLines(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tables", name + ".scsv")).Where(l => l.Trim().Length > 0).Select(l => l.Split(';'));
        }

        // The act's record the character keeps (its repeat count and the star rewards claimed), made on first use.
        static StageNormalActRecord NormalAct(Character character, sbyte act)
        {
            StageNormalActRecord record;
            if (!character.NormalActs.TryGetValue(act, out record)) character.NormalActs[act] = record = new StageNormalActRecord { actNumber = act };
            return record;
        }

        // The rows of a stage's reward table (StageReward, EliteStageReward, ... as the stage information windows list them) of the stage
        // row's rewardGeneralCode (the rows' stageGeneralCode, column 1) for the character's class or all (column 2), each dropped at its
        // dropRate percent (column 8), itemMinCount to itemMaxCount (columns 6;7) of its code (column 5), given to the character: new items
        // where the Item row is equipable (column 3), else goods added to the worthes given.
        EquipmentItem[] RewardRows(Account account, Character character, string table, string rewardGeneralCode, List<Worth> worthes)
        {
            var items = new List<EquipmentItem>();
            string className = ((eCharacterClass)character.Data.basicInfo.characterClass).ToString();
            foreach (var row in Rows(table).Where(r => r[1] == rewardGeneralCode && (r[2] == className || r[2] == "All")))
            {
                if (stageRandom.NextDouble() * 100 >= double.Parse(row[8], System.Globalization.CultureInfo.InvariantCulture)) continue;
                int code = int.Parse(row[5]), count = stageRandom.Next(int.Parse(row[6]), int.Parse(row[7]) + 1);
                if (bool.Parse(World.Table("Item")[code][3])) for (int n = 0; n < count; n++) items.Add(NewItem(code, 0));
                else { worthes.Add(new Worth(code, count)); SetWorth(account, character, code, GetWorth(account, character, code) + count); }
            }
            character.Items.AddRange(items);
            return items.ToArray();
        }

        // One won run of a normal stage (its Stage row), given to the character: the row's stageExp (column 7), raising the level by the
        // PlayerLevelExperience rows (needExperienceToNextLevel, column 2) as the result window counts it; its stageGold (column 9, answered
        // under the code of the Item row of equipType Gold, column 13, as the client counts goods by item code); the StageReward rows of the
        // row's rewardGeneralCode (column 19); and one more repetition of the act (column 2).
        Reward WinStage(Account account, Character character, string[] stage)
        {
            var detail = character.Data.detailInfo;
            var basic = character.Data.basicInfo;
            detail.experience += int.Parse(stage[7]);
            string[] level;
            while (World.Table("PlayerLevelExperience").TryGetValue(basic.level, out level) && detail.experience >= long.Parse(level[2]))
            {
                detail.experience -= long.Parse(level[2]);
                basic.level++;
            }
            SetWorth(account, character, (int)eEquipType.Gold, GetWorth(account, character, (int)eEquipType.Gold) + int.Parse(stage[9]));
            var worthes = new List<Worth> { new Worth(int.Parse(World.Table("Item").Values.First(i => i[13] == "Gold")[0]), int.Parse(stage[9])) };
            var items = RewardRows(account, character, "StageReward", stage[19], worthes);
            NormalAct(character, sbyte.Parse(stage[2])).repeatCount++;
            return new Reward(items, worthes.ToArray());
        }

        // A won normal stage's result answered with what its run gave (a stage without its row gives nothing).
        void RewardStage(Account account, Character character, int stageCode, StageResultNormal.Response answer)
        {
            string[] stage;
            if (!World.Table("Stage").TryGetValue(stageCode, out stage)) return;
            var reward = WinStage(account, character, stage);
            answer.experience = int.Parse(stage[7]);
            answer.rewardEquipments = reward.rewardEquipments;
            answer.rewardWorthes = reward.rewardWorthes;
            answer.actNumber = sbyte.Parse(stage[2]);
            answer.actRepeatCount = NormalAct(character, answer.actNumber).repeatCount;
        }

        // The friend calls left to the character: DefaultValue 1014029 (CallFriendCount) less those it made.
        static int FriendCallsLeft(Character character) { return (int)DefaultValue(1014029) - character.FriendCalls; }

        void AddStageJobs()
        {
            // A friend (by user) called into the stage while calls are left: the friend's last played character answered.
            On<CallFriendInStage.Request>(CallFriendInStage.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var friend = world.ByUser(r.friendCharacter);
                if (friend == null || !account.Friends.Contains(r.friendCharacter) || FriendCallsLeft(character) < 1) throw new Fail(Results.BadParameter);
                character.FriendCalls++;
                var called = friend.Characters.FirstOrDefault(x => x.Id == friend.Player.lastPlayedCharacter) ?? friend.Characters.First();
                c.Note = "friend " + friend.Player.nickname + " called";
                return new CallFriendInStage.Response { friendCharacter = called.Data.basicInfo, remainCallCount = FriendCallsLeft(character) };
            });

            // The potion set for use (TogglePotion) taken in the stage the character is in: one of those held.
            On<UsePotion.Request>(UsePotion.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                int held = GetWorth(account, character, r.potionGtc);
                if (character.EnteredStageAuth == 0 || character.Data.basicInfo.equippedPotionGtc != r.potionGtc || held < 1) throw new Fail(Results.BadParameter);
                SetWorth(account, character, r.potionGtc, held - 1);
                return new UsePotion.Response { usedPotionGtc = r.potionGtc, usedPotionCount = 1, remainPotionCount = held - 1 };
            });

            // A revive in the stage the character is in, paid in gems as the revive window prices it (DefaultValue 1003011).
            On<ReviveInStage.Request>(ReviveInStage.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                int cost = (int)DefaultValue(1003011);
                if (r.stageCode != character.EnteredStageCode || character.EnteredStageAuth == 0) throw new Fail(Results.InvalidStage);
                if (account.Player.moneyGameCash < cost) throw new Fail(Results.NotEnoughMoney);
                account.Player.moneyGameCash -= cost;
                c.Note = "revived for " + cost + " gems";
                return new ReviveInStage.Response();
            });

            // A sweep: a stage cleared with the top grade (3) run completeCount times at once, each run for a sweep ticket (the Item row of
            // equipType ImmediatelyClearTicket) and the row's entry cost (column 23), each giving what a won run gives.
            On<ClearStageImmediatelyNormal.Request>(ClearStageImmediatelyNormal.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                StageNormal record;
                string[] stage;
                if (r.completeCount < 1 || !World.Table("Stage").TryGetValue(r.stageCode, out stage) || !character.NormalStages.TryGetValue(r.stageCode, out record) || record.clearGrade < 3)
                    throw new Fail(Results.InvalidStage);
                int ticket = int.Parse(World.Table("Item").Values.First(i => i[13] == "ImmediatelyClearTicket")[0]);
                var w = character.Data.worthCore;
                if (GetWorth(account, character, ticket) < r.completeCount) throw new Fail(Results.NotEnoughPoint);
                TakeAdmission(character, int.Parse(stage[23]) * r.completeCount);
                SetWorth(account, character, ticket, GetWorth(account, character, ticket) - r.completeCount);
                var rewards = Enumerable.Range(0, r.completeCount).Select(n => WinStage(account, character, stage)).ToArray();
                sbyte act = sbyte.Parse(stage[2]);
                c.Note = "stage " + r.stageCode + " swept " + r.completeCount + " times";
                return new ClearStageImmediatelyNormal.Response { experience = int.Parse(stage[7]) * r.completeCount, rewards = rewards, admission = w.admission,
                    admissionRechargeDateTime = w.admissionRechargeDateTime, actNumber = act, actRepeatCount = NormalAct(character, act).repeatCount };
            });

            // The act's repetition reward, by its ActRewardInfo row (the normal stages' row of the act: eStageType;actNo at columns 2;3):
            // first gemCount gems once gemRepetitionCount runs are made (columns 5;6), then goldCount gold each goldRepetitionCount runs
            // (columns 8;9); the runs it counts are used up.
            On<RewardStageNormalInActRepetition.Request>(RewardStageNormalInActRepetition.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var record = NormalAct(character, r.actNumber);
                var row = World.Table("ActRewardInfo").Values.FirstOrDefault(a => a[2] == "eStage" && int.Parse(a[3]) == r.actNumber);
                bool first = !record.receivedFirstReward;
                int need = row == null ? 0 : int.Parse(row[first ? 5 : 8]);
                if (row == null || record.repeatCount < need) throw new Fail(Results.BadParameter);
                int amount = int.Parse(row[first ? 6 : 9]), code = (int)(first ? eEquipType.Gem : eEquipType.Gold);
                SetWorth(account, character, code, GetWorth(account, character, code) + amount);
                record.repeatCount -= need;
                record.receivedFirstReward = true;
                c.Note = "act " + r.actNumber + " repetition reward " + amount + (first ? " gems" : " gold");
                return new RewardStageNormalInActRepetition.Response { isFirstReward = first, repeatCount = record.repeatCount, rewardCount = amount };
            });

            // The act's star reward of the next tier, by its ActClearGradeReward row (actNo at column 2; tier n's needStarCount, item code
            // and count at columns 3n;3n+1;3n+2): given once the act's normal stages hold that many stars.
            On<RewardActClearGrade.Request>(RewardActClearGrade.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var record = NormalAct(character, r.actNumber);
                var row = World.Table("ActClearGradeReward").Values.FirstOrDefault(a => int.Parse(a[2]) == r.actNumber);
                int tier = r.actClearRewardGrade, stars = character.NormalStages.Values.Where(s => s.actNumber == r.actNumber).Sum(s => s.clearGrade);
                if (row == null || tier != record.rewardedClearGrade + 1 || tier > 4) throw new Fail(Results.BadParameter);
                if (stars < int.Parse(row[3 * tier])) throw new Fail(StarsShort);
                int code = int.Parse(row[3 * tier + 1]), count = int.Parse(row[3 * tier + 2]);
                if (bool.Parse(World.Table("Item")[code][3])) for (int n = 0; n < count; n++) character.Items.Add(NewItem(code, 0));
                else SetWorth(account, character, code, GetWorth(account, character, code) + count);
                record.rewardedClearGrade = tier;
                c.Note = "act " + r.actNumber + " star reward " + tier;
                return new RewardActClearGrade.Response { actClearRewardGrade = tier };
            });
        }
    }
}
