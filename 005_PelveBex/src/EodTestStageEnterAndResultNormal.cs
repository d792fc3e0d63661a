/*
 * Runs one normal-stage round trip against the game server as a Unity test component. It creates
 * or logs into an account, renames the player, loads player data, selects a character, enters a
 * normal stage and posts the stage result. Every step is a network event whose preTransfer
 * callback fills the request from fields here, and whose postComplete callback stores reply values
 * back into fields. Those fields carry state between steps: the login IDs go with every later
 * request, the character list drives selection, characterID goes to both stage calls, and
 * enterStageCode links the result to the entered stage. A step only works once the steps before it
 * have completed.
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
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageNormal;
using static PelveBex.EvilOfDarkness.Protocol.Game.StageResultNormal;

public class EodTestStageEnterAndResultNormal : EodTestBase
{
	//------------------------------------------------------------------------------------------------------------------

	public string account;
	/// <summary>
	/// Written by account creation and then by login, whose value is the one kept. It is sent with
	/// every later request.
	/// </summary>
	private ulong userID;
	/// <summary>
	/// Paired with userID as the credential on every request after login.
	/// </summary>
	private ulong authenticationNumber;

	public string nickname;

	/// <summary>
	/// Position in the character array returned by GetPlayerData, so it must be a valid index. When
	/// the slot is empty, the number is cast to the character class instead.
	/// </summary>
	public int selectedCharacterSlot;
	/// <summary>
	/// Character ID taken from the select-character event after completion. Both stage requests
	/// send it.
	/// </summary>
	private ulong characterID;

	/// <summary>
	/// Act and stage numbers used as keys into the normal stage table. Start replaces zero or
	/// negative values with act 1, stage 10.
	/// </summary>
	public int targetActNumber;
	public int targetStageInActNumber;
	/// <summary>
	/// Sent as-is as the enchanted effects of the enter-stage request.
	/// </summary>
	public int[] applyEnchantedEffects;
	public int[] applyServants;
	/// <summary>
	/// Result posted to the server. Start changes NONE into COMPLETE.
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

	NetworkEventEnterStageNormal netEventEnterStage;
	/// <summary>
	/// Stage code read from the enter-stage event after completion and reused by the result
	/// request.
	/// </summary>
	int enterStageCode;

	NetworkEventStageResultNormal netEventStageResult;


    /// <summary>
    /// Fills in defaults only where inspector values are empty or non-positive. For example,
    /// targetStageInActNumber 0 becomes 10, while 4 stays 4.
    /// </summary>
    protected override void Start()
    {
		if(string.IsNullOrEmpty(account))
			account = "teststagenormal";
		if(string.IsNullOrEmpty(nickname))
			nickname = "무뇌왕";
		if(targetActNumber <= 0)
			targetActNumber = 1;
		if(targetStageInActNumber <= 0)
			targetStageInActNumber = 10;
		if(stageResult == PelveBex.EvilOfDarkness.Define.Stage.eResult.NONE)
			stageResult = PelveBex.EvilOfDarkness.Define.Stage.eResult.COMPLETE;
	}

	/// <summary>
	/// Creates an event for each protocol step, attaches its callbacks and appends it to
	/// networkEventHandlers. The append order matches the order in which later callbacks read state
	/// saved by earlier ones.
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
		netEventEnterStage = new NetworkEventEnterStageNormal(this);
		netEventEnterStage.preTransfer = EnterStageNormalPreTransfer;
		netEventEnterStage.postComplete = EnterStageNormalPostComplete;
		networkEventHandlers.Add(netEventEnterStage);

		//스테이지 종료
		netEventStageResult = new NetworkEventStageResultNormal(this);
		netEventStageResult.preTransfer = StageResultNormalPreTransfer;
		netEventStageResult.postComplete = StageResultNormalPostComplete;
		networkEventHandlers.Add(netEventStageResult);
	}

	protected override void DoTest()
	{
		base.DoTest();
	}

	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		// An event of another type would make this cast null, so each callback is attached only to
		// its own event type.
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
		userID = curNetEventLoginByInput.userID;
		// Replaces the values from account creation with those of the login session.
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
		// Takes the nickname held by the event after completion, replacing the inspector value.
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
		// Saved for the character selection step, which indexes this array.
		playerCharacters = curNetEventGetPlayerData.PlayerCharacters;
	}

	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter curNetEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter ;
		curNetEventSelectPlayerCharacter.userID = userID;
		curNetEventSelectPlayerCharacter.authenticationNumber = authenticationNumber;
		// Needs GetPlayerData to have completed. A null array or an out-of-range slot throws here.
		PlayerCharacter curPlayerCharacter = playerCharacters[selectedCharacterSlot];

		if(curPlayerCharacter != null)
		{
			curNetEventSelectPlayerCharacter.selectCharacterID = curPlayerCharacter.basicInfo.characterId;
			curNetEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)curPlayerCharacter.basicInfo.characterClass;
		}
		else
		{
			// An empty slot sends ID 0 and uses the slot index as the class. For example, empty
			// slot 1 sends (eCharacterClass)1.
			curNetEventSelectPlayerCharacter.selectCharacterID = 0;
			curNetEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter curNetEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter ;

		// Uses the ID the event holds after completion, not the one set before sending.
		characterID = curNetEventSelectPlayerCharacter.selectCharacterID;
		selectedCharacter = curNetEventSelectPlayerCharacter.SelectedCharacter;
	}

	private void EnterStageNormalPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageNormal curNetEventEnterStage = networkEvent as NetworkEventEnterStageNormal ;
		curNetEventEnterStage.userID = userID;
		curNetEventEnterStage.authenticationNumber = authenticationNumber;
		curNetEventEnterStage.characterID = characterID;

        // Fetches the normal stage row with 0 as the third key. The defaults give GetData(1, 10,
        // 0), whose generalTypeCode is sent as the stage code.
        PelveBex.EvilOfDarkness.GameDatascript.Stage selectedStage =
            EodGameDatascriptManager.Get.StageTable.GetData(targetActNumber, targetStageInActNumber, 0);
		curNetEventEnterStage.stageCode = selectedStage.generalTypeCode;
		// Unlike the elite test, forwards the inspector's enchanted effects array.
		curNetEventEnterStage.applyEnchantedEffects = applyEnchantedEffects;
	}

	private void EnterStageNormalPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventEnterStageNormal curNetEventEnterStage = networkEvent as NetworkEventEnterStageNormal ;

		// Kept so the result request refers to the stage that was entered.
		enterStageCode = curNetEventEnterStage.stageCode;
	}

	private void StageResultNormalPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventStageResultNormal curNetEventStageResult = networkEvent as NetworkEventStageResultNormal ;
		curNetEventStageResult.userID = userID;
		curNetEventStageResult.authenticationNumber = authenticationNumber;
		curNetEventStageResult.characterID = characterID;
		curNetEventStageResult.stageCode = enterStageCode;
		// Posts the configured result, which is COMPLETE by default.
		curNetEventStageResult.result = stageResult;
	}

	private void StageResultNormalPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventStageResultNormal curNetEventStageResult = networkEvent as NetworkEventStageResultNormal ;
	}
}
