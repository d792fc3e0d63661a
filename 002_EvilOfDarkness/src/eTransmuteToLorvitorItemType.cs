/// <summary>
/// Counted from Normal = 0.
/// </summary>
public enum eTransmuteToLorvitorItemType
{
	Normal,
	FixedEquipType, // eTieir, eConvertedFixedEquipType 장비 착용, eConvertType 지정불가, Mana는 0
	ReturnEquippedRuneStones // 녹스 아이템 착용중인 룬 스톤 그래도 착용해 주는 타입
}
