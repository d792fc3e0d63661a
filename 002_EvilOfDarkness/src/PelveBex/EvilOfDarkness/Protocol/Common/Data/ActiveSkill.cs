/*
 * Pairs a Skill with its lane, an eSkillLane stored as sbyte, and a slot index that stays -1
 * unless given.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	public sealed class ActiveSkill
	{
		public Skill	skill;
		public sbyte	skillLane;
		public sbyte	slotIndex = -1;

		public ActiveSkill() { }
		public ActiveSkill(Skill skill, eSkillLane skillLane = eSkillLane.None, sbyte slotIndex = -1)
		{
			this.skill     = skill;
			this.skillLane = (sbyte)skillLane;
			this.slotIndex = slotIndex;
		}
		public ActiveSkill(int skillCode, int level, eSkillLane skillLane = eSkillLane.None, sbyte slotIndex = -1)
			:
			this(new Skill(skillCode, level))
		{
			// Needed because the chained call already set lane None and slot -1.
			this.skillLane = (sbyte)skillLane;
			this.slotIndex = slotIndex;
		}
	}
}
