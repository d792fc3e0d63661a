/*
 * Holds name keys whose values repeat their constant names letter for letter, with one exception:
 * ServantPromotioinPopup, whose value is "ServantPromotionPopup". Because every name is distinct
 * and only that value departs from its name, no two constants share a value. Values keep their
 * spellings exactly as written, e.g. Memeber, Faile and Catagory, and editing one changes the
 * string every caller receives. As C# const fields, the values are copied into each assembly that
 * uses them at compile time, so a changed value reaches callers only after they are rebuilt. Keys
 * sit in groups by feature prefix, and many groups pair a window or popup key with keys ending in
 * Slot, Item or Icon.
 */
namespace PelveBex.EvilOfDarkness.Client.Define
{
	public static class UISetKeyName
	{
		/// <summary>
		/// Achievement and attendance keys; each pairs a main key with a per-entry key ending in
		/// Item or Slot.
		/// </summary>
		public const string Achievement						= "Achievement";
		public const string AchievementItem					= "AchievementItem";
		public const string AttendanceBook					= "AttendanceBook";
		public const string AttendanceItemSlot				= "AttendanceItemSlot";

		/// <summary>
		/// CharacterMiniInfo and ServantMiniInfo, further down, share the MiniInfo suffix but are
		/// separate strings; Chat is distinct from the Chatting and InGameChatting keys declared
		/// later.
		/// </summary>
		public const string CharacterMiniInfo				= "CharacterMiniInfo";
		public const string Chat							= "Chat";
		public const string ComboHit						= "ComboHit";

		public const string GameButtons						= "GameButtons";
		public const string GamePause						= "GamePause";

		/// <summary>
		/// Friend keys: one window plus five slot keys, two of which carry an extra leading prefix;
		/// the FriendView keys declared later are separate values.
		/// </summary>
		public const string FriendWindow					= "FriendWindow";
		public const string GameFriendSlot					= "GameFriendSlot";
		public const string ProposalFriendSlot				= "ProposalFriendSlot";
		public const string RecommendationFriendSlot		= "RecommendationFriendSlot";
		public const string FacebookProposalFriendSlot		= "FacebookProposalFriendSlot";
		public const string FacebookFriendSlot				= "FacebookFriendSlot";

		public const string Logo							= "Logo";

		/// <summary>
		/// Logo and Intro keys; Loading, declared under Lobby, is a different string from
		/// IntroLoading, so the two cannot stand in for each other.
		/// </summary>
		public const string Intro							= "Intro";
		public const string IntroLoading					= "IntroLoading";

		/// <summary>
		/// ItemInventory and ItemInventorySlot differ only by the Slot suffix; the Inven-prefixed
		/// keys further down are separate strings despite the shorter prefix.
		/// </summary>
		public const string ItemInventory					= "ItemInventory";
		public const string ItemInventorySlot				= "ItemInventorySlot";

		/// <summary>
		/// Base GoodsShop keys; the package, gacha and receive keys that also start with GoodsShop
		/// are declared near the end of the class.
		/// </summary>
		public const string GoodsShop						= "GoodsShop";
		public const string GoodsShopItem					= "GoodsShopItem";
		
		public const string JoyStick						= "JoyStick";

		public const string Lobby							= "Lobby";
		public const string Loading							= "Loading";

		public const string MailBox							= "MailBox";
		public const string MailBoxItem						= "MailBoxItem";

