public enum eApplyAiType
{
	SkillAttack,
	Monster_Skill,
	Battle_State,
	Battle_Idle,
}
