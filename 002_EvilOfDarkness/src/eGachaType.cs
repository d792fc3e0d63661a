/// <summary>
/// Gacha kinds with explicit values from 1 to 10. 0 is Invalid.
/// </summary>
public enum eGachaType
{
	Invalid = 0,

	// 장비
	Equipment = 1,

	// 룬스톤
	Runestone = 2,

	// 입장권
	Admission = 3,

	// 골드 Hard Currency
	Gold = 4,

	// 노블레스 가챠
	AvatarEnchant = 5,

	// 노블레스 심화 가챠
	AvatarEnchantS = 6,

	// 포션
	Potion = 7,

	// 균열의열쇠
	RiftStone = 8,

	// 칭호 가챠
	TitleTicket = 9,

	/// 재료
	Material = 10,
	Special = 11,
}
