/// <summary>
/// Skill kinds, starting at None = 0.
/// </summary>
public enum eSkillType
{
	None,

	Normal,

	Active,

	CharacterPassive,

	GuardianPassive
}
