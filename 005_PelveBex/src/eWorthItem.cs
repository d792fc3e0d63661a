/// <summary>
/// Worth item kinds whose Gold takes its value from eEquipType.Gold, so the two share one number.
/// </summary>
public enum eWorthItem
{
	Gold = eEquipType.Gold,
}
