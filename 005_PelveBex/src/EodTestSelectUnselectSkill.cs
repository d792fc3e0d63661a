/*
 * A Unity test component that drives a chain of network events: create an account, log in, change
 * the nickname, fetch player data, select a character, then select and unselect a skill. Each
 * event gets a preTransfer callback and a postComplete callback. The preTransfer callback fills
 * the request from fields stored by earlier events, and the postComplete callback copies the reply
 * back into those fields. userID and authenticationNumber feed every later request, characterID
 * feeds both skill toggles, and selectedSkill links the select toggle to the unselect toggle.
 */
using System;
using UnityEngine;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.TableEnum;

public class EodTestSelectUnselectSkill : EodTestBase {

	private NetworkEventCreateAccount netEventCreateAccountUser;
	public string account;

	private NetworkEventLoginUserByInput netEventLoginByInput;
	/// <summary>
	/// Written by both the create and login completions, so whichever of the two completes last
	/// sets the credentials used by every later request.
	/// </summary>
	private UInt64 userID;
	private UInt64 authenticationNumber;

	private NetworkEventChangeNickname netEventChangeNickname;
	public string nickname;

	private NetworkEventGetPlayerData netEventGetPlayerData;
	private PelveBex.EvilOfDarkness.Protocol.Common.Data.Player player;
	private PlayerCharacter[] playerCharacters;

	private NetworkEventSelectPlayerCharacter netEventSelectPlayerCharacter;
	/// <summary>
	/// Index into playerCharacters; when that entry is null, the same number is reused as the
	/// character class to send.
	/// </summary>
	public int selectedCharacterSlot = 0;
	private ulong characterID;
	private PlayerCharacter selectedCharacter;

	private NetworkEventToggleSkill netEventSelectSkill;
	/// <summary>
	/// currentSkillLane and currentSlotIndex form a cursor that SelectSkillPreTransfer advances on
	/// every call.
	/// </summary>
	public eSkillLane currentSkillLane = eSkillLane.Main;
	public int currentSlotIndex = 0;

	private NetworkEventToggleSkill netEventUnselectSkill;
	/// <summary>
	/// Skill code from the last completed select, which UnselectSkillPreTransfer sends back.
	/// </summary>
	public int selectedSkill = 0;

	// Override
	protected override void Start() {
		// Only empty values are replaced, so account and nickname set on the component are kept.
		if (string.IsNullOrEmpty(account)) {
			account = "sampleuser";
		}
		if (string.IsNullOrEmpty(nickname)) {
			nickname = "샘플유저";
		}
	}

	// Override
	protected override void RegisterEventHandlers() {
		// 계정 생성
		netEventCreateAccountUser = new NetworkEventCreateAccount(this);
		netEventCreateAccountUser.preTransfer = this.CreateAccountUserPreTransfer;
		netEventCreateAccountUser.postComplete = this.CreateAccountUserPostComplete;
		// The handlers are added in the same order that their data depends on each other, from
		// account creation to skill unselect.
		this.networkEventHandlers.Add(netEventCreateAccountUser);

		// 계정 로그인
		netEventLoginByInput = new NetworkEventLoginUserByInput(this);
		netEventLoginByInput.preTransfer = this.LoginUserByInputPreTransfer;
		netEventLoginByInput.postComplete = this.LoginUserByInputPostComplete;
		this.networkEventHandlers.Add(netEventLoginByInput);

		// 닉네임 변경
		netEventChangeNickname = new NetworkEventChangeNickname(this);
		netEventChangeNickname.preTransfer = this.ChangeNicknamePreTransfer;
		netEventChangeNickname.postComplete = this.ChangeNicknamePostComplete;
		this.networkEventHandlers.Add(netEventChangeNickname);

		// 계정 데이터 받아오기
		netEventGetPlayerData = new NetworkEventGetPlayerData(this);
		netEventGetPlayerData.preTransfer = this.GetPlayerDataPreTransfer;
		netEventGetPlayerData.postComplete = this.GetPlayerDataPostComplete;
		this.networkEventHandlers.Add(netEventGetPlayerData);

		// 캐릭터 선택하기
		netEventSelectPlayerCharacter = new NetworkEventSelectPlayerCharacter(this);
		netEventSelectPlayerCharacter.preTransfer = this.SelectPlayerCharacterPreTransfer;
		netEventSelectPlayerCharacter.postComplete = this.SelectPlayerCharacterPostComplete;
		this.networkEventHandlers.Add(netEventSelectPlayerCharacter);

		// 스킬 선택하기
		netEventSelectSkill = new NetworkEventToggleSkill(this);
		netEventSelectSkill.preTransfer = this.SelectSkillPreTransfer;
		netEventSelectSkill.postComplete = this.SelectSkillPostComplete;
		this.networkEventHandlers.Add(netEventSelectSkill);

		// 스킬 선택 해제하기
		netEventUnselectSkill = new NetworkEventToggleSkill(this);
		netEventUnselectSkill.preTransfer = this.UnselectSkillPreTransfer;
		netEventUnselectSkill.postComplete = this.UnselectSkillPostComplete;
		this.networkEventHandlers.Add(netEventUnselectSkill);
	}

	// Override
	protected override void DoTest() {
		base.DoTest();

	}

	// Account Create
	private void CreateAccountUserPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventCreateAccount;

