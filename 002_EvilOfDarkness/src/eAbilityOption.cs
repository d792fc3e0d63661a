/// <summary>
/// Ability option codes, counted from 0. The order fixes the numeric values, so new members go at
/// the end only.
/// </summary>
public enum eAbilityOption
{
	Life = 0,
	Mana,
	RegenLifePer5Second,
	RegenManaPer5Second,
	PhysicalDamage,
	MagicalDamage,
	AllDamage,
	PhysicalDefense,
	MagicalDefense,
	AllDefense,
	Accuracy,
	Evasion,
	Critical,
	RegistCritical,
	CriticalDamage,
	RegistCriticalDamage,
	Penetration,
	RegistPenetration,
	IgnoreDefenceDamage,
	LifePercent,
	ManaPercent,
	RegenLifePerSecondPercent,
	RegenManaPerSecondPercent,
	PhysicalDamagePercent,
	MagicalDamagePercent,
	AllDamagePercent,
	PhysicalDefensePercent,
	MagicalDefensePercent,
	AllDefensePercent,
	AttackSpeedPercent,
	MoveSpeedPercent,
	AbsorbLifePercent,
	AbsorbManaPercent,
	ToughnessPercent,
	NormalDamagePercent,
	SkillDamagePercent,
	ReduceNormalDamagePercent,
	ReduceSkillDamagePercent,
	ReduceSkillCoolTimePercent,
	DamageReflectPecent,
	AddDamageToBossPercent,
	ReduceDamageForBossAttackPercent,
	AddUserDamagePercent,
	ReduceUserDamagePercent,
	IncreaseHpPosionAbilityPercent,
	ReduceHpPosionCoolTimePercent,
	ReduceSkillMagicPointPercent,
	ExtraGamePlayMoneyPercent,
	ExtraExperiencePercent,
	DashAfterMoveSpeedUpPercent,
	ReduceapprenticeCoolTimePercent,
	AllSkillCoolingMoveSpeedUpPercent,
	AllSkillCoolingLifeLifePer5SecondUp,
	AllSkillCoolingLifeManaPer5SecondUp,
	AllSkillCoolingToughnessUpPercent,
	Over4BraveRuneAllAttackUp,
	Over4GuardRuneAllDefenseUp,
	Over4WisdomRuneAllReduceHpUp,
	LastDamageForEneyPercent,
	Stun30PercentPerTime,
	DamagedIce30PercentPerTime,
	PenetrationPercent,
	AddAttackLengthPercent,
	NowAbsorbLifePercent,
	NowAbsorbManaPercent,

	/// <summary>
	/// Length and Last stop at Over4WisdomRuneAllReduceHpUp. The members after it fall only within
	/// ClientLength and ClientLast.
	/// </summary>
	Length = Over4WisdomRuneAllReduceHpUp + 1,
	First = eAbilityOption.Life,
	Last  = Over4WisdomRuneAllReduceHpUp,
	None  = -1,

	/// <summary>
	/// ClientLength is NowAbsorbManaPercent + 1. It covers every member from Life onward.
	/// </summary>
	ClientLength = NowAbsorbManaPercent + 1,
	ClientLast = NowAbsorbManaPercent
}
