/*
 * Runs the same client login chain as the weekly stage test, but stops after choosing a character:
 * create an account and log in, set a nickname, load the player data and select a slot. Start only
 * fills in the default account and nickname. RegisterEventHandlers attaches a pre-transfer hook
 * that copies fields into each request and a post-complete hook that copies the reply back. userID
 * and authenticationNumber from the account or login reply go into every later request, and
 * playerCharacters from the player-data reply must be present before the select request is filled.
 */
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using Protocol = PelveBex.EvilOfDarkness.Protocol;

public class EodTestStartArena : EodTestBase
{
	/// <summary>
	/// The create-account and login replies both write userID and authenticationNumber; the one
	/// that completes later wins.
	/// </summary>
	NetworkEventCreateAccount	netEventCreateAccountUser	= null;
	public	string				account						= null;

	NetworkEventLoginUserByInput	netEventLoginByInput	= null;
	ulong							userID					= 0;
	ulong							authenticationNumber	= 0;

	NetworkEventChangeNickname	netEventChangeNickname	= null;
	public	string				nickname				= null;

	NetworkEventGetPlayerData		netEventGetPlayerData	= null;
	Protocol.Common.Data.Player		player					= null;
	Protocol.Common.Data.PlayerCharacter[]	playerCharacters	= null;

	NetworkEventSelectPlayerCharacter	netEventSelectPlayerCharacter	= null;
	/// <summary>
	/// Index into playerCharacters; a null entry there makes the slot number double as the
	/// character class.
	/// </summary>
	public	int				selectedCharacterSlot					= 0;
	/// <summary>
	/// Taken from the select reply's selectCharacterID.
	/// </summary>
	ulong							characterID						= 0;
	Protocol.Common.Data.PlayerCharacter	selectedCharacter		= null;

	public	int	enterStageCode					= 0;

	/// <summary>
	/// A null or empty account or nickname falls back to a fixed test value.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty(account))
			account = "teststagearena";

		if (string.IsNullOrEmpty(nickname))
			nickname = "아가멤논";
	}

	/// <summary>
	/// Handlers are added in login-to-select order. Each hook works on the shared fields, so a
	/// request built from an earlier reply needs that reply to have completed first.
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
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

		netEvent.account = account;
	}
	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount netEvent = networkEvent as NetworkEventCreateAccount;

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

		// Overwrites the values from account creation if both ran.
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

		nickname = netEvent.nickname;
	}

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		// Both values come from the create or login reply; they stay 0 if neither has completed.
		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;
	}
	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData netEvent = networkEvent as NetworkEventGetPlayerData;

		// playerCharacters must be set here before the select request is prepared.
		player = netEvent.Player;
		playerCharacters = netEvent.PlayerCharacters;
	}

	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter netEvent = networkEvent as NetworkEventSelectPlayerCharacter;

		netEvent.userID = userID;
		netEvent.authenticationNumber = authenticationNumber;

		// A null array or an out-of-range slot throws here. For example, slot 1 holding a
		// character sends its characterId and class, while an empty slot 1 sends ID 0 and
		// (eCharacterClass)1.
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

		// Stores the chosen ID and the character object from the reply.
		characterID = netEvent.selectCharacterID;
		selectedCharacter = netEvent.SelectedCharacter;
	}
}