		nevent.account = this.account;
	}

	private void CreateAccountUserPostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventCreateAccount;

		// The create completion stores the same credentials as the login completion, so either one
		// can supply the later requests.
		this.userID = nevent.userID;
		this.authenticationNumber = nevent.authenticationNumber;
	}

	// Input Login
	private void LoginUserByInputPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventLoginUserByInput;

		nevent.account = this.account;
	}

	private void LoginUserByInputPostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventLoginUserByInput;

		this.userID = nevent.userID;
		this.authenticationNumber = nevent.authenticationNumber;
	}

	// Nickname
	private void ChangeNicknamePreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventChangeNickname;

		nevent.userID = this.userID;
		nevent.authenticationNumber = this.authenticationNumber;
		nevent.nickname = this.nickname;
	}

	private void ChangeNicknamePostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventChangeNickname;

		this.nickname = nevent.nickname;
	}

	// GetPlayerData
	private void GetPlayerDataPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventGetPlayerData;

		nevent.userID = this.userID;
		nevent.authenticationNumber = this.authenticationNumber;
	}

	private void GetPlayerDataPostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventGetPlayerData;

		this.player = nevent.Player;
		this.playerCharacters = nevent.PlayerCharacters;
	}

	// SelectPlayerCharacter
	private void SelectPlayerCharacterPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventSelectPlayerCharacter;

		nevent.userID = this.userID;
		nevent.authenticationNumber = this.authenticationNumber;

		var character = (this.playerCharacters[this.selectedCharacterSlot]);
		// A null entry is treated as an empty slot. For example, if slot 2 is null, the request
		// sends ID 0 and class (eCharacterClass)2.
		if (character != null) {
			nevent.selectCharacterID = character.basicInfo.characterId;
			nevent.selectCharacterClass = (eCharacterClass)character.basicInfo.characterClass;
		}
		else {
			nevent.selectCharacterID = 0;
			nevent.selectCharacterClass = (eCharacterClass)selectedCharacterSlot;
		}
	}

	private void SelectPlayerCharacterPostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventSelectPlayerCharacter;

		// The character ID is read back from the completed event rather than taken from the
		// request values, and it is reused by both skill toggles.
		this.characterID = nevent.selectCharacterID;
		this.selectedCharacter = nevent.SelectedCharacter;
	}

	// SelectSkill
	private void SelectSkillPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventToggleSkill;

		nevent.userID = this.userID;
		nevent.authenticationNumber = this.authenticationNumber;
		nevent.characterID = this.characterID;
		// Looks up the table row for the selected character's class, then lists the Common skills
		// in that row's group, so SelectPlayerCharacterPostComplete must have set
		// selectedCharacter first.
		var character = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)this.selectedCharacter.basicInfo.characterClass);
		var allSkillList = EodGameDatascriptManager.Get.SkillTable.GetSkillsInGroup(character.generalTypeCode, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Common);
		// start is shared by all four arrays, so the list is consumed in order, four entries per
		// array, and any position past the end becomes 0. For example, with 6 skills mainSkillList
		// gets entries 0 to 3, aSkillList gets entries 4 and 5 then 0, 0, and bSkillList and
		// subSkillList are all zeros.
		int start = 0;
		int[] mainSkillList = new int[] { start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0 };
		int[] aSkillList = new int[] { start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0 };
		int[] bSkillList = new int[] { start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0 };
		int[] subSkillList = new int[] { start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0, start < allSkillList.Count ? allSkillList[start++].generalTypeCode : 0 };

		// Once four slots have been sent, the cursor returns to slot 0 and the lane flips between
		// Main and Sub. Any other lane value is left as it is.
		if (this.currentSlotIndex >= 4) {
			this.currentSlotIndex = 0;
			if (this.currentSkillLane == eSkillLane.Main) {
				this.currentSkillLane = eSkillLane.Sub;
			}
			else if (this.currentSkillLane == eSkillLane.Sub) {
				this.currentSkillLane = eSkillLane.Main;
			}
		}
		if (this.currentSkillLane == eSkillLane.Main) {
			nevent.skillCode = mainSkillList[this.currentSlotIndex];
		}
		else if (this.currentSkillLane == eSkillLane.Sub) {
			// The Sub lane sends codes from bSkillList, which holds the ninth to twelfth skills of
			// the list.
			nevent.skillCode = bSkillList[this.currentSlotIndex];
		}
		nevent.skillLane = this.currentSkillLane;
		// The index is always 0 to 3 here because of the wrap above, so the sbyte cast keeps its
		// value.
		nevent.slotIndex = (sbyte)this.currentSlotIndex;

		// The cursor advances after the request is filled. Starting from Main slot 0, four calls
		// send Main slots 0 to 3, and the fifth call wraps to Sub slot 0.
		this.currentSlotIndex++;
	}

	private void SelectSkillPostComplete(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventToggleSkill;

		// 셀렉트한 스킬은 무엇인가?
		this.selectedSkill = nevent.skillCode;
	}

	// UnselectSkill
	private void UnselectSkillPreTransfer(INetworkEvent networkEvent) {
		var nevent = networkEvent as NetworkEventToggleSkill;

		nevent.userID = this.userID;
		nevent.authenticationNumber = this.authenticationNumber;
		nevent.characterID = this.characterID;
		nevent.skillCode = this.selectedSkill;
		// Unselecting sends the last selected code with lane None and slot -1, so the request
		// identifies the skill by its code and has no slot position.
		nevent.skillLane = eSkillLane.None;
		nevent.slotIndex = -1;
	}

	private void UnselectSkillPostComplete(INetworkEvent networkEvent) {
		// The unselect reply is cast but not used, so no field changes after an unselect.
		var nevent = networkEvent as NetworkEventToggleSkill;
	}
}
