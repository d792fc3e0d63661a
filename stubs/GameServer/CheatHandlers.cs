// Stands in for the game's servers: the developers' cheat protocols (9001-9022 but the item cheat 9002, in ItemHandlers) that
// the cheat panels and the test units send: each sets for the player what its name says (missions, levels, goods, item
// enhancement, guardian stones, servants, stage records, achievements, shop counts, tutorial, quests) and answers what it set.
using System;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using SetupType = PelveBex.EvilOfDarkness.Define.Character.Servant.SetupType;
using eInGameMode = PelveBex.EvilOfDarkness.TableEnum.eInGameMode;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddCheatSetups()
        {
            On<SetupMission.Request>(SetupMission.ProtocolCode, (c, r) =>
            {
                var mission = new Mission { typeCode = r.missionCode, state = r.setupState, record = r.setupRecord };
                CharacterOf(c, r).Missions[r.missionCode] = mission;
                return new SetupMission.Response { mission = mission };
            });

            On<SetupCharacterLevel.Request>(SetupCharacterLevel.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                if (r.characterLevel < 1) throw new Fail(Results.BadParameter);
                character.Data.basicInfo.level = r.characterLevel;
                character.Data.detailInfo.experience += r.addCharacterExperience;
                var w = character.Data.worthCore;
                c.Note = "level " + r.characterLevel;
                return new SetupCharacterLevel.Response { characterLevel = r.characterLevel, characterExperience = character.Data.detailInfo.experience,
                    guardianLevel = account.Player.guardianLevel, guardianExperience = account.Player.guardianExperience, admission = w.admission, admissionRechargeDateTime = w.admissionRechargeDateTime };
            });

            // Goods by their Item row's code (gold, gems and tickets the player's purse, as the shop's rows give them) or worth code.
            On<SetupItemWorth.Request>(SetupItemWorth.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var op = (PelveBex.MathUtility.Operation.eType)r.operationType;
                var result = new List<Worth>();
                foreach (var worth in r.worthes ?? new Worth[0])
                {
                    int code = WorthOf(worth.worthCode), amount = PelveBex.MathUtility.Operation.Operate(GetWorth(account, character, code), worth.amount, op);
                    SetWorth(account, character, code, amount);
                    result.Add(new Worth(worth.worthCode, amount));
                }
                return new SetupItemWorth.Response { worthes = result.ToArray() };
            });

            On<SetupGuardianLevel.Request>(SetupGuardianLevel.ProtocolCode, (c, r) =>
            {
                var player = Session(c, r).Player;
                if (r.guardianLevel < 1) throw new Fail(Results.BadParameter);
                player.guardianLevel = r.guardianLevel;
                player.guardianExperience += r.addGuardianExperience;
                return new SetupGuardianLevel.Response { guardianLevel = player.guardianLevel, guardianExperience = player.guardianExperience };
            });

            On<SetupEnhanceItemEquipment.Request>(SetupEnhanceItemEquipment.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var items = (r.items ?? new ulong[0]).Select(id => character.Items.Concat(character.Data.basicInfo.equippedItems).FirstOrDefault(x => x.itemId == id)).ToArray();
                if (items.Length == 0 || items.Contains(null) || r.enhanceLevel < 0) throw new Fail(Results.ItemNotFound);
                foreach (var item in items) item.enhanceLevel = r.enhanceLevel;
                return new SetupEnhanceItemEquipment.Response { targetItems = items };
            });

            On<GenerateGuardianStone.Request>(GenerateGuardianStone.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var stones = (r.guardianStoneCodes ?? new int[0]).Select(code => new GuardianStone { typeCode = code, level = r.enhanceLevel }).ToArray();
                character.GuardianStones.AddRange(stones);
                return new GenerateGuardianStone.Response { generatedGuardianStones = stones };
            });

            // The servants given replace those of the same kind, fill in the kinds not held, or both; all of them, or none (reset).
            On<SetupServant.Request>(SetupServant.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var type = (SetupType)r.setupType;
                var given = r.servants ?? new Servant[0];
                if (type == SetupType.Invalid || type > SetupType.Reset) throw new Fail(Results.BadParameter);
                if (type == SetupType.ReplaceAll || type == SetupType.Reset) character.Servants.Clear();
                foreach (var servant in type == SetupType.Reset ? new Servant[0] : given)
                {
                    int held = character.Servants.FindIndex(s => s.typeCode == servant.typeCode);
                    if (held >= 0 && (type == SetupType.ReplaceOnlyEquivalent || type == SetupType.ReplaceEquivalentAndAddEmpty)) character.Servants[held] = servant;
                    else if (held < 0 && type != SetupType.ReplaceOnlyEquivalent) character.Servants.Add(servant);
                }
                character.Data.basicInfo.equippedServants = character.Servants.Where(s => s.equipSlotIndex >= 0).ToArray();
                return new SetupServant.Response { servants = character.Servants.ToArray() };
            });

            AddCheatStages();

            // The achievement of that group (mission type, sub type, clear type) that the character has not completed yet takes the state and record given.
            On<SetupAchievement.Request>(SetupAchievement.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var row = World.Table("Achievement").Values.FirstOrDefault(a => a[5] == r.groupHigh.ToString() && a[6] == r.groupMid.ToString() && a[7] == r.groupLow.ToString()
                    && !character.Achievements.Any(x => x.typeCode == int.Parse(a[0]) && x.state == (sbyte)eAchievementState.Completed));
                if (row == null) throw new Fail(Results.BadParameter);
                character.Achievements.RemoveAll(x => x.typeCode == int.Parse(row[0]));
                var achievement = new Achievement { typeCode = int.Parse(row[0]), state = r.setupState, record = r.setupRecord };
                character.Achievements.Add(achievement);
                return new SetupAchievement.Response { achievement = achievement };
            });

            On<ResetShopBuyCount.Request>(ResetShopBuyCount.ProtocolCode, (c, r) => { Session(c, r).ShopBuys.Clear(); return new ResetShopBuyCount.Response(); });
            On<ResetTutorial.Request>(ResetTutorial.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                CharacterOf(account, r.characterId).Tutorials.Clear();
                account.Player.isCompletedTutorial = false;
                return new ResetTutorial.Response();
            });
            On<ResetStory.Request>(ResetStory.ProtocolCode, (c, r) => { CharacterOf(c, r).Stories.Clear(); return new ResetStory.Response(); });
            On<ResetQuest.Request>(ResetQuest.ProtocolCode, (c, r) => { CharacterOf(c, r).LastQuest = null; return new ResetQuest.Response(); });
        }

        void AddCheatStages()
        {
            On<SetupStageNormalAccomplishment.Request>(SetupStageNormalAccomplishment.ProtocolCode, (c, r) =>
            {
                var s = CharacterOf(c, r).Data.stageRecord;
                s.farPlayedActNormal = r.farPlayedAct;
                s.farPlayedStageNumberInActNormal = r.farPlayedStageInAct;
                return new SetupStageNormalAccomplishment.Response { lastPlayedAct = s.lastPlayedActNormal, lastPlayedStageInAct = s.lastPlayedStageNumberInActNormal,
                    farPlayedAct = s.farPlayedActNormal, farPlayedStageInAct = s.farPlayedStageNumberInActNormal };
            });

            On<SetupStageEliteAccomplishment.Request>(SetupStageEliteAccomplishment.ProtocolCode, (c, r) =>
            {
                var s = CharacterOf(c, r).Data.stageRecord;
                s.farPlayedActElite = r.farPlayedAct;
                s.farPlayedStageNumberInActElite = r.farPlayedStageInAct;
                return new SetupStageEliteAccomplishment.Response { lastPlayedAct = s.lastPlayedActElite, lastPlayedStageInAct = s.lastPlayedStageNumberInActElite,
                    farPlayedAct = s.farPlayedActElite, farPlayedStageInAct = s.farPlayedStageNumberInActElite };
            });

            On<SetupStageRiftAccomplishment.Request>(SetupStageRiftAccomplishment.ProtocolCode, (c, r) =>
            {
                var s = CharacterOf(c, r).Data.stageRecord;
                s.lastPlayedStageGradeRift = r.lastPlayedGrade;
                s.farPlayedStageGradeRift = r.farPlayedGrade;
                return new SetupStageRiftAccomplishment.Response { lastPlayedGrade = s.lastPlayedStageGradeRift, farPlayedGrade = s.farPlayedStageGradeRift };
            });

            On<SetupStageTranscendenceAccomplishment.Request>(SetupStageTranscendenceAccomplishment.ProtocolCode, (c, r) =>
            {
                var s = CharacterOf(c, r).Data.stageRecord;
                s.lastPlayedStageGradeTranscendence = r.lastPlayedGrade;
                s.farPlayedStageGradeTranscendence = r.farPlayedGrade;
                return new SetupStageTranscendenceAccomplishment.Response { lastPlayedGrade = s.lastPlayedStageGradeTranscendence, farPlayedGrade = s.farPlayedStageGradeTranscendence };
            });

            On<SetupStageWeeklyAccomplishment.Request>(SetupStageWeeklyAccomplishment.ProtocolCode, (c, r) =>
            {
                var s = CharacterOf(c, r).Data.stageRecord;
                s.lastPlayedStageGradesWeekly[(int)r.dayOfWeek] = r.lastPlayedGrade;
                s.farPlayedStageGradesWeekly[(int)r.dayOfWeek] = r.farPlayedGrade;
                return new SetupStageWeeklyAccomplishment.Response { dayOfWeek = r.dayOfWeek, lastPlayedGrade = r.lastPlayedGrade, farPlayedGrade = r.farPlayedGrade };
            });

            On<SetupStageNormalActRecord.Request>(SetupStageNormalActRecord.ProtocolCode, (c, r) =>
            {
                var act = NormalAct(CharacterOf(c, r), ActNumber(r.actNumber));
                act.rewardedClearGrade = r.actClearRewardGrade;
                act.repeatCount = r.repeatCount;
                return new SetupStageNormalActRecord.Response { actNumber = r.actNumber, actClearRewardGrade = act.rewardedClearGrade, repeatCount = act.repeatCount };
            });

            On<SetupStageEliteActRecord.Request>(SetupStageEliteActRecord.ProtocolCode, (c, r) =>
            {
                var act = EliteAct(CharacterOf(c, r), ActNumber(r.actNumber));
                act.rewardedClearGrade = r.actClearRewardGrade;
                act.repeatCount = r.repeatCount;
                return new SetupStageEliteActRecord.Response { actNumber = r.actNumber, actClearRewardGrade = act.rewardedClearGrade, repeatCount = act.repeatCount };
            });

            // The repetition count of a normal or elite act, of the weekly stages or of the guardian raid, operated with the value given.
            On<SetupStageRepeatCount.Request>(SetupStageRepeatCount.ProtocolCode, (c, r) =>
            {
                var character = CharacterOf(c, r);
                var s = character.Data.stageRecord;
                var op = (PelveBex.MathUtility.Operation.eType)r.operationType;
                switch ((eInGameMode)r.stageType)
                {
                    case eInGameMode.eStage:
                        var act = NormalAct(character, ActNumber(r.actNumber));
                        act.receivedFirstReward = r.isRewardedFirstRepetition;
                        return new SetupStageRepeatCount.Response { repeatCount = act.repeatCount = PelveBex.MathUtility.Operation.Operate(act.repeatCount, r.value, op) };
                    case eInGameMode.eEliteStage:
                        var elite = EliteAct(character, ActNumber(r.actNumber));
                        elite.receivedFirstReward = r.isRewardedFirstRepetition;
                        return new SetupStageRepeatCount.Response { repeatCount = elite.repeatCount = PelveBex.MathUtility.Operation.Operate(elite.repeatCount, r.value, op) };
                    case eInGameMode.eWeeklyStage: return new SetupStageRepeatCount.Response { repeatCount = s.weeklyRepeatCount = PelveBex.MathUtility.Operation.Operate(s.weeklyRepeatCount, r.value, op) };
                    case eInGameMode.GuardianRaid: return new SetupStageRepeatCount.Response { repeatCount = s.guardianRaidRepeatCount = PelveBex.MathUtility.Operation.Operate(s.guardianRaidRepeatCount, r.value, op) };
                    default: throw new Fail(Results.BadParameter);
                }
            });
        }

        // The act the cheat names, kept where the stage handlers keep it.
        static sbyte ActNumber(sbyte act)
        {
            if (act < 1) throw new Fail(Results.BadParameter);
            return act;
        }
    }
}
