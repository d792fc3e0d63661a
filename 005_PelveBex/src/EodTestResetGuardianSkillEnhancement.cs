/*
 * Runs one server scenario from a Unity test component: it creates an account, logs in, sets a
 * nickname, loads the player's characters and selects one. It then cheat-sets the guardian level,
 * enhances one guardian skill, lists skills, resets the guardian skill enhancement and lists
 * skills again. Each network event gets a preTransfer callback and a postComplete callback. The
 * preTransfer callback copies this component's fields into the request, and the postComplete
 * callback copies results back into those fields. Later requests read userID,
 * authenticationNumber, playerCharacters, characterID and selectedCharacter, which earlier
 * completions fill, so the registration order carries the data flow.
 */
using PelveBex.EvilOfDarkness.Client.Test;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Cheat.SetupGuardianLevel;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnhanceSkill;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetSkills;
using static PelveBex.EvilOfDarkness.Protocol.Game.ResetGuardianSkill;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 수호신 강화 초기화 테스트
/// </summary>
public class EodTestResetGuardianSkillEnhancement : EodTestBase
{
	/// <summary>
	/// 핸드폰번호(PID)
	/// </summary>
	private NetworkEventCreateAccount netEventCreateAccountUser;
	/// <summary>
	/// Set in the Inspector; Start replaces it with a fixed test account only when it is null or
	/// empty.
	/// </summary>
	public string account;

	/// <summary>
	/// 로그인 (계정번호)
	/// </summary>
	private NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Written by both the create-account and login completions, so the login result is the value
	/// every later request sends.
	/// </summary>
	private UInt64 userID; // 전솰될 userID 값을 받기 위한 변수, 이건 필수항목
	/// <summary>
	/// Sent with userID on every request after login; both are copied from the login completion.
	/// </summary>
	private UInt64 authenticationNumber;


	/// <summary>
	/// 닉네임
	/// </summary>
	private NetworkEventChangeNickname netEventChangeNickname;
	/// <summary>
	/// Sent to the change-nickname request, then overwritten with the nickname the completed event
	/// reports.
	/// </summary>
	public string nickname;

	/// <summary>
	/// 로그인한 플레이어 정보 조회
	/// </summary>
	private NetworkEventGetPlayerData netEventGetPlayerData;
	private Player player;
	/// <summary>
	/// Indexed by selectedCharacterSlot; an entry may be null, which means no character exists in
	/// that slot yet.
	/// </summary>
	private PlayerCharacter[] playerCharacters;

	/// <summary>
	/// 캐릭터 선택
	/// </summary>
	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Must be a valid index into playerCharacters. When that slot is empty, the same number is
	/// also cast to the character class to create.
	/// </summary>
	public int selectedCharacterSlot; // 클라에서 사용하는 index임
	/// <summary>
	/// Taken from the select-character event after it completes, then sent with every guardian and
	/// skill request.
	/// </summary>
	private UInt64 characterID; // 선택된 캐릭터 아이디가 저장됨
	/// <summary>
	/// Must be set before the guardian skill enhancement runs, because that request reads the
	/// character class from it.
	/// </summary>
	private PlayerCharacter selectedCharacter;

	/// <summary>
	/// 수호신 레벨업
	/// </summary>
	private NetworkEventCheatSetupGuardianLevel netEventGuardianLevelup;
	/// <summary>
	/// Passed unchanged to the guardian level cheat request, together with
	/// forceAddGuardianExperience; neither value is checked here.
	/// </summary>
	public int forceSetupGuardianLevel;
	public int forceAddGuardianExperience;

	/// <summary>
	/// 수호신 스킬 강화
	/// </summary>
	private NetworkEventEnhanceSkill netEventGuardianSkillLevelup;

	/// <summary>
	/// 스킬 목록 조회
	/// </summary>
	private NetworkEventGetSkills netEventGetSkills;

	/// <summary>
	/// 수호신 스킬 강화 초기화
	/// </summary>
	private NetworkEventResetGuardianSkill netEventResetGuardianSkillEnhancement;

