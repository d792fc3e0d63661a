/// <summary>
/// Areas that can raise a notice, counted from None = 0. The numbers are implicit, so the order
/// must stay fixed.
/// </summary>
public enum eNoticeState
{
	None,

	/// <summary>
	/// 우편함
	/// </summary>
	MailBox,

	/// <summary>
	/// 상점
	/// </summary>
	Shop,

	/// <summary>
	/// 업적
	/// </summary>
	Achievement,

	/// <summary>
	/// 미션
	/// </summary>
	Mission,

	/// <summary>
	/// 퀘스트
	/// </summary>
	Quest,

	/// <summary>
	/// 친구
	/// </summary>
	Friend,

	/// <summary>
	/// 길드
	/// </summary>
	Guild,

	/// <summary>
	/// 인벤토리
	/// </summary>
	ItemInventory,

	/// <summary>
	/// 스킬
	/// </summary>
	Skill,

	/// <summary>
	/// 스테이지
	/// </summary>
	Stage,

	/// <summary>
	/// 보석함 (장비확률 상자)
	/// </summary>
	JewelBox,

	/// <summary>
	/// 서번트
	/// </summary>
	Servant,

	/// <summary>
	/// 서번트 전용 업적
	/// </summary>
	ServantAchievement,

	/// <summary>
	/// 부스터팩
	/// </summary>
	BoosterPackage,

	/// <summary>
	/// 게임서비스이벤트 변경
	/// </summary>
	GameServiceEventChanged,

	/// <summary>
	/// 길드 스킬
	/// </summary>
	GuildSkill,
	LOBBY_MAP_GUILD,
	ItemInvenVisit,
	LOBBY_FRIEND,
	LeaderGiveActiveSkillPoint,
	ReceiveGuildship,
	DONE,
	GUILD_WAR,
	GoodsShopVisit,
	LOBBY_GUILD,
	EQUIP_SHOP,
	HOT_TIME_EVENT,
	LOBBY_GUILD_SUBMENU,
	LOBBY_HOME_SKILL_MENU,
	Post,
	checkInstantitemScheduler,
	// names callers use for the members above
	NONE = None,
	GUILD = Guild,
	SERVANT = Servant,
	JEWELRY_BOX = JewelryBox,
	JewelryBox = JewelBox,
}
