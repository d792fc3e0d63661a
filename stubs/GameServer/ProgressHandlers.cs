// Stands in for the game's servers: the guardian skills (SKillType's GuardianPassive rows), enhanced for the guardian skill points
// of the player's guardian level (the CharacterGuardianLevel rows' gRewardSkillPoint up to it, as the skill window sums them) and
// reset, their points given back; a story (StoryCutscene) seen to its end once its stage is cleared, its reward posted.
using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;

namespace GameServer
{
    public sealed partial class Handlers
    {
        void AddProgress()
        {
            // A reset puts every guardian skill back to level 0; the answer names the guardian level's points. (The window names no
            // price; none is taken.)
            On<ResetGuardianSkill.Request>(ResetGuardianSkill.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                foreach (var skill in CharacterOf(account, r.characterId).Data.basicInfo.guardianPassiveSkills) skill.level = 0;
                return new ResetGuardianSkill.Response { remainDefaultGuardianSkillPoint = (short)GuardianSkillPoints(account) };
            });

            // A story (the StoryCutscene row of its generalTypeCode, column 1) completed once, at its needCharLevel (column 5) and once
            // its stage (column 8; the Stage row's act and stage number, columns 2 and 3) is cleared as the story window checks it: kept
            // as the character's, its reward (rewardItemCode x rewardItemCount, columns 9 and 10) posted.
            On<CompleteStory.Request>(CompleteStory.ProtocolCode, (c, r) =>
            {
                var account = Session(c, r);
                var character = CharacterOf(account, r.characterId);
                string[] story, stage;
                if (!World.Table("StoryCutscene", 1).TryGetValue(r.completeStory, out story) || !World.Table("Stage").TryGetValue(int.Parse(story[8]), out stage)
                    || character.Stories.Contains(r.completeStory)) throw new Fail(Results.BadParameter);
                var record = character.Data.stageRecord;
                int act = int.Parse(stage[2]);
                if (character.Data.basicInfo.level < int.Parse(story[5]) || record.farPlayedActNormal < act
                    || (record.farPlayedActNormal == act && record.farPlayedStageNumberInActNormal < int.Parse(stage[3]))) throw new Fail(Results.BadParameter);
                character.Stories.Add(r.completeStory);
                PostReward(account, PostDefine.StoryRewardTextKey, int.Parse(story[9]), int.Parse(story[10]));
                return new CompleteStory.Response();
            });
        }

        static bool IsGuardianSkill(int skillCode)
        {
            string[] type;
            return World.Table("SKillType").TryGetValue(skillCode, out type) && type[1] == "GuardianPassive";
        }

        // The guardian skill points of the player's guardian level (CharacterGuardianLevelTable.GetDataSkillPointCount).
        static int GuardianSkillPoints(Account account)
        {
            return World.Table("CharacterGuardianLevel").Values.Where(l => int.Parse(l[0]) <= account.Player.guardianLevel).Sum(l => int.Parse(l[4]));
        }

        // A guardian skill raised by the points asked, within the guardian points not spent and its SKillType level limit.
        EnhanceSkill.Response EnhanceGuardianSkill(Account account, EnhanceSkill.Request r)
        {
            var skills = CharacterOf(account, r.characterId).Data.basicInfo.guardianPassiveSkills;
            var skill = skills.FirstOrDefault(s => s.skillCode == r.skillCode);
            if (skill == null || skill.level + r.addEnhancePoint > int.Parse(World.Table("SKillType")[r.skillCode][3])) throw new Fail(Results.BadParameter);
            if (r.addEnhancePoint < 1 || r.addEnhancePoint > GuardianSkillPoints(account) - skills.Sum(s => s.level)) throw new Fail(Results.NotEnoughPoint);
            skill.level += r.addEnhancePoint;
            return new EnhanceSkill.Response { targetSkill = skill.skillCode, enhanceLevel = skill.level };
        }
    }
}
