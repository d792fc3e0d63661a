/// <summary>
/// Runs a scripted chain of network events: create an account, log in, set a nickname, load player
/// data, select a character, generate guardian stones through a cheat event, then enhance one
/// stone. RegisterEventHandlers builds each event and hooks a pre-transfer handler that fills the
/// request from this object's fields. It also hooks a post-complete handler that copies results
/// back into fields, then appends the event to networkEventHandlers. Later requests read fields
/// written by earlier completions, so the events must run in the order they are added.
/// </summary>
public class EodTestEnhanceGuardianStone : EodTestBase
{
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount netEventCreateAccountUser;

	// Parameters
	public string account;
	
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput netEventLoginByInput;

	// Results
	private ulong userID;
	/// <summary>
	/// Written by both the create-account and the login completion, so whichever finishes last
	/// supplies the credentials sent with every later request.
	/// </summary>
	private ulong authenticationNumber;
	
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname netEventChangeNickname;

	// Parameters
	public string nickname;
	
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData netEventGetPlayerData;

	// Results
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;

	/// <summary>
	/// Indexed directly by selectedCharacterSlot when a character is selected; it stays null until
	/// the player-data event completes.
	/// </summary>
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[] playerCharacters;
	
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;

	// Parameters
	public int selectedCharacterSlot = 0;

	// Results
	private ulong characterID;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectedCharacter;
	
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone netEventGenerateGuardianStone;

	// Parameters
	public int[] guardianStoneCodes;
	/// <summary>
	/// Sent unchanged with the enhance request; the generate request does not use it.
	/// </summary>
	public int transcendenceStageCode = 0;
	
	/// <summary>
	/// Filled by the generate completion; only the first element is read, by the enhance request.
	/// </summary>
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone[] guardianStones;

	PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone netEventEnhanceGuardianStone;

	/// <summary>
	/// Fills account and nickname with built-in defaults only when they are null or empty, so
	/// values assigned to these public fields beforehand are kept.
	/// </summary>
	protected override void Start()
	{
		// Default Parameters of CreateAccount
		if(string.IsNullOrEmpty(account))
		{
			account = "testgdstone";
		}
		// Default Parameters of ChangeNickname
		if(string.IsNullOrEmpty(nickname))
		{
			nickname = "제너럴찰리";
		}
	}

	protected override void RegisterEventHandlers()
	{
		// Each event is built with this test as its owner, and both handlers are attached before
		// it joins the list.
		netEventCreateAccountUser = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer += CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete += CreateAccountUserPostComplete;
		// The list order matches the data dependencies: credentials, then character data, then
		// selection, generation and enhancement.
		networkEventHandlers.Add( netEventCreateAccountUser );

		netEventLoginByInput = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer += LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete += LoginUserByInputPostComplete;
		networkEventHandlers.Add( netEventLoginByInput );
		
		netEventChangeNickname = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer += ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete += ChangeNicknamePostComplete;
		networkEventHandlers.Add( netEventChangeNickname );
		
		netEventGetPlayerData = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer += GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete += GetPlayerDataPostComplete;
		networkEventHandlers.Add( netEventGetPlayerData );
		
		netEventSelectPlayerCharacter = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer += SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete += SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add( netEventSelectPlayerCharacter );

		netEventGenerateGuardianStone = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone(this);
		netEventGenerateGuardianStone.preTransfer += GenerateGuardianStonePreTransfer;
		netEventGenerateGuardianStone.postComplete += GenerateGuardianStonePostComplete;
		networkEventHandlers.Add( netEventGenerateGuardianStone );

		netEventEnhanceGuardianStone = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone(this);
		netEventEnhanceGuardianStone.preTransfer += EnhanceGuardianStonePreTransfer;
		netEventEnhanceGuardianStone.postComplete += EnhanceGuardianStonePostComplete;
		networkEventHandlers.Add( netEventEnhanceGuardianStone );
	}

	protected override void DoTest()
	{
		base.DoTest ();
	}