	/// <summary>
	/// Fills the account and nickname defaults only when the fields are null or empty, so values
	/// set in the Inspector win.
	/// </summary>
	protected override void Start()
	{
		if (string.IsNullOrEmpty(this.account))
		{
			this.account = "testcheatgskill";
		}

		if (string.IsNullOrEmpty(this.nickname))
		{
			this.nickname = "또속냐";
		}
	}

	/// <summary>
	/// Each event gets its callbacks before it is added to networkEventHandlers, and the add order
	/// is the order of the scenario.
	/// </summary>
	protected override void RegisterEventHandlers()
	{
		// 계정생성
		this.netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		this.netEventCreateAccountUser.preTransfer = this.CreateAccountUserPreTransfer;
		this.netEventCreateAccountUser.postComplete = this.CreateAccountUserPostComplete;
		this.networkEventHandlers.Add(this.netEventCreateAccountUser);

		// 로그인
		this.netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		this.netEventLoginByInput.preTransfer = this.LoginUserByInputPreTransfer;
		this.netEventLoginByInput.postComplete = this.LoginUserByInputPostComplete;
		this.networkEventHandlers.Add(this.netEventLoginByInput);

		// 닉네임 변경
		this.netEventChangeNickname = new NetworkEventChangeNickname(this);
		this.netEventChangeNickname.preTransfer = this.ChangeNicknamePreTransfer;
		this.netEventChangeNickname.postComplete = this.ChangeNicknamePostComplete;
		this.networkEventHandlers.Add(this.netEventChangeNickname);

		// 로그인한 플레이어 정보 조회
		this.netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		this.netEventGetPlayerData.preTransfer = this.GetPlayerDataPreTransfer;
		this.netEventGetPlayerData.postComplete = this.GetPlayerDataPostComplete;
		this.networkEventHandlers.Add(this.netEventGetPlayerData);

		// 캐릭터 선택
		this.netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		this.netEventSelectPlayerCharacter.preTransfer = this.SelectPlayerCharacterPreTransfer;
		this.netEventSelectPlayerCharacter.postComplete = this.SelectPlayerCharacterPostComplete;
		this.networkEventHandlers.Add(this.netEventSelectPlayerCharacter);

		// 수호신 레벨업..
		this.netEventGuardianLevelup = new NetworkEventCheatSetupGuardianLevel(this);
		this.netEventGuardianLevelup.preTransfer = this.GuardianLevelupPreTransfer;
		this.netEventGuardianLevelup.postComplete = this.GuardianLevelupPostComplete;
		this.networkEventHandlers.Add(this.netEventGuardianLevelup);

		// 선택한 캐릭터 아이디만 변경하기 위해 추가되는 것임
		this.networkEventHandlers.Add(this.netEventGetPlayerData);

		// 수호신 스킬 레벨업
		this.netEventGuardianSkillLevelup = new NetworkEventEnhanceSkill(this);
		this.netEventGuardianSkillLevelup.preTransfer = this.GuardianSkillLevelupPreTransfer;
		this.netEventGuardianSkillLevelup.postComplete = this.GuardianSkillLevelupPostComplete;
		this.networkEventHandlers.Add(this.netEventGuardianSkillLevelup);

		// 스킬 목록 조회
		this.netEventGetSkills = new NetworkEventGetSkills(this);
		this.netEventGetSkills.preTransfer = this.GetSkillsPreTransfer;
		this.netEventGetSkills.postComplete = this.GetSkillsPostComplete;
		this.networkEventHandlers.Add(this.netEventGetSkills);

		// 수호신 스킬 강화 초기화
		this.netEventResetGuardianSkillEnhancement = new NetworkEventResetGuardianSkill(this);
		this.netEventResetGuardianSkillEnhancement.preTransfer = this.ResetGuardianSkillEnhancementPreTransfer;
		this.netEventResetGuardianSkillEnhancement.postComplete = this.ResetGuardianSkillEnhancementPostComplete;
		this.networkEventHandlers.Add(this.netEventResetGuardianSkillEnhancement);

		// Adds the get-skills event object a second time, so the skill list is requested once
		// before and once after the reset, under the same characterID.
		this.networkEventHandlers.Add(this.netEventGetSkills);
	}

