// Stands in for the game's servers: the special stages (elite, weekly, rift, transcendence, guardian raid): each
// character's records and play counts, the entry (its admission and the number the result brings back) and the result
// (the stage row's experience and gold and its reward rows), and the elite's sweep, play-count reset and act repetition reward, by the rules
// the client's tables (the stage tables, DefaultValue, ActRewardInfo) and windows show.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Stage = PelveBex.EvilOfDarkness.Define.Stage;

namespace GameServer
{
    // The plays of the day of a mode that counts them for all its stages (weekly, rift, guardian raid).
    public sealed class PlayCount
    {
        public DateTime Day;
        public int Remain, Max, Resets;
    }

    public sealed partial class Handlers
    {
        // The numbers the stage windows test for: no play left today, no reset left, a reset with plays left, too few gems.
        const int AlreadyCompleteElite = 2062, NoResetLeft = 2342, PlaysLeft = 2346, NotEnoughGems = 2041;

        void AddSpecialStages()
        {
            AddElite();
            AddWeekly();
            AddRift();
            AddTranscendence();
            AddGuardianRaid();
        }

        // A mode's plays of the day: they refill each day to its DefaultValue count and its resets start again.
        static PlayCount Today(PlayCount plays, int limitCode)
        {
            if (plays.Day != DateTime.Now.Date)
            {
                plays.Day = DateTime.Now.Date;
                plays.Max = plays.Remain = (int)DefaultValue(limitCode);
                plays.Resets = 0;
            }
            return plays;
        }

        // A mode's plays back to the day's count once they are spent, for its DefaultValue price in gems times the resets so far
        // plus one, at most its DefaultValue count of resets a day (the windows' rule).
        static void ResetPlays(Account account, ref int remain, ref int resets, int limitCode, int priceCode, int resetsCode)
        {
            int price = (int)DefaultValue(priceCode) * (resets + 1);
            if (remain > 0) throw new Fail(PlaysLeft);
            if (resets >= (int)DefaultValue(resetsCode)) throw new Fail(NoResetLeft);
            if (account.Player.moneyGameCash < price) throw new Fail(NotEnoughGems);
            account.Player.moneyGameCash -= price;
            resets++;
            remain = (int)DefaultValue(limitCode);
        }

        // A row of a stage table by its code (an unknown code is not a stage).
        static string[] StageRow(string table, int code)
        {
            string[] row;
            if (!World.Table(table).TryGetValue(code, out row)) throw new Fail(Results.InvalidStage);
            return row;
        }

        // The Item table's code of a worth (its equip type column), as rewards name it.
        static int WorthCode(eEquipType type)
        {
            eEquipType named;
            return World.Table("Item").First(i => Enum.TryParse(i.Value[13], out named) && named == type).Key;
        }

        // Entering takes the stage row's entry cost from the admission and hands out the number its result must bring back.
        ulong EnterSpecialStage(Character character, int stageCode, int cost)
        {
            TakeAdmission(character, cost);
            character.EnteredStageCode = stageCode;
            return character.EnteredStageAuth = world.NextId();
        }

        // The result of the stage entered: a win is graded by its time as the normal stage's (3 stars within a minute, 2 within
        // two) and gives the row's experience and gold and the rows of the mode's reward table for the row's rewardGeneralCode; the
        // gold and the rewards come back as the reward the result window shows.
        sbyte FinishSpecialStage(Account account, Character character, int stageCode, ulong stageAuthNumber, sbyte result, int playSeconds, int exp, int gold,
            string rewardTable, string rewardGeneralCode, out Reward reward)
        {
            if (stageCode != character.EnteredStageCode || stageAuthNumber != character.EnteredStageAuth || stageAuthNumber == 0) throw new Fail(Results.InvalidStage);
            character.EnteredStageAuth = 0;
            reward = new Reward(new EquipmentItem[0], new Worth[0]);
            if (result != (sbyte)Stage.eResult.Win) return 0;
            character.Data.detailInfo.experience += exp;
            character.Data.worthCore.moneyGamePlay += gold;
            var worthes = new List<Worth> { new Worth(WorthCode(eEquipType.Gold), gold) };
            reward = new Reward(RewardRows(account, character, rewardTable, rewardGeneralCode, worthes), worthes.ToArray());
            return (sbyte)(playSeconds <= 60 ? 3 : playSeconds <= 120 ? 2 : 1);
        }

