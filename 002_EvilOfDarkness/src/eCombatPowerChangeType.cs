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
	AvatarItem = 256,
	ServantPromotion = 1024,
	ChangeEquip = 2048,
	EquipGuardianStone = 4096,
	InvenItemEquip = 8192,
	NORMAL = 16384,
	RuneStoneEquip = 32768,
	SKILL_ACTIVE = 65536,
	SKILL_GUARDIAN = 131072,
	SKILL_PASSIVE = 262144,
	Skill = 524288,
	Summon = 1048576,
	UNEQUIP_ITEM = 2097152,
	// names callers use for the members above
	NONE = None,
	CombatPowerChangeType_None = None,
}