		/// <summary>
		/// Stage flow keys for selection, clear, fail and start. The FX keys here have no
		/// underscore, unlike GuardianStoneUpgradeSuccess_FX, Matrix_Fade_FX and
		/// RuneStone_Equip_FX, so the suffix must be written as each constant shows.
		/// </summary>
		public const string SelectCharacter					= "SelectCharacter";
		public const string SelectGamePlayMode				= "SelectGamePlayMode";
		public const string ServantMiniInfo					= "ServantMiniInfo";
		public const string StageClearResult				= "StageClearResult";
		public const string StageClearSelectCard			= "StageClearSelectCard";
		public const string StageStartFX					= "StageStartFX";
		public const string StageClearFX					= "StageClearFX";
		public const string StageFailFX						= "StageFailFX";
		public const string StageSelect						= "StageSelect";
		public const string EliteStageSelect				= "EliteStageSelect";
		public const string SystemMessage					= "SystemMessage";
		public const string ConsumeMessage					= "ConsumeMessage";
		public const string InvenOverflowPopup				= "InvenOverflowPopup";
		public const string StageInformationPopup			= "StageInformationPopup";
		public const string TempChangeEquipment				= "TempChangeEquipment";
		public const string Townmap							= "Townmap";
		/// <summary>
		/// Dungeon keys. TranscendentDungeon uses the Transcendent form, the FX keys below start
		/// with TranscendDungeon, and the matching and ranking keys start with Transcendence, so
		/// three prefixes name related keys.
		/// </summary>
		public const string TranscendentDungeon				= "TranscendentDungeon";
		public const string RiftDungeon						= "RiftDungeon";
		public const string DungeonEntrance					= "DungeonEntrance";
		public const string RewardItemSlot					= "RewardItemSlot";
		
		public const string TranscendDungeonStartFX 		= "TranscendDungeonStartFX";
		public const string TranscendDungeonClearFX 		= "TranscendDungeonClearFX";
		public const string ClearRewardItem					= "ClearRewardItem";

		/// <summary>
		/// WeeklyStageSelect and DayOfWeekStageSelect extend the StageSelect naming; each is its
		/// own string.
		/// </summary>
		public const string WeeklyStageSelect				= "WeeklyStageSelect";
		public const string DayOfWeekStageSelect						= "DayOfWeekStageSelect";

		
		/// <summary>
		/// Guild keys form the largest group. Windows, popups, FX and slot keys all begin with
		/// Guild, and the Battle sub-prefix gathers the battle window with its ready deck, ready
		/// member, ranking reward and contribute reward slots.
		/// </summary>
		public const string Guild							= "Guild";
		public const string GuildBattle						= "GuildBattle";

		public const string GuildBattleStartFX				= "GuildBattleStartFX";
		public const string GuildBattleClearFX				= "GuildBattleClearFX";
		public const string GuildBattleClear				= "GuildBattleClear";

		public const string GuildCreateWindow				= "GuildCreateWindow";
		public const string GuildManagementWindow			= "GuildManagementWindow";

		public const string GuildSkillWindow				= "GuildSkillWindow";
		public const string GuildSkillIcon					= "GuildSkillIcon";
		public const string GuildSkillInvokedIcon			= "GuildSkillInvokedIcon";

		public const string GuildBattleWindow					= "GuildBattleWindow";
		public const string GuildBattleMemberSlot				= "GuildBattleMemberSlot";
		public const string GuildBattleWindowReadyDeckSlot		= "GuildBattleWindowReadyDeckSlot";
		public const string GuildBattleWindowReadyMemeberSlot	= "GuildBattleWindowReadyMemeberSlot";

		public const string GuildBattleRankingRewardSlot	= "GuildBattleRankingRewardSlot";
		public const string GuildBattleContributeRewardSlot = "GuildBattleContributeRewardSlot";

		public const string GuildBattleLoadingMember		= "GuildBattleLoadingMember";

		/// <summary>
		/// GuildRaidWindow has no slot keys of its own; the mark, list, membership and join request
		/// keys that follow belong to the general guild screens by prefix only.
		/// </summary>
		public const string GuildRaidWindow					= "GuildRaidWindow";

		public const string GuildMarkSlot					= "GuildMarkSlot";
		public const string GuildListSlot					= "GuildListSlot";
		public const string GuildNeedToJoinPlayerSlot		= "GuildNeedToJoinPlayerSlot";
		public const string GuildMembershipSlot				= "GuildMembershipSlot";
		public const string GuildChangeNamePopup			= "GuildChangeNamePopup";
		public const string GuildMarkChangePopup			= "GuildMarkChangePopup";

		public const string GuildJoinRequestSlot			= "GuildJoinRequestSlot";

