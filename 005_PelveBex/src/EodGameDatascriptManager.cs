/*
 * Holds the client's game data tables in one MonoBehaviour and fills each one from a resource path
 * under GameData/GameDatascript/. Initialize creates an empty instance of every table. The Load
 * coroutine then fills them one file after another while it moves the loading screen's progress
 * bar forward. LoadFromResources fills only the UI, Setting and Image tables and three text files,
 * and it calls a different method on those tables. Clear empties whichever tables exist, and
 * callers reach each table through a read-only property or through the static Get accessor.
 * Initialize must run first, because Load and LoadFromResources call methods on the fields without
 * checking them for null.
 */
using UnityEngine;
using System.IO;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;

/// <summary>
/// The state shared across methods is the set of table fields plus uiLoading and loadProgress. Only
/// Load and SetLoadingBar touch the last two. Load is a coroutine that pauses between frames, so
/// anything else that runs during those pauses sees tables that are only partly filled: the ones
/// before the current step are loaded and the rest are still empty.
/// </summary>
public class EodGameDatascriptManager : MonoBehaviour
{
	public static class GameObjectName
	{
		public const string Owner = "GameDatascriptManager";
	}
	
	/// <summary>
	/// Resource names that MakeResourcePath joins to ResourcePath to build the path passed to each
	/// table. The string value reaches the table, not the member name. OccupationtStage yields
	/// "OccupationStage" and SkillType yields "SKillType", so a renamed resource is changed in the
	/// value while every caller keeps using the member.
	/// </summary>
	public static class DatascriptFileName
	{
		public const string Action					= "Action";
		public const string ActRewardInfo					= "ActRewardInfo";
		public const string ActClearGradeReward	= "ActClearGradeReward";
		public const string AttendanceReward		= "AttendanceReward";
		public const string Avatar					= "Avatar";
		public const string AvatarSet					= "AvatarSet";
		public const string AvatarUpgrade					= "AvatarUpgrade";
		public const string AvatarEnchantType					= "AvatarEnchantType";
		public const string AlchemyData					= "AlchemyData";
		public const string AlchemyMaterial					= "AlchemyMaterial";
		public const string AlchemyResultItemGroup					= "AlchemyResultItemGroup";
		public const string BanFilterText					= "BanFilterText";
		public const string CameraShake					= "CameraShake";
		public const string Character				= "Character";
		public const string CharacterAnimationTime	= "CharacterAnimationTime";
		public const string ConsumeItem				= "ConsumeItem";
		public const string ConsumeDivision         = "ConsumeDivision";
		public const string ConsumeMap              = "ConsumeMap";
		public const string WeeklyStage				= "WeeklyStage";
		public const string GuardianRaid				= "GuardianRaid";
		public const string GuardianRaidReward		    = "GuardianRaidReward";
		public const string GuildWarReward       = "GuildWarReward";
		public const string GuildWarRanking     = "GuildWarRanking";
		
		public const string Effect					= "Effect";
		public const string EliteStage				= "EliteStage";
		public const string EliteStageReward        = "EliteStageReward";
		/// <summary>
		/// Load reads this table before any other. The loading screen is sent SetImage only after
		/// this point, and LoadFromResources also reads it.
		/// </summary>
		public const string Image					= "Image";
		public const string Item					= "Item";
		public const string ItemUpgrade				= "ItemUpgrade";
		public const string ItemTrans				= "ItemTrans";
		public const string ItemCombine				= "ItemCombine";
		public const string ItemDecompose			= "ItemDecompose";
		public const string InvenExtend				= "InvenExtend";
		public const string ItemSet				    = "ItemSet";
		public const string ItemLorvitorEnchant			= "ItemLorvitorEnchant";
		/// <summary>
		/// Neither Load nor LoadFromResources in this class passes this name to a table.
		/// </summary>
		public const string LoginSceneData			= "LoginSceneData";
		public const string Map						= "Map";
		public const string MapTrigger				= "MapTrigger";
		public const string Monster					= "Monster";
        public const string MonsterSpawn			    = "MonsterSpawn";
        public const string MonsterStandardStatus	= "MonsterStandardStatus";
        public const string OptionGroup			    = "OptionGroup";
        public const string FixedOptionGroup			    = "FixedOptionGroup";
		public const string OptionAttribute			= "OptionAttribute";
		public const string ImmuneOptionGroup			= "ImmuneOptionGroup";
		public const string RemoveOptionGroup			= "RemoveOptionGroup";
        public const string OptionBase				= "OptionBase";
        public const string OptionItemRandom			= "OptionItemRandom";
        public const string OptionParameter			= "OptionParameter";
        public const string RandomOptionChange			= "RandomOptionChange";
		public const string Part					= "Part";
		public const string PlayerBaseStatus					= "PlayerBaseStatus";
		public const string PlayerLevelExperience		= "PlayerLevelExperience";
		public const string CharacterGuardianLevel		= "CharacterGuardianLevel";
		public const string Prefab					= "Prefab";
		public const string Projectile				= "Projectile";
		public const string ProjectileEvent			= "ProjectileEvent";
		public const string PVPRanking				= "PVPRanking";
		public const string PetData					= "PetData";
		public const string PetAbilityStoneData		= "PetAbilityStoneData";
		public const string WeeklyStageReward		= "WeeklyStageReward";

		public const string Servant					= "Servant";	
		public const string ServantLevelUPStatus 		= "ServantLevelUPStatus";
		public const string ServantLevelExperience				= "ServantLevelExperience";
		public const string ServantAchievement	= "ServantAchievement";
		public const string ServantPieceStoreProduct	= "ServantPieceStoreProduct";
		public const string ServerListData			= "ServerListData";
		public const string ServerTagNState			= "ServerTagNState";
		public const string ShopEventPackage			= "ShopEventPackage";
		public const string ShopPackage				= "ShopPackage";
		public const string ShopGacha				= "ShopGacha";
		public const string ShopGachaGradeGroup			= "ShopGachaGradeGroup";
		public const string ShopGachaItemGroup			= "ShopGachaItemGroup";
		public const string ShopGemCharge			= "ShopGemCharge";
		public const string ShopGoldExchange		= "ShopGoldExchange";
		public const string ShopGuild				= "ShopGuild";
		public const string ShopAdmissionBuy		= "ShopAdmissionBuy";
		public const string ShopPremiumPackage			= "ShopPremiumPackage";
		public const string ShopLevelupPackage			= "ShopLevelupPackage";
		public const string Skill					= "Skill";
		public const string SkillType				= "SKillType";
		public const string PassiveSkill				= "PassiveSkill";
        public const string SkillEvent				= "SkillEvent";
        public const string SkillLevelup				= "SkillLevelup";
        public const string SkillLevelUseData			= "SkillLevelUseData";
		public const string SoundClip				= "SoundClip";
		public const string Stage					= "Stage";
		public const string StageArea				= "StageArea";
		public const string StageReward				= "StageReward";
		public const string AddReward				= "AddReward";
		public const string StoryActGroupInfo               = "StoryActGroupInfo";
		public const string StoryCutscene                   = "StoryCutscene";
		public const string StoryDialogue                   = "StoryDialogue";
		/// <summary>
		/// Load reads this name, and LoadFromResources also reads it, through LoadFromResources on
		/// settingTable.
		/// </summary>
		public const string Setting					= "Setting";
		public const string TestUserInfo			= "TestUserInfo";
		/// <summary>
		/// Every Text* name from here to TextTerms is passed to the single textDataTable rather
		/// than to a table of its own. LoadFromResources also reads TextCommon, TextPopup and
		/// TextCdnMsg.
		/// </summary>
		public const string TextAchievementName		= "TextAchievementName";
		public const string TextAchievementDesc		= "TextAchievementDesc";
		public const string TextActRewardName			= "TextActRewardName";
		public const string TextCharacter			= "TextCharacter";
		public const string TextCommon				= "TextCommon";
		public const string TextCraftButton		= "TextCraftButton";
		public const string TextEliteStage				= "TextEliteStage";
		public const string TextEliteStageDescription		= "TextEliteStageDescription";
		public const string TextEliteStageName				= "TextEliteStageName";
		public const string TextGacha				= "TextGacha";
		public const string TextInven				= "TextInven";
		public const string TextItemName			= "TextItemName";
		public const string TextItemDescription		= "TextItemDescription";
		public const string TextAvatarItemName		= "TextAvatarItemName";
		public const string TextMission				= "TextMission";
		public const string TextMonster				= "TextMonster";
		public const string TextNumber				= "TextNumber";
		public const string TextOptionName			= "TextOptionName";
		public const string TextPopup				= "TextPopup";
		public const string TextPost				= "TextPost";
		public const string TextRuneStoneName		= "TextRuneStoneName";
		public const string TextShop				= "TextShop";
		public const string TextServantName			= "TextServantName";
		public const string TextServantDesc			= "TextServantDesc";
		public const string TextSkill				= "TextSkill";
		public const string TextSkillDescription	= "TextSkillDescription";
		public const string TextStage				= "TextStage";
		public const string TextStageDescription	= "TextStageDescription";
		public const string TextStageName			= "TextStageName";
		public const string TextWeeklyStageDesc			= "TextWeeklyStageDesc";
		public const string TextWeeklyStageName			= "TextWeeklyStageName";
		public const string TextTranscendentStage = "TextTranscendentStage";
		public const string TextTranscendentStageDesc = "TextTranscendentStageDesc";
		public const string TextTranscendentStageName = "TextTranscendentStageName";
		public const string TextRiftStage = "TextRiftStage";
		public const string TextRiftStageDesc = "TextRiftStageDesc";
		public const string TextRiftStageName = "TextRiftStageName";
		public const string TextOptionParameter = "TextOptionParameter";
		public const string TextItemSet				    = "TextItemSet";
		public const string TextServantInven			= "TextServantInven";
		public const string TextActGroupInfo = "TextActGroupInfo";
		public const string TextStoryCutscene = "TextStoryCutscene";
		public const string TextStoryDialogue = "TextStoryDialogue";
		public const string TextCharacterName					= "TextCharacterName";
		public const string TextRandomToolTip = "TextRandomToolTip";
		public const string TextTutorialDialogue = "TextTutorialDialogue";
		public const string TextQuestTitle				    = "TextQuestTitle";
		public const string TextQuestData					= "TextQuestData";
		public const string TextQuestDialogue	 	 		= "TextQuestDialogue";
		public const string TextQuestTitleDescription		= "TextQuestTitleDescription";
		public const string TextGuild						= "TextGuild";
		public const string TextPVP					        = "TextPVP";
		public const string TextCdnMsg					    = "TextCdnMsg";
		public const string TextGuideMainCatagory			= "TextGuideMainCatagory";
		public const string TextGuideSubCatagory			= "TextGuideSubCatagory";
		public const string TextGuideDescription			= "TextGuideDescription";
		public const string TextTooltip			            = "TextTooltip";
		public const string TextOccupationStageName     = "TextOccupationStageName";
		public const string TextOccupationReward        = "TextOccupationReward";
		public const string TextTerms					    = "TextTerms";


