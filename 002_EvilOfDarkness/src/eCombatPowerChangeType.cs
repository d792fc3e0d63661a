/// <summary>
/// Flag set of what changed combat power; each member has its own bit, from 1 through 1048576, so
/// changes combine with bitwise OR.
/// </summary>
[System.Flags]
public enum eCombatPowerChangeType
{
	/// <summary>
	/// Zero: a HasFlag test for None succeeds for every value, so only an equality check tells None
	/// apart.
	/// </summary>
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
	ServantPromotion = 512,
	ChangeEquip = 1024,
	EquipGuardianStone = 2048,
	InvenItemEquip = 4096,
	NORMAL = 8192,
	RuneStoneEquip = 16384,
	SKILL_ACTIVE = 32768,
	SKILL_GUARDIAN = 65536,
	SKILL_PASSIVE = 131072,
	Skill = 262144,
	Summon = 524288,
	UNEQUIP_ITEM = 1048576,
	// names callers use for the members above
	NONE = None,
	CombatPowerChangeType_None = None,
}
