/// <summary>
/// Kinds of an AI apply code (ApplyAI.ApplyCode.applyAItype), numbered in declaration order from None = 0.
/// </summary>
public enum eApplyAiType
{
	None,
	SkillAttack,
	Monster_Skill,
	Battle_State,
	Battle_Idle,
}
