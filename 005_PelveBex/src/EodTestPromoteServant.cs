/*
 * Drives a scripted run against the game server that ends in a servant promotion, with each
 * network event given a preTransfer that fills request fields from this object and a postComplete
 * that copies response values back. State flows one way through the fields: account creation or
 * login yields userID and authenticationNumber, player data yields the character list, character
 * selection yields characterID, and the cheat setup steps and the promote request all reuse those
 * values. Start fills inspector fields left unset so every handler has input. The servant in
 * setupServants[0] decides both which piece item is granted and which servant is promoted.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using static PelveBex.EvilOfDarkness.Protocol.Game.PromoteServant;

/// <summary>
/// 서번트 승급 관련 테스트
/// </summary>
public class EodTestPromoteServant : EodTestBase
{
	NetworkEventCreateAccount	netEventCreateAccountUser;
	public string				account;
	NetworkEventLoginUserByInput	netEventLoginByInput;
	/// <summary>
	/// Written by both the create-account and login completions and copied into every later
	/// request.
	/// </summary>
	ulong						userID;
	ulong						authenticationNumber;

	NetworkEventChangeNickname	netEventChangeNickname;
	public string				nickname;

	NetworkEventGetPlayerData		netEventGetPlayerData;
	Player							player;
	/// <summary>
	/// Filled by GetPlayerData and indexed by selectedCharacterSlot when a character is selected.
	/// </summary>
	PlayerCharacter[]				playerCharacters;

	NetworkEventSelectPlayerCharacter	netEventSelectPlayerCharacter;
	public int							selectedCharacterSlot;
	/// <summary>
	/// Taken from the select-character response; the servant setup, worth setup and promote
	/// requests all send it.
	/// </summary>
	ulong								characterID;
	PlayerCharacter						selectedCharacter;
	
	NetworkEventCheatSetupServant	netEventSetupServant;
	[SerializeField]
	public Servant[]				setupServants;
	/// <summary>
	/// Passed through unchanged to the servant setup request.
	/// </summary>
	public PelveBex.EvilOfDarkness.Define.Character.Servant.SetupType	setupType;
	
	NetworkEventCheatSetupItemWorth	netEventSetupWorth;
	/// <summary>
	/// How many pieces the item-worth cheat grants; Start replaces any value of zero or below.
	/// </summary>
	public int						setupServentPieceCount;

	NetworkEventPromoteServant		netEventProtmoteServant;
	
	/// <summary>
	/// Replaces unset inspector values with defaults so later preTransfer handlers never read an
	/// empty field.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty(this.account))
		{
			this.account = "testpromotesrv";
		}
		if (string.IsNullOrEmpty(this.nickname))
		{
			this.nickname = "찰스";
		}
		// Only -1 counts as unset; any other value, negative or not, is kept as given.
		if (this.selectedCharacterSlot == -1)
		{
			this.selectedCharacterSlot = 0;
		}
		// A null array and an empty one both get the single default servant below.
		if (this.setupServants == null || this.setupServants.Length == 0)
		{
			this.setupServants = new Servant[1];
			this.setupServants[0] = new Servant();
			this.setupServants[0].typeCode = 100701001;
			// The grade is copied from the servant table's summonGrade for that type code and
			// narrowed to sbyte. The datascript table must therefore be readable when Start runs.
			this.setupServants[0].grade = (sbyte)EodGameDatascriptManager.Get.ServantTable.GetData( this.setupServants[0].typeCode ).summonGrade;
			this.setupServants[0].level = 1;
			this.setupServants[0].experience = 0;
		}
		// With the default, the worth cheat grants 1000 pieces.
		if (this.setupServentPieceCount <= 0)
		{
			this.setupServentPieceCount = 1000;
		}
	}
	
	/// <summary>
	/// Every handler reads fields that an earlier completion fills, so the order here follows the
	/// data: account, login, nickname, player data, character selection, servant setup, piece
	/// grant, promotion.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		this.netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		this.netEventCreateAccountUser.preTransfer = this.CreateAccountUserPreTransfer;
		this.netEventCreateAccountUser.postComplete = this.CreateAccountUserPostComplete;
		this.networkEventHandlers.Add(this.netEventCreateAccountUser);
		this.netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		this.netEventLoginByInput.preTransfer = this.LoginUserByInputPreTransfer;
		this.netEventLoginByInput.postComplete = this.LoginUserByInputPostComplete;
		this.networkEventHandlers.Add(this.netEventLoginByInput);
		this.netEventChangeNickname = new NetworkEventChangeNickname(this);
		this.netEventChangeNickname.preTransfer = this.ChangeNicknamePreTransfer;
		this.netEventChangeNickname.postComplete = this.ChangeNicknamePostComplete;
		this.networkEventHandlers.Add(this.netEventChangeNickname);
		this.netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		this.netEventGetPlayerData.preTransfer = this.GetPlayerDataPreTransfer;
		this.netEventGetPlayerData.postComplete = this.GetPlayerDataPostComplete;
		this.networkEventHandlers.Add(this.netEventGetPlayerData);
		this.netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		this.netEventSelectPlayerCharacter.preTransfer = this.SelectPlayerCharacterPreTransfer;
		this.netEventSelectPlayerCharacter.postComplete = this.SelectPlayerCharacterPostComplete;
		this.networkEventHandlers.Add(this.netEventSelectPlayerCharacter);
		this.netEventSetupServant = new NetworkEventCheatSetupServant(this);
		this.netEventSetupServant.preTransfer = this.SetupServantPreTransfer;
		this.netEventSetupServant.postComplete = this.SetupServantPostComplete;
		this.networkEventHandlers.Add (this.netEventSetupServant);
		this.netEventSetupWorth = new NetworkEventCheatSetupItemWorth (this);
		this.netEventSetupWorth.preTransfer = this.SetupWorthPreTransfer;
		this.netEventSetupWorth.postComplete = this.SetupWorthPostComplete;
		this.networkEventHandlers.Add (this.netEventSetupWorth);
		this.netEventProtmoteServant = new NetworkEventPromoteServant(this);
		this.netEventProtmoteServant.preTransfer = this.PromoteServantPreTransfer;
		this.netEventProtmoteServant.postComplete = this.PromoteServantPostComplete;
		this.networkEventHandlers.Add(this.netEventProtmoteServant);
	}
	
	/// <summary>
	/// Adds nothing; the run is whatever the base test does with the registered handlers.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount specificNetEvent = networkEvent as NetworkEventCreateAccount;
		
		// Login sends the same account string, so both steps refer to the same account.
		specificNetEvent.account = this.account;
	}
	
	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount specificNetEvent = networkEvent as NetworkEventCreateAccount;
		
		// Login's completion writes these same two fields, so whichever completes later supplies
		// the values used afterwards.
		this.userID					= specificNetEvent.userID;
		this.authenticationNumber	= specificNetEvent.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput specificNetEvent = networkEvent as NetworkEventLoginUserByInput;
		
		specificNetEvent.account = this.account;
	}
	
	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput specificNetEvent = networkEvent as NetworkEventLoginUserByInput;
		
		this.userID					= specificNetEvent.userID;
		this.authenticationNumber	= specificNetEvent.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname specificNetEvent = networkEvent as NetworkEventChangeNickname;
		
		specificNetEvent.userID = this.userID;
		specificNetEvent.authenticationNumber = this.authenticationNumber;
		specificNetEvent.nickname = this.nickname;
	}
	
	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname specificNetEvent = networkEvent as NetworkEventChangeNickname;
		
		// Keeps the nickname as the completed event reports it, not the one set in preTransfer.
		this.nickname = specificNetEvent.nickname;
	}

	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData	specificNetEvent = networkEvent as NetworkEventGetPlayerData;
		
		specificNetEvent.userID = this.userID;
		specificNetEvent.authenticationNumber = this.authenticationNumber;
	}
	
	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData	specificNetEvent = networkEvent as NetworkEventGetPlayerData;
		
		this.player				= specificNetEvent.Player;
		// SelectPlayerCharacterPreTransfer indexes this array, so it must be filled before
		// selection.
		this.playerCharacters	= specificNetEvent.PlayerCharacters;
	}
	
	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter	specificNetEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		
		specificNetEvent.userID = this.userID;
		specificNetEvent.authenticationNumber = this.authenticationNumber;
        // A null entry means the slot holds no character. The request then sends ID 0 and the slot
        // number cast to a class; for example, an empty slot 2 sends class (eCharacterClass)2.
        PlayerCharacter character = this.playerCharacters[this.selectedCharacterSlot];
        if (null != character)
        {
            specificNetEvent.selectCharacterID = character.basicInfo.characterId;
            specificNetEvent.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
        }
        else
        {
            specificNetEvent.selectCharacterID = 0;
            specificNetEvent.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
        }
	}
	
	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter	specificNetEvent = networkEvent as NetworkEventSelectPlayerCharacter;
		
		// Read back from the completed event rather than from the value set in preTransfer, so a
		// new character's ID comes from the server's reply.
		this.characterID = specificNetEvent.selectCharacterID;
		this.selectedCharacter = specificNetEvent.SelectedCharacter;
	}
	
	private void SetupServantPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupServant	specificNetEvent = networkEvent as NetworkEventCheatSetupServant;
		
		specificNetEvent.userID						= this.userID;
		specificNetEvent.authenticationNumber		= this.authenticationNumber;
		specificNetEvent.characterID					= this.characterID;
		// Servants are added one at a time through SetServant; a null array adds none.
		if (null != this.setupServants)
			foreach (var servant in this.setupServants)
				specificNetEvent.SetServant(servant);
		// setupType is assigned after the servants are added.
		specificNetEvent.setupType					= this.setupType;
	}
	
	private void SetupServantPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupServant	specificNetEvent = networkEvent as NetworkEventCheatSetupServant;
	}
	
	private void SetupWorthPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth	specificNetEvent = networkEvent as NetworkEventCheatSetupItemWorth;
		
		specificNetEvent.userID						= this.userID;
		specificNetEvent.authenticationNumber		= this.authenticationNumber;
		specificNetEvent.characterID					= this.characterID;
        // The piece item comes from the servant table entry for element 0's type code. With the
        // defaults, this grants 1000 of the default servant's piece item.
        PelveBex.EvilOfDarkness.GameDatascript.Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData(this.setupServants[0].typeCode);
        specificNetEvent.SetWorth(servantData.pieceTypeCode, this.setupServentPieceCount);
	}
	
	private void SetupWorthPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupItemWorth	specificNetEvent = networkEvent as NetworkEventCheatSetupItemWorth;
	}
	
	private void PromoteServantPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventPromoteServant	specificNetEvent = networkEvent as NetworkEventPromoteServant;
		
		specificNetEvent.userID						= this.userID;
		specificNetEvent.authenticationNumber		= this.authenticationNumber;
		specificNetEvent.characterID				= this.characterID;
		// Promotes the servant type that the setup step placed in element 0; both this step and
		// the piece grant use the same element.
		specificNetEvent.servantCode				= this.setupServants[0].typeCode;
	}
	
	/// <summary>
	/// Nothing from the promote response is stored.
	/// </summary>
	private void PromoteServantPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventPromoteServant	specificNetEvent = networkEvent as NetworkEventPromoteServant;
	}
}
