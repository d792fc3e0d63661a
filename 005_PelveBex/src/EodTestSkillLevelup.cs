/*
 * Drives a scripted client test that takes one account through creating or logging in, renaming,
 * loading player data, choosing a character, setting the enhance-skill item's worth by cheat,
 * buying skill points, enhancing a skill and fetching skills. Each step is a network event object
 * with a pre-transfer hook and a post-complete hook. The pre-transfer hook fills the request from
 * this class's fields, and the post-complete hook copies results back into them. The user ID and
 * authentication number from the account steps go into every later request. The character ID from
 * selection goes into the character-scoped requests. The loaded player and selected character feed
 * the worth check and the skill choice.
 */
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupItemWorth;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Protocol.Game.BuySkillPoint;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;
using static PelveBex.EvilOfDarkness.Define.Character;
using System.Collections.Generic;

public class EodTestSkillLevelup : EodTestBase
{
	NetworkEventCreateAccount netEventCreateAccountUser;
	public string					account;

	NetworkEventLoginUserByInput	netEventLoginByInput;
	/// <summary>
	/// Both the create-account and login post-complete hooks write this and the authentication
	/// number, so whichever finishes last decides what later requests send.
	/// </summary>
	ulong							userID					= 0;
	ulong							authenticationNumber	= 0;

	NetworkEventChangeNickname		netEventChangeNickname;
	public string					nickname;

	NetworkEventGetPlayerData	netEventGetPlayerData;
	Player						player					= null;
	PlayerCharacter[]			playerCharacters		= null;

	NetworkEventSelectPlayerCharacter	netEventSelectPlayerCharacter;
	/// <summary>
	/// Used directly as an index into playerCharacters, so it must be below that array's length
	/// once player data has loaded.
	/// </summary>
	public int							selectedCharacterSlot	= 0;
	ulong								characterID				= 0;
	PlayerCharacter						selectedCharacter		= null;

	NetworkEventCheatSetupItemWorth netEventSetupItemWorth;
	public int						gameCashAmount;

	NetworkEventBuySkillPoint netEventBuySkillEnhancePoint;
	public int				  buySkillPoint = 0;

	NetworkEventEnhanceSkill	netEventSkillLevelup;
	NetworkEventGetSkills		netEventGetSkills;