		public const string GuildMark						= "GuildMark";

		public const string GuildChangeMembershipPopup		= "GuildChangeMembershipPopup";
		public const string GuildChangeMembershipSlot		= "GuildChangeMembershipSlot";

		public const string AvatarItemSlot					= "AvatarItemSlot";

		public const string BossMonsterMainInfo				= "BossMonsterMainInfo";

		public const string LastMonster						= "LastMonster";

		/// <summary>
		/// Login, Waiting and CharacterCreate; CharacterCreate and CharacterName, declared later,
		/// are separate keys.
		/// </summary>
		public const string Login 							= "Login";
		public const string Waiting 						= "Waiting";
		public const string CharacterCreate					= "CharacterCreate";

		/// <summary>
		/// Smithy keys cover upgrade, decomposition and rune stone work; the Inven-prefixed upgrade
		/// and decomposition popups declared later are different strings and do not replace these.
		/// </summary>
		public const string Smithy							= "Smithy";
		public const string SmithyItemSlot					= "SmithyItemSlot";
		public const string DecompositionItemSlot			= "DecompositionItemSlot";
		public const string RuneStoneOptionSlot				= "RuneStoneOptionSlot";
		public const string RegistrationResultPopup			= "RegistrationResultPopup";
		public const string ItemUpgradeResult 				= "ItemUpgradeResult";

		public const string Skill							= "Skill";
		public const string SkillEnhancePopup				= "SkillEnhancePopup";

		/// <summary>
		/// Popup keys come first, then material slot keys that repeat the upgrade, decomposition
		/// and rune stone composition order of the popups.
		/// </summary>
		public const string UIItemUpgradePopup				= "UIItemUpgradePopup";
		public const string DecompositionPopup				= "DecompositionPopup";
		public const string RuneStoneCompositionPopup		= "RuneStoneCompositionPopup";
		public const string MaterialItemPopup				= "MaterialItemPopup";
		public const string ItemUpgradeMaterialSlot			= "ItemUpgradeMaterialSlot";
		public const string DecompositionMaterialSlot		= "DecompositionMaterialSlot";
		public const string RuneStoneCompositionSlot		= "RuneStoneCompositionSlot";
		public const string ItemCompositionMaterialSlot		= "ItemCompositionMaterialSlot";
		public const string MaterialItemSlot				= "MaterialItemSlot";
		public const string MaterialItemSaleConfirmPopup	= "MaterialItemSaleConfirmPopup";
		public const string DecompositionConfirmPopup		= "DecompositionConfirmPopup";
		public const string ItemUpgradeConfirmPopup			= "ItemUpgradeConfirmPopup";
		public const string InvenEquipItemInfo				= "InvenEquipItemInfo";
		public const string InvenSelectItemInfo				= "InvenSelectItemInfo";
		public const string RuneStoneRegistrationPopup		= "RuneStoneRegistrationPopup";

		/// <summary>
		/// RuneStoneSlot is distinct from RuneStoneItemSlot, RuneStoneOptionSlot and
		/// RuneStoneCompositionSlot declared elsewhere in the class.
		/// </summary>
		public const string RuneStoneSlot					= "RuneStoneSlot";
		public const string PlayStageFX						= "PlayStageFX";
		public const string NextOpenStageFX					= "NextOpenStageFX";

		public const string StageBonus						= "StageBonus";
		public const string StageHotTimeEvent				= "StageHotTimeEvent";

		/// <summary>
		/// PvP keys; PvPRankingRewardSlot and PvPClearResult sit with the ranking group further
		/// down rather than here.
		/// </summary>
		public const string PvP								= "PvP";
		public const string PvPSlot							= "PvPSlot";
		public const string PvPMatch						= "PvPMatch";
		public const string PvPBattle						= "PvPBattle";

