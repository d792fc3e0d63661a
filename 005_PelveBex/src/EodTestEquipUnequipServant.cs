/*
 * Runs a scripted client session against the game server: account creation and login, a nickname
 * change, loading the player's characters, selecting one, granting a servant through a cheat
 * request, then equipping and unequipping it. RegisterEventHandlers wraps each step in a network
 * event object. The event's pre-transfer callback fills the request from this object's fields, and
 * its post-complete callback copies results back into them. Those fields are the state the steps
 * share: userID and authenticationNumber from login feed every later request, and characterID from
 * selection feeds the servant steps. Each step therefore needs the earlier ones to have completed.
 * Start fills defaults for the inspector fields before any request is built.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol;
using CreateAccountProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using LoginUserByInputProtocol = PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using SetupServantProtocol = PelveBex.EvilOfDarkness.Protocol.Cheat.SetupServant;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using ChangeNicknameProtocol = PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using GetPlayerDataProtocol = PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using SelectPlayerCharacterProtocol = PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using ToggleServantProtocol = PelveBex.EvilOfDarkness.Protocol.Game.ToggleServant;

/// <summary>
/// 게임 접속 후 캐릭터 선택 후 서번트 장착/해제를 테스트하는 클래스입니다.
/// </summary>
public class EodTestEquipUnequipServant : EodTestBase
{
	private NetworkEventCreateAccount netEventCreateAccountUser = null;
	/// <summary>
	/// Account name sent by both the create-account and login requests; Start replaces an empty
	/// value.
	/// </summary>
	public string account = null;

	private NetworkEventLoginUserByInput netEventLoginByInput = null;
	/// <summary>
	/// Written by both the create-account and login callbacks, so whichever completes last supplies
	/// the value sent with every later request.
	/// </summary>
	private ulong userID = 0L;
	private ulong authenticationNumber = 0L;

	private NetworkEventChangeNickname netEventChangeNickname = null;
	public string nickname = null;

	private NetworkEventGetPlayerData netEventGetPlayerData = null;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player = null;
	/// <summary>
	/// Indexed by selectedCharacterSlot when the select request is built, so the player-data step
	/// must fill it first.
	/// </summary>
	private PlayerCharacter[] playerCharacters = null;

	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter = null;
	/// <summary>
	/// Index into playerCharacters; when that entry is null it is also cast to eCharacterClass.
	/// </summary>
	public int selectedCharacterSlot = 0;
	/// <summary>
	/// Read back from the select event and sent with the setup, equip and unequip requests.
	/// </summary>
	private ulong characterID = 0L;
	private PlayerCharacter selectedCharacter = null;

	private NetworkEventCheatSetupServant netEventSetupServant = null;
	/// <summary>
	/// Rebuilt in Start, so any array assigned in the inspector is replaced by a single servant.
	/// </summary>
	[SerializeField]
	public Servant[] setupServants = null;
	/// <summary>
	/// Start gives this no default; it is sent unchanged, so it is the enum's zero value unless set
	/// in the inspector.
	/// </summary>
	public PelveBex.EvilOfDarkness.Define.Character.Servant.SetupType setupType;

	private NetworkEventToggleServant netEventEquipServant = null;
	public int equipServantCode = 0;
	public int equipSlotIndex = -1;

	/// <summary>
	/// Same event type as the equip event; only its pre-transfer callback differs, sending slot -1.
	/// </summary>
	private NetworkEventToggleServant netEventUnequipServant = null;

	protected override void Start()
	{
		// Each default applies only when the inspector value is empty or invalid, so values set in
		// the inspector take precedence.
		if (string.IsNullOrEmpty(account))
			account = "testequneqsrv";
	
		if (string.IsNullOrEmpty(nickname))
			nickname = "호옹이";

		// A code that fails GeneralTypeCode.IsValid is replaced by a fixed default, so the setup,
		// equip and unequip requests all name the same servant.
		if (!GeneralTypeCode.IsValid(equipServantCode))
			equipServantCode = 100701001;

		// A negative slot is the unequip marker, so the equip request falls back to the first slot.
		if (equipSlotIndex < 0)
			equipSlotIndex = 0;

		// The single servant granted by the cheat step uses the final equipServantCode, level 1
		// and no experience, with slot -1, the same value the unequip request sends.
		setupServants = new Servant[] {
			new Servant() { typeCode = equipServantCode, level = 1, experience = 0, equipSlotIndex = -1 }
		};
	} // method end

	/// <summary>
	/// Builds one event per step and adds it to networkEventHandlers in this order. Each later
	/// pre-transfer callback reads fields that an earlier post-complete callback writes, so
	/// reordering these blocks would send zero IDs or index a null character array.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<CreateAccountProtocol.Request, CreateAccountProtocol.Response>.TransferCallback(CreateAccountUserPreTransfer);
		netEventCreateAccountUser.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<CreateAccountProtocol.Request, CreateAccountProtocol.Response>.CompleteCallback(CreateAccountUserPostComplete);
		networkEventHandlers.Add(netEventCreateAccountUser);

		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<LoginUserByInputProtocol.Request, LoginUserByInputProtocol.Response>.TransferCallback(LoginUserByInputPreTransfer);
		netEventLoginByInput.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<LoginUserByInputProtocol.Request, LoginUserByInputProtocol.Response>.CompleteCallback(LoginUserByInputPostComplete);
		networkEventHandlers.Add(netEventLoginByInput);

		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ChangeNicknameProtocol.Request, ChangeNicknameProtocol.Response>.TransferCallback(ChangeNicknamePreTransfer);
		netEventChangeNickname.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ChangeNicknameProtocol.Request, ChangeNicknameProtocol.Response>.CompleteCallback(ChangeNicknamePostComplete);
		networkEventHandlers.Add(netEventChangeNickname);

		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetPlayerDataProtocol.Request, GetPlayerDataProtocol.Response>.TransferCallback(GetPlayerDataPreTransfer);
		netEventGetPlayerData.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<GetPlayerDataProtocol.Request, GetPlayerDataProtocol.Response>.CompleteCallback(GetPlayerDataPostComplete);
		networkEventHandlers.Add(netEventGetPlayerData);

		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SelectPlayerCharacterProtocol.Request, SelectPlayerCharacterProtocol.Response>.TransferCallback(SelectPlayerCharacterPreTransfer);
		netEventSelectPlayerCharacter.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SelectPlayerCharacterProtocol.Request, SelectPlayerCharacterProtocol.Response>.CompleteCallback(SelectPlayerCharacterPostComplete);
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		netEventSetupServant = new NetworkEventCheatSetupServant(this);
		netEventSetupServant.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SetupServantProtocol.Request, SetupServantProtocol.Response>.TransferCallback(SetupServantPreTransfer);
		netEventSetupServant.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<SetupServantProtocol.Request, SetupServantProtocol.Response>.CompleteCallback(SetupServantPostComplete);
		networkEventHandlers.Add(netEventSetupServant);

		// Equip and unequip share the ToggleServant protocol; the two event objects differ only in
		// the slot their callbacks put in the request.
		netEventEquipServant = new NetworkEventToggleServant(this);
		netEventEquipServant.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ToggleServantProtocol.Request, ToggleServantProtocol.Response>.TransferCallback(EquipServantPreTransfer);
		netEventEquipServant.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ToggleServantProtocol.Request, ToggleServantProtocol.Response>.CompleteCallback(EquipServantPostComplete);
		networkEventHandlers.Add(netEventEquipServant);

		netEventUnequipServant = new NetworkEventToggleServant(this);
		netEventUnequipServant.preTransfer = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ToggleServantProtocol.Request, ToggleServantProtocol.Response>.TransferCallback(UnequipServantPreTransfer);
		netEventUnequipServant.postComplete = new PelveBex.EvilOfDarkness.Client.Test.NetworkEvent<ToggleServantProtocol.Request, ToggleServantProtocol.Response>.CompleteCallback(UnequipServantPostComplete);
		networkEventHandlers.Add(netEventUnequipServant);
	} // method end

	/// <summary>
	/// Delegates entirely to EodTestBase.DoTest; this class contributes only its handler list and
	/// callbacks.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	} // method end

	/// <summary>
	/// Callbacks cast with 'as', so an event of another type yields null and the first field
	/// assignment throws.
	/// </summary>
	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount ne = networkEvent as NetworkEventCreateAccount;
		ne.account = account;
	} // method end

	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount ne = networkEvent as NetworkEventCreateAccount;
		// Login overwrites these same two fields, so the later of the two steps supplies the
		// credentials.
		userID = ne.userID;
		authenticationNumber = ne.authenticationNumber;
	} // method end

	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput ne = networkEvent as NetworkEventLoginUserByInput;
		ne.account = account;
	} // method end

	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput ne = networkEvent as NetworkEventLoginUserByInput;
		userID = ne.userID;
		authenticationNumber = ne.authenticationNumber;
	} // method end

	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname ne = networkEvent as NetworkEventChangeNickname;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;

		ne.nickname = nickname;
	} // method end

	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname ne = networkEvent as NetworkEventChangeNickname;
		// Keeps whatever nickname the event holds after completion rather than the value that was
		// requested.
		nickname = ne.nickname;
	} // method end

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData ne = networkEvent as NetworkEventGetPlayerData;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
	} // method end

	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData ne = networkEvent as NetworkEventGetPlayerData;
		player = ne.Player;
		playerCharacters = ne.PlayerCharacters;
	} // method end

	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter ne = networkEvent as NetworkEventSelectPlayerCharacter;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;

		// Throws if playerCharacters is still null or the slot is past its end; only a null entry
		// is handled below.
		PlayerCharacter character = playerCharacters[selectedCharacterSlot];
		if (character != null)
		{
			ne.selectCharacterID = character.basicInfo.characterId;
			ne.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		}
		else
		{
			// With no character in the slot, ID 0 is sent and the slot number itself becomes the
			// class; for example, slot 2 sends class value 2.
			ne.selectCharacterID = 0L;
			ne.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	} // method end

	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter ne = networkEvent as NetworkEventSelectPlayerCharacter;
		// Read from the event after completion rather than from playerCharacters, so this holds
		// whatever ID the event carries back.
		characterID = ne.selectCharacterID;
		selectedCharacter = ne.SelectedCharacter;
	} // method end

	void SetupServantPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupServant ne = networkEvent as NetworkEventCheatSetupServant;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
		ne.characterID = characterID;

		// Servants are passed to the event one at a time; a null array adds none.
		if (setupServants != null)
		{
			foreach (Servant servant in setupServants)
			{
				ne.SetServant(servant);
			} // foreach end
		} // if end

		ne.setupType = setupType;
	} // method end

	/// <summary>
	/// No response data is kept; the equip and unequip steps reuse equipServantCode and
	/// characterID.
	/// </summary>
	void SetupServantPostComplete(INetworkEvent networkEvent)
	{
	} // method end

	void EquipServantPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventToggleServant ne = networkEvent as NetworkEventToggleServant;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
		ne.characterID = characterID;
		ne.servantCode = equipServantCode;
		// Non-negative after Start, unlike the -1 sent by the unequip step.
		ne.equipSlotIndex = equipSlotIndex;
	} // method end

	void EquipServantPostComplete(INetworkEvent networkEvent)
	{
	} // method end

	void UnequipServantPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventToggleServant ne = networkEvent as NetworkEventToggleServant;
		ne.userID = userID;
		ne.authenticationNumber = authenticationNumber;
		ne.characterID = characterID;
		ne.servantCode = equipServantCode;
		// Same servant code as the equip step; slot -1 alone distinguishes this request from the
		// equip one.
		ne.equipSlotIndex = -1;
	} // method end

	void UnequipServantPostComplete(INetworkEvent networkEvent)
	{
	} // method end
} // class end
