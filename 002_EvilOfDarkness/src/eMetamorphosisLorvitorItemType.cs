/// <summary>
/// Counted from Normal = 0. FixedEquipType with null acts like Normal.
/// </summary>
public enum eMetamorphosisLorvitorItemType
{
	Normal,
	FixedSet,       // 세트 아이템 고정
	FixedEquipType, // 슬롯에 해당하는 장비 아이템 고정. null의 경우 Normal과 동일
	ReturnEquippedRuneStones // 녹스 아이템 착용중인 룬 스톤 그래도 착용해 주는 타입
}