		/// <summary>
		/// ImmediatelyClear keys: one popup, two slot keys at different levels and one result key,
		/// all sharing the prefix.
		/// </summary>
		public const string ImmediatelyClearRewardPopup		= "ImmediatelyClearRewardPopup";
		public const string ImmediatelyClearRewardSlot		= "ImmediatelyClearRewardSlot";
		public const string ImmediatelyClearRewardItemSlot	= "ImmediatelyClearRewardItemSlot";
		public const string ImmediatelyClearResult			= "ImmediatelyClearResult";

		public const string CharacterName					= "CharacterName";

		/// <summary>
		/// Single and multi variants are separate keys for both decomposition and sales.
		/// </summary>
		public const string InvenSingleDecompositionPopup	= "InvenSingleDecompositionPopup";
		public const string InvenMultiDecompositionPopup	= "InvenMultiDecompositionPopup";
		public const string InvenWorkResultPopup			= "InvenWorkResultPopup";

		public const string InvenMultiSalesPopup			= "InvenMultiSalesPopup";
		public const string InvenSingleSalesPopup			= "InvenSingleSalesPopup";

		public const string InvenItemUpgradePopup			= "InvenItemUpgradePopup";
		public const string InvenPromotionPopup				= "InvenPromotionPopup";
		public const string InvenCompositionPopup			= "InvenCompositionPopup";

		public const string TranscendentStageSlot			= "TranscendentStageSlot";


		/// <summary>
		/// One InvenResult key per operation that has an Inven popup above: composition, promotion,
		/// decomposition and upgrade.
		/// </summary>
		public const string InvenResultComposition			= "InvenResultComposition";
		public const string InvenResultPromotion			= "InvenResultPromotion";
		public const string InvenResultDecomposition		= "InvenResultDecomposition";
		public const string InvenResultUpgrade				= "InvenResultUpgrade";

		public const string InvenSelectOthersItemInfo		= "InvenSelectOthersItemInfo";

		/// <summary>
		/// Craft keys: one window and five keys for slots and popups; every key except the window
		/// starts with Craft.
		/// </summary>
		public const string ItemCraftWindow					= "ItemCraftWindow";
		public const string CraftItemToggleSlot				= "CraftItemToggleSlot";
		public const string CraftItemButtonSlot				= "CraftItemButtonSlot";
		public const string CraftMaterialItemSlot			= "CraftMaterialItemSlot";
		public const string CraftItemResultPopup			= "CraftItemResultPopup";
		public const string CraftItemWaitPopup				= "CraftItemWaitPopup";
		
		public const string AcquisitionRouteSlot			= "AcquisitionRouteSlot";
		public const string PossesionMaterialSlot			= "PossesionMaterialSlot";

		/// <summary>
		/// Servant keys. ServantPromotioinPopup is the one constant in this class whose value
		/// differs from its name, so callers receive "ServantPromotionPopup".
		/// </summary>
		public const string Servant							= "Servant";
		public const string ServantIcon						= "ServantIcon";
		public const string ServantDetailInfo				= "ServantDetailInfo";
		public const string ServantLevelupPopup				= "ServantLevelupPopup";
		public const string ServantPromotioinPopup			= "ServantPromotionPopup";
		public const string ServantResultPopup				= "ServantResultPopup";
		public const string ServantAcheivementSummon		= "ServantAcheivementSummon";
		public const string ServantAchievementRewardPopup	= "ServantAchievementRewardPopup";
		public const string ServantPieceGainRoutePopup		= "ServantPieceGainRoutePopup";
		public const string ServantPieceGainRouteSlot		= "ServantPieceGainRouteSlot";
		public const string ServantPieceSellPopup			= "ServantPieceSellPopup";
		public const string ServantPieceStoreProduct		= "ServantPieceStoreProduct";
		

		/// <summary>
		/// Guardian stone keys are split: this reward key and the upgrade keys here, and the item
		/// list and info popups under JewelryBoxWindow below.
		/// </summary>
		public const string RewardGuardianStone				= "RewardGuardianStone";

