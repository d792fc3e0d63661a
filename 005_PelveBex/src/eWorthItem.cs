public enum eWorthItem
{
	Gold = (int)eEquipType.Gold,
}
