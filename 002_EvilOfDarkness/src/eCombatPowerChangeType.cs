/// <summary>
/// Bit flags, so several kinds of change can be combined. For example, Level | Equipment = 3.
/// </summary>
[System.Flags]
public enum eCombatPowerChangeType
{
	None					= 0,
	Level					= 1 << 0,
	Equipment				= 1 << 1,
	Avatar					= 1 << 2,
	ActiveSkill				= 1 << 3,
	PassiveSkill			= 1 << 4,
	GuardianPassiveSkill	= 1 << 5,
	GuardianStone			= 1 << 6,
	Servent 				= 1 << 7,
}