        // An elite stage's record (act and number from the EliteStage row): its plays refill each day to DefaultValue 1007001
        // (EntryLimitCount_Elite) and its resets start again.
        static StageElite EliteRecord(Character character, int stageCode)
        {
            var row = StageRow("EliteStage", stageCode);
            StageElite record;
            if (!character.EliteStages.TryGetValue(stageCode, out record))
                character.EliteStages[stageCode] = record = new StageElite { actNumber = sbyte.Parse(row[2]), stageNumberInAct = sbyte.Parse(row[3]), topSecond = int.MaxValue };
            if (record.resetDateTime.Date != DateTime.Now.Date)
            {
                record.remainPlayCount = (int)DefaultValue(DefaultValueDefine.EntryLimitCount_Elite);
                record.resetCount = 0;
                record.resetDateTime = DateTime.Now;
            }
            return record;
        }

        static StageEliteActRecord EliteAct(Character character, sbyte act)
        {
            StageEliteActRecord record;
            if (!character.EliteActs.TryGetValue(act, out record)) character.EliteActs[act] = record = new StageEliteActRecord { actNumber = act };
            return record;
        }

        void AddElite()
        {
            On<GetStageEliteAccomplishmentsInAct.Request>(GetStageEliteAccomplishmentsInAct.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var records = character.EliteStages.Keys.ToList().Select(code => EliteRecord(character, code)).Where(s => s.actNumber == r.actNumber).ToArray();
                var normal = character.NormalStages.Values.Where(s => s.actNumber == r.actNumber);
                return new GetStageEliteAccomplishmentsInAct.Response { accomplishments = records, sumOfStageEliteClearGrades = records.Sum(s => s.clearGrade),
                    sumOfStageNormalClearGrades = normal.Sum(s => s.clearGrade), actRecordNormal = new StageNormalActRecord { actNumber = r.actNumber }, actRecordElite = EliteAct(character, r.actNumber) };
            });

            On<EnterStageElite.Request>(EnterStageElite.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var record = EliteRecord(character, r.stageCode);
                if (record.remainPlayCount < 1) throw new Fail(AlreadyCompleteElite);
                ulong auth = EnterSpecialStage(character, r.stageCode, int.Parse(StageRow("EliteStage", r.stageCode)[26]));
                record.remainPlayCount--;
                var w = character.Data.worthCore;
                return new EnterStageElite.Response { stageCode = r.stageCode, stageAuthNumber = auth, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime,
                    remainPlayCount = record.remainPlayCount, autoUsingSequalceSkill = r.autoUsingSequalceSkill };
            });

