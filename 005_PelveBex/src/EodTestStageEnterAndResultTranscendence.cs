/*
 * Drives a scripted server test for a transcendence stage. It creates an account, logs in, changes
 * the nickname, loads the player data, selects a character, forces its level with a cheat, enters
 * the stage and then reports a stage result. Each step is a network event with a pre-transfer hook
 * and a post-complete hook. The pre-transfer hook fills the request from this object's fields, and
 * the post-complete hook copies the response back into those fields. Later requests read the
 * credentials, character and stage code that earlier events stored, so the steps depend on
 * completing in the order they are registered.
 */
using UnityEngine;

using static PelveBex.EvilOfDarkness.Define.Stage;

using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Cheat;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;


/// <summary>
/// Public fields are inputs that can be set in the Unity inspector; Start replaces empty or
/// out-of-range values with test defaults before any event runs.
/// </summary>
public class EodTestStageEnterAndResultTranscendence : EodTestBase
{
	#region inner vars
	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount netEventCreateAccountUser;
	/// <summary>
	/// The same account string is sent to both account creation and login.
	/// </summary>
	public string account;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Set first by account creation and then overwritten by login; every later request sends the
	/// login values.
	/// </summary>
	private ulong userID;
	private ulong authenticationNumber;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname netEventChangeNickname;
	public string nickname;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData netEventGetPlayerData;
	private Player player;
	/// <summary>
	/// Indexed by selectedCharacterSlot when choosing a character; stays null until player data has
	/// completed.
	/// </summary>
	private PlayerCharacter[] playerCharacters;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters; if that entry is null, the slot number is reused as the
	/// character class to request a new character.
	/// </summary>
	public int selectedCharacterSlot = 0;
	private ulong characterID;
	private PlayerCharacter selectedCharacter;


	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel netEventSetupCharacterLevel;
	/// <summary>
	/// Raised to at least 30 in Start; the experience amount below gets no default and is sent
	/// as-is.
	/// </summary>
	public int forceSetupCharacterLevel;
	public int forceAddCharacterExperience;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence netEventEnterStage;
	/// <summary>
	/// Stage code taken from the enter-stage response and sent back unchanged in the result
	/// request.
	/// </summary>
	private int enterStageCode;
	/// <summary>
	/// Difficulty level used to look up the stage data row; after entry it is replaced by the
	/// server's stage level.
	/// </summary>
	public int targetStageLevel = 0;
	/// <summary>
	/// Both arrays are handed to the enter-stage event by reference, unchanged, including when left
	/// null.
	/// </summary>
	public int[] applyEnchantedEffects;
	public int[] applyServants;

	private PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence netEventStageResult;
	/// <summary>
	/// None is treated as unset and becomes Clear in Start.
	/// </summary>
	public PelveBex.EvilOfDarkness.Define.Stage.eResult stageResult;
	#endregion

	#region Base method
	/// <summary>
	/// Normalises inputs with fixed fallbacks. For example, a level of 25 becomes 30 while 45 stays
	/// 45, a target stage of 0 or -3 becomes 10, and an inspector result of None becomes Clear.
	/// </summary>
	protected override void Start()
	{
		//------------------------------
		// 주요 변수들 체크.
		//------------------------------
		if (string.IsNullOrEmpty (this.account)) {
			this.account = "teststagetrans";
		}
		if (string.IsNullOrEmpty (this.nickname)) {
			this.nickname = "멀머던";		// 강제 초기화되므로 언어 키는 차라리 한글로 한다.
		}
		// 스테이지 시작에 필요한 최종 레벨을 강제 초기화 하자.
		this.forceSetupCharacterLevel = Mathf.Max(this.forceSetupCharacterLevel, 30);
		// 현재 테스트에 필요한 스테이지 번호를 강제 초기화 하자.
		if (this.targetStageLevel <= 0) {
			this.targetStageLevel = 10;
		}
		if (this.stageResult == PelveBex.EvilOfDarkness.Define.Stage.eResult.None) {
			this.stageResult = PelveBex.EvilOfDarkness.Define.Stage.eResult.Clear;
		}
	}

	/// <summary>
	/// Builds one event per step, passing this test as the owner, and hooks both callbacks before
	/// appending it. The append order matches the data dependencies between steps, so reordering
	/// would let a request read fields that are not yet filled.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		//--------------------------------
		// 유저 계정 생성
		this.netEventCreateAccountUser = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount (this);
		this.netEventCreateAccountUser.preTransfer = CreateAccountUserPreTransfer;
		this.netEventCreateAccountUser.postComplete = CreateAccountUserPostComplete;

