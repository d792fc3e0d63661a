/// <summary>
/// Bonus kinds from None at -1 and BonusGold at 0; the trailing aliases reuse existing values.
/// </summary>
public enum eBonusType
{
	None = -1,
	BonusGold = 0,

	BonusExp,

	BonusItem,
	BonusRewardItemCount,
	Buff_Critical,
	Buff_Defense,
	Buff_Power,
	Elite,
	Evol,
	Reinforce,
	EXP_PERCENT,
	ExpIncreaseRate,
	GOLD_PERCENT,
	GOLD_VALUE,
	GetEquip,
	GoldIncreaseRate,
	ItemDropRate,
	// names callers use for the members above
	GOLD = BonusGold,
	Gold = BonusGold,
	EXP = BonusExp,
	Exp = BonusExp,
	ITEM = BonusItem,
	Item = BonusItem,
	/// <summary>
	/// Refers forward to INVALID, which equals None, so both are -1.
	/// </summary>
	Invalid = INVALID,
	INVALID = None,
}