	void CreateAccountUserPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount asCreateAccount = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount);
		asCreateAccount.account = account;
	}

	void CreateAccountUserPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount asCreateAccount = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount);
		userID = asCreateAccount.userID;
		authenticationNumber = asCreateAccount.authenticationNumber;
	}
	
	void LoginUserByInputPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput asLoginUserByInput = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput);
		asLoginUserByInput.account = account;
	}
	
	void LoginUserByInputPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput asLoginUserByInput = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput);
		// Overwrites the IDs stored by account creation, so later requests use the login's
		// credentials.
		userID = asLoginUserByInput.userID;
		authenticationNumber = asLoginUserByInput.authenticationNumber;
	}
	
	void ChangeNicknamePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname asChangeNickname = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname);
		asChangeNickname.userID = userID;
		asChangeNickname.authenticationNumber = authenticationNumber;
		asChangeNickname.nickname = nickname;
	}
	
	void ChangeNicknamePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname asChangeNickname = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname);
		// Reads the nickname back from the event after completion, so the field holds whatever
		// value the event ends with.
		nickname = asChangeNickname.nickname;
	}
	
	void GetPlayerDataPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData asGetPlayerData = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData);
		asGetPlayerData.userID = userID;
		asGetPlayerData.authenticationNumber = authenticationNumber;
	}
	
	void GetPlayerDataPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData asGetPlayerData = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData);
		player = asGetPlayerData.Player;
		playerCharacters = asGetPlayerData.PlayerCharacters;
	}
	
	void SelectPlayerCharacterPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter asSelectPlayerCharacter = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter);
		asSelectPlayerCharacter.userID = userID;
		asSelectPlayerCharacter.authenticationNumber = authenticationNumber;

		// The slot indexes the array fetched by GetPlayerData, so that event must have completed
		// first, and a slot outside the array's bounds throws here.
		PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter selectCharacter = playerCharacters[selectedCharacterSlot];
		// A null entry means the slot holds no character; the request is still sent.
		if( selectCharacter != null )
		{
			asSelectPlayerCharacter.selectCharacterID = selectCharacter.basicInfo.characterId;
			asSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectCharacter.basicInfo.characterClass;
		}
		else
		{
			// For an empty slot the ID is sent as 0 and the slot number is cast to the class enum;
			// for example, an empty slot 2 sends ID 0 with class (eCharacterClass)2.
			asSelectPlayerCharacter.selectCharacterID = 0uL;
			asSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}
	
	void SelectPlayerCharacterPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter asSelectPlayerCharacter = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter);
		// Taken from the event rather than from playerCharacters, so it also covers the empty-slot
		// case, where the ID sent was 0.
		characterID = asSelectPlayerCharacter.selectCharacterID;
		selectedCharacter = asSelectPlayerCharacter.SelectedCharacter;
	}

	void GenerateGuardianStonePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone asGenerateGuardianStone = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone);
		asGenerateGuardianStone.userID = userID;
		asGenerateGuardianStone.authenticationNumber = authenticationNumber;
		
		// command
		asGenerateGuardianStone.characterID = characterID;
		// The whole configured array is passed as is; nothing here defaults it when it is unset.
		asGenerateGuardianStone.guardianStoneCodes = guardianStoneCodes;
		// Generated stones are requested at enhance level 0, so the enhance request starts from an
		// unenhanced stone.
		asGenerateGuardianStone.enhanceLevel = 0;
	}

	void GenerateGuardianStonePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone asGenerateGuardianStone = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatGenerateGuardianStone);
		// Stored for the enhance request, which needs at least one generated stone in this array.
		guardianStones = asGenerateGuardianStone.GeneratedGuardianStones;
	}

	void EnhanceGuardianStonePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone asEnhanceGuardianStone = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone);

		asEnhanceGuardianStone.userID = userID;
		asEnhanceGuardianStone.authenticationNumber = authenticationNumber;
		
		// Enhancement targets the same character that received the generated stones.
		asEnhanceGuardianStone.characterID = characterID;

		// Only the first generated stone's type code is sent, so the enhance request fails with an
		// exception if generation returned no stones.
		asEnhanceGuardianStone.guardianStoneCode = guardianStones[0].typeCode;
		
		asEnhanceGuardianStone.transcendenceStageCode = transcendenceStageCode;
	}

	void EnhanceGuardianStonePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone asEnhanceGuardianStone = (networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnhanceGuardianStone);
	}
}
