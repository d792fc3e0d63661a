/// <summary>
/// Flags with Slot1 as the high bit (128) down to Slot8 as 1; for example, Slot1 combined with
/// Slot8 is 129.
/// </summary>
[System.Flags]
public enum eShopSlotType
{
	None = 0,

	Slot1 = 1 << 7,
	Slot2 = 1 << 6,
	Slot3 = 1 << 5,
	Slot4 = 1 << 4,
	Slot5 = 1 << 3,
	Slot6 = 1 << 2,
	Slot7 = 1 << 1,
	Slot8 = 1 << 0
}