	/// <summary>
	/// Adds nothing to the base run; the scenario is defined entirely by the handlers registered
	/// above.
	/// </summary>
	protected override void DoTest()
	{
		base.DoTest();
	}

	// 계정생성
	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		networkEventCreateAccount.account = this.account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCreateAccount networkEventCreateAccount = networkEvent as NetworkEventCreateAccount;
		// Stores the identifiers from account creation; the login completion later overwrites
		// both.
		this.userID = networkEventCreateAccount.userID;
		this.authenticationNumber = networkEventCreateAccount.authenticationNumber;
	}

	// 로그인
	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		networkEventLoginUserByInput.account = this.account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventLoginUserByInput networkEventLoginUserByInput = networkEvent as NetworkEventLoginUserByInput;
		// Replaces the values from account creation; every request that follows reads these
		// fields.
		this.userID = networkEventLoginUserByInput.userID;
		this.authenticationNumber = networkEventLoginUserByInput.authenticationNumber;
	}

	// 닉네임 변경
	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		networkEventChangeNickname.userID = this.userID;
		networkEventChangeNickname.authenticationNumber = this.authenticationNumber;
		networkEventChangeNickname.nickname = this.nickname;
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent)
	{
		NetworkEventChangeNickname networkEventChangeNickname = networkEvent as NetworkEventChangeNickname;
		// Keeps the nickname the completed event reports, not the one that was sent.
		this.nickname = networkEventChangeNickname.nickname;
	}

	// 로그인한 플레이어 정보 조회
	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		networkEventGetPlayerData.userID = this.userID;
		networkEventGetPlayerData.authenticationNumber = this.authenticationNumber;
	}

	private void GetPlayerDataPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetPlayerData networkEventGetPlayerData = networkEvent as NetworkEventGetPlayerData;
		this.player = networkEventGetPlayerData.Player;
		this.playerCharacters = networkEventGetPlayerData.PlayerCharacters;
	}

	// 캐릭터 선택
	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		networkEventSelectPlayerCharacter.userID = this.userID;
		networkEventSelectPlayerCharacter.authenticationNumber = this.authenticationNumber;

		// A slot outside the array bounds throws here before any request fields are set.
		PlayerCharacter playerCharacter = this.playerCharacters[this.selectedCharacterSlot];
		// 새 캐릭터 생성시 character_id는 0으로 설정합니다.
		if (null != playerCharacter)
		{
			networkEventSelectPlayerCharacter.selectCharacterID = playerCharacter.basicInfo.characterId;
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)playerCharacter.basicInfo.characterClass;
		}
		else
		{
			networkEventSelectPlayerCharacter.selectCharacterID = 0;
			// Example: an empty slot 2 sends character ID 0 with class (eCharacterClass)2, so the
			// slot number decides which class is created.
			networkEventSelectPlayerCharacter.selectCharacterClass = (eCharacterClass)this.selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventSelectPlayerCharacter networkEventSelectPlayerCharacter = networkEvent as NetworkEventSelectPlayerCharacter;
		// Reads the ID back from the event after completion. A new character (sent as 0) therefore
		// gets whatever ID the completed event holds.
		this.characterID = networkEventSelectPlayerCharacter.selectCharacterID;
		this.selectedCharacter = networkEventSelectPlayerCharacter.SelectedCharacter;
	}

	// 수호신 레벨업
	private void GuardianLevelupPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupGuardianLevel networkEventCheatSetupGuardianLevel = networkEvent as NetworkEventCheatSetupGuardianLevel;
		networkEventCheatSetupGuardianLevel.userID = this.userID;
		networkEventCheatSetupGuardianLevel.authenticationNumber = this.authenticationNumber;
		networkEventCheatSetupGuardianLevel.characterID = this.characterID;
		networkEventCheatSetupGuardianLevel.forceSetupGuardianLevel = this.forceSetupGuardianLevel;
		networkEventCheatSetupGuardianLevel.forceAddGuardianExperience = this.forceAddGuardianExperience;
	}

	private void GuardianLevelupPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventCheatSetupGuardianLevel networkEventCheatSetupGuardianLevel = networkEvent as NetworkEventCheatSetupGuardianLevel;
	}

	// 수호신 스킬 레벨업
	private void GuardianSkillLevelupPreTransfer(INetworkEvent networkEvent)
	{
		// A local counter starts at 0 on every call, so this request always targets the first
		// guardian skill in the table list.
		int _testGuardianSkillCnt = 0;

		NetworkEventEnhanceSkill networkEventGuardianSkillLevelup = networkEvent as NetworkEventEnhanceSkill;
		networkEventGuardianSkillLevelup.userID = this.userID;
		networkEventGuardianSkillLevelup.authenticationNumber = this.authenticationNumber;
		networkEventGuardianSkillLevelup.characterID = this.characterID;

		// Converts the stored class number to eCharacterClass, then to eClass for the table lookup
		// in the GUARDIAN skill group.
		eCharacterClass characterClass = (eCharacterClass)this.selectedCharacter.basicInfo.characterClass;
		List<SkillType> skillTypeList = EodGameDatascriptManager.Get.SkillTypeTable.GetCharacterClassSkillsInGroup((PelveBex.EvilOfDarkness.Define.Character.eClass)characterClass, PelveBex.EvilOfDarkness.TableEnum.eSkillType.GUARDIAN);

		// Because the counter starts at 0, this branch is taken only when the list is empty. In
		// that case it stays 0, and indexing the empty list below throws
		// ArgumentOutOfRangeException.
		if (_testGuardianSkillCnt >= skillTypeList.Count)
		{
			_testGuardianSkillCnt = 0;
		}
		// 프로토콜에 캐릭터 요청시 GetSkill 할 때 자동으로 캐릭터의 Guardian Skill Group , GuardianSkill 정보를 Insert 합니다. 이 항목은 0일 수 있습니다.

		networkEventGuardianSkillLevelup.skillCode = skillTypeList[_testGuardianSkillCnt++].skillCode;
	}

	/// <summary>
	/// Stores nothing from the enhancement result; characterID and the other fields stay as the
	/// earlier steps set them.
	/// </summary>
	private void GuardianSkillLevelupPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventEnhanceSkill networkEventGuardianSkillLevelup = networkEvent as NetworkEventEnhanceSkill;
	}

	// 스킬 조회
	private void GetSkillsPreTransfer(INetworkEvent networkEvent)
	{
		NetworkEventGetSkills networkEventEquipSkill = networkEvent as NetworkEventGetSkills;
		networkEventEquipSkill.userID = this.userID;
		networkEventEquipSkill.authenticationNumber = this.authenticationNumber;
		networkEventEquipSkill.characterID = this.characterID;
	}

	/// <summary>
	/// The skill list is not copied into any field; both get-skills runs only exercise the request.
	/// </summary>
	private void GetSkillsPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventGetSkills networkEventGetSkills = networkEvent as NetworkEventGetSkills;
	}

	// 수호신 스킬 강화 초기화
	private void ResetGuardianSkillEnhancementPreTransfer(INetworkEvent networkEvent)
	{
		// Unlike the enhance request, the reset request carries no skillCode, only the user,
		// authentication and character identifiers.
		NetworkEventResetGuardianSkill networkEventResetGuardianSkillEnhancement = networkEvent as NetworkEventResetGuardianSkill;
		networkEventResetGuardianSkillEnhancement.userID = this.userID;
		networkEventResetGuardianSkillEnhancement.authenticationNumber = this.authenticationNumber;
		networkEventResetGuardianSkillEnhancement.characterID = this.characterID;
	}

	/// <summary>
	/// Keeps no result; the get-skills run registered after this event reads the state after the
	/// reset.
	/// </summary>
	private void ResetGuardianSkillEnhancementPostComplete(INetworkEvent networkEvent)
	{
		NetworkEventResetGuardianSkill networkEventResetGuardianSkillEnhancement = networkEvent as NetworkEventResetGuardianSkill;
	}
}
