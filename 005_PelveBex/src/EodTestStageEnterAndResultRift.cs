/*
 * Runs a scripted client test that creates an account, logs in, renames the player, fetches player
 * data, selects a character, forces its level through a cheat request, enters a rift stage and
 * reports that stage's result. RegisterEventHandlers builds one network event per step and adds
 * them to networkEventHandlers in that order. For each event, preTransfer fills the outgoing
 * request from this object's fields and postComplete copies the reply back into them. Each later
 * request reads fields that an earlier reply writes, so the steps only work when run in the order
 * they were added.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;

public class EodTestStageEnterAndResultRift : EodTestBase
{
	//프로토콜 전송하여 처리 결과 받을 이벤트 핸들러
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount	netEventCreateAccountUser;
	public string account;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Written by both the account-creation reply and the login reply, so the login values replace
	/// the creation values when both run.
	/// </summary>
	ulong userID;
	ulong authenticationNumber;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname	netEventChangeNickname;
	public string nickname;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData		netEventGetPlayerData;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.Player				player;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter[]	playerCharacters;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter  netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters; when that slot is empty, the same number is also cast to
	/// eCharacterClass for the selection request.
	/// </summary>
	public int selectedCharacterSlot;
	ulong characterID;
	PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter		selectedCharacter;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel;
	/// <summary>
	/// Raised to at least 30 in Start before it is sent with the cheat request.
	/// </summary>
	public int forceSetupCharacterLevel;
    public int forceAddCharacterExperience;
	PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageRift	netEventEnterStage;
	int enterStageCode;
	
    /// <summary>
    /// Received from the rift entry reply and returned unchanged with the stage result.
    /// </summary>
    uint waveAuthNumber;
	/// <summary>
	/// Looked up in RiftStageTable for both entry and result; after entry it is replaced by the
	/// wave level the server reports.
	/// </summary>
	public int targetWaveLevel;
    public int[] applyEnchantedEffects;
    public int[] applyServants;
    PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultRift	netEventStageResult;

    protected override void Start()
	{
		// Inspector values are kept, and the defaults here apply only when a field is left empty.
		if (string.IsNullOrEmpty(account))
		{
			account = "teststagerift";
		}

		if (string.IsNullOrEmpty(nickname))
		{
			nickname = "스톤콜드";
		}

		// A value of 10 becomes 30, while 45 stays 45, so the level sent is never below 30.
		forceSetupCharacterLevel = Mathf.Max(forceSetupCharacterLevel, 30);

        // Zero or a negative value falls back to wave level 75.
        if (targetWaveLevel <= 0) {
            targetWaveLevel = 75;
        }
	}

    /// <summary>
    /// Each block pairs a request filler with a reply reader, and the order of the Add calls is the
    /// order the steps depend on.
    /// </summary>
    protected override void RegisterEventHandlers()
	{
		//계정을 생성한다.
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;
		networkEventHandlers.Add(netEventCreateAccountUser);

		//로그인한다.
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = LoginUserByInputPostComplete;
		networkEventHandlers.Add(netEventLoginByInput);

		//닉네임을 변경한다.
		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = ChangeNicknamePostComplete;
		networkEventHandlers.Add(netEventChangeNickname);

		//플레이어 데이터를 요청한다.
		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;
		networkEventHandlers.Add(netEventGetPlayerData);
		
		//캐릭터 선택을 요청한다.
		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;
		networkEventHandlers.Add(netEventSelectPlayerCharacter);
		
		//캐릭터를 강제로 조작한다.
		netEventSetupCharacterLevel = new NetworkEventCheatSetupCharacterLevel(this);
		netEventSetupCharacterLevel.preTransfer = CheatSetupCharacterLevelPreTransfer;
		netEventSetupCharacterLevel.postComplete = CheatSetupCharacterLevelPostComplete;
		networkEventHandlers.Add(netEventSetupCharacterLevel);
		
		//등급전 전장 진입을 요청한다.
		netEventEnterStage = new NetworkEventEnterStageRift(this);
		netEventEnterStage.preTransfer = EnterStageRiftPreTransfer;
		netEventEnterStage.postComplete = EnterStageRiftPostComplete;
		networkEventHandlers.Add(netEventEnterStage);
		
		//등급전 결과를 요청한다.
		netEventStageResult = new NetworkEventStageResultRift(this);
		netEventStageResult.preTransfer = StageResultRiftPreTransfer;
		netEventStageResult.postComplete = StageResultRiftPostComplete;
		networkEventHandlers.Add(netEventStageResult);
	}

	/// <summary>
	/// Adds nothing of its own and leaves running the registered events to the base class.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	}

	void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		networkEventCreateAccount.account = account;
	}

	void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		// These two values authenticate every later request in this class.
		userID = networkEventCreateAccount.userID;
		authenticationNumber = networkEventCreateAccount.authenticationNumber;
	}

	void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		networkEventLoginUserByInput.account = account;
	}

	void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		userID = networkEventLoginUserByInput.userID;
		authenticationNumber = networkEventLoginUserByInput.authenticationNumber;
	}

	void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		networkEventChangeNickname.userID = userID;
		networkEventChangeNickname.authenticationNumber = authenticationNumber;
		networkEventChangeNickname.nickname = nickname;
	}

	void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		// Stores the nickname as the reply holds it, so the field reflects the reply rather than
		// the value first sent.
		nickname = networkEventChangeNickname.nickname;
	}

	void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		networkEventGetPlayerData.userID = userID;
		networkEventGetPlayerData.authenticationNumber = authenticationNumber;
	}

	void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		player = networkEventGetPlayerData.Player;
		// The slot lookup in SelectPlayerCharacterPreTransfer indexes this array, so this reply
		// must arrive before selection.
		playerCharacters = networkEventGetPlayerData.PlayerCharacters;
	}
	
	void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		networkEventSelectPlayerCharacter.userID = userID;
		networkEventSelectPlayerCharacter.authenticationNumber = authenticationNumber;

		// A null entry marks an empty slot, which switches the request from selecting an existing
		// character to a class choice.
		var selectCharacter = playerCharacters[selectedCharacterSlot];
		if (selectCharacter != null)
		{
			networkEventSelectPlayerCharacter.selectCharacterID = selectCharacter.basicInfo.characterId;
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectCharacter.basicInfo.characterClass;
		}
		else
		{
			// For an empty slot, the request sends ID 0 and a class equal to the slot number; for
			// example, slot 2 is sent as class value 2.
			networkEventSelectPlayerCharacter.selectCharacterID = 0;
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		// Takes the ID from the reply, so an empty-slot selection that sent 0 can come back with a
		// real character ID.
		characterID = networkEventSelectPlayerCharacter.selectCharacterID;
		selectedCharacter = networkEventSelectPlayerCharacter.SelectedCharacter;
	}
	
	void CheatSetupCharacterLevelPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
		networkEventCheatSetupCharacterLevel.userID = userID;
		networkEventCheatSetupCharacterLevel.authenticationNumber = authenticationNumber;
		// Uses the characterID stored by the selection reply.
		networkEventCheatSetupCharacterLevel.characterID = characterID;
		networkEventCheatSetupCharacterLevel.forceSetupCharacterLevel = forceSetupCharacterLevel;
		networkEventCheatSetupCharacterLevel.forceAddCharacterExperience = forceAddCharacterExperience;
	}

	void CheatSetupCharacterLevelPostComplete(INetworkEvent networkEvent)
	{
		// Reads nothing from the reply, so the cheat step leaves this object's fields unchanged.
		NetworkEventCheatSetupCharacterLevel networkEventCheatSetupCharacterLevel = networkEvent as NetworkEventCheatSetupCharacterLevel;
	}
	
	void EnterStageRiftPreTransfer(INetworkEvent networkEvent) {
		
		NetworkEventEnterStageRift networkEventEnterStageRift = networkEvent as NetworkEventEnterStageRift;
		networkEventEnterStageRift.userID = userID;
		networkEventEnterStageRift.authenticationNumber = authenticationNumber;
		networkEventEnterStageRift.characterID = characterID;
		
		//등급전 단계의 스테이지ID를 얻는다.
		var riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(targetWaveLevel);
		networkEventEnterStageRift.stageCode = riftStageData.generalTypeCode;

		// These arrays go out as set in the inspector and may be null if left unset.
		networkEventEnterStageRift.applyEnchantedEffects = applyEnchantedEffects;
		networkEventEnterStageRift.applyServants = applyServants;
	}
	
	void EnterStageRiftPostComplete(INetworkEvent networkEvent) {
		var networkEventEnterStage = networkEvent as NetworkEventEnterStageRift;
		// enterStageCode is set again from the table in StageResultRiftPreTransfer, so this value
		// does not reach the result request.
		enterStageCode = networkEventEnterStage.stageCode;
		waveAuthNumber = networkEventEnterStage.waveAuthNumber;
        // Later lookups use the server's wave level instead of the one requested.
        targetWaveLevel = networkEventEnterStage.TargetWaveLevel;
	}
	
	void StageResultRiftPreTransfer(INetworkEvent networkEvent) {
		// Repeats the table lookup with the wave level from the entry reply, so the grade sent
		// matches the wave the server assigned.
		var riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(targetWaveLevel);
		enterStageCode = riftStageData.generalTypeCode;

		var netEventStageResult = networkEvent as NetworkEventStageResultRift;
		netEventStageResult.userID = userID;
		netEventStageResult.authenticationNumber = authenticationNumber;
		netEventStageResult.characterID = characterID;
		netEventStageResult.stageGrade = riftStageData.grade;
		// Returns the number issued at entry, tying this result to that stage entry.
		netEventStageResult.waveAuthNumber = waveAuthNumber;
	}
	
	void StageResultRiftPostComplete(INetworkEvent networkEvent) {
		// The reply is cast but not read, so the test ends without storing anything from the
		// result.
		var networkEventStageResult = networkEvent as NetworkEventStageResultRift;
	}
}