		this.networkEventHandlers.Add (this.netEventCreateAccountUser);
		//--------------------------------

		//--------------------------------
		// 유저 계정 로그인.
		this.netEventLoginByInput = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput (this);
		this.netEventLoginByInput.preTransfer = LoginUserByInputPreTransfer;
		this.netEventLoginByInput.postComplete = LoginUserByInputPostComplete;

		this.networkEventHandlers.Add (this.netEventLoginByInput);
		//--------------------------------

		//--------------------------------
		// 닉네임 변경
		this.netEventChangeNickname = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname (this);
		this.netEventChangeNickname.preTransfer = ChangeNicknamePreTransfer;
		this.netEventChangeNickname.postComplete = ChangeNicknamePostComplete;

		this.networkEventHandlers.Add (this.netEventChangeNickname);
		//--------------------------------


		//--------------------------------
		// 유저 상세 정보 갖고 오기
		this.netEventGetPlayerData = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData (this);
		this.netEventGetPlayerData.preTransfer = GetPlayerDataPreTransfer;
		this.netEventGetPlayerData.postComplete = GetPlayerDataPostComplete;

		this.networkEventHandlers.Add (this.netEventGetPlayerData);
		//--------------------------------

		//--------------------------------
		// 캐릭터 선택.
		this.netEventSelectPlayerCharacter = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter (this);
		this.netEventSelectPlayerCharacter.preTransfer = SelectPlayerCharacterPreTransfer;
		this.netEventSelectPlayerCharacter.postComplete = SelectPlayerCharacterPostComplete;

		this.networkEventHandlers.Add (this.netEventSelectPlayerCharacter);
		//--------------------------------
		
		//--------------------------------
		// 캐릭터 레벨로 맞춰주기.
		this.netEventSetupCharacterLevel = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel(this);
		this.netEventSetupCharacterLevel.preTransfer = CheatSetupCharacterLevelPreTransfer;
		this.netEventSetupCharacterLevel.postComplete = CheatSetupCharacterLevelPostComplete;
		
		this.networkEventHandlers.Add(this.netEventSetupCharacterLevel);
		//-------------------------------

		//--------------------------------
		// 스테이지 입장.
		this.netEventEnterStage = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence (this);
		this.netEventEnterStage.preTransfer = EnterStageTranscendencePreTransfer;
		this.netEventEnterStage.postComplete = EnterStageTranscendencePostComplete;
		
		this.networkEventHandlers.Add(this.netEventEnterStage);
		//-------------------------------
		
		//--------------------------------
		// 스테이지 결과.
		this.netEventStageResult = new PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence (this);
		this.netEventStageResult.preTransfer = StageResultTranscendencePreTransfer;
		this.netEventStageResult.postComplete = StageResultTranscendencePostComplete;
		
