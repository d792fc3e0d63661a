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
	Additional,
	Dash,
	USER,
	// names callers use for the members above
	ACTIVE = Active,
	GUARDIAN = Guardian,
	Passive = CharacterPassive,
	PassiveSkill = CharacterPassive,
	Guardian = GuardianPassive,
	GuardianSkill = GuardianPassive,
	ActiveSkill = Active,
}