		public const string GuardianStoneUpgradePopup		= "GuardianStoneUpgradePopup";
		public const string GuardianStoneUpgradeSlot		= "GuardianStoneUpgradeSlot";
		/// <summary>
		/// Both FX keys put an underscore before FX, and each value keeps the spelling its constant
		/// shows.
		/// </summary>
		public const string GuardianStoneUpgradeSuccess_FX	= "GuardianStoneUpgradeSuccess_FX";
		public const string GuardianStoneUpgradeFaile_FX	= "GuardianStoneUpgradeFaile_FX";

		public const string BossAppear						= "BossAppear";

		/// <summary>
		/// JewelryBoxWindow keys come in guardian stone and rune stone forms for the list popups,
		/// item slots and select info popups.
		/// </summary>
		public const string JewelryBoxWindow				= "JewelryBoxWindow";
		public const string GuardianStoneItemListPopup		= "GuardianStoneItemListPopup";
		public const string RuneStoneItemListPopup			= "RuneStoneItemListPopup";
		public const string GuardianStoneItemSlot			= "GuardianStoneItemSlot";
		public const string RuneStoneItemSlot				= "RuneStoneItemSlot";
		public const string BuffSlot						= "BuffSlot";
		public const string SelectGuardianStoneInfoPopup	= "SelectGuardianStoneInfoPopup";
		public const string SelectRuneStoneInfoPopup		= "SelectRuneStoneInfoPopup";
		public const string RuneStoneDetailInfoPopup		= "RuneStoneDetailInfoPopup";

		public const string RuneStonePromotionResultPopup	= "RuneStonePromotionResultPopup";
		public const string RuneStoneEquipPopup				= "RuneStoneEquipPopup";

		/// <summary>
		/// Story keys with act and stage select slots, followed by the three InvenOption keys.
		/// </summary>
		public const string StorySelectWindow				= "StorySelectWindow";
		public const string StoryDialogueWindow				= "StoryDialogueWindow";
		public const string ActSelectSlot					= "ActSelectSlot";
		public const string StageSelectSlot					= "StageSelectSlot";
		public const string InvenOptionChangePopup			= "InvenOptionChangePopup";
		public const string InvenOptionChangeSlot			= "InvenOptionChangeSlot";
		public const string InvenOptionDescriptionPopup		= "InvenOptionDescriptionPopup";

		/// <summary>
		/// Both FX keys here use underscores between words as well as before FX.
		/// </summary>
		public const string Matrix_Fade_FX					= "Matrix_Fade_FX";
		public const string RuneStone_Equip_FX				= "RuneStone_Equip_FX";

		/// <summary>
		/// Attendance popups declared apart from the attendance keys at the top of the class.
		/// </summary>
		public const string ContinueAttendancePopup			= "ContinueAttendancePopup";
		public const string AttendanceDescriptionPopup		= "AttendanceDescriptionPopup";

		public const string MailAllReceivePopup				= "MailAllReceivePopup";
		public const string MailReceiveItemIcon				= "MailReceiveItemIcon";

		public const string InvenItemIcon					= "InvenItemIcon";
		public const string InvenEquipItemSlot				= "InvenEquipItemSlot";

		public const string ChallengeWindow					= "ChallengeWindow";

		public const string Chatting						= "Chatting";
		public const string ChattingInfoSlot				= "ChattingInfoSlot";

		/// <summary>
		/// GoodsShop package keys come in pairs of a package key and its Item key, except
		/// GoodsShopLimitedPackage, which has no Item key.
		/// </summary>
		public const string GoodsShopEventPackage			= "GoodsShopEventPackage";
		public const string GoodsShopEventPackageItem		= "GoodsShopEventPackageItem";
		public const string GoodsShopLevelupPackage			= "GoodsShopLevelupPackage";
		public const string GoodsShopLevelupPackageItem		= "GoodsShopLevelupPackageItem";
		public const string GoodsShopPremiumPackage			= "GoodsShopPremiumPackage";
		public const string GoodsShopPremiumPackageItem		= "GoodsShopPremiumPackageItem";
		public const string GoodsShopLimitedPackage			= "GoodsShopLimitedPackage";

