/*
 * Runs one elite-stage round trip against the game server as a Unity test component. It creates or
 * logs into an account, renames the player, fetches player data, picks a character, enters an
 * elite stage and reports the stage result. Each step is a network event: its preTransfer callback
 * copies fields of this class into the request, and its postComplete callback copies the reply
 * back into fields. Those fields are the shared state. userID and authenticationNumber feed every
 * request after login, playerCharacters feeds character selection, characterID feeds both stage
 * calls, and enterStageCode ties the result to the entered stage. Each step therefore depends on
 * the earlier ones having completed first.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Define.Stage;
using PelveBex.EvilOfDarkness.Protocol;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.CreateAccount;
using static PelveBex.EvilOfDarkness.Protocol.Authentication.LoginUserByInput;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageElite;
using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultElite;

public class EodTestStageEnterAndResultElite : EodTestBase
{
	//------------------------------------------------------------------------------------------------------------------

	public string account;
	/// <summary>
	/// Set by account creation and set again by login, so the login reply wins. Every later request
	/// sends it.
	/// </summary>
	private ulong userID;
	/// <summary>
	/// Sent together with userID as the credential on every request after login.
	/// </summary>
	private ulong authenticationNumber;

	public string nickname;

	/// <summary>
	/// Index into playerCharacters from GetPlayerData, so it must lie within that array's bounds.
	/// When that slot holds no character, the index itself is sent as the character class.
	/// </summary>
	public int selectedCharacterSlot;
	/// <summary>
	/// Character ID read back from the select-character event and sent with both stage requests.
	/// </summary>
	private ulong characterID;

	/// <summary>
	/// Act and stage-in-act numbers used as the first two keys of the elite stage table lookup.
	/// Start replaces values of zero or less with act 1, stage 10.
	/// </summary>
	public int targetActNumber;
	public int targetStageInActNumber;
	public int[] applyEnchantedEffects;
	public int[] applyServants;
	/// <summary>
	/// Result reported to the server. Start turns NONE into COMPLETE.
	/// </summary>
	public PelveBex.EvilOfDarkness.Define.Stage.eResult stageResult;

	//------------------------------------------------------------------------------------------------------------------



	NetworkEventCreateAccount netEventCreateAccountUser;

	NetworkEventLoginUserByInput netEventLoginByInput;



	NetworkEventChangeNickname netEventChangeNickname;

	NetworkEventGetPlayerData netEventGetPlayerData;
	Player player;
	PlayerCharacter[] playerCharacters;

	NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	PlayerCharacter selectedCharacter;

	NetworkEventEnterStageElite netEventEnterStage;
	/// <summary>
	/// Stage code read back from the enter-stage event and sent unchanged in the result request.
	/// </summary>
	int enterStageCode;

	NetworkEventStageResultElite netEventStageResult;


    /// <summary>
    /// Supplies defaults for inspector fields left empty or non-positive, so the test runs without
    /// setup. Values already set are kept: targetActNumber 3 stays 3, while 0 or -1 becomes 1.
    /// </summary>
    protected override void Start()
	{
		if(string.IsNullOrEmpty(account))
			account = "teststageelite";
		if(string.IsNullOrEmpty(nickname))
			nickname = "레오닉";
		if(targetActNumber <= 0)
			targetActNumber = 1;
		if(targetStageInActNumber <= 0)
			targetStageInActNumber = 10;
		if(stageResult == PelveBex.EvilOfDarkness.Define.Stage.eResult.NONE)
			stageResult = PelveBex.EvilOfDarkness.Define.Stage.eResult.COMPLETE;
	}

	/// <summary>
	/// Builds one event per protocol step, wires its two callbacks and queues it. Events are added
	/// in the order create, login, rename, fetch, select, enter, result, which is the order in
	/// which their callbacks need each other's state.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		//유저를 생성합니다
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);

		//유저 로그인
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		//유저 닉네임 변경
		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);

		//유저 기본 데이터 요청
		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
		networkEventHandlers.Add(netEventGetPlayerData);

		//유저 캐릭터 선택
		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacter);

		//스테이지 시작
		netEventEnterStage = new NetworkEventEnterStageElite(this);
		netEventEnterStage.preTransfer = EnterStageElitePreTransfer;
		netEventEnterStage.postComplete = EnterStageElitePostComplete;
		networkEventHandlers.Add(netEventEnterStage);

		//스테이지 종료
		netEventStageResult = new NetworkEventStageResultElite(this);
		netEventStageResult.preTransfer = StageResultElitePreTransfer;
		netEventStageResult.postComplete = StageResultElitePostComplete;
		networkEventHandlers.Add(netEventStageResult);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		// The as cast gives null for any other event type, so each callback must be wired only to
		// its own event, as RegisterEventHandlers does.
		NetworkEventCreateAccount curNetEventCreateAccount = networkEvent as NetworkEventCreateAccount ;
		curNetEventCreateAccount.account = account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount curNetEventCreateAccount = networkEvent as NetworkEventCreateAccount ;
		userID = curNetEventCreateAccount.userID;
		authenticationNumber = curNetEventCreateAccount.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput curNetEventLoginByInput = networkEvent as NetworkEventLoginUserByInput ;
		curNetEventLoginByInput.account = account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput curNetEventLoginByInput = networkEvent as NetworkEventLoginUserByInput ;
		// Overwrites the IDs stored by account creation, so later requests use the login session.
		userID = curNetEventLoginByInput.userID;
		authenticationNumber = curNetEventLoginByInput.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname curNetEventChangeNickname = networkEvent as NetworkEventChangeNickname ;
		curNetEventChangeNickname.userID = userID;
		curNetEventChangeNickname.authenticationNumber = authenticationNumber;
		curNetEventChangeNickname.nickname = nickname;
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname curNetEventChangeNickname = networkEvent as NetworkEventChangeNickname ;
		// Replaces the inspector value with the nickname the event holds after completion.
		nickname = curNetEventChangeNickname.nickname;
	}

	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData curNetEventGetPlayerData = networkEvent as NetworkEventGetPlayerData ;
		curNetEventGetPlayerData.userID = userID;
		curNetEventGetPlayerData.authenticationNumber = authenticationNumber;
	}

	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData curNetEventGetPlayerData = networkEvent as NetworkEventGetPlayerData ;
		player = curNetEventGetPlayerData.Player;
		// Kept for character selection, which indexes this array by selectedCharacterSlot.
		playerCharacters = curNetEventGetPlayerData.PlayerCharacters;
	}

	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter curNetEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter ;
		curNetEventSelectPlayerCharacter.userID = userID;
		curNetEventSelectPlayerCharacter.authenticationNumber = authenticationNumber;
		// Requires GetPlayerData to have completed. A null array or a slot outside its bounds
		// throws here.
		PlayerCharacter curPlayerCharacter = playerCharacters[selectedCharacterSlot];

		if(curPlayerCharacter != null)
		{
			curNetEventSelectPlayerCharacter.selectCharacterID = curPlayerCharacter.basicInfo.characterId;
			curNetEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)curPlayerCharacter.basicInfo.characterClass;
		}
		else
		{
			// For an empty slot, sends ID 0 and reuses the slot number as the class. For example,
			// an empty slot 2 gives selectCharacterID 0 and (eCharacterClass)2.
			curNetEventSelectPlayerCharacter.selectCharacterID = 0;
			curNetEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter curNetEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter ;

		// Reads the ID from the event after completion, so the stage requests use the value the
		// event holds then rather than the one set in preTransfer.
		characterID = curNetEventSelectPlayerCharacter.selectCharacterID;
		selectedCharacter = curNetEventSelectPlayerCharacter.SelectedCharacter;
	}

	private void EnterStageElitePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageElite curNetEventEnterStage = networkEvent as NetworkEventEnterStageElite ;
		curNetEventEnterStage.userID = userID;
		curNetEventEnterStage.authenticationNumber = authenticationNumber;
		curNetEventEnterStage.characterID = characterID;

        // Looks up the elite stage row with 0 as the third key. With the defaults this is
        // GetData(1, 10, 0), and the row's generalTypeCode becomes the stage code.
        PelveBex.EvilOfDarkness.GameDatascript.EliteStage selectedEliteStage =
            EodGameDatascriptManager.Get.EliteStageTable.GetData(targetActNumber, targetStageInActNumber, 0);
		curNetEventEnterStage.stageCode = selectedEliteStage.generalTypeCode;
		// Sends null enchanted effects regardless of the applyEnchantedEffects field.
		curNetEventEnterStage.applyEnchantedEffects = null;
	}

	private void EnterStageElitePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageElite curNetEventEnterStage = networkEvent as NetworkEventEnterStageElite ;

		// Stored so the result request names the same stage that was entered.
		enterStageCode = curNetEventEnterStage.stageCode;
	}

	private void StageResultElitePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventStageResultElite curNetEventStageResult = networkEvent as NetworkEventStageResultElite ;
		curNetEventStageResult.userID = userID;
		curNetEventStageResult.authenticationNumber = authenticationNumber;
		curNetEventStageResult.characterID = characterID;
		curNetEventStageResult.stageCode = enterStageCode;
		// Sends the configured result, which is COMPLETE unless the inspector sets another value.
		curNetEventStageResult.result = stageResult;
	}

	private void StageResultElitePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventStageResultElite curNetEventStageResult = networkEvent as NetworkEventStageResultElite ;
	}
}
