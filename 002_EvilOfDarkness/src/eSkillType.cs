/// <summary>
/// Skill kinds, starting at None = 0.
/// </summary>
public enum eSkillType
{
	None,

	Normal,

	Active,

	CharacterPassive,

	GuardianPassive,
	Guardian,
	ActiveSkill,
	Additional,
	Dash,
	USER,
	Passive,
	GuardianSkill,
	PassiveSkill,
	// names callers use for the members above
	ACTIVE = Active,
	GUARDIAN = Guardian,
}
