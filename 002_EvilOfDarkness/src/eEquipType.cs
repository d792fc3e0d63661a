/// <summary>
/// Values 1 to 12 are equipment slots. Length is 13.
/// </summary>
public enum eEquipType : int
{
	None = 0,
	Head,
	Face,
	Body,
	Glove,
	Pants,
	Shoes,
	Weapon,
	Special,
	Necklace,
	Ring,
	Armlet,
	Earring,
	Length,

	/// <summary>
	/// Gold is Length + 1 = 14. The non-slot kinds follow from there, so adding a slot moves all of
	/// them.
	/// </summary>
	Gold = Length + 1,
	Gem,
	RealCash,
	Lotto,
	Ticket,
	Trophy,
	Consume,
	GuildCoin,
	EquipEffect,
	Event,
	Material,
	RuneStoneA,
	RuneStoneD,
	RuneStoneU,
	RuneStoneS,
	ItemIncreaseTicket,
	ExpIncreaseTicket,
	GoldIncreaseTicket,
	ImmediatelyClearTicket,
	SupporterPiece,
	SupporterExpPoint,
	RiftKeystone,
	GuardianStone,
	PromotionW,
	PromotionG,
	PromotionA,
	AvatarEnchant,
	AvatarEnchantS,
	TranscendEnchant,
	PET,
	Ruby,
	CharacterTitleTicket,
	LorvitorSoulStone,
	Alchemy
}
