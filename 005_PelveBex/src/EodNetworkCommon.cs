/*
 * Runs the client side of asynchronous arena (PvP) matchmaking and entry over the game protocol.
 * Each send method shows a waiting UI and gets a typed event handler from EodNetworkManager. It
 * wires a transfer callback, which fills the request with the stored auto-login number and the
 * selected character's id, and a completion callback, then transfers. A successful match result
 * rebuilds the opponent's CharacterInfo in EodDataManager: avatars, items, default skills overlaid
 * with the opponent's skill data, guardian stones and servants. It then routes the UI by the
 * reconnect state that the send method stored. An entry result records the remaining play count
 * and auth number and loads the in-game scene in PVP mode, or shows a message whose callback
 * returns to the village.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync;

/// <summary>
/// A MonoBehaviour reached through EodGameManager, which carries state from each send call to its
/// completion callback.
/// </summary>
public sealed class EodNetworkCommon : MonoBehaviour
{
	#region Member Var...

	public static class GameObjectName
	{
		public const string Owner = "NetworkCommon";
	}

	PelveBex.EvilOfDarkness.TableEnum.eInGameMode m_StageType = PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Normal;

	/// <summary>
	/// Written by SendNetworkMatchStageArenaAsyncEvent before the request goes out and read in
	/// OnCompleteMatchStageArenaAsyncEvent to choose which UI path follows a successful match.
	/// </summary>
	public ePvPReConnectState m_ePvPReConnectState = ePvPReConnectState.ePvPUI;

	#endregion

	#region Property

	public static EodNetworkCommon Get
	{
		// Resolved through EodGameManager on every access, so it needs that manager and its
		// NetworkCommon reference to be in place.
		get { return EodGameManager.Get.NetworkCommon; }
	}

	#endregion

	#region Method...

	// Use this for initialization
	void Start ()
	{
	}

	private int m_ActNo;

	#region 던전 시작 & 게임 서버 입장 & 레이드 입장

	#region 비동기 던전(PvP) 매칭 및 입장 n_MatchStageArenaAsync

	/// <summary>
	/// Keeps the handler obtained for the last match request so it stays referenced while the
	/// request is pending.
	/// </summary>
	MatchStageArenaAsyncEvent matchStageArenaAsyncEvent = null;
	/// <summary>
	/// Clearing m_matchingUserInfo before sending means that a failure result, which never assigns
	/// it, leaves no stale opponent from an earlier match. Both callbacks are set before Transfer
	/// so that the request builder and the result handler are in place when it runs.
	/// </summary>
	public void SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState ePvPReState)
	{
		m_ePvPReConnectState = ePvPReState;
		EodDataManager.Get.m_matchingUserInfo = null;
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		matchStageArenaAsyncEvent = EodNetworkManager.Get.GetEventHandlerTest<MatchStageArenaAsyncEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.n_MatchStageArenaAsync);
		matchStageArenaAsyncEvent.OnTransfer = OnTransferMatchStageArenaAsyncEvent;
		matchStageArenaAsyncEvent.OnComplete = OnCompleteMatchStageArenaAsyncEvent;
		matchStageArenaAsyncEvent.Transfer();
	}

	/// <summary>
	/// Each request field is set only when its source exists; otherwise it keeps its default.
	/// ulong.Parse throws if the stored auto-login string is null or not a number that fits in a
	/// ulong.
	/// </summary>
	void OnTransferMatchStageArenaAsyncEvent(PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync.Request request)
	{
		CAutoLoginAccount autoLoginInfo = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo))
		{
			request.authenticationNumber = ulong.Parse(autoLoginInfo.strAutoLoginNumber);
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}

	}


	/// <summary>
	/// The waiting UI is removed first, so it closes for every result code, including codes with no
	/// case below. MatchingNickName stays empty when the response has no matchedPlayer.
	/// </summary>
	void OnCompleteMatchStageArenaAsyncEvent(int result, PelveBex.EvilOfDarkness.Protocol.Game.MatchStageArenaAsync.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		string MatchingNickName = string.Empty;

		switch (result)
		{
			case PelveBex.EvilOfDarkness.Protocol.Common.Define.eGameResultCode.SUCCESS:
				{
					if (response != null)
					{
						// A new CharacterInfo is built for each success, so the opponent's avatar,
						// servant and stone lists never add to a previous opponent's lists.
						EodDataManager.Get.m_matchingUserInfo = null;
						EodDataManager.Get.m_matchingUserInfo = new PelveBex.EvilOfDarkness.Data.CharacterInfo();

						PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						if (characterInfo != null)
						{
							// These counts belong to the local player's selected character, not to
							// the opponent.
							characterInfo.PvPRemainPlayCount = response.remainPlayCount;
							characterInfo.PvPResetCount = response.resetCount;
						}
						if (response.matchedPlayer != null)
						{
							MatchingNickName = response.matchedPlayer.nickname;
							EodDataManager.Get.m_matchingUserInfo.CharacterID = response.matchedPlayer.userId;
							EodDataManager.Get.m_matchingUserInfo.ClassType = (eClass)response.matchedPlayer.characterClass;

							// GeneralTypeCode comes from the class table rather than the response.
							// If the class has no row, it keeps its default, and the skill
							// generation below then uses that default.
							PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(EodDataManager.Get.m_matchingUserInfo.ClassType);
							if (data != null)
							{
								EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode = data.generalTypeCode;
							}
							EodDataManager.Get.m_matchingUserInfo.Name = response.matchedPlayer.nickname;
							EodDataManager.Get.m_matchingUserInfo.Level = response.matchedPlayer.characterLevel;
							EodDataManager.Get.m_matchingUserInfo.GuardianLevel = response.matchedPlayer.guardianLevel;
							EodDataManager.Get.m_matchingUserInfo.GuildPoint = (int)response.matchedPlayer.guild;
						}

						if (response.matchedPlayerCharacter != null)
						{
							if (response.matchedPlayerCharacter.equippedAvatarItems != null)
							{
								// Only avatars found in the avatar table are added, each with
								// Count 1. A response equipType of 0 marks the avatar as
								// unequipped, and any other value marks it as equipped.
								foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.AvatarItem avtar in response.matchedPlayerCharacter.equippedAvatarItems)
								{
									PelveBex.EvilOfDarkness.GameDatascript.Avatar avtarData = EodGameDatascriptManager.Get.AvatarTable.GetData(avtar.avatarItemCode);
									if (avtarData != null)
									{
										AvatarInfo avatarInfo = new AvatarInfo();
										avatarInfo.GeneralTypeCode = avtarData.avatarIndex;
										avatarInfo.ClassType = avtarData.classType;
										avatarInfo.EquipType = avtarData.equipType;
										avatarInfo.Count = 1;
										avatarInfo.PartModelCode = avtarData.avatarPartsGeneralCode;

										if (avtar.equipType != 0)
										{
											avatarInfo.IsEquipCheck = true;
										}
										else
										{
											avatarInfo.IsEquipCheck = false;
										}
										EodDataManager.Get.m_matchingUserInfo.AvatarRack.Add(avatarInfo);
									}
								}
							}

							// Everything from item effects through servants sits inside this
							// check, so a response with null equippedItems yields an opponent
							// without generated skills, guardian stones or servants.
							if (response.matchedPlayerCharacter.equippedItems != null)
							{
								foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem InveItem in response.matchedPlayerCharacter.equippedItems)
								{
									ItemInfo itemInfo = new ItemInfo(InveItem, EodDataManager.Get.m_matchingUserInfo, true);

									if (InveItem.fixedOptions != null)
									{
										foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.ItemOption Fixedoption in InveItem.fixedOptions)
										{
										}
									}

									if (InveItem.optionChangeNominates != null)
									{
									}

									if (InveItem.randomOptions != null)
									{
									}

									if (InveItem.runestoneOptions != null)
									{
									}
								}


								// Runs once after every equipped item has been read, before the
								// default skills are generated from GeneralTypeCode.
								EodDataManager.Get.m_matchingUserInfo.SetMatchingUserItemEffect();

								// Default 스킬 세팅
								PlayerDataGenerator.MakeDefaultSkills(EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false);
								// Passive 스킬
								PlayerDataGenerator.MakeDefaultPassiveSkills(EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false);
								// guardian skill
								PlayerDataGenerator.MakeDefaultGuardianSkills(EodDataManager.Get.m_matchingUserInfo, EodDataManager.Get.m_matchingUserInfo.GeneralTypeCode, false);


								//정령석
								if (response.matchedPlayerCharacter.equippedGuardianStones != null)
								{
									// A stone that is already in the list is updated in place,
									// taking guard.level. Only a newly added stone gets its grades
									// from the item table.
									foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone guard in response.matchedPlayerCharacter.equippedGuardianStones)
									{
										ItemInfo guardrItemInfo = null;
										guardrItemInfo = EodDataManager.Get.m_matchingUserInfo.FindGuardianStone(guard.typeCode);
										if (guardrItemInfo != null)
										{
											guardrItemInfo.EnhanceLevel = guard.level;
											guardrItemInfo.Count = 1;
											guardrItemInfo.SlotIndex = guard.equipSlotIndex;
											// A slot index of -1 means not equipped:
											// equipSlotIndex 2 gives IsEquipCheck true, and -1
											// gives false.
											guardrItemInfo.IsEquipCheck = (guardrItemInfo.SlotIndex > -1) ? true : false;
										}
										else
										{
											guardrItemInfo = new ItemInfo();
											guardrItemInfo.GeneralTypeCode = guard.typeCode;
											guardrItemInfo.EquipType = eEquipType.E10_GUARDIAN_STONE;
											guardrItemInfo.EnhanceLevel = guard.level;
											guardrItemInfo.Count = 1;
											guardrItemInfo.SlotIndex = guard.equipSlotIndex;
											guardrItemInfo.IsEquipCheck = (guardrItemInfo.SlotIndex > -1) ? true : false;

											// Grades come from the item table only for a newly
											// created stone. If the stone's code has no row, its
											// grades keep their defaults.
											PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)guardrItemInfo.GeneralTypeCode);
											if (itemData != null)
											{
												guardrItemInfo.Grade = itemData.itemGrade;
												guardrItemInfo.ItemGrade = itemData.grade;
											}

											EodDataManager.Get.m_matchingUserInfo.GuardianStones.Add(guardrItemInfo);
										}

									}
								}


								//액티브 스킬 장착 정보
								if (response.matchedPlayerCharacter.activeSkills != null)
								{
									foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in response.matchedPlayerCharacter.activeSkills)
									{
										// Only skills already generated by MakeDefaultSkills are
										// updated. A response skill code with no generated entry
										// is ignored.
										SkillInfo skillInfo = EodDataManager.Get.m_matchingUserInfo.FindActiveSkillByCode(skill.skillCode);
										if (skillInfo != null)
										{
											skillInfo.GeneralTypeCode = skill.skillCode;
											skillInfo.SkillLaneIndex = skill.slotIndex;
											skillInfo.SkillEquipeLane = skill.skillLane;
											skillInfo.SkillUpgradeLv = skill.level;
											skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Evasion;

											// An active skill counts as equipped only when it has
											// a nonzero lane and a real slot. For example, lane 1
											// with slot 0 is equipped, while lane 0 or slot -1 is
											// not.
											if (skill.skillLane != 0 && skill.slotIndex != -1)
											{
												skillInfo.IsEquip = true;
											}
											else
											{
												skillInfo.IsEquip = false;
											}
										}

									}
								}

								//패시브 스킬 장착 정보
								if (response.matchedPlayerCharacter.passiveSkills != null)
								{
									foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in response.matchedPlayerCharacter.passiveSkills)
									{
										// Unlike active skills, any matched passive skill is
										// marked equipped whatever its lane or slot.
										SkillInfo skillInfo = EodDataManager.Get.m_matchingUserInfo.FindPassiveSkillByCode(skill.skillCode);
										if (skillInfo != null)
										{
											skillInfo.GeneralTypeCode = skill.skillCode;
											skillInfo.SkillLaneIndex = skill.slotIndex;
											skillInfo.SkillEquipeLane = skill.skillLane;
											skillInfo.SkillUpgradeLv = skill.level;
											skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Evasion;
											skillInfo.IsEquip = true;
										}

									}

								}

								//가디언 패시브 스킬 장착 정보
								if (response.matchedPlayerCharacter.guardianPassiveSkills != null)
								{
									foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in response.matchedPlayerCharacter.guardianPassiveSkills)
									{
										// Guardian passive skills follow the passive rule: any
										// skill found by code is marked equipped.
										SkillInfo skillInfo = EodDataManager.Get.m_matchingUserInfo.FindGuardianSkillByCode(skill.skillCode);
										if (skillInfo != null)
										{
											skillInfo.GeneralTypeCode = skill.skillCode;
											skillInfo.SkillLaneIndex = skill.slotIndex;
											skillInfo.SkillEquipeLane = skill.skillLane;
											skillInfo.SkillUpgradeLv = skill.level;
											skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Evasion;
											skillInfo.IsEquip = true;
										}
									}
								}

								// Every servant in the table first gets an unsummoned level-1
								// entry with EquipIndex -1. The loop below then overlays the
								// opponent's equipped servants onto those entries.
								List<PelveBex.EvilOfDarkness.GameDatascript.Servant> svList = EodGameDatascriptManager.Get.ServantTable.GetDataList();
								if (svList != null)
								{
									foreach (PelveBex.EvilOfDarkness.GameDatascript.Servant servantData in svList)
									{
										ServantInfo ServentInfo = new ServantInfo();
										ServentInfo.GeneralTypeCode = servantData.generalTypeCode;
										ServentInfo.eGrade = servantData.summonGrade;
										ServentInfo.Level = 1;
										ServentInfo.IsSummonCheck = false;
										ServentInfo.EquipIndex = -1;

										EodDataManager.Get.m_matchingUserInfo.ServantRack.Add(ServentInfo);
									}
								}

								if (response.matchedPlayerCharacter.equippedServants != null)
								{
									foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant servantInfo in response.matchedPlayerCharacter.equippedServants)
									{
										// Servants are matched by type code. A response servant
										// whose code is not in the table-built rack is ignored,
										// and if the table list was null, none match.
										ServantInfo ServentInfo = EodDataManager.Get.m_matchingUserInfo.ServantRack.Find(target => target.GeneralTypeCode == servantInfo.typeCode);
										if (ServentInfo != null)
										{
											ServentInfo.GeneralTypeCode = servantInfo.typeCode;
											ServentInfo.Level = servantInfo.level;
											ServentInfo.Experience = servantInfo.experience;
											ServentInfo.EquipIndex = servantInfo.equipSlotIndex;
											// The grade from the response replaces the table grade
											// taken from summonGrade.
											ServentInfo.eGrade = (eSummonGrade)servantInfo.grade;
											ServentInfo.IsSummonCheck = true;
										}
									}
								}
							}
						}

						// Only a state with a case here changes the UI. Any other state leaves the
						// data filled in without touching the UI.
						switch (m_ePvPReConnectState)
						{
							case ePvPReConnectState.ePvPUI:
								// When the PvP UI unit already exists, it is reinitialized in
								// place and asked to request ranking info. Otherwise the PvP state
								// is entered, the unit is shown, and only the nickname is set.
								if (EodUIManager.Get.ExistUIUnit("PvP"))
								{
									EodUIPvP PvPState = EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;

									if (PvPState != null)
									{
										PvPState.Initialize();
										PvPState.SetMachingUserNickName(MatchingNickName);
										PvPState.SendnetworkUserRankingInfo();
									}
								}
								else
								{
									EodStateManager.Get.InState(eStatePosition.PvP);
									EodUIManager.Get.SetVisible("PvP", true);

									EodUIPvP PvPState = EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
									if (PvPState != null)
									{
										PvPState.SetMachingUserNickName(MatchingNickName);
									}
								}
								break;
							// Always enters the PvP state and shows the unit, then sets the
							// nickname and refreshes it, without the Initialize or ranking request
							// of the first path.
							case ePvPReConnectState.ePvPUIRefresh:							//전투 신을 읽는 형식이 아닌 UI 만 갱신
								EodStateManager.Get.InState(eStatePosition.PvP);
								EodUIManager.Get.SetVisible("PvP", true);

								EodUIPvP PvPUIRe = EodUIManager.Get.GetUIUnit("PvP") as EodUIPvP;
								if (PvPUIRe != null)
								{
									PvPUIRe.SetMachingUserNickName(MatchingNickName);
									PvPUIRe.SetPvPRefresh();
								}
								break;

							// Shows the match screen in replay mode and hides the game buttons,
							// battle UI, clear result and clear effect, each only if the unit is
							// found.
							case ePvPReConnectState.ePvPInGameReplay:					//PvP 리플레이
								EodUIManager.Get.SetVisible("PvPMatch", true);

								EodUIPvPMatch PvPMatch = EodUIManager.Get.GetUIUnit("PvPMatch") as EodUIPvPMatch;
								if (PvPMatch != null)
								{
									PvPMatch.SetEodPvPReplayMatching(MatchingNickName);         
								}

								EodUIGameButtons PvPButton = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;
								if (PvPButton != null)
								{
									PvPButton.SetVisible(false);
								}

								EodUIPvPBattle PvPBatle = EodUIManager.Get.GetUIUnit("PvPBattle") as EodUIPvPBattle;
								if (PvPBatle != null)
								{
									PvPBatle.SetVisible(false);
								}

								EodUIPvPClearResult PvPClearResult = EodUIManager.Get.GetUIUnit("PvPClearResult") as EodUIPvPClearResult;
								if (PvPClearResult != null)
								{
									PvPClearResult.SetVisible(false);
								}

								EodUIGuildBattleClearFX PvPclearFx = EodUIManager.Get.GetUIUnit("GuildBattleClearFX") as EodUIGuildBattleClearFX;
								if (PvPclearFx != null)
								{
									PvPclearFx.SetVisible(false);
								}
								break;
						}
					}
				}
				break;

			// The waiting UI is already gone and nothing else happens, so the player gets no
			// message for this result.
			case PelveBex.EvilOfDarkness.Protocol.Common.Define.eGameResultCode.LIMIT_CALL_FRQUENCY_WAIT_ERROR: //너무 많은 쿼리 신청
				break;

			// Enters the OK-message state and shows text 176 from the text table with no callback.
			case PelveBex.EvilOfDarkness.Protocol.Common.Define.eGameResultCode.NOT_ENOUGH_POINT:     //비동기 던전에서 사용하는 포인트가 부족할때

				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176), null);
				break;
		}
	}



	#endregion
	#region 비동기 던전(PvP) 입장 request

	/// <summary>
	/// Keeps the handler obtained for the last entry request while that request is pending.
	/// </summary>
	EnterStageArenaAsyncEvent eventHandlerEnterStageArenaAsyncEvent = null;
	//n_EnterStageArenaAsync
	public void SendEnterStageArenaAsync()
	{
		// Mirrors the match request: the waiting UI is shown, the handler is fetched for
		// n_EnterStageArenaAsync, and both callbacks are wired before any Transfer call.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		eventHandlerEnterStageArenaAsyncEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageArenaAsyncEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.n_EnterStageArenaAsync);
		eventHandlerEnterStageArenaAsyncEvent.OnTransfer = OnTransferEnterStageArenaAsync;
		eventHandlerEnterStageArenaAsyncEvent.OnComplete = OnCompleteEnterStageArenaAsync;
		eventHandlerEnterStageArenaAsyncEvent.Transfer();
		eventHandlerEnterStageArenaAsyncEvent.Transfer();
	}

	/// <summary>
	/// Builds the request the same way as the match request, with the same ulong.Parse behavior on
	/// the stored auto-login number.
	/// </summary>
	void OnTransferEnterStageArenaAsync(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync.Request request)
	{
		CAutoLoginAccount autoLoginInfo = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo))
		{
			request.authenticationNumber = ulong.Parse(autoLoginInfo.strAutoLoginNumber);
		}

		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
	}

	/// <summary>
	/// Success is judged by a non-null response alone; the result code is not examined.
	/// </summary>
	void OnCompleteEnterStageArenaAsync(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageArenaAsync.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		if (response != null)
		{
			EodUIPvPMatch PvPMatch = EodUIManager.Get.GetUIUnit("PvPMatch") as EodUIPvPMatch;
			if (PvPMatch != null)
			{
			}
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				characterInfo.PvPRemainPlayCount = response.remainPlayCount;
			}

			// The arena auth number from the response is stored on EodGameManager before the scene
			// load, so it is set by the time the PVP scene starts loading.
			EodGameManager.Get.PvPAsyncAuthNumber = response.areanAsyncAuthNumber;

			// The stage code is taken from the town table row for this fixed code, so every async
			// arena entry selects the same stage.
			PelveBex.EvilOfDarkness.GameDatascript.Town TownData = EodGameDatascriptManager.Get.TownTable.GetData(120800001);

			EodDataManager.Get.CurrentSelectedStageCode = TownData.generalTypeCode;


			// Loads the in-game scene in PVP mode after the stage code and auth number are set.
			EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.IngameScene, PelveBex.EvilOfDarkness.TableEnum.eInGameMode.PVP);
		}
		else
		{
			// The message's OK callback, OnMessagePvPError, sends the player back to the village.
			EodUISystemMessage.Get.SetText_NotOutState(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(268), OnMessagePvPError);

		}

	}

	/// <summary>
	/// Runs when the entry error message is closed and loads the village in Normal mode.
	/// </summary>
	void OnMessagePvPError()
	{
		EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Village, eInGameMode.Normal);
	}

	#endregion
	#endregion

	#endregion
}