            // A win counts once more toward its act's repetition reward.
            On<StageResultElite.Request>(StageResultElite.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("EliteStage", r.stageCode);
                Reward reward;
                sbyte grade = FinishSpecialStage(account, character, r.stageCode, r.stageAuthNumber, r.stageResult, r.playSeconds, int.Parse(row[7]), int.Parse(row[9]), "EliteStageReward", row[19], out reward);
                var record = EliteRecord(character, r.stageCode);
                var act = EliteAct(character, record.actNumber);
                if (grade > 0)
                {
                    record.clearGrade = Math.Max(record.clearGrade, grade);
                    record.topSecond = Math.Min(record.topSecond, r.playSeconds);
                    act.repeatCount++;
                    c.Note = "elite " + r.stageCode + " cleared, grade " + grade;
                }
                var w = character.Data.worthCore;
                return new StageResultElite.Response { resultType = r.stageResult, clearGrade = grade, experience = grade > 0 ? int.Parse(row[7]) : 0, rewardEquipments = reward.rewardEquipments,
                    rewardWorthes = reward.rewardWorthes, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime, actNumber = act.actNumber, actRepeatCount = act.repeatCount };
            });

            // The sweep of a stage cleared with three stars: one immediate-clear ticket, one play and the entry cost a clear, each
            // clear's experience, gold and reward rows, and as many counts toward the act's repetition reward.
            On<ClearStageImmediatelyElite.Request>(ClearStageImmediatelyElite.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("EliteStage", r.stageCode);
                var record = EliteRecord(character, r.stageCode);
                int count = r.completeCount, tickets = GetWorth(account, character, WorthCode(eEquipType.ImmediatelyClearTicket)), cost = int.Parse(row[26]) * count;
                if (record.clearGrade < 3 || (count != 1 && count != 5)) throw new Fail(Results.InvalidStage);
                if (record.remainPlayCount < count) throw new Fail(AlreadyCompleteElite);
                if (tickets < count) throw new Fail(Results.NotEnoughPoint);
                var w = character.Data.worthCore;
                TakeAdmission(character, cost);
                SetWorth(account, character, WorthCode(eEquipType.ImmediatelyClearTicket), tickets - count);
                record.remainPlayCount -= count;
                int exp = int.Parse(row[7]), gold = int.Parse(row[9]);
                character.Data.detailInfo.experience += exp * count;
                w.moneyGamePlay += gold * count;
                var act = EliteAct(character, record.actNumber);
                act.repeatCount += count;
                return new ClearStageImmediatelyElite.Response { experience = exp * count, rewards = Enumerable.Range(0, count).Select(i =>
                    {
                        var worthes = new List<Worth> { new Worth(WorthCode(eEquipType.Gold), gold) };
                        return new Reward(RewardRows(account, character, "EliteStageReward", row[19], worthes), worthes.ToArray());
                    }).ToArray(),
                    admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime, actNumber = act.actNumber, actRepeatCount = act.repeatCount };
            });

            // The stage information pop-up's reset of a stage's plays (the day's count for DefaultValue 1000011 gems, at most 1014011 times).
            On<ResetPlayCountStageElite.Request>(ResetPlayCountStageElite.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var record = EliteRecord(CharacterOf(account, r.characterId), r.stageCode);
                ResetPlays(account, ref record.remainPlayCount, ref record.resetCount, DefaultValueDefine.EntryLimitCount_Elite, DefaultValueDefine.EliteStage_ResetZemCount, DefaultValueDefine.EliteStageResetPlayCount);
                return new ResetPlayCountStageElite.Response { stageCode = r.stageCode, resetCount = record.resetCount, resetDateTime = record.resetDateTime };
            });

            // The act's repetition reward (ActRewardInfo of the elite act): the first time gems once the act is won its gem count
            // of times, then gold for each gold count of wins; the wins it takes are spent.
            On<RewardStageEliteInActRepetition.Request>(RewardStageEliteInActRepetition.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var act = EliteAct(character, r.actNumber);
                var info = World.Table("ActRewardInfo").Values.FirstOrDefault(a => a[2] == "eEliteStage" && a[3] == r.actNumber.ToString());
                if (info == null) throw new Fail(Results.BadParameter);
                bool first = !act.receivedFirstReward;
                int needed = int.Parse(info[first ? 5 : 8]), amount = int.Parse(info[first ? 6 : 9]);
                if (act.repeatCount < needed) throw new Fail(Results.NotEnoughPoint);
                act.repeatCount -= needed;
                act.receivedFirstReward = true;
                if (first) account.Player.moneyGameCash += amount;
                else character.Data.worthCore.moneyGamePlay += amount;
                return new RewardStageEliteInActRepetition.Response { isFirstReward = first, repeatCount = act.repeatCount, rewardCount = amount };
            });
        }

        // The weekly stage of each day of the week (the WeeklyStage row's day and grade), DefaultValue 1007002 plays a day
        // (EntryLimitCount_Weekly), reset for 1000009 gems at most 1014012 times.
        void AddWeekly()
        {
            On<GetStageWeeklyAccomplishmentsInDay.Request>(GetStageWeeklyAccomplishmentsInDay.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var plays = Today(character.Weekly, DefaultValueDefine.EntryLimitCount_Weekly);
                var day = World.Table("WeeklyStage").Where(w => w.Value[4] == r.dayOfWeek.ToString()).Select(w => w.Key);
                return new GetStageWeeklyAccomplishmentsInDay.Response { accomplishments = character.WeeklyStages.Where(s => day.Contains(s.Key)).Select(s => s.Value).ToArray(),
                    remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets, resetDateTime = plays.Day };
            });

            On<EnterStageWeekly.Request>(EnterStageWeekly.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var plays = Today(character.Weekly, DefaultValueDefine.EntryLimitCount_Weekly);
                if (plays.Remain < 1) throw new Fail(Results.NotEnoughAdmission);
                EnterSpecialStage(character, r.stageCode, int.Parse(StageRow("WeeklyStage", r.stageCode)[19]));
                plays.Remain--;
                return new EnterStageWeekly.Response { stageCode = r.stageCode, remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets,
                    resetDateTime = plays.Day, autoUsingSequalceSkill = r.autoUsingSequalceSkill };
            });

            // The weekly result brings no entry number back (the protocol has none): the stage entered is checked.
            On<StageResultWeekly.Request>(StageResultWeekly.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("WeeklyStage", r.stageCode);
                Reward reward;
                sbyte grade = FinishSpecialStage(account, character, r.stageCode, character.EnteredStageAuth, r.stageResult, r.playSeconds, int.Parse(row[8]), int.Parse(row[10]), "WeeklyStageReward", row[15], out reward);
                if (grade > 0)
                {
                    StageWeekly record;
                    if (!character.WeeklyStages.TryGetValue(r.stageCode, out record)) character.WeeklyStages[r.stageCode] = record = new StageWeekly { stageGrade = int.Parse(row[3]), topSecond = int.MaxValue };
                    record.clearGrade = Math.Max(record.clearGrade, grade);
                    record.topSecond = Math.Min(record.topSecond, r.playSeconds);
                }
                var w = character.Data.worthCore;
                return new StageResultWeekly.Response { resultType = r.stageResult, clearGrade = grade, experience = grade > 0 ? int.Parse(row[8]) : 0, rewardEquipments = reward.rewardEquipments,
                    rewardWorthes = reward.rewardWorthes, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            On<ResetPlayCountStageWeekly.Request>(ResetPlayCountStageWeekly.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var plays = Today(CharacterOf(account, r.characterId).Weekly, DefaultValueDefine.EntryLimitCount_Weekly);
                ResetPlays(account, ref plays.Remain, ref plays.Resets, DefaultValueDefine.EntryLimitCount_Weekly, DefaultValueDefine.WeeklyStage_ResetZemCount, DefaultValueDefine.WeeklyStageResetPlayCount);
                return new ResetPlayCountStageWeekly.Response { remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets };
            });
        }

        // The rift of the character's grade (its RiftStage rows by wave level): DefaultValue 1007003 plays a day
        // (EntryLimitCount_Rift), reset for 1000010 gems at most 1014013 times; each wave cleared is told with the wave number
        // the entry handed out and gets the next one; the result brings the last back and is won with a wave cleared.
        void AddRift()
        {
            On<GetStageRiftAccomplishment.Request>(GetStageRiftAccomplishment.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var plays = Today(character.Rift, DefaultValueDefine.EntryLimitCount_Rift);
                StageRift record;
                character.RiftStages.TryGetValue(r.stageGrade, out record);
                return new GetStageRiftAccomplishment.Response { accomplishment = record, remainPlayCount = plays.Remain, playCountMax = plays.Max,
                    resetCount = plays.Resets, resetDateTime = plays.Day };
            });

            On<EnterStageRift.Request>(EnterStageRift.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var plays = Today(character.Rift, DefaultValueDefine.EntryLimitCount_Rift);
                var row = StageRow("RiftStage", r.stageCode);
                if (plays.Remain < 1) throw new Fail(Results.NotEnoughAdmission);
                EnterSpecialStage(character, r.stageCode, int.Parse(row[21]));
                plays.Remain--;
                StageRift record;
                int grade = int.Parse(row[2]);
                if (!character.RiftStages.TryGetValue(grade, out record)) character.RiftStages[grade] = record = new StageRift { stageGrade = grade, topSecond = int.MaxValue };
                record.waveAuthNumber = (uint)world.NextId();
                record.nowClearedWaveIndex = -1;
                var w = character.Data.worthCore;
                return new EnterStageRift.Response { stageCode = r.stageCode, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime,
                    remainPlayCount = plays.Remain, playCountMax = plays.Max, waveAuthNumber = record.waveAuthNumber, autoUsingSequalceSkill = r.autoUsingSequalceSkill };
            });

            On<ClearStageRiftWave.Request>(ClearStageRiftWave.ProtocolCode, (c, r) =>
            {
                var record = RiftEntered(CharacterOf(c, r), r.stageGrade, r.waveAuthNumber);
                record.nowClearedWaveIndex = (sbyte)r.nowClearedWaveLevel;
                record.waveAuthNumber = (uint)world.NextId();
                return new ClearStageRiftWave.Response { waveAuthNumber = record.waveAuthNumber };
            });

            // The cleared wave's row gives the experience and gold.
            On<StageResultRift.Request>(StageResultRift.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var record = RiftEntered(character, r.stageGrade, r.waveAuthNumber);
                var waveRow = World.Table("RiftStage").Values.FirstOrDefault(w => w[2] == r.stageGrade.ToString() && w[3] == r.clearedWaveLevel.ToString());
                sbyte result = (sbyte)(waveRow != null ? Stage.eResult.Win : Stage.eResult.Defeat);
                Reward reward;
                sbyte grade = FinishSpecialStage(account, character, character.EnteredStageCode, character.EnteredStageAuth, result, r.playSeconds,
                    waveRow != null ? int.Parse(waveRow[6]) : 0, waveRow != null ? int.Parse(waveRow[8]) : 0, "RiftStageReward", waveRow?[14], out reward);
                record.waveAuthNumber = 0;
                if (grade > 0)
                {
                    record.completedWaveIndex = (sbyte)Math.Max(record.completedWaveIndex, r.clearedWaveLevel);
                    record.clearGrade = Math.Max(record.clearGrade, grade);
                }
                var w = character.Data.worthCore;
                return new StageResultRift.Response { resultType = result, clearWaveLevel = r.clearedWaveLevel, clearGrade = grade, experience = grade > 0 ? int.Parse(waveRow[6]) : 0,
                    rewardEquipments = reward.rewardEquipments, rewardWorthes = reward.rewardWorthes, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            // A reset adds DefaultValue 1014010 keystones for every 1014009 resets (the keystones' rule of DefaultValueDefine).
            On<ResetPlayCountStageRift.Request>(ResetPlayCountStageRift.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var plays = Today(character.Rift, DefaultValueDefine.EntryLimitCount_Rift);
                ResetPlays(account, ref plays.Remain, ref plays.Resets, DefaultValueDefine.EntryLimitCount_Rift, DefaultValueDefine.RiftStage_ResetZemCount, DefaultValueDefine.RiftStageResetPlayCount);
                int stones = plays.Resets % (int)DefaultValue(DefaultValueDefine.StageRiftAdjustResetPlayCountForProvideAdditionalRiftKeyStone) == 0
                    ? (int)DefaultValue(DefaultValueDefine.StageRiftAdditionalRiftKeyStoneCountUnitPerResetPlayCount) : 0;
                int keystone = WorthCode(eEquipType.RiftKeystone);
                SetWorth(account, character, keystone, GetWorth(account, character, keystone) + stones);
                return new ResetPlayCountStageRift.Response { remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets, resetDateTime = plays.Day, addRewardRiftStoneCount = stones };
            });
        }

        // The rift entered at the grade, by the wave number last handed out.
        static StageRift RiftEntered(Character character, int grade, uint waveAuthNumber)
        {
            StageRift record;
            if (!character.RiftStages.TryGetValue(grade, out record) || record.waveAuthNumber == 0 || record.waveAuthNumber != waveAuthNumber) throw new Fail(Results.InvalidStage);
            return record;
        }

        // The transcendence alone, by its TranscendentStage rows (a grade each): entered for the row's rift stones, won within its
        // time for the row's experience and gold; an immediate revival costs DefaultValue 1014004 gems, twice as much each time
        // after the first (the mini info's price).
        void AddTranscendence()
        {
            On<GetStageTranscendenceAccomplishment.Request>(GetStageTranscendenceAccomplishment.ProtocolCode, (c, r) =>
            {
                StageTranscendence record;
                CharacterOf(c, r).TranscendenceStages.TryGetValue(r.stageGrade, out record);
                return new GetStageTranscendenceAccomplishment.Response { accomplishment = record };
            });

            On<EnterStageTranscendence.Request>(EnterStageTranscendence.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("TranscendentStage", r.stageCode);
                int keystone = WorthCode(eEquipType.RiftKeystone), stones = GetWorth(account, character, keystone), cost = int.Parse(row[22]);
                if (stones < cost) throw new Fail(Results.NotEnoughAdmission);
                SetWorth(account, character, keystone, stones - cost);
                EnterSpecialStage(character, r.stageCode, 0);
                StageTranscendence record;
                int grade = int.Parse(row[2]);
                if (!character.TranscendenceStages.TryGetValue(grade, out record)) character.TranscendenceStages[grade] = record = new StageTranscendence { stageGrade = grade, topSecond = int.MaxValue };
                record.partyPlayMode = r.partyPlayMode;
                record.reviveInstantlyCount = 0;
                var w = character.Data.worthCore;
                return new EnterStageTranscendence.Response { admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime, autoUsingSequalceSkill = r.autoUsingSequalceSkill };
            });

            // The transcendence result brings no entry number back (the client has none to send): the stage entered is checked.
            On<StageResultTranscendence.Request>(StageResultTranscendence.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("TranscendentStage", r.stageCode);
                Reward reward;
                sbyte grade = FinishSpecialStage(account, character, r.stageCode, character.EnteredStageAuth, r.stageResult, r.playSeconds, int.Parse(row[5]), int.Parse(row[8]), "TranscendentStageReward", row[13], out reward);
                var record = character.TranscendenceStages[int.Parse(row[2])];
                var stones = new List<GuardianStone>();
                if (grade > 0)
                {
                    // The first clear gives the row's first reward, a guardian stone the character has not; each win lets the
                    // guardian stone upgrade pop-up try DefaultValue 1000012 (TranscendentStage_GDStoneUpgradeCount) upgrades.
                    int first = int.Parse(row[16]);
                    if (record.clearGrade == 0 && first != 0 && !character.GuardianStones.Any(g => g.typeCode == first))
                        stones.Add(new GuardianStone { typeCode = first, equipSlotIndex = -1 });
                    character.GuardianStones.AddRange(stones);
                    character.GuardianStoneUpgrades = (int)DefaultValue(DefaultValueDefine.TranscendentStage_GDStoneUpgradeCount);
                    record.clearGrade = Math.Max(record.clearGrade, grade);
                    record.topSecond = Math.Min(record.topSecond, r.playSeconds);
                }
                var w = character.Data.worthCore;
                return new StageResultTranscendence.Response { resultType = r.stageResult, clearGrade = grade, experience = grade > 0 ? int.Parse(row[5]) : 0, rewardEquipments = reward.rewardEquipments,
                    rewardWorthes = reward.rewardWorthes, rewardGuardianStones = stones.ToArray(), admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            // An upgrade after a won transcendence succeeds at the GDStoneUpgrade row's rate for the stone's level against the
            // stage's grade (the pop-up's GetGuardianStoneUpgradeRateValue: the difference grade - 1 - level, at most 4, below -4
            // the row of -5).
            On<EnhanceGuardianStone.Request>(EnhanceGuardianStone.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var stone = character.GuardianStones.FirstOrDefault(g => g.typeCode == r.guardianStoneCode);
                if (stone == null) throw new Fail(Results.ItemNotFound);
                if (character.GuardianStoneUpgrades < 1) throw new Fail(Results.NotEnoughPoint);
                character.GuardianStoneUpgrades--;
                int step = int.Parse(StageRow("TranscendentStage", r.transcendenceStageCode)[2]) - 1 - stone.level;
                step = step > 4 ? 4 : step < -4 ? -5 : step;
                var rate = World.Table("GDStoneUpgrade").Values.FirstOrDefault(u => float.Parse(u[1], System.Globalization.CultureInfo.InvariantCulture) == step);
                if (rate != null && stageRandom.NextDouble() * 100 < double.Parse(rate[3], System.Globalization.CultureInfo.InvariantCulture)) stone.level++;
                return new EnhanceGuardianStone.Response { targetGuardianStone = stone.typeCode, enhanceLevel = stone.level };
            });

            On<ReviveInStageTranscendence.Request>(ReviveInStageTranscendence.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                if (r.stageCode != character.EnteredStageCode || character.EnteredStageAuth == 0) throw new Fail(Results.InvalidStage);
                var record = character.TranscendenceStages[int.Parse(StageRow("TranscendentStage", r.stageCode)[2])];
                int price = (int)DefaultValue(DefaultValueDefine.TranscendentStageImmediatlyReviveGemBaseValue) << Math.Max(record.reviveInstantlyCount, 0);
                if (account.Player.moneyGameCash < price) throw new Fail(NotEnoughGems);
                account.Player.moneyGameCash -= price;
                record.reviveInstantlyCount++;
                return new ReviveInStageTranscendence.Response { reviveInstantlyCount = record.reviveInstantlyCount };
            });
        }

        // The guardian raid by its GuardianRaid rows (a grade each), with the friends and guild members the player picks (their
        // representative characters): DefaultValue 1007004 plays a day (EntryLimitCount_GDRaid), reset for 1000015 gems at most
        // 1014006 times; a win gives the row's experience and gold; an immediate revival costs 1014005 gems each time
        // (the revival pop-up's price), the revives counted.
        void AddGuardianRaid()
        {
            On<GetStageGuardianRaidAccomplishment.Request>(GetStageGuardianRaidAccomplishment.ProtocolCode, (c, r) =>
            {
                var plays = Today(CharacterOf(c, r).GuardianRaid, DefaultValueDefine.EntryLimitCount_GDRaid);
                return new GetStageGuardianRaidAccomplishment.Response { remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets, resetDateTime = plays.Day };
            });

            On<GetStageGuardianRaidPartySquad.Request>(GetStageGuardianRaidPartySquad.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var friends = world.Accounts.Where(a => account.Friends.Contains(a.Player.userId));
                var guild = world.Accounts.Where(a => a != account && a.Player.guildId != 0 && a.Player.guildId == account.Player.guildId);
                return new GetStageGuardianRaidPartySquad.Response { friends = friends.Select(PartyMemberOf).ToArray(), guildMembers = guild.Select(PartyMemberOf).ToArray() };
            });

            On<EnterStageGuardianRaid.Request>(EnterStageGuardianRaid.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var plays = Today(character.GuardianRaid, DefaultValueDefine.EntryLimitCount_GDRaid);
                var row = StageRow("GuardianRaid", r.stageCode);
                if (plays.Remain < 1) throw new Fail(Results.NotEnoughAdmission);
                var members = (r.partyMembers ?? new ulong[0]).Select(id => world.Accounts.SelectMany(a => a.Characters).FirstOrDefault(m => m.Id == id)).ToArray();
                if (members.Any(m => m == null)) throw new Fail(Results.CharacterNotFound);
                ulong auth = EnterSpecialStage(character, r.stageCode, int.Parse(row[18]));
                plays.Remain--;
                character.GuardianRaidRevives = 0;
                return new EnterStageGuardianRaid.Response { areanAsyncAuthNumber = auth, remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets,
                    resetDateTime = plays.Day, autoUsingSequalceSkill = r.autoUsingSequalceSkill, characterInfos = members.Select(m => m.Data.basicInfo).ToArray() };
            });

            // The raid's result brings no entry number back (the client sends none): the stage entered is checked.
            On<StageResultGuardianRaid.Request>(StageResultGuardianRaid.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var row = StageRow("GuardianRaid", r.stageCode);
                Reward reward;
                sbyte grade = FinishSpecialStage(account, character, r.stageCode, character.EnteredStageAuth, r.stageResult, r.playSeconds, int.Parse(row[5]), int.Parse(row[7]), "GuardianRaidReward", row[12], out reward);
                var w = character.Data.worthCore;
                return new StageResultGuardianRaid.Response { resultType = r.stageResult, experience = grade > 0 ? int.Parse(row[5]) : 0, rewardEquipments = reward.rewardEquipments,
                    rewardWorthes = reward.rewardWorthes, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            On<ReviveInStageGuardianRaid.Request>(ReviveInStageGuardianRaid.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                if (r.stageCode != character.EnteredStageCode || character.EnteredStageAuth == 0) throw new Fail(Results.InvalidStage);
                int price = (int)DefaultValue(DefaultValueDefine.GDRaidImmediatlyReviveGemBaseValue);
                if (account.Player.moneyGameCash < price) throw new Fail(NotEnoughGems);
                account.Player.moneyGameCash -= price;
                return new ReviveInStageGuardianRaid.Response { reviveInstantlyCount = ++character.GuardianRaidRevives };
            });

            On<ResetPlayCountStageGuardianRaid.Request>(ResetPlayCountStageGuardianRaid.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var plays = Today(CharacterOf(account, r.characterId).GuardianRaid, DefaultValueDefine.EntryLimitCount_GDRaid);
                ResetPlays(account, ref plays.Remain, ref plays.Resets, DefaultValueDefine.EntryLimitCount_GDRaid, DefaultValueDefine.GDRaidStage_ResetZemCount, DefaultValueDefine.GDRaid_EntryResetCount);
                return new ResetPlayCountStageGuardianRaid.Response { remainPlayCount = plays.Remain, playCountMax = plays.Max, resetCount = plays.Resets, resetDateTime = plays.Day };
            });
        }

        // A friend or guild member the raid can take: the player and its representative character.
        PartyMember PartyMemberOf(Account account)
        {
            var cache = world.Cache(account);
            var character = account.Characters.FirstOrDefault(m => m.Id == cache.representativeCharacterId);
            return new PartyMember { player = cache, characterCache = character?.Data.basicInfo, enableToJoin = character != null };
        }
    }
}