		public const string Town					= "Town";
		public const string RiftStage				= "RiftStage";
		public const string RiftStageReward			= "RiftStageReward";
        public const string RuneOptionGroup			= "RuneOptionGroup";
        public const string TranscendentStage 		= "TranscendentStage";
        public const string TranscendentStageReward	= "TranscendentStageReward";
		public const string OccupationtStage		= "OccupationStage";
		public const string OccupationtReward		= "OccupationReward";
		public const string OccupationtSkillSetting = "OccupationtSkillSetting";
		public const string GuardianStone			= "GuardianStone";
		public const string Bombbit					= "Bombbit";
		public const string GuardianStoneImmuneOptGroup	= "GuardianStoneImmuneOptGroup";
		public const string GuardianStoneRemoveOptionGroup	= "GuardianStoneRemoveOptionGroup";
		public const string GDStoneUpgrade			= "GDStoneUpgrade";
		/// <summary>
		/// LoadFromResources reads this one first, before Setting, the three text files and Image.
		/// </summary>
		public const string UI						= "UI";
		public const string DefaultValue            = "DefaultValue";
		public const string Mission					= "Mission";
		public const string Achievement				= "Achievement";
        public const string MainAI					= "MainAI";
		public const string ApplyAI					= "ApplyAI";
        public const string TutorialData				    = "TutorialData";
        public const string TutorialDialogue				= "TutorialDialogue";
        public const string TooltipTutorialData             = "TooltipTutorialData";
        public const string QuestTitleInfo				    = "QuestTitleInfo";
		public const string QuestData						= "QuestData";
		public const string QuestDialogue			 		= "QuestDialogue";
		public const string GuildLevelExperience			= "GuildLevelExperience";
		public const string GuildSkill				        = "GuildSkill";
		public const string GuildShop				        = "GuildShop";
		public const string GuildMark				        = "GuildMark";
		public const string GuideMainData				    = "GuideMainData";
		public const string GuideSubData				    = "GuideSubData";
		
		public const string CraftItem				    = "CraftItem";
		public const string CraftMaterial				= "CraftMaterial";
		public const string WeaponGradeEffect			= "WeaponGradeEffect";

		public const string AttendanceEventGroup = "AttendanceEventGroup";
		public const string AttendanceEvent = "AttendanceEvent";
	}

	/// <summary>
	/// Base folder for every datascript path. The trailing slash means Path.Combine appends the
	/// name directly, so Item becomes "GameData/GameDatascript/Item". The path carries no file
	/// extension.
	/// </summary>
	public const string ResourcePath = "GameData/GameDatascript/";

    #region Datascript
    /// <summary>
    /// Each table field stays null until Initialize assigns a new instance. Load then fills it from
    /// the DatascriptFileName entry that has the matching name, and the property of the same name
    /// in the Get region returns it. Clear only empties the instance and never sets the field back
    /// to null, so the same objects are reused on a later Load.
    /// </summary>
    private ActionTable actionTable;

	private ActRewardInfoTable actRewardInfoTable;

	private ActClearGradeRewardTable actClearGradeRewardTable;

    private AttendanceRewardTable attendanceRewardTable;

    private AvatarTable avatarTable;

	private AvatarSetTable avatarSetTable;
	private AvatarUpgradeTable avatarUpgradeTable;
	private AvatarEnchantTypeTable avatarEnchantTypeTable;

	private AlchemyDataTable alchemyDataTable;
	private AlchemyMaterialTable alchemyMaterialTable;
	private AlchemyResultItemGroupTable alchemyResultItemGroupTable;
	
	/// <summary>
	/// Read during the same frame as the three Alchemy tables, with no progress step between them.
	/// </summary>
	private BanFilterTextTable		banFilterTextTable;

	private CameraShakeTable		cameraShakeTable;

    private CharacterTable		characterTable;

    private CharacterAnimationTimeTable		characterAnimationTimeTable;

    private ConsumeItemTable		consumeItemTable;

	private ConsumeDivisionTable          consumeDivisionTable;
	private ConsumeMapTable               consumeMapTable;

	private WeeklyStageTable  weeklyStageTable;
	private GuardianRaidTable   guardianRaidTable; 
	private GuardianRaidRewardTable 	guardianRaidRewardTable;
	private WeeklyStageRewardTable 		weeklyStageRewardTable;
	private GuildWarRewardTable guildWarRewardTable;
	private GuildWarRankingTable guildWarRankingTable;

	private EffectTable		effectTable;
	private EliteStageTable    eliteStageTable;
    private EliteStageRewardTable   eliteStageRewardTable;

	private ImageTable		imageTable;

    private ItemTable		itemTable;

    private ItemUpgradeTable       itemUpgradeTable;
    private ItemTransTable         itemTransTable;
    private ItemCombineTable       itemCombineTable;
    private ItemDecomposeTable     itemDecomposeTable;

    private InvenExtendTable       invenExtendTable;
    private ItemSetTable           itemSetTable;
    private ItemLorvitorEnchantTable    itemLorvitorEnchantTable;

    private MapTable                    mapTable;
    private MapTriggerTable             mapTriggerTable;
    
	private MonsterTable		monsterTable;

	private MonsterSpawnTable monsterSpawnTable;

    private MonsterStandardStatusTable monsterStandardStatusTable;
	
	private OptionAttributeTable    optionAttributeTable;
	private ImmuneOptionGroupTable   immuneOptionGroupTable;
	private RemoveOptionGroupTable   removeOptionGroupTable;
	private OptionBaseTable optionBaseTable;
    private OptionGroupTable optionGroupTable;
	private FixedOptionGroupTable fixedOptionGroupTable;
    private OptionItemRandomTable   optionItemRandomTable;
    private OptionParameterTable    optionParameterTable;
    private RandomOptionChangeTable randomOptionChangeTable;

    private RuneOptionGroupTable    runeOptionGroupTable;

    private PartTable partTable;

    private PlayerBaseStatusTable 	playerBaseStatusTable;

    private PlayerLevelExperienceTable  playerLevelExperienceTable;
	private CharacterGuardianLevelTable characterGuardianLevelTable;
    
	private PrefabTable		prefabTable;

	private ProjectileTable   projectileTable;
	private ProjectileEventTable projectileEventTable;

	private PVPRankingTable pvpRankingTable;

	private ServantTable servantTable;
	private ServantLevelUPStatusTable servantLevelUPStatusTable;
	private ServantLevelExperienceTable servantLevelExperienceTable;

	private ServantAchievementTable servantAchievementTable;

	private ServantPieceStoreProductTable servantPieceStoreProductTable;

	private ServerListDataTable serverListDataTable;
	private ServerTagNStateTable serverTagNStateTable;
	private ShopEventPackageTable shopEventPackageTable;
	private ShopPackageTable    shopPackageTable;
	private ShopGachaTable             shopGachaTable;
	private ShopGachaGradeGroupTable   shopGachaGradeGroupTable;
	private ShopGachaItemGroupTable    shopGachaItemGroupTable;
	private ShopGemChargeTable  shopGemChargeTable;
	private ShopGoldExchangeTable shopGoldExchangeTable;

