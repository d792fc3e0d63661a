/*
 * Drives a scripted client run against the game server: create an account and log in under a fixed
 * account, set a nickname, load the player and pick a character slot, raise that character's level
 * through a cheat request, then enter today's weekly stage and report a chosen result for it.
 * Start fills in defaults for the public settings and works out the stage code from the local
 * weekday. RegisterEventHandlers pairs each request with a pre-transfer hook that fills it from
 * fields and a post-complete hook that stores the reply. The fields form a chain: the session
 * values from the account or login reply go into every later request, playerCharacters feeds the
 * character choice, and the selected character feeds the cheat, stage-entry and result requests,
 * so each of those replies must land before the next request is filled.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupCharacterLevel;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageWeekly;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultWeekly;
using Protocol = PelveBex.EvilOfDarkness.Protocol;

public class EodTestStageEnterAndResultWeekly : EodTestBase
{
	/// <summary>
	/// Its reply, like the login reply, overwrites userID and authenticationNumber.
	/// </summary>
	NetworkEventCreateAccount	netEventCreateAccountUser	= null;
	public	string				account						= null;

	NetworkEventLoginUserByInput	netEventLoginByInput	= null;
	/// <summary>
	/// Session values come from whichever of the create-account or login replies completes last,
	/// and are copied into every request after them.
	/// </summary>
	ulong							userID					= 0;
	ulong							authenticationNumber	= 0;

	NetworkEventChangeNickname	netEventChangeNickname	= null;
	public	string				nickname				= null;

	NetworkEventGetPlayerData		netEventGetPlayerData	= null;
	Protocol.Common.Data.Player		player					= null;
	/// <summary>
	/// Indexed by selectedCharacterSlot when picking a character, so it must be filled before the
	/// select request is prepared.
	/// </summary>
	Protocol.Common.Data.PlayerCharacter[]	playerCharacters	= null;

	NetworkEventSelectPlayerCharacter	netEventSelectPlayerCharacter	= null;
	/// <summary>
	/// Index into playerCharacters; when that entry is null, the slot number itself is cast to
	/// eCharacterClass and sent as the class.
	/// </summary>
	public	int				selectedCharacterSlot					= 0;
	/// <summary>
	/// Taken from the select reply and used by the cheat and stage-result requests.
	/// </summary>
	ulong							characterID						= 0;
	/// <summary>
	/// Character object from the select reply; stage entry reads its basicInfo.characterId, so it
	/// must be non-null by then.
	/// </summary>
	Protocol.Common.Data.PlayerCharacter	selectedCharacter		= null;
	
	NetworkEventCheatSetupCharacterLevel	netEventSetupCharacterLevel	= null;
	/// <summary>
	/// Raised to at least 30 in Start, so a smaller or zero value still requests level 30.
	/// </summary>
	public	int				forceSetupCharacterLevel				= 0;
	public	int				forceAddCharacterExperience				= 0;

	NetworkEventEnterStageWeekly			netEventEnterStage			= null;
	/// <summary>
	/// Filled in Start as a per-weekday base plus stageGrade; only the one matching today is copied
	/// into todayStageCode.
	/// </summary>
	int				enterStageCodeSunday								= 0;
	int				enterStageCodeMonday								= 0;
	int				enterStageCodeTuesday								= 0;
	int				enterStageCodeWednesday								= 0;
	int				enterStageCodeThursday								= 0;
	int				enterStageCodeFriday								= 0;
	int				enterStageCodeSaturday								= 0;
	/// <summary>
	/// Clamped to 1..6 in Start before it is added to the weekday bases.
	/// </summary>
	public	int				stageGrade									= 0;
	/// <summary>
	/// Passed as-is to the stage-entry request, and left null unless set.
	/// </summary>
	public	int[]			applyEnchantedEffects						= null;

	/// <summary>
	/// Sent both when entering and when reporting the result, so the two requests name the same
	/// stage.
	/// </summary>
	int				todayStageCode			= 0;

	NetworkEventStageResultWeekly			netEventStageResult			= null;
	/// <summary>
	/// Result reported for the stage; Total is swapped for Win in Start.
	/// </summary>
	public	Stage.eResult	stageResult									= 0;

	/// <summary>
	/// A null or empty account or nickname falls back to a fixed test value.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty(account))
			account = "teststageweek";

		if (string.IsNullOrEmpty(nickname))
			nickname = "뮤턴트";

		// For example, 0 or 12 becomes 30, while 45 stays 45.
		forceSetupCharacterLevel = System.Math.Max(forceSetupCharacterLevel, 30);

		// The two steps clamp the grade to 1..6: 0 becomes 1, 9 becomes 6, and 4 stays 4.
		stageGrade = System.Math.Max(1, stageGrade);
		stageGrade = System.Math.Min(6, stageGrade);

		// Each weekday code is its base plus the grade; with stageGrade 3, Monday gives 120501000
		// + 3 = 120501003 and Sunday gives 120507003.
		enterStageCodeSunday = 120507000 + stageGrade;
		enterStageCodeMonday = 120501000 + stageGrade;
		enterStageCodeTuesday = 120502000 + stageGrade;
		enterStageCodeWednesday = 120503000 + stageGrade;
		enterStageCodeThursday = 120504000 + stageGrade;
		enterStageCodeFriday = 120505000 + stageGrade;
		enterStageCodeSaturday = 120506000 + stageGrade;

		// Uses the weekday from the local clock; all seven DayOfWeek values are handled, so
		// todayStageCode is always set here.
		switch (System.DateTime.Now.DayOfWeek)
		{
		case System.DayOfWeek.Sunday: todayStageCode = enterStageCodeSunday; break;
		case System.DayOfWeek.Monday: todayStageCode = enterStageCodeMonday; break;
		case System.DayOfWeek.Tuesday: todayStageCode = enterStageCodeTuesday; break;
		case System.DayOfWeek.Wednesday: todayStageCode = enterStageCodeWednesday; break;
		case System.DayOfWeek.Thursday: todayStageCode = enterStageCodeThursday; break;
		case System.DayOfWeek.Friday: todayStageCode = enterStageCodeFriday; break;
		case System.DayOfWeek.Saturday: todayStageCode = enterStageCodeSaturday; break;
		}
		// Only Total is replaced with Win; any other value is sent unchanged.
		if(stageResult == Stage.eResult.Total)
			stageResult = Stage.eResult.Win;
	}

	/// <summary>
	/// Each request gets its pre-transfer and post-complete hooks before it is added to
	/// networkEventHandlers. The hooks read and write the shared fields above, so a step whose
	/// inputs come from an earlier reply relies on that reply having completed first.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);

		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);

		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
		networkEventHandlers.Add(netEventGetPlayerData);

		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		netEventSetupCharacterLevel = new NetworkEventCheatSetupCharacterLevel(this);
		netEventSetupCharacterLevel.preTransfer = CheatSetupCharacterLevelPreTransfer;
		netEventSetupCharacterLevel.postComplete = CheatSetupCharacterLevelPostComplete;
		networkEventHandlers.Add(netEventSetupCharacterLevel);

		netEventEnterStage = new NetworkEventEnterStageWeekly(this);
		netEventEnterStage.preTransfer = EnterStageWeeklyPreTransfer;
		netEventEnterStage.postComplete = EnterStageWeeklyPostComplete;
		networkEventHandlers.Add(netEventEnterStage);

		netEventStageResult = new NetworkEventStageResultWeekly(this);
		netEventStageResult.preTransfer = StageResultWeeklyPreTransfer;
		netEventStageResult.postComplete = StageResultWeeklyPostComplete;
		networkEventHandlers.Add(netEventStageResult);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

		// account was defaulted in Start, so a non-empty name is sent.
		netEvent.account = account;
	}
	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

		// These two values authenticate every later request.
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
	}

	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;

		netEvent.account = account;
	}
	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput netEvent = networkEvent as NetworkEventLoginUserByInput;

		// Overwrites any values stored from account creation.
		userID = netEvent.userID;
		authenticationNumber = netEvent.authenticationNumber;
	}

	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;

		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;

		netEvent.nickname = nickname;
	}
	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname netEvent = networkEvent as NetworkEventChangeNickname;

		// Replaces the local nickname with the one carried by the completed event.
		nickname = netEvent.nickname;
	}

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
	}
	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		player = netEvent.Player;
		playerCharacters = netEvent.PlayerCharacters;
	}

	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;

		// Throws if playerCharacters is still null or the slot is outside the array, so the
		// player-data reply must have completed. For example, slot 2 with a null entry sends
		// character ID 0 and class (eCharacterClass)2.
		Protocol.Common.Data.PlayerCharacter character = this.playerCharacters[selectedCharacterSlot];
		if (character != null)
		{
			netEvent.selectCharacterID = character.basicInfo.characterId;
			netEvent.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		}
		else
		{
			netEvent.selectCharacterID = 0;
			netEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}
	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		// characterID comes from the reply's selectCharacterID and selectedCharacter from its
		// SelectedCharacter; later requests read both.
		characterID = netEvent.selectCharacterID;
		selectedCharacter = netEvent.SelectedCharacter;
	}

	void CheatSetupCharacterLevelPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;

		// characterID must already hold the select reply's value, or 0 is sent.
		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
		netEvent.characterID = this.characterID;

		// The level is at least 30 after Start; the experience value passes through unchanged.
		netEvent.forceSetupCharacterLevel = forceSetupCharacterLevel;
		netEvent.forceAddCharacterExperience = forceAddCharacterExperience;
	}
	void CheatSetupCharacterLevelPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel netEvent = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}

	void EnterStageWeeklyPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageWeekly netEvent = networkEvent as NetworkEventEnterStageWeekly;

		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
		// Reads the character object stored from the select reply, so a null selectedCharacter
		// throws a NullReferenceException here.
		netEvent.characterID = this.selectedCharacter.basicInfo.characterId;

		// This is the same code the result request sends.
		netEvent.stageCode = todayStageCode;

		netEvent.applyEnchantedEffects = this.applyEnchantedEffects;
	}
	void EnterStageWeeklyPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageWeekly netEvent = networkEvent as NetworkEventEnterStageWeekly;
	}

	void StageResultWeeklyPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventStageResultWeekly netEvent = networkEvent as NetworkEventStageResultWeekly;

		netEvent.userID = this.userID;
		netEvent.authenticationNumber = this.authenticationNumber;
		// Uses the characterID field stored from the select reply, not selectedCharacter.
		netEvent.characterID = this.characterID;

		netEvent.stageCode = todayStageCode;
		// Win when it was left as Total; see Start.
		netEvent.result = this.stageResult;
	}
	void StageResultWeeklyPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventStageResultWeekly netEvent = networkEvent as NetworkEventStageResultWeekly;
	}
}
