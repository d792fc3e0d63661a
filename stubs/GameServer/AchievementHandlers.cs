// Stands in for the game's servers: the achievements (Achievement table), met by what the character has reached and claimed once, their reward posted.
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        // The record an achievement row counts (missionType;subMissionType at columns 5;6): COUNT_SUM's 1 the character's level, 2 the guardian level.
        static long AchievementRecord(Account account, Character character, string[] row)
        {
            if (int.Parse(row[5]) != (int)eAchievementGroupHigh.COUNT_SUM) return 0;
            switch (int.Parse(row[6])) { case 1: return character.Data.basicInfo.level; case 2: return account.Player.guardianLevel; default: return 0; }
        }

        // A claimed achievement as the character keeps it, else the row's state now: succeeded once its record reaches clearValue (column 8).
        static Achievement AchievementOf(Account account, Character character, string[] row)
        {
            int code = int.Parse(row[0]);
            long record = AchievementRecord(account, character, row);
            return character.Achievements.FirstOrDefault(a => a.typeCode == code)
                ?? new Achievement(code, record >= int.Parse(row[8]) ? eAchievementState.Succeeded : eAchievementState.Activated, record);
        }

        void AddAchievements()
        {
            // The first row of each chain (no previous code), or the next of a claimed one.
            On<GetEnabledAchievements.Request>(GetEnabledAchievements.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                var rows = World.Table("Achievement").Values;
                var enabled = rows.Where(row => row[1] == "0" || character.Achievements.Any(a => a.typeCode == int.Parse(row[1]) && a.state == (sbyte)eAchievementState.Completed));
                return new GetEnabledAchievements.Response { characterAchievements = enabled.Select(row => AchievementOf(account, character, row)).ToArray() };
            });

            // A met achievement is marked completed and its reward (rewardTypeCode;rewardCount, columns 9;10) posted.
            On<CompleteAchievement.Request>(CompleteAchievement.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] row;
                if (!World.Table("Achievement").TryGetValue(r.achievementCode, out row)) throw new Fail(Results.BadParameter);
                var achievement = AchievementOf(account, character, row);
                if (achievement.state != (sbyte)eAchievementState.Succeeded) throw new Fail(Results.BadParameter);
                achievement.state = (sbyte)eAchievementState.Completed;
                character.Achievements.Add(achievement);
                PostReward(account, DefaultValueDefine.PostString_Achievement, int.Parse(row[9]), int.Parse(row[10]));
                return new CompleteAchievement.Response { achievement = achievement };
            });
        }
    }
}
