// Stands in for the game's servers: the guardian skills (SKillType's GuardianPassive rows), enhanced for the guardian skill points
// of the player's guardian level (the CharacterGuardianLevel rows' gRewardSkillPoint up to it, as the skill window sums them) and
// reset, their points given back.
using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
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