	/// <summary>
	/// Public fields may already hold values; only empty strings or non-positive numbers are
	/// replaced. For example, a buySkillPoint of 0 or -3 becomes 1, while 4 stays 4.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty(account))
			account = "testskilllvup";
		if (string.IsNullOrEmpty(nickname))
			nickname = "마릴린맨슨";
		if (buySkillPoint <= 0)
			buySkillPoint = 1;
		if (gameCashAmount <= 0)
			gameCashAmount = 50000;
	}

	/// <summary>
	/// Handlers are added in the order their hooks depend on one another. Selection reads
	/// playerCharacters from the player-data step. Every character-scoped hook reads the
	/// characterID that selection stores. Reordering the Add calls would break that chain.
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

		// Only this event gets a predicate, ConditionSetupWorth, which reads the player loaded by
		// GetPlayerDataPostComplete.
		netEventSetupItemWorth = new NetworkEventCheatSetupItemWorth(this, ConditionSetupWorth);
		netEventSetupItemWorth.preTransfer = SetupWorthPreTransfer;
		netEventSetupItemWorth.postComplete = SetupWorthPostComplete;
		networkEventHandlers.Add(netEventSetupItemWorth);

		netEventBuySkillEnhancePoint = new NetworkEventBuySkillPoint(this);
		netEventBuySkillEnhancePoint.preTransfer = BuySkillEnhancePointPreTransfer;
		netEventBuySkillEnhancePoint.postComplete = BuySkillEnhancePointPostComplete;
		networkEventHandlers.Add(netEventBuySkillEnhancePoint);

		netEventSkillLevelup = new NetworkEventEnhanceSkill(this);
		netEventSkillLevelup.preTransfer = SkillLevelupPreTransfer;
		netEventSkillLevelup.postComplete = SkillLevelupPostComplete;
		networkEventHandlers.Add(netEventSkillLevelup);


		netEventGetSkills = new NetworkEventGetSkills(this);
		netEventGetSkills.preTransfer = GetSkillsPreTransfer;
		netEventGetSkills.postComplete = GetSkillsPostComplete;
		networkEventHandlers.Add(netEventGetSkills);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount _networkEvent = networkEvent as NetworkEventCreateAccount;
		_networkEvent.account = account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount _networkEvent = networkEvent as NetworkEventCreateAccount;
		userID = _networkEvent.userID;
		authenticationNumber = _networkEvent.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput _networkEvent = networkEvent as NetworkEventLoginUserByInput;
		_networkEvent.account = account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput _networkEvent = networkEvent as NetworkEventLoginUserByInput;
		userID = _networkEvent.userID;
		authenticationNumber = _networkEvent.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname _networkEvent = networkEvent as NetworkEventChangeNickname;
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
		_networkEvent.nickname = nickname;
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname _networkEvent = networkEvent as NetworkEventChangeNickname;
		// The nickname is taken back from the response, so the field holds what the server
		// returned rather than what was sent.
		nickname = _networkEvent.nickname;
	}

	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData _networkEvent = networkEvent as NetworkEventGetPlayerData;
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
	}

	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData _networkEvent = networkEvent as NetworkEventGetPlayerData;
		// These two results feed later steps: player is read by ConditionSetupWorth and
		// playerCharacters by character selection.
		player = _networkEvent.Player;
		playerCharacters = _networkEvent.PlayerCharacters;
	}

	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter _networkEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;

		// A null entry marks an empty slot; an index past the array's end throws instead.
		PlayerCharacter playerChar = playerCharacters[selectedCharacterSlot];
		// For an existing character, its stored ID and class are sent as they are.
		if (playerChar != null) {
			_networkEvent.selectCharacterID = playerChar.basicInfo.characterId;
			_networkEvent.selectCharacterClass = (eCharacterClass)playerChar.basicInfo.characterClass;				
		}
		else {			
			// For an empty slot, ID 0 is sent and the slot number itself is cast to the class,
			// e.g. slot 2 gives (eCharacterClass)2.
			_networkEvent.selectCharacterID = 0uL;
			_networkEvent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter _networkEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		// This ID and character are what the cheat, skill-point, enhance and get-skills hooks send
		// or read.
		characterID = _networkEvent.selectCharacterID;
		selectedCharacter = _networkEvent.SelectedCharacter;
	}

	private void SetupWorthPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth _networkEvent = networkEvent as NetworkEventCheatSetupItemWorth;

		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
		_networkEvent.characterID = characterID;

		// The item is looked up by equip type, and its general type code keys the worth set to
		// gameCashAmount (50000 by default).
		Item pill = EodGameDatascriptManager.Get.ItemTable.GetItemType(eEquipType.ENHANCESKILLITEM);
		_networkEvent.SetWorth(pill.generalTypeCode, gameCashAmount);
	}

	private void SetupWorthPostComplete(INetworkEvent networkEvent)
	{
		// Nothing from the response is kept.
		NetworkEventCheatSetupItemWorth _networkEvent = networkEvent as NetworkEventCheatSetupItemWorth;
	}

	private bool ConditionSetupWorth(INetworkEvent eventHandler)
	{
		// Returns true only while the player's game cash is below 15000: 14999 gives true, while
		// 15000 or more gives false. The player must have been loaded first, or this dereferences
		// null.
		if (player.moneyGameCash >= 15000)
			return false;
		return true;
	}

	private void BuySkillEnhancePointPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventBuySkillPoint _networkEvent = networkEvent as NetworkEventBuySkillPoint;
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
		_networkEvent.characterID = characterID;
		// The count comes from the public field, which Start raises to at least 1.
		_networkEvent.buySkillPoint = buySkillPoint;
	}

	private void BuySkillEnhancePointPostComplete(INetworkEvent networkEvent)
	{
		// Nothing from the response is kept.
		NetworkEventBuySkillPoint _networkEvent = networkEvent as NetworkEventBuySkillPoint;
	}

	private void SkillLevelupPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventEnhanceSkill _networkEvent = networkEvent as NetworkEventEnhanceSkill;
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
		_networkEvent.characterID = characterID;

		// The class comes from the character returned by selection, so this hook needs
		// SelectPlayerCharacterPostComplete to have run.
		eClass charClass = (eClass)selectedCharacter.basicInfo.characterClass;
		Character playerCharacter = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(charClass);

		// The active skills are gathered from the character table entry's group code for that
		// class.
		List<PelveBex.EvilOfDarkness.GameDatascript.Skill> skills = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(playerCharacter.generalTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE);
		int index = 0;
		if (index >= skills.Count)
			index = 0;

		// The first active skill of the group is always the one enhanced, since index starts at 0.
		// With an empty list the indexer throws.
		_networkEvent.skillCode = skills[index++].generalTypeCode;		
	}

	private void SkillLevelupPostComplete(INetworkEvent networkEvent)
	{
		// Nothing from the response is kept.
		NetworkEventEnhanceSkill _networkEvent = networkEvent as NetworkEventEnhanceSkill;
	}

	private void GetSkillsPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetSkills _networkEvent = networkEvent as NetworkEventGetSkills;

		// The same user, authentication and character values as the enhance request are sent, so
		// the fetch covers the character that was just enhanced.
		_networkEvent.userID = userID;
		_networkEvent.authenticationNumber = authenticationNumber;
		_networkEvent.characterID = characterID;
	}

	private void GetSkillsPostComplete(INetworkEvent networkEvent)
	{
		// The fetched skills are not read back into any field.
		NetworkEventGetSkills _networkEvent = networkEvent as NetworkEventGetSkills;
	}
}
