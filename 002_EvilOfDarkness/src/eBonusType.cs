/// <summary>
/// None is -1, and the bonus kinds start at 0.
/// </summary>
public enum eBonusType
{
	None = -1,
	BonusGold = 0,

	BonusExp,

	BonusItem
}