		this.networkEventHandlers.Add(this.netEventStageResult);
		//-------------------------------
	}

	/// <summary>
	/// Adds nothing beyond the base test run.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest ();

	}
	#endregion

	#region Event Handler
	private void CreateAccountUserPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		// The as cast yields null for an event of another type, which would make the following
		// assignment throw a NullReferenceException; each handler below relies on being wired only
		// to its own event.
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount createAccount = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount;

		createAccount.account = this.account;
	}

	private void CreateAccountUserPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount createAccount = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCreateAccount;

		// Keeps the new account's credentials; login replaces them next.
		this.userID = createAccount.userID;
		this.authenticationNumber = createAccount.authenticationNumber;
	}

	private void LoginUserByInputPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput loginUserByInput = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput;

		loginUserByInput.account = this.account;
	}

	private void LoginUserByInputPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput loginUserByInput = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventLoginUserByInput;

		// These credentials are the ones every following request carries.
		this.userID = loginUserByInput.userID;
		this.authenticationNumber = loginUserByInput.authenticationNumber;
	}

	private void ChangeNicknamePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname changeNickname = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname;

		changeNickname.userID = this.userID;
		changeNickname.authenticationNumber = this.authenticationNumber;
		changeNickname.nickname = this.nickname;
	}

	private void ChangeNicknamePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname changeNickname = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventChangeNickname;

		// Reads the nickname back from the event after completion, so the field holds whatever the
		// event reports rather than the value that was sent.
		this.nickname = changeNickname.nickname;
	}

	private void GetPlayerDataPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData getPlayerData = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData;

		getPlayerData.userID = this.userID;
		getPlayerData.authenticationNumber = this.authenticationNumber;
	}

	private void GetPlayerDataPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData getPlayerData = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventGetPlayerData;

		// Stores the character list that character selection indexes into.
		this.player = getPlayerData.Player;
		this.playerCharacters = getPlayerData.PlayerCharacters;
	}

	private void SelectPlayerCharacterPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter selectPlayerCharacter = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter;

		selectPlayerCharacter.userID = this.userID;
		selectPlayerCharacter.authenticationNumber = this.authenticationNumber;

		// Requires player data to be loaded and the slot to be inside the array; otherwise this
		// indexing throws.
		PlayerCharacter character = this.playerCharacters[this.selectedCharacterSlot];
		if (character != null) {
			selectPlayerCharacter.selectCharacterID = character.basicInfo.characterId;
			selectPlayerCharacter.selectCharacterClass = (eCharacterClass) character.basicInfo.characterClass;
		} else {
			selectPlayerCharacter.selectCharacterID = 0;
			// Sends ID 0 with the slot cast to a class. For example, an empty slot 2 requests
			// character class value 2 with ID 0.
			selectPlayerCharacter.selectCharacterClass = (eCharacterClass) this.selectedCharacterSlot;		// 신규 생성.
		}
	}

	private void SelectPlayerCharacterPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter selectPlayerCharacter = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventSelectPlayerCharacter;

		// Both values come from the completed event, so a newly created character's ID is whatever
		// the event reports here.
		this.characterID = selectPlayerCharacter.selectCharacterID;
		this.selectedCharacter = selectPlayerCharacter.SelectedCharacter;
	}
	
	private void CheatSetupCharacterLevelPreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel setupCharacterLevel = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel;
		
		setupCharacterLevel.userID = this.userID;
		setupCharacterLevel.authenticationNumber = this.authenticationNumber;

		// Uses the ID stored by character selection, so this step must follow it.
		setupCharacterLevel.characterID = this.characterID;
		
		setupCharacterLevel.forceSetupCharacterLevel = this.forceSetupCharacterLevel;
		setupCharacterLevel.forceAddCharacterExperience = this.forceAddCharacterExperience;
	}
	
	/// <summary>
	/// Copies nothing back; the later steps do not depend on any value returned here.
	/// </summary>
	private void CheatSetupCharacterLevelPostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel setupCharacterLevel = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventCheatSetupCharacterLevel;
	}

	private void EnterStageTranscendencePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence enterStage = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence;

		enterStage.userID = this.userID;
		enterStage.authenticationNumber = this.authenticationNumber;
		
		// Takes the ID from the selected character object rather than the characterID field;
		// selection must have filled selectedCharacter.
		enterStage.characterID = this.selectedCharacter.basicInfo.characterId;
		// Looks up the stage data row by difficulty. With the default target of 10, this reads the
		// level-10 row and sends its general type code as the stage code.
		PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage stageTransData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(this.targetStageLevel);
		enterStage.stageCode = stageTransData.generalTypeCode;	// 스테이지 코드 잘 넣어줘야 한다.
		enterStage.applyEnchantedEffects = this.applyEnchantedEffects;
		enterStage.applyServants = this.applyServants;
	}

	private void EnterStageTranscendencePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence enterStage = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventEnterStageTranscendence;

		// Keeps the code and level as reported after entry; the result request reuses this code.
		this.enterStageCode = enterStage.stageCode;
		this.targetStageLevel = enterStage.StageLevel;
	}

	private void StageResultTranscendencePreTransfer(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence stageResult = networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence;

		stageResult.userID = this.userID;
		stageResult.authenticationNumber = this.authenticationNumber;

		stageResult.characterID = this.selectedCharacter.basicInfo.characterId;
		// Sends back the code from the entry response instead of looking the stage up again.
		stageResult.stageCode = this.enterStageCode;
		// Sends the result chosen in the inspector, or Clear if Start replaced None.
		stageResult.result = this.stageResult;
	}
	
	/// <summary>
	/// The final step stores nothing; the test ends without reading the result response.
	/// </summary>
	private void StageResultTranscendencePostComplete(PelveBex.EvilOfDarkness.Client.Test.INetworkEvent networkEvent)
	{
		PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence stageResult 
					= networkEvent as PelveBex.EvilOfDarkness.Client.Test.NetworkEventStageResultTranscendence;
	}	
	#endregion
}