		/// <summary>
		/// The GoodsShopGachaResult keys and the plain GachaResult keys below are distinct strings,
		/// so each popup and icon pair is selected by its own prefix.
		/// </summary>
		public const string GoodsShopGachaResultPopup		= "GoodsShopGachaResultPopup";
		public const string GoodsShopGachaResultIcon		= "GoodsShopGachaResultIcon";

		public const string GoodsShopReceivePopup			= "GoodsShopReceivePopup";
		public const string GoodsShopReceiveIcon			= "GoodsShopReceiveIcon";

		public const string GachaResultPopup				= "GachaResultPopup";
		public const string GachaResultIcon					= "GachaResultIcon";

		public const string RemainMonthlyPopup				= "RemainMonthlyPopup";

		public const string CharacterSelectAvatarSetSlot	= "CharacterSelectAvatarSetSlot";

		public const string TutorialMainWindow				= "TutorialMainWindow";

		public const string FriendViewWindow				= "FriendViewWindow";
		public const string FriendViewSelectItemInfo		= "FriendViewSelectItemInfo";
		public const string FriendViewEquipItemSlot		= "FriendViewEquipItemSlot";

		/// <summary>
		/// Quest keys; QuestStageNotice is declared separately, below the setting keys.
		/// </summary>
		public const string QuestMainWindow					= "QuestMainWindow";
		public const string QuestRewardItem					= "QuestRewardItem";
		public const string QuestNotice						= "QuestNotice";
		public const string QuestAtlasWindow				= "QuestAtlasWindow";
		public const string QuestAtlasActIcon				= "QuestAtlasActIcon";
		public const string QuestGuideNotice				= "QuestGuideNotice";

		public const string SettingWindow					= "SettingWindow";
		public const string CouponInputWindow				= "CouponInputWindow";

		public const string QuestStageNotice				= "QuestStageNotice";

		public const string ItemAutoEquipmentPopup			= "ItemAutoEquipmentPopup";

		/// <summary>
		/// Matching and party invite keys; MatchingConsentSlot is declared much later, apart from
		/// MatchingConsent.
		/// </summary>
		public const string TranscendenceMatching			= "TranscendenceMatching";
		public const string TranscendenceInviteUserSlot		= "TranscendenceInviteUserSlot";
		public const string TranscendencePartyInvitePopup	= "TranscendencePartyInvitePopup";
		public const string MatchingConsent					= "MatchingConsent";

		/// <summary>
		/// Ranking keys. PvP, transcendence and guild each have their own ranking key and slot
		/// keys, and transcendence has both TranscendenceRankingSlot and
		/// TranscendencePartyRankingSlot.
		/// </summary>
		public const string RankingInfoWindow				= "RankingInfoWindow";
		public const string PlayerVsPlayerRanking			= "PlayerVsPlayerRanking";
		public const string PvPRankingRewardSlot			= "PvPRankingRewardSlot";
		public const string PvPClearResult					= "PvPClearResult";
		public const string PlayerVsPlayerRankingSlot		= "PlayerVsPlayerRankingSlot";
		
		public const string TranscendenceRanking			= "TranscendenceRanking";
		public const string GuildRanking					= "GuildRanking";
		public const string TranscendenceRankingSlot		= "TranscendenceRankingSlot";
		public const string TranscendencePartyRankingSlot	= "TranscendencePartyRankingSlot";
		public const string GuildRankingSlot				= "GuildRankingSlot";
		

		public const string ContinuousBattle				= "ContinuousBattle";

		/// <summary>
		/// Guide category slot keys keep the Catagory spelling in their values.
		/// </summary>
		public const string Guidebook						= "Guidebook";
		public const string GuideMainCatagorySlot			= "GuideMainCatagorySlot";
		public const string GuideSubCatagorySlot			= "GuideSubCatagorySlot";

		/// <summary>
		/// RankUserView keys follow the FriendView set above: a window, an equip item slot and a
		/// select item info key.
		/// </summary>
		public const string RankUserViewWindow				= "RankUserViewWindow";
		public const string RankUserViewEquipItemSlot		= "RankUserViewEquipItemSlot";
		public const string RankUserViewSelectItemInfo		= "RankUserViewSelectItemInfo";