	private ShopGuildTable shopGuildTable;

	private ShopAdmissionBuyTable shopAdmissionBuyTable;

	private ShopPremiumPackageTable shopPremiumPackageTable;

	private ShopLevelupPackageTable shopLevelupPackageTable;

    private SkillTable	skillTable;

    private SkillTypeTable	skillTypeTable;
    private PassiveSkillTable	passiveSkillTable;

    private SkillEventTable skillEventTable;
    private SkillLevelupTable skillLevelupTable;
    private SkillLevelUseDataTable  skillLevelUseDataTable;

    private SoundClipTable		soundClipTable;

    private StageTable		stageTable;
	private StageAreaTable stageAreaTable;
	private StageRewardTable stageRewardTable;
	private StoryActGroupInfoTable storyActGroupInfoTable;
	private StoryCutsceneTable storyCutsceneTable;
	private StoryDialogueTable storyDialogueTable;

	private SettingTable settingTable;

    private TestUserInfoTable		testUserInfoTable;
    /// <summary>
    /// A single table that receives all 60 Text* files in turn. Load hands each file to it one
    /// after another, so whatever it keeps from earlier files when a later file is loaded depends
    /// on TextDataTable itself.
    /// </summary>
    private TextDataTable			textDataTable;

    private TownTable               townTable;
    private RiftStageTable          riftStageTable;
    private AddRewardTable          addRewardTable;
	private RiftStageRewardTable    riftStageRewardTable;
	private TranscendentStageTable transcendentStageTable;
	private TranscendentStageRewardTable transcendentStageRewardTable;
	private OccupationtStageTable occupationtStageTable;
	private OccupationtRewardTable occupationtRewardTable;

	/// <summary>
	/// The property that exposes this field is GuardianStoneTable, and Initialize fills it with a
	/// GuardianStoneTable instance.
	/// </summary>
	private GuardianStoneTable guardinaStoneTable;

	private GuardianStoneImmuneOptGroupTable guardianStoneImmuneOptGroupTable;
	private GuardianStoneRemoveOptionGroupTable guardianStoneRemoveOptionGroupTable;
	private GDStoneUpgradeTable               gdStoneUpgradeTable;
    private BombbitTable                     bombbitTable;
    /// <summary>
    /// The namespace-qualified type name makes this resolve to the datascript UITable rather than
    /// to any other visible type with the same simple name. The property at the end of the class
    /// and Initialize use the same qualification.
    /// </summary>
    private PelveBex.EvilOfDarkness.GameDatascript.UITable		uiTable;
    
    private DefaultValueTable defaultValueTable;
    private MissionTable missionTable;
    private AchievementTable achievementTable;
    private MainAITable mainAITable;
    private ApplyAITable applyAITable;
    private TutorialDataTable tutorialDataTable;
    private TutorialDialogueTable tutorialDialogueTable;
    private TooltipTutorialDataTable tooltipTutorialDataTable;
    private QuestTitleInfoTable questTitleInfoTable;
    private QuestDataTable questDataTable;
    private QuestDialogueTable questDialogueTable;
    private GuildLevelExperienceTable guildLevelExperienceTable;
    private GuildSkillTable guildSkillTable;
    private GuildShopTable guildShopTable;
    private GuildMarkTable guildMarkTable;
    private GuideMainDataTable guideMainDataTable;
    private GuideSubDataTable  guideSubDataTable;
    private CraftItemTable craftItemTable;
    private CraftMaterialTable craftMaterialTable;
    private WeaponGradeEffectTable		weaponGradeEffectTable;

	private AttendanceEventGroupTable attendanceEventGroupTable;
	private AttendanceEventTable attendanceEventTable;
    #endregion Datascript


    /// <summary>
    /// Loading screen found at the start of Load and reused by SetLoadingBar. It can be null, or a
    /// destroyed Unity object, and both methods test it with Unity's implicit bool, which is false
    /// in either case.
    /// </summary>
    EodUILoading uiLoading;
	/// <summary>
	/// Fraction shown on the loading bar. Load resets it to 0 and SetLoadingBar raises it, never
	/// past 0.99.
	/// </summary>
	float loadProgress = 0f;

	/// <summary>
	/// Static accessor that reaches this manager through EodGameManager.Get.GameDatascriptManager
	/// instead of through a static field here. It returns whatever instance the game manager holds,
	/// so it only works once that manager exists and has this component assigned.
	/// </summary>
	public static EodGameDatascriptManager Get { get { return EodGameManager.Get.GameDatascriptManager; } }

