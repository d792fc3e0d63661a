/// <summary>
/// Trigger conditions, starting at SkillUse = 0.
/// </summary>
public enum eOptionCreateConditional
{
	SkillUse,	// 스킬을 사용시에 발동되는 조건
	HitSuccess, // 공격을 성공시에 발동되는 조건
}