		public const string ToolTip							= "ToolTip";

		public const string AccessTerms						= "AccessTerms";

		public const string ChallengePartyUserMiniInfo		= "ChallengePartyUserMiniInfo";

		/// <summary>
		/// Occupation keys; CharacterRevival sits inside this group, while StageRevival is declared
		/// separately below.
		/// </summary>
		public const string OccupationWarWindow				= "OccupationWarWindow";
		public const string OccupationBattleMatching		= "OccupationBattleMatching";
		public const string OccupationPartyInvitePopup		= "OccupationPartyInvitePopup";
		public const string OccupationInviteUserSlot		= "OccupationInviteUserSlot";

		public const string OccupationGage					= "OccupationGage";
		public const string CharacterRevival				= "CharacterRevival";
		public const string OccupationResult				= "OccupationResult";

		public const string OccupationPlayerInfo			= "OccupationPlayerInfo";

		public const string OccupationRankReward			= "OccupationRankReward";
		public const string OccupationRewardSlot			= "OccupationRewardSlot";

		public const string LevelupFX						= "LevelupFX";

		public const string StageRevival					= "StageRevival";

		public const string StageMissionFailPopup			= "StageMissionFailPopup";

		public const string StageMissionFailInformationSlot	= "StageMissionFailInformationSlot";

		public const string Movie							= "Movie";

		public const string AvatarEnchantResult				= "AvatarEnchantResult";

		public const string MatchingConsentSlot				= "MatchingConsentSlot";

		/// <summary>
		/// Message keys; NoticeMassage, MiniChattingMessageSlot and the InGame keys are separate
		/// from Chatting and ChattingInfoSlot above.
		/// </summary>
		public const string NoticeMassage					= "NoticeMassage";
		public const string MiniChattingMessageSlot			= "MiniChattingMessageSlot";
		public const string InGameChatting					= "InGameChatting";
		public const string InGameChattingSlot				= "InGameChattingSlot";
		public const string InGameMiniChattingMessageSlot	= "InGameMiniChattingMessageSlot";

		public const string CongratulationLeveUp			= "CongratulationLeveUp";
		public const string NoticeMsgInfoSlot				= "NoticeMsgInfoSlot";

		public const string DisplayWorthes					= "DisplayWorthes";

		/// <summary>
		/// GuardianRaid keys pair a stage select with its slot and a team select popup with its
		/// slot.
		/// </summary>
		public const string GuardianRaidStageSelect			= "GuardianRaidStageSelect";
		public const string GuardianRaidStageSlot			= "GuardianRaidStageSlot";

		public const string GuardianRaidTeamSelectPopup			= "GuardianRaidTeamSelectPopup";
		public const string GuardianRaidTeamSelectSlot			= "GuardianRaidTeamSelectSlot";

		/// <summary>
		/// The keys at the end of the class follow no prefix grouping; ServerListPopup and
		/// ServerListSlot sit between the Alchemy keys.
		/// </summary>
		public const string RankingUserNoticeFX				= "RankingUserNoticeFX";
		public const string TitleRegistration				= "TitleRegistration";
		public const string TranscendenceContinuousBattle	= "TranscendenceContinuousBattle";
		public const string LorvitorItemAbiliityChangePopup		= "LorvitorItemAbiliityChangePopup";
		public const string LorvitorItemAbilityChangeResult		= "LorvitorItemAbilityChangeResult";
		public const string AlchemyWindow					= "AlchemyWindow";
		public const string AlchemyInventoryItem 			= "AlchemyInventoryItem";
		public const string ServerListPopup					= "ServerListPopup";
		public const string ServerListSlot					= "ServerListSlot";
		public const string AlchemyInventoryItemSlot		= "AlchemyInventoryItemSlot";
		public const string TransmutationMaterialItemSlot	= "TransmutationMaterialItemSlot";
		public const string AttendanceSpecialEvent			= "AttendanceSpecialEvent";
	}
}