    /// <summary>
    /// Empties every table that has been created. Each field is null-checked first, so calling this
    /// before Initialize just skips the missing tables. The fields keep their references
    /// afterwards, so Load can refill the same instances without another Initialize.
    /// </summary>
    public void Clear()
	{
		// The order here differs from Load's order and from the field order; each Clear call is
		// independent of the others in this method.
		if(actionTable != null)			actionTable.Clear();
		if(actRewardInfoTable != null)			actRewardInfoTable.Clear();
		if(actClearGradeRewardTable != null)			actClearGradeRewardTable.Clear();
		if(attendanceRewardTable != null)    attendanceRewardTable.Clear();
		if(avatarTable != null)			avatarTable.Clear();
		if(avatarSetTable != null)			avatarSetTable.Clear();
		if(avatarUpgradeTable != null)			avatarUpgradeTable.Clear();
		if(avatarEnchantTypeTable != null)			avatarEnchantTypeTable.Clear();
		if (alchemyDataTable != null) alchemyDataTable.Clear();
		if (alchemyMaterialTable != null) alchemyMaterialTable.Clear();
		if (alchemyResultItemGroupTable != null) alchemyResultItemGroupTable.Clear();
		if(banFilterTextTable != null) banFilterTextTable.Clear();
		if(cameraShakeTable != null)			cameraShakeTable.Clear();
		if(characterTable != null)			characterTable.Clear();
		if(characterAnimationTimeTable != null)    characterAnimationTimeTable.Clear();
		if(consumeItemTable != null)			consumeItemTable.Clear();
		if(consumeDivisionTable != null)            consumeDivisionTable.Clear();
		if(consumeMapTable != null)                 consumeMapTable.Clear();
		
		// addRewardTable is cleared here among the stage tables, while Load reads it after the
		// Consume tables.
		if(addRewardTable != null)        addRewardTable.Clear();
		if (weeklyStageTable != null)			weeklyStageTable.Clear();
		if(weeklyStageRewardTable != null)    	weeklyStageRewardTable.Clear();
		if(guardianRaidTable != null)			guardianRaidTable.Clear();
		if(guardianRaidRewardTable != null)		guardianRaidRewardTable.Clear();

		if(effectTable != null)			effectTable.Clear();
		if(eliteStageTable != null)			eliteStageTable.Clear();
		if(eliteStageRewardTable != null)    eliteStageRewardTable.Clear();

		if(imageTable != null)			imageTable.Clear();
		if(itemTable != null)			itemTable.Clear();
		if(itemUpgradeTable != null)            itemUpgradeTable.Clear();
		if(itemTransTable != null)              itemTransTable.Clear();		
		if(itemCombineTable != null)            itemCombineTable.Clear();
		if(itemDecomposeTable != null)          itemDecomposeTable.Clear();
		if(invenExtendTable != null)            invenExtendTable.Clear();
		if(itemSetTable != null)				itemSetTable.Clear();
		if(itemLorvitorEnchantTable != null)			itemLorvitorEnchantTable.Clear();
		if(mapTable != null)                    mapTable.Clear();
		if(mapTriggerTable != null)             mapTriggerTable.Clear();
		if(monsterTable != null)			monsterTable.Clear();
		if(monsterSpawnTable != null)			monsterSpawnTable.Clear();
		if(monsterStandardStatusTable != null)     monsterStandardStatusTable.Clear();
		if(optionAttributeTable != null)		optionAttributeTable.Clear();
		if(immuneOptionGroupTable != null)		immuneOptionGroupTable.Clear();
		if(removeOptionGroupTable != null)		removeOptionGroupTable.Clear();
		if(optionBaseTable != null)             optionBaseTable.Clear();
		if(optionGroupTable != null)            optionGroupTable.Clear();
		if(fixedOptionGroupTable != null)		fixedOptionGroupTable.Clear();
		if(optionItemRandomTable != null)       optionItemRandomTable.Clear();
		if(optionParameterTable != null)        optionParameterTable.Clear();
		if(randomOptionChangeTable != null)     randomOptionChangeTable.Clear();
		if(runeOptionGroupTable != null)        runeOptionGroupTable.Clear();
		if(partTable != null)                   partTable.Clear();
		if(playerBaseStatusTable != null)       playerBaseStatusTable.Clear();
		if(playerLevelExperienceTable != null)  playerLevelExperienceTable.Clear();
		if(characterGuardianLevelTable != null)  characterGuardianLevelTable.Clear();
		
		if(prefabTable != null)			prefabTable.Clear();
		if(projectileTable != null)     projectileTable.Clear();
		if(projectileEventTable != null)        projectileEventTable.Clear();
		if(pvpRankingTable != null)				pvpRankingTable.Clear();
		if(servantTable != null)			servantTable.Clear();
		if(servantLevelUPStatusTable != null)		servantLevelUPStatusTable.Clear();
		if(servantLevelExperienceTable != null)		servantLevelExperienceTable.Clear();
		if(servantAchievementTable != null)		servantAchievementTable.Clear();
		if(servantPieceStoreProductTable != null)	servantPieceStoreProductTable.Clear();
		if(serverListDataTable != null)			serverListDataTable.Clear();
		if(serverTagNStateTable != null)            serverTagNStateTable.Clear();
		if(shopEventPackageTable != null)		shopEventPackageTable.Clear();
		if(shopPackageTable != null)            shopPackageTable.Clear();
		if(shopGachaTable != null)              shopGachaTable.Clear();
		if(shopGachaGradeGroupTable != null)    shopGachaGradeGroupTable.Clear();
		if(shopGachaItemGroupTable != null)     shopGachaItemGroupTable.Clear();
		if(shopGemChargeTable != null)          shopGemChargeTable.Clear();
		if(shopGoldExchangeTable != null)       shopGoldExchangeTable.Clear();
		if(shopGuildTable != null)				shopGuildTable.Clear();
		if(shopAdmissionBuyTable != null)		shopAdmissionBuyTable.Clear();
		if(shopPremiumPackageTable != null)		shopPremiumPackageTable.Clear();
		if(shopLevelupPackageTable != null)		shopLevelupPackageTable.Clear();
		if(skillTable != null)					skillTable.Clear();
		if(skillTypeTable != null)				skillTypeTable.Clear();
		if(passiveSkillTable != null)			passiveSkillTable.Clear();
		if(skillEventTable != null)             skillEventTable.Clear();
		if(skillLevelupTable != null)           skillLevelupTable.Clear();
		if(skillLevelUseDataTable != null)      skillLevelUseDataTable.Clear();
		if(soundClipTable != null)              soundClipTable.Clear();
		if(stageTable != null)                  stageTable.Clear();
		if(stageRewardTable != null)            stageRewardTable.Clear();
		if(stageAreaTable != null)              stageAreaTable.Clear();
		if(storyActGroupInfoTable != null)      storyActGroupInfoTable.Clear();
		if(storyCutsceneTable != null)          storyCutsceneTable.Clear();
		// settingTable is cleared between the two story tables. Both Load and LoadFromResources
		// refill it.
		if(settingTable != null)                settingTable.Clear();
		if(storyDialogueTable != null)          storyDialogueTable.Clear();
		if(testUserInfoTable != null)		    testUserInfoTable.Clear();
		// textDataTable is cleared once, which covers all 60 Text* files that Load poured into it.
		if(textDataTable != null)			    textDataTable.Clear();
		if(townTable != null)                   townTable.Clear();
		if(riftStageTable != null)              riftStageTable.Clear();
		if(riftStageRewardTable != null)        riftStageRewardTable.Clear();
		if(transcendentStageTable != null)      transcendentStageTable.Clear();
		if(transcendentStageRewardTable != null)		transcendentStageRewardTable.Clear();
		if(occupationtStageTable != null)		occupationtStageTable.Clear();
		if(occupationtRewardTable != null)		occupationtRewardTable.Clear();
		if(craftItemTable != null)				craftItemTable.Clear();
		if(craftMaterialTable != null)			craftMaterialTable.Clear();
		if(weaponGradeEffectTable != null)		weaponGradeEffectTable.Clear();

		if(guardinaStoneTable != null)		    guardinaStoneTable.Clear();
		if(bombbitTable != null)				bombbitTable.Clear();
		if(guardianStoneImmuneOptGroupTable != null)	    guardianStoneImmuneOptGroupTable.Clear();
		if(guardianStoneRemoveOptionGroupTable != null)	    guardianStoneRemoveOptionGroupTable.Clear();
		if(gdStoneUpgradeTable != null)			gdStoneUpgradeTable.Clear();
		// uiTable is also filled by LoadFromResources, so clearing it removes data that a
		// LoadFromResources call may have loaded rather than Load.
		if(uiTable != null)					    uiTable.Clear();
		if(defaultValueTable != null)			defaultValueTable.Clear();
		if(missionTable != null)				missionTable.Clear();
		if(achievementTable != null)				achievementTable.Clear();
		if(mainAITable != null)				    mainAITable.Clear();
		if(applyAITable != null)				applyAITable.Clear();
		if(tutorialDataTable != null)				tutorialDataTable.Clear();
		if(tutorialDialogueTable != null)			tutorialDialogueTable.Clear();
		if(tooltipTutorialDataTable != null)		tooltipTutorialDataTable.Clear();
		if(questTitleInfoTable != null)				questTitleInfoTable.Clear();		
		if(questDataTable != null)				    questDataTable.Clear();		
		// This line reads through the QuestDialogueTable property, which returns the
		// questDialogueTable field, so it acts on the same instance as the other lines would.
		if(QuestDialogueTable != null)				QuestDialogueTable.Clear();		
		if(guildLevelExperienceTable != null)		guildLevelExperienceTable.Clear();		
		if(guildSkillTable != null)		            guildSkillTable.Clear();		
		if(guildShopTable != null)		            guildShopTable.Clear();		
		if(guildMarkTable != null)		            guildMarkTable.Clear();		
		if(guideMainDataTable != null)		        guideMainDataTable.Clear();		
		if(guideSubDataTable != null)		        guideSubDataTable.Clear();		
		
		// Ranking is cleared before Reward here, the same order in which Load reads them.
		if(guildWarRankingTable != null)		    guildWarRankingTable.Clear();		
		if(guildWarRewardTable != null)		        guildWarRewardTable.Clear();		

		// Group is cleared before its events, matching the order Load uses at its end.
		if (attendanceEventGroupTable != null) attendanceEventGroupTable.Clear();
		if (attendanceEventTable != null) attendanceEventTable.Clear();
	}

	/// <summary>
	/// Coroutine that fills every table in a fixed order and moves the loading bar forward between
	/// groups. A caller must run it through StartCoroutine and, to wait for it, yield on the
	/// result; calling Load() alone only builds the iterator and loads nothing. Several tables are
	/// loaded back to back with no yield between them, so they share one frame. If a table's Load
	/// throws, the coroutine stops there: the later tables stay unloaded and the bar keeps its last
	/// value.
	/// </summary>
	public IEnumerator Load()
	{
		// A single path variable is reassigned before each table load.
		string filePath = string.Empty;

		// Resetting the progress here makes a second run of Load start the bar from zero instead
		// of from the previous run's last value.
		loadProgress = 0f;
		// The as cast gives null when no unit named Movie exists or when it is not an EodMovieUI.
		// That null is what later selects between SetBackground(false) and sending SetImage.
		var movieUI = EodUIManager.Get.GetUIUnit("Movie") as EodMovieUI;

        // This direct cast throws InvalidCastException if the unit named Loading is some other
        // type. A null result passes through and is caught by the check below.
        uiLoading = (EodUILoading)EodUIManager.Get.GetUIUnit("Loading");
        // Unity's implicit bool is false for both null and destroyed objects. Without the loading
        // screen, the tables still load and only the progress display is skipped.
        if (uiLoading)
        {
            uiLoading.SetVisible(true);
            uiLoading.SetProgress(0f);
			// When a movie UI exists, the loading screen's own background is switched off,
			// presumably so the movie stays visible behind the progress bar.
			if(movieUI != null)
				uiLoading.SetBackground(false);
            // Waits one frame so the now visible loading screen, with its bar at 0, can be drawn
            // before the first table load starts.
            yield return null;
		}


        // Image is read first, ahead of every other table.
        filePath = MakeResourcePath(DatascriptFileName.Image);
        imageTable.Load(filePath);
        // Each SetLoadingBar(0.01f) adds 0.01 to the bar and waits one frame, because Load yields
        // on the nested coroutine until it finishes. For example, after three such steps the bar
        // reads 0.03.
        yield return StartCoroutine(SetLoadingBar(0.01f));

		// Runs only when there is a loading screen and no movie UI, which is the opposite case
		// from the SetBackground(false) call above. SendMessage invokes a method named SetImage on
		// each component of the loading screen's GameObject, and it comes after the Image table
		// has been read.
		if (uiLoading && movieUI == null)
			uiLoading.SendMessage("SetImage");

		filePath = MakeResourcePath(DatascriptFileName.Action);
        actionTable.Load(filePath);
        yield return StartCoroutine(SetLoadingBar(0.01f));

		filePath = MakeResourcePath(DatascriptFileName.ActRewardInfo);
		actRewardInfoTable.Load(filePath);
		yield return StartCoroutine(SetLoadingBar(0.01f));

		filePath = MakeResourcePath(DatascriptFileName.ActClearGradeReward);
		actClearGradeRewardTable.Load(filePath);
		yield return StartCoroutine(SetLoadingBar(0.01f));

		filePath = MakeResourcePath(DatascriptFileName.AttendanceReward);
		attendanceRewardTable.Load(filePath);
		yield return StartCoroutine(SetLoadingBar(0.01f));

		// The four Avatar tables load back to back in one frame with no progress step between
		// them, so the bar advances only once for all four.
		filePath = MakeResourcePath(DatascriptFileName.Avatar);
        avatarTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.AvatarSet);
		avatarSetTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.AvatarUpgrade);
		avatarUpgradeTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.AvatarEnchantType);
		avatarEnchantTypeTable.Load(filePath);

		// A single 0.01 step covers the three Alchemy tables and BanFilterText that follow.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.AlchemyData);
		alchemyDataTable.Load(filePath);
		filePath = MakeResourcePath(DatascriptFileName.AlchemyMaterial);
		alchemyMaterialTable.Load(filePath);
		filePath = MakeResourcePath(DatascriptFileName.AlchemyResultItemGroup);
		alchemyResultItemGroupTable.Load(filePath);
		filePath = MakeResourcePath(DatascriptFileName.BanFilterText);
		banFilterTextTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.CameraShake);
		cameraShakeTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Character);
        characterTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.CharacterAnimationTime);
        characterAnimationTimeTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
		// ConsumeItem, ConsumeDivision and ConsumeMap are read together in one frame after one
		// step.
		filePath = MakeResourcePath(DatascriptFileName.ConsumeItem);
        consumeItemTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.ConsumeDivision);
        consumeDivisionTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.ConsumeMap);
        consumeMapTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		// AddReward gets its own step, unlike its place in Initialize and Clear, where it sits
		// among the stage and rift tables.
		filePath = MakeResourcePath(DatascriptFileName.AddReward);
		addRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.WeeklyStage);
		weeklyStageTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.WeeklyStageReward);
		weeklyStageRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuardianRaid);
		guardianRaidTable.Load(filePath);
		
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuardianRaidReward);
		guardianRaidRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Effect);
		effectTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.EliteStage);
		eliteStageTable.Load(filePath);
		
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.EliteStageReward);
		eliteStageRewardTable.Load(filePath);
		
		yield return StartCoroutine(SetLoadingBar(0.01f));
		// Item is read after Effect and the EliteStage pair and before its upgrade, trans, combine
		// and decompose tables. Within a single Load run, that order is the only guarantee of what
		// is already filled when each table loads.
		filePath = MakeResourcePath(DatascriptFileName.Item);
		itemTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemUpgrade);
		itemUpgradeTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemTrans);
		itemTransTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemCombine);
		itemCombineTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemDecompose);
		itemDecomposeTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.InvenExtend);
		invenExtendTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemSet);
		// This line loads through the ItemSetTable property, which returns the itemSetTable field,
		// so the data lands in the same instance that Clear and the getter use.
		ItemSetTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ItemLorvitorEnchant);
		itemLorvitorEnchantTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Map);
		mapTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.MapTrigger);
		mapTriggerTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Monster);
		monsterTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.MonsterSpawn);
		monsterSpawnTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.MonsterStandardStatus);
		monsterStandardStatusTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.OptionGroup);
		// This line also goes through the property. The same holds for OptionAttributeTable,
		// ImmuneOptionGroupTable and RemoveOptionGroupTable just below: each property returns its
		// matching field.
		OptionGroupTable.Load(filePath);
		
        yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.FixedOptionGroup);
        fixedOptionGroupTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.OptionAttribute);
		OptionAttributeTable.Load(filePath);


		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ImmuneOptionGroup);
		ImmuneOptionGroupTable.Load(filePath);


		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.RemoveOptionGroup);
		RemoveOptionGroupTable.Load(filePath);


		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.OptionBase);
        optionBaseTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.OptionItemRandom);
        optionItemRandomTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.OptionParameter);
        optionParameterTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.RandomOptionChange);
        randomOptionChangeTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.RuneOptionGroup);
        runeOptionGroupTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.Part);
        partTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.PlayerBaseStatus);
        playerBaseStatusTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.PlayerLevelExperience);
        playerLevelExperienceTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.CharacterGuardianLevel);
		characterGuardianLevelTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Prefab);
        prefabTable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Projectile);
        projectileTable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ProjectileEvent);
        projectileEventTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.PVPRanking);
		pvpRankingTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		// The five Servant tables load in one frame after one step, and the next step comes only
		// after ServantPieceStoreProduct.
		filePath = MakeResourcePath(DatascriptFileName.Servant);
		servantTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ServantLevelUPStatus);
		servantLevelUPStatusTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ServantLevelExperience);
		servantLevelExperienceTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ServantAchievement);
		servantAchievementTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ServantPieceStoreProduct);
		servantPieceStoreProductTable.Load(filePath);

		// This step covers the next 13 loads, ServerListData, ServerTagNState and eleven Shop
		// tables, which all run in one frame with no yield between them.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		
		filePath = MakeResourcePath(DatascriptFileName.ServerListData);
		serverListDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ServerTagNState);
		serverTagNStateTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopEventPackage);
		shopEventPackageTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopPackage);
		shopPackageTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopGacha);
		shopGachaTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopGachaGradeGroup);
		shopGachaGradeGroupTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopGachaItemGroup);
		shopGachaItemGroupTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopGemCharge);
		shopGemChargeTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopGoldExchange);
		shopGoldExchangeTable.Load(filePath);
		
		filePath = MakeResourcePath(DatascriptFileName.ShopGuild);
		shopGuildTable.Load(filePath);
		
		filePath = MakeResourcePath(DatascriptFileName.ShopAdmissionBuy);
		shopAdmissionBuyTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopPremiumPackage);
		shopPremiumPackageTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.ShopLevelupPackage);
		shopLevelupPackageTable.Load(filePath);

        // From Skill on, most tables again get a step of their own, one frame per table.
        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.Skill);
        skillTable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.SkillType);
        skillTypeTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.PassiveSkill);
        passiveSkillTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.SkillEvent);
        skillEventTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.SkillLevelup);
        skillLevelupTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
        filePath = MakeResourcePath(DatascriptFileName.SkillLevelUseData);
        skillLevelUseDataTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.SoundClip);
		soundClipTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Stage);
		stageTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.StageArea);
		stageAreaTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.StageReward);
		stageRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		// StoryActGroupInfo, StoryCutscene and StoryDialogue load in one frame after one step.
		filePath = MakeResourcePath(DatascriptFileName.StoryActGroupInfo);
		storyActGroupInfoTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.StoryCutscene);
		storyCutsceneTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.StoryDialogue);
		storyDialogueTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Setting);
		settingTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TestUserInfo);
		testUserInfoTable.Load(filePath);

		// Text
		yield return StartCoroutine(SetLoadingBar(0.01f));
        // All 60 Text* files go into textDataTable in this one frame after a single 0.01 step, so
        // this stretch can take noticeably longer than one step's worth of bar movement suggests.
        filePath = MakeResourcePath(DatascriptFileName.TextAchievementName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextAchievementDesc);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextActRewardName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextCharacter);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextCommon);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextCraftButton);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextEliteStage);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextEliteStageDescription);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextEliteStageName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextGacha);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextInven);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextItemName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextItemDescription);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextAvatarItemName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextMission);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextMonster);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextNumber);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextOptionName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextPopup);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextPost);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextRuneStoneName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextServantName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextServantDesc);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextShop);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextSkill);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextSkillDescription);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextStage);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextStageDescription);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextStageName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextWeeklyStageDesc);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextWeeklyStageName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextTranscendentStage);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextTranscendentStageDesc);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextTranscendentStageName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextRiftStage);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextRiftStageDesc);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextRiftStageName);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextOptionParameter);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextItemSet);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextServantInven);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextActGroupInfo);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextStoryCutscene);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextStoryDialogue);
        textDataTable.Load(filePath);

		// From TextCharacterName to TextTerms, every file also goes to the same textDataTable.
		filePath = MakeResourcePath(DatascriptFileName.TextCharacterName);
		textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextRandomToolTip);
		textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextTutorialDialogue);
		textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextQuestTitle);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextQuestData);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextQuestDialogue);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextQuestTitleDescription);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextGuild);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextPVP);
        textDataTable.Load(filePath);

        filePath = MakeResourcePath(DatascriptFileName.TextCdnMsg);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextGuideMainCatagory);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextGuideSubCatagory);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextGuideDescription);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextTooltip);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextOccupationStageName);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextOccupationReward);
        textDataTable.Load(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextTerms);
        textDataTable.Load(filePath);

		
		
		// Back to one step per table, from Town through Mission, Achievement and the AI, tutorial,
		// quest and guild tables.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Town);
		townTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.RiftStage);
		riftStageTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.RiftStageReward);
		riftStageRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TranscendentStage);
		transcendentStageTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TranscendentStageReward);
		transcendentStageRewardTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.OccupationtStage);
		occupationtStageTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.OccupationtReward);
		occupationtRewardTable.Load(filePath);

		// guardinaStoneTable is the field behind the GuardianStoneTable property.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuardianStone);
		guardinaStoneTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Bombbit);
		bombbitTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuardianStoneImmuneOptGroup);
		guardianStoneImmuneOptGroupTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuardianStoneRemoveOptionGroup);
		guardianStoneRemoveOptionGroupTable.Load(filePath);

        yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GDStoneUpgrade);
		gdStoneUpgradeTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		// Load reads UI here near the end, while LoadFromResources reads it first. Either call
		// fills the same uiTable instance.
		filePath = MakeResourcePath(DatascriptFileName.UI);
		uiTable.Load(filePath);


		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.DefaultValue);
		defaultValueTable.Load(filePath);
	
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Mission);
		missionTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.Achievement);
		achievementTable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.MainAI);
		mainAITable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.ApplyAI);
		applyAITable.Load(filePath);
        
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TutorialData);
		tutorialDataTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TutorialDialogue);
		tutorialDialogueTable.Load(filePath);
		
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.TooltipTutorialData);
		tooltipTutorialDataTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.QuestTitleInfo);
		questTitleInfoTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.QuestData);
		questDataTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.QuestDialogue);
		questDialogueTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuildLevelExperience);
		guildLevelExperienceTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		// GuildSkill, GuildShop and GuildMark each follow their own step, with nothing between a
		// step and its load.
		filePath = MakeResourcePath(DatascriptFileName.GuildSkill);
		guildSkillTable.Load(filePath);
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuildShop);
		guildShopTable.Load(filePath);
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuildMark);
		guildMarkTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.GuideMainData);
		guideMainDataTable.Load(filePath);
		// This step comes after GuideMainData and before GuideSubData, so the two guide tables
		// load in separate frames.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		
		filePath = MakeResourcePath(DatascriptFileName.GuideSubData);
		guideSubDataTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.CraftItem);
		craftItemTable.Load(filePath);

		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.CraftMaterial);
		craftMaterialTable.Load(filePath);
		
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.WeaponGradeEffect);
		weaponGradeEffectTable.Load(filePath);
		// The step after WeaponGradeEffect covers the two GuildWar tables below, which load in one
		// frame, Ranking before Reward.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		
		filePath = MakeResourcePath(DatascriptFileName.GuildWarRanking);
		guildWarRankingTable.Load(filePath);
		filePath = MakeResourcePath(DatascriptFileName.GuildWarReward);
		guildWarRewardTable.Load(filePath);

		// The last regular step covers both attendance event tables, with the group table read
		// before the event table.
		yield return StartCoroutine(SetLoadingBar(0.01f));
		filePath = MakeResourcePath(DatascriptFileName.AttendanceEventGroup);
		attendanceEventGroupTable.Load(filePath);
		filePath = MakeResourcePath(DatascriptFileName.AttendanceEvent);
		attendanceEventTable.Load(filePath);

		// Passing 1f does not set the bar to 1: SetLoadingBar adds it to the current value and
		// caps the sum, so the bar ends at 0.99, and one more frame passes before the coroutine
		// finishes.
		yield return StartCoroutine(SetLoadingBar(1f));
	}

	/// <summary>
	/// Nested coroutine that Load yields on after each group of loads. It raises loadProgress by
	/// addProgress, pushes the value to the loading screen when there is one, and waits one frame
	/// so the bar can redraw before the next load. The default of 0.01 matches every call in Load
	/// except the last.
	/// </summary>
	IEnumerator SetLoadingBar(float addProgress = 0.01f)
	{
		// The cap keeps the bar at or below 0.99. For example, from 0.98 a 0.01 step gives 0.99, a
		// further step still gives 0.99, and from 0.40 the final 1f step gives Min(1.40, 0.99) =
		// 0.99.
		loadProgress = Mathf.Min(loadProgress + addProgress, 0.99f);
		// The progress value is still updated without a loading screen, so a later screen would
		// not see it reset.
		if (uiLoading)
		{
			uiLoading.SetProgress(loadProgress);
			// The same value goes to two setters on the loading screen. What each one displays is
			// decided by EodUILoading.
			uiLoading.SetMasterDataloadProgress( loadProgress );
		}
		// This single frame wait is the only place where Load gives control back between its
		// steps.
		yield return null;
	}

	/// <summary>
	/// Synchronous load of a small subset of tables through each table's LoadFromResources method:
	/// UI, Setting, three text files and Image. It does not touch loadProgress or the loading
	/// screen, and it yields nothing, so all six loads finish before it returns. Initialize must
	/// have run, because the fields are used without null checks.
	/// </summary>
	public void LoadFromResources()
	{
		string filePath = string.Empty;

        // UI and Setting are loaded before the text and image data, in the reverse of their order
        // in Load.
        filePath = MakeResourcePath(DatascriptFileName.UI);
        uiTable.LoadFromResources(filePath);

		filePath = MakeResourcePath(DatascriptFileName.Setting);
		settingTable.LoadFromResources(filePath);

		// TextCommon, TextPopup and TextCdnMsg all go into the same textDataTable that Load fills
		// with all 60 text files.
		filePath = MakeResourcePath(DatascriptFileName.TextCommon);
        textDataTable.LoadFromResources(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextPopup);
        textDataTable.LoadFromResources(filePath);

		filePath = MakeResourcePath(DatascriptFileName.TextCdnMsg);
        textDataTable.LoadFromResources(filePath);

		// Image comes last here, while Load reads it first.
		filePath = MakeResourcePath(DatascriptFileName.Image);
		imageTable.LoadFromResources(filePath);
	}

    #region Get property
    /// <summary>
    /// Read-only accessors, one per table field. Each returns the field as it is: null before
    /// Initialize, and an empty or partly filled instance before Load has reached it. A caller
    /// holding a returned table keeps pointing at that instance even if Initialize later replaces
    /// the field.
    /// </summary>
    public ActionTable ActionTable
    {
        get { return actionTable; }
    }

	public ActRewardInfoTable ActRewardInfoTable { get { return actRewardInfoTable; } }
	public ActClearGradeRewardTable ActClearGradeRewardTable { get { return actClearGradeRewardTable; } }

	public AttendanceRewardTable AttendanceRewardTable { get { return attendanceRewardTable; } }

	public AvatarTable AvatarTable { get { return avatarTable; } }

	public AvatarSetTable AvatarSetTable { get { return avatarSetTable; } }

	public AvatarUpgradeTable AvatarUpgradeTable { get { return avatarUpgradeTable; } }
	public AvatarEnchantTypeTable AvatarEnchantTypeTable { get { return avatarEnchantTypeTable; } }

	public AlchemyDataTable AlchemyDataTable { get { return alchemyDataTable; } }
	public AlchemyMaterialTable AlchemyMaterialTable { get { return alchemyMaterialTable; } }
	public AlchemyResultItemGroupTable AlchemyResultItemGroupTable { get { return alchemyResultItemGroupTable; } }

	public BanFilterTextTable BanFilterTextTable { get { return banFilterTextTable; } }

	public CameraShakeTable CameraShakeTable { get { return cameraShakeTable; } }


    public CharacterTable CharacterTable
    {
        get { return characterTable; }
    }

    public CharacterAnimationTimeTable CharacterAnimationTimeTable { get { return characterAnimationTimeTable; } }


    public ConsumeItemTable ConsumeItemTable { get { return consumeItemTable; } }
    
	public ConsumeDivisionTable ConsumeDivisionTable { get { return consumeDivisionTable; } }
	public ConsumeMapTable      ConsumeMapTable      { get { return consumeMapTable; } }

	public EffectTable EffectTable { get { return effectTable; } }

	public AddRewardTable AddRewardTable {get { return addRewardTable; } }

	public EliteStageTable EliteStageTable { get { return eliteStageTable; } }

    public EliteStageRewardTable EliteStageRewardTable { get { return eliteStageRewardTable; } }
    
    /// <summary>
    /// Returns the table that both Load and LoadFromResources fill first or last respectively, the
    /// one the loading screen's SetImage call follows.
    /// </summary>
    public ImageTable ImageTable { get { return imageTable; } }

	public ItemTable ItemTable { get { return itemTable; } }

	public ItemUpgradeTable      ItemUpgradeTable      { get { return itemUpgradeTable; } }
	public ItemTransTable        ItemTransTable        { get { return itemTransTable; } }
	public ItemCombineTable      ItemCombineTable      { get { return itemCombineTable; } }
	public ItemDecomposeTable    ItemDecomposeTable    { get { return itemDecomposeTable; } }
	public InvenExtendTable      InvenExtendTable      { get { return invenExtendTable; } }
	public ItemSetTable           ItemSetTable           { get { return itemSetTable; } }
	public ItemLorvitorEnchantTable   ItemLorvitorEnchantTable   { get { return itemLorvitorEnchantTable; } }

	public MapTable MapTable { get { return mapTable; } }
	public MapTriggerTable MapTriggerTable { get { return mapTriggerTable; } }
	public MonsterTable MonsterTable { get { return monsterTable; } }
	public MonsterSpawnTable MonsterSpawnTable { get { return monsterSpawnTable; } }
    public MonsterStandardStatusTable MonsterStandardStatusTable { get { return monsterStandardStatusTable; } }
	public OptionAttributeTable OptionAttributeTable { get { return optionAttributeTable; } }
	public ImmuneOptionGroupTable ImmuneOptionGroupTable { get { return immuneOptionGroupTable; } }
	public RemoveOptionGroupTable RemoveOptionGroupTable { get { return removeOptionGroupTable; } }
    public OptionBaseTable OptionBaseTable { get { return optionBaseTable; } }
    public OptionGroupTable OptionGroupTable { get { return optionGroupTable; } }
	public FixedOptionGroupTable FixedOptionGroupTable { get { return fixedOptionGroupTable; } }
    public OptionItemRandomTable OptionItemRandomTable { get { return optionItemRandomTable; } }
    public OptionParameterTable OptionParameterTable { get { return optionParameterTable; } }
    public RandomOptionChangeTable RandomOptionChangeTable { get { return randomOptionChangeTable; } }

    public RuneOptionGroupTable RuneOptionGroupTable { get { return runeOptionGroupTable; } }
    public PartTable PartTable { get { return partTable; } }

	public PlayerBaseStatusTable PlayerBaseStatusTable { get { return playerBaseStatusTable; } }

	public PlayerLevelExperienceTable PlayerLevelExperienceTable { get { return playerLevelExperienceTable; } }
	public CharacterGuardianLevelTable CharacterGuardianLevelTable { get { return characterGuardianLevelTable; } }
	public PrefabTable PrefabTable { get { return prefabTable; } }
    public ProjectileTable ProjectileTable { get { return projectileTable; } }
    public ProjectileEventTable ProjectileEventTable { get { return projectileEventTable; } }
	public PVPRankingTable PVPRankingTable { get { return pvpRankingTable; } }

	public ServantTable ServantTable { get { return servantTable; } }

	public ServantLevelUPStatusTable ServantLevelUPStatusTable { get { return servantLevelUPStatusTable; } }

	public ServantLevelExperienceTable ServantLevelExperienceTable { get { return servantLevelExperienceTable; } }

	public ServantAchievementTable ServantAchievementTable { get { return servantAchievementTable; } }

	public ServantPieceStoreProductTable ServantPieceStoreProductTable { get { return servantPieceStoreProductTable; } }

	public ServerListDataTable ServerListDataTable { get { return serverListDataTable; } }
    public ServerTagNStateTable ServerTagNStateTable { get { return serverTagNStateTable; } }
	public ShopEventPackageTable ShopEventPackageTable { get { return shopEventPackageTable; } }

	public ShopPackageTable          ShopPackageTable              { get { return shopPackageTable; } }
	public ShopGachaTable             ShopGachaTable                { get { return shopGachaTable; } }
	public ShopGachaGradeGroupTable   ShopGachaGradeGroupTable      { get { return shopGachaGradeGroupTable; } }
	public ShopGachaItemGroupTable    ShopGachaItemGroupTable       { get { return shopGachaItemGroupTable; } }
	public ShopGemChargeTable  ShopGemChargeTable        { get { return shopGemChargeTable; } }
	public ShopGoldExchangeTable ShopGoldExchangeTable     { get { return shopGoldExchangeTable; } }

	public ShopGuildTable				ShopGuildTable              { get { return shopGuildTable; } }

	public ShopAdmissionBuyTable ShopAdmissionBuyTable {get{ return shopAdmissionBuyTable; }}

	public ShopPremiumPackageTable ShopPremiumPackageTable {get{ return shopPremiumPackageTable; }}

	public ShopLevelupPackageTable ShopLevelupPackageTable {get{ return shopLevelupPackageTable; } }

    public SkillTable SkillTable { get { return skillTable; } }

	public SkillTypeTable SkillTypeTable { get { return skillTypeTable; } }
	public PassiveSkillTable PassiveSkillTable { get { return passiveSkillTable; } }

    public SkillEventTable SkillEventTable { get { return skillEventTable; } }
    public SkillLevelupTable SkillLevelupTable { get { return skillLevelupTable; } }
    public SkillLevelUseDataTable SkillLevelUseDataTable { get { return skillLevelUseDataTable; } }

    public SoundClipTable SoundClipTable
    {
        get { return soundClipTable; }
    }
	public StageTable StageTable { get { return stageTable; } }
	public StageAreaTable StageAreaTable { get { return stageAreaTable; } }
	public StageRewardTable StageRewardTable { get { return stageRewardTable; } }
	public StoryActGroupInfoTable StoryActGroupInfoTable { get { return storyActGroupInfoTable;} }
	public StoryCutsceneTable StoryCutsceneTable { get { return storyCutsceneTable; } }
	public StoryDialogueTable StoryDialogueTable { get { return storyDialogueTable;} }

	/// <summary>
	/// settingTable can be filled either by Load or by LoadFromResources, and this returns the same
	/// instance in both cases.
	/// </summary>
	public SettingTable SettingTable { get { return settingTable; } }

	public WeeklyStageRewardTable WeeklyStageRewardTable { get { return weeklyStageRewardTable; } }
    public TestUserInfoTable TestUserInfoTable { get { return testUserInfoTable; } }

    /// <summary>
    /// One table holds the text from every Text* file passed to it, so callers use this single
    /// property for all of them.
    /// </summary>
    public TextDataTable TextDataTable { get { return textDataTable; } }

	public TownTable TownTable { get { return townTable; } }
	public RiftStageTable RiftStageTable { get { return riftStageTable;} }
    public RiftStageRewardTable RiftStageRewardTable { get { return riftStageRewardTable; } }
	public TranscendentStageTable TranscendentStageTable { get { return transcendentStageTable;} }
    public TranscendentStageRewardTable TranscendentStageRewardTable { get { return transcendentStageRewardTable; } }
	public OccupationtStageTable OccupationtStageTable { get { return occupationtStageTable;} }
	public OccupationtRewardTable OccupationtRewardTable { get { return occupationtRewardTable; } }

	/// <summary>
	/// Returns the guardinaStoneTable field.
	/// </summary>
	public GuardianStoneTable GuardianStoneTable { get { return guardinaStoneTable; } }
	public BombbitTable BombbitTable { get { return bombbitTable; } }
	public GuardianStoneImmuneOptGroupTable GuardianStoneImmuneOptGroupTable { get { return guardianStoneImmuneOptGroupTable; } }
	public GuardianStoneRemoveOptionGroupTable GuardianStoneRemoveOptionGroupTable { get { return guardianStoneRemoveOptionGroupTable; } }
    public GDStoneUpgradeTable GDStoneUpgradeTable { get { return gdStoneUpgradeTable; } }


    /// <summary>
    /// Qualified with the datascript namespace in the same way as the uiTable field.
    /// </summary>
    public PelveBex.EvilOfDarkness.GameDatascript.UITable UITable
    {
        get { return uiTable; }
    }
	public WeeklyStageTable WeeklyStageTable
	{ 
		get { return weeklyStageTable; }
	}

	public GuardianRaidTable GuardianRaidTable
	{
		get { return guardianRaidTable; }
	}
	
	public GuardianRaidRewardTable GuardianRaidRewardTable
	{
		get { return guardianRaidRewardTable; }
	}
    
    public DefaultValueTable DefaultValueTable { get { return defaultValueTable; } }
    
    public MissionTable MissionTable { get { return missionTable; } }
    
    public AchievementTable AchievementTable { get { return achievementTable; } }
    
    public MainAITable MainAITable { get { return mainAITable; } }
    
    public ApplyAITable ApplyAITable { get { return applyAITable; } }
    
    public TutorialDataTable TutorialDataTable { get { return tutorialDataTable; } }
    
    public TutorialDialogueTable TutorialDialogueTable { get { return tutorialDialogueTable; } }
    
    public TooltipTutorialDataTable TooltipTutorialDataTable { get { return tooltipTutorialDataTable; } }
    
    public QuestTitleInfoTable QuestTitleInfoTable { get { return questTitleInfoTable; } }
    
    public QuestDataTable QuestDataTable { get { return questDataTable; } }
    
    public QuestDialogueTable QuestDialogueTable { get { return questDialogueTable; } }
    
    public GuildLevelExperienceTable GuildLevelExperienceTable { get { return guildLevelExperienceTable; } }
    
    public GuildSkillTable GuildSkillTable { get { return guildSkillTable; } }
    
    public GuildShopTable GuildShopTable { get { return guildShopTable; } }
    
    public GuildMarkTable GuildMarkTable { get { return guildMarkTable; } }
    
    public GuideMainDataTable GuideMainDataTable { get { return guideMainDataTable; } }
    
    public GuideSubDataTable GuideSubDataTable { get { return guideSubDataTable; } }

	public CraftItemTable CraftItemTable { get { return craftItemTable; } }
	
	public CraftMaterialTable CraftMaterialTable { get { return craftMaterialTable; } }

    public WeaponGradeEffectTable WeaponGradeEffectTable { get { return weaponGradeEffectTable; } }

	public GuildWarRankingTable GuildWarRankingTable { get { return guildWarRankingTable; } }
	public GuildWarRewardTable	GuildWarRewardTable   { get { return guildWarRewardTable; } }

	public AttendanceEventGroupTable AttendanceEventGroupTable { get { return attendanceEventGroupTable; } }
	public AttendanceEventTable AttendanceEventTable { get { return attendanceEventTable; } }
	#endregion Get property

	/// <summary>
	/// Creates a fresh, empty instance of every table. It must run before Load or
	/// LoadFromResources. It loads no data. Calling it again replaces each field with a new object,
	/// so callers that kept a table from a property still hold the old instance and its data.
	/// </summary>
	public void Initialize()
	{
		// Each assignment here pairs with one field declaration, one Clear line and one property.
		// A new table needs all four plus a Load step, or its field stays null and Load fails on
		// it.
		actionTable = new ActionTable();

		actRewardInfoTable = new ActRewardInfoTable();
		actClearGradeRewardTable = new ActClearGradeRewardTable();

        attendanceRewardTable = new AttendanceRewardTable();

        avatarTable = new AvatarTable();

		avatarSetTable = new AvatarSetTable();
		avatarUpgradeTable = new AvatarUpgradeTable();
		avatarEnchantTypeTable = new AvatarEnchantTypeTable();

		alchemyDataTable = new AlchemyDataTable();
		alchemyMaterialTable = new AlchemyMaterialTable();
		alchemyResultItemGroupTable = new AlchemyResultItemGroupTable();

		banFilterTextTable	= new BanFilterTextTable();

		cameraShakeTable =	new CameraShakeTable();

		characterTable = new CharacterTable();

		characterAnimationTimeTable = new CharacterAnimationTimeTable();

		consumeItemTable = new ConsumeItemTable();
		
		consumeDivisionTable = new ConsumeDivisionTable();
		consumeMapTable      = new ConsumeMapTable();

		weeklyStageTable = new WeeklyStageTable();
		weeklyStageRewardTable = new WeeklyStageRewardTable();
		guardianRaidTable = new GuardianRaidTable();
		guardianRaidRewardTable = new GuardianRaidRewardTable();

		effectTable = new EffectTable();
		eliteStageTable = new EliteStageTable();
        eliteStageRewardTable = new EliteStageRewardTable();
		
		imageTable = new ImageTable();

		itemTable = new ItemTable();

		itemUpgradeTable      = new ItemUpgradeTable();
		itemTransTable        = new ItemTransTable();
		itemCombineTable      = new ItemCombineTable();
		itemDecomposeTable    = new ItemDecomposeTable();
		invenExtendTable      = new InvenExtendTable();
		itemSetTable           = new ItemSetTable();
		itemLorvitorEnchantTable   = new ItemLorvitorEnchantTable();

		mapTable              = new MapTable();
		mapTriggerTable       = new MapTriggerTable();
		monsterTable = new MonsterTable();

		monsterSpawnTable = new MonsterSpawnTable();

        monsterStandardStatusTable = new MonsterStandardStatusTable();
		optionAttributeTable = new OptionAttributeTable();
		immuneOptionGroupTable = new ImmuneOptionGroupTable();
		removeOptionGroupTable = new RemoveOptionGroupTable();
		optionBaseTable = new OptionBaseTable();
        optionGroupTable = new OptionGroupTable();
		fixedOptionGroupTable = new FixedOptionGroupTable();
        optionItemRandomTable = new OptionItemRandomTable();
        optionParameterTable = new OptionParameterTable();
        randomOptionChangeTable = new RandomOptionChangeTable();

        runeOptionGroupTable = new RuneOptionGroupTable();
        partTable = new PartTable();

		playerBaseStatusTable = new PlayerBaseStatusTable();

		playerLevelExperienceTable = new PlayerLevelExperienceTable();
		characterGuardianLevelTable = new CharacterGuardianLevelTable();
		
		prefabTable = new PrefabTable();
        projectileTable  = new ProjectileTable();
        projectileEventTable = new ProjectileEventTable();

		pvpRankingTable = new PVPRankingTable();	
		
		servantTable = new ServantTable();
		servantLevelUPStatusTable = new ServantLevelUPStatusTable();
		servantLevelExperienceTable = new ServantLevelExperienceTable();
		
		servantAchievementTable = new ServantAchievementTable();
		
		servantPieceStoreProductTable = new ServantPieceStoreProductTable();

		serverListDataTable = new ServerListDataTable();
		serverTagNStateTable = new ServerTagNStateTable();
		shopEventPackageTable = new ShopEventPackageTable();

		shopPackageTable         = new ShopPackageTable();
		shopGachaTable           = new ShopGachaTable();
		shopGachaGradeGroupTable = new ShopGachaGradeGroupTable();
		shopGachaItemGroupTable  = new ShopGachaItemGroupTable();
		shopGemChargeTable       = new ShopGemChargeTable();
		shopGoldExchangeTable    = new ShopGoldExchangeTable();
		shopGuildTable           = new ShopGuildTable();
		shopAdmissionBuyTable    = new ShopAdmissionBuyTable();

		shopPremiumPackageTable    = new ShopPremiumPackageTable();
		
		shopLevelupPackageTable    = new ShopLevelupPackageTable();

        skillTable = new SkillTable();

		skillTypeTable = new SkillTypeTable();
		passiveSkillTable = new PassiveSkillTable();
		
		skillEventTable   = new SkillEventTable();
        skillLevelupTable = new SkillLevelupTable();
        skillLevelUseDataTable = new SkillLevelUseDataTable();

        soundClipTable = new SoundClipTable();

		stageTable = new StageTable();
		stageAreaTable = new StageAreaTable();
		stageRewardTable = new StageRewardTable();
		storyActGroupInfoTable = new StoryActGroupInfoTable();
		storyCutsceneTable = new StoryCutsceneTable();
		storyDialogueTable = new StoryDialogueTable();

		settingTable = new SettingTable();

		testUserInfoTable = new TestUserInfoTable();

		// Only one text table is created; every Text* file loaded later goes into it.
		textDataTable = new TextDataTable();

		townTable = new TownTable();
        riftStageTable = new RiftStageTable();
        addRewardTable = new AddRewardTable();
		riftStageRewardTable = new RiftStageRewardTable();
		transcendentStageTable = new TranscendentStageTable();
		transcendentStageRewardTable = new TranscendentStageRewardTable();
		occupationtStageTable = new OccupationtStageTable();
		occupationtRewardTable = new OccupationtRewardTable();


		// The field named guardinaStoneTable receives a GuardianStoneTable, which the
		// GuardianStoneTable property returns.
		guardinaStoneTable = new GuardianStoneTable();
		bombbitTable = new BombbitTable();
		guardianStoneImmuneOptGroupTable = new GuardianStoneImmuneOptGroupTable();
		guardianStoneRemoveOptionGroupTable = new GuardianStoneRemoveOptionGroupTable();

        gdStoneUpgradeTable = new GDStoneUpgradeTable();

        // The same namespace qualification as on the field keeps this pointing at the datascript
        // UITable.
        uiTable = new PelveBex.EvilOfDarkness.GameDatascript.UITable();
        
        defaultValueTable = new DefaultValueTable();

        missionTable = new MissionTable();

        achievementTable = new AchievementTable();

        mainAITable = new MainAITable();

        applyAITable = new ApplyAITable();

        tutorialDataTable = new TutorialDataTable();
        
        tutorialDialogueTable = new TutorialDialogueTable();

        tooltipTutorialDataTable = new TooltipTutorialDataTable();
        
        questTitleInfoTable = new QuestTitleInfoTable();
        
        questDataTable = new QuestDataTable();
        
        questDialogueTable = new QuestDialogueTable();
        
        guildLevelExperienceTable = new GuildLevelExperienceTable();
        
        guildSkillTable = new GuildSkillTable();

        guildShopTable = new GuildShopTable();

        guildMarkTable = new GuildMarkTable();

        guideMainDataTable = new GuideMainDataTable();
        
            guideSubDataTable = new GuideSubDataTable();

        craftItemTable = new CraftItemTable();

        craftMaterialTable = new CraftMaterialTable();

        weaponGradeEffectTable = new WeaponGradeEffectTable();

		// The GuildWar and attendance event tables are created last here, matching their place at
		// the end of Load.
		guildWarRankingTable = new GuildWarRankingTable();
		guildWarRewardTable = new GuildWarRewardTable();

		attendanceEventGroupTable = new AttendanceEventGroupTable();
		attendanceEventTable = new AttendanceEventTable();

    }

    /// <summary>
    /// Joins ResourcePath and a resource name with Path.Combine. Because the base already ends in a
    /// slash, no separator is added: MakeResourcePath("Item") gives "GameData/GameDatascript/Item".
    /// A name that is itself rooted would make Path.Combine return the name alone.
    /// </summary>
    private string MakeResourcePath(string datascriptName)
	{ return Path.Combine(ResourcePath, datascriptName); }
}
