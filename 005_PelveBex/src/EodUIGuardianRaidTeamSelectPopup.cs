/*
 * Lets the player pick up to three friends or guild members for a guardian raid and then asks the
 * server to enter the stage. SetGuardianRaidTeamSelectPopup stores the stage code and grade,
 * clears the slots and requests the candidate squad. The reply fills the friend and guild lists
 * and builds one slot per member for the active tab. Slots call back into the add, remove and
 * check methods, which cap the selection at three. OnClickGameStart checks remaining plays and
 * inventory before sending the enter request, whose reply rebuilds each chosen partner as a
 * CharacterInfo and loads the in-game scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.TableEnum;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad;
using static PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid;
using PelveBex.EvilOfDarkness.Client;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGuardianRaidTeamSelectPopup : EodUIBase
{
	public UIPanel m_userPanel;
	public UITable m_inviteUserTable;
	public UIToggle m_FriendTab;
	public UIToggle m_GuildTab;
	public UILabel m_labelGuardianRaidTitle;
	public UILabel m_labelGuardianRaidTeanSelectDesc;
	public UILabel m_labelNowParticipationDesc;
	public UILabel m_labelNowParticipationCount;
	public UILabel m_labelBtnGameStart;
	public UILabel m_labelBtnClose;
	public UILabel m_labelTabFriend;
	public UILabel m_labelTabGuild;
	
	/// <summary>
	/// Captured in Awake so InitPanelPosition can return the scroll panel to its starting place
	/// after each rebuild.
	/// </summary>
	Vector2 m_userInvitePanelPosition;
	Vector2 m_userInvitePanelOffset;

	/// <summary>
	/// Picks which candidate list CreateGuardianRaidTeamSelectSlot draws from; eNone matches no
	/// case, so no slots are built until Initialize or a tab toggle sets a real type.
	/// </summary>
	public eInviteUserType m_eUserType = eInviteUserType.eNone;
	/// <summary>
	/// Live slot components under m_inviteUserTable; DeleteUserListSlot destroys their game objects
	/// and empties this list, so the two stay in step.
	/// </summary>
	public List<EodUIGuardianRaidTeamSelectSlot> m_listGuardianRaidTeam = new List<EodUIGuardianRaidTeamSelectSlot>();

	public int m_maxParticipationCount=0;
	/// <summary>
	/// Shown as the current count in the participation label; Initialize resets it to zero.
	/// </summary>
	public int m_lorvitorParticipationCount=0;
	/// <summary>
	/// Candidate lists from the party squad reply, which appends to them rather than replacing
	/// them, so Initialize clears them before a new request.
	/// </summary>
	public List<PartyMember> m_listFriendPartyMemberData = new List<PartyMember>();
	public List<PartyMember> m_listGuildPartyMemberData = new List<PartyMember>();
	/// <summary>
	/// Partners picked through the slots, kept at three or fewer; its order sets the order of
	/// character ids in the enter request.
	/// </summary>
	public List<PartyMember> m_listSelectPartyMemberData = new List<PartyMember>();
	
	/// <summary>
	/// GeneralTypeCode is sent as the stage code and stored as the current stage; EnterStageGrade
	/// is saved as the last played grade after a successful entry.
	/// </summary>
	public int GeneralTypeCode { get { return m_GeneralTypeCode; } set { m_GeneralTypeCode = value; } }
	public int EnterStageGrade { get { return m_EnterStageGrade; } set { m_EnterStageGrade = value; } }
	
	public int m_GeneralTypeCode=0;
	public int m_EnterStageGrade=0;
	
	/// <summary>
	/// Each send replaces these with a fresh handler from the network manager and wires this
	/// popup's callbacks to it.
	/// </summary>
	GetStageGuardianRaidPartySquadEvent getStageGuardianRaidPartySquadEvent;
	EnterStageGuardianRaidEvent enterStageGuardianRaidEvent;
	
	void Awake()
	{
		m_userInvitePanelPosition = m_userPanel.transform.localPosition;
		m_userInvitePanelOffset = m_userPanel.clipOffset;
	}	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// DestroyImmediate removes the slots at once, so a table reposition in the same frame only
	/// lays out the slots created afterwards.
	/// </summary>
	void DeleteUserListSlot()
	{
		foreach(EodUIGuardianRaidTeamSelectSlot slot in m_listGuardianRaidTeam)
		{
			GameObject.DestroyImmediate(slot.gameObject);
		}		
		m_listGuardianRaidTeam.Clear();
	}	
	
	
	/// <summary>
	/// text 초기화
	/// </summary>
	public void Initialize()
	{
		InitializeText();
	
		// Every opening starts on the friend tab with empty candidate lists, ready for the next
		// squad reply.
		m_eUserType = eInviteUserType.eFriend;
		m_FriendTab.value = true;
		m_FriendTab.startsActive = true;
		
		m_maxParticipationCount=3;
		m_lorvitorParticipationCount=0;
		
		m_listFriendPartyMemberData.Clear();
		m_listGuildPartyMemberData.Clear();	
				
	}
	
	/// <summary>
	/// text 초기화
	/// </summary>
	void InitializeText()
	{
		m_labelGuardianRaidTitle.text = string.Empty;
		m_labelGuardianRaidTeanSelectDesc.text = string.Empty;
		m_labelNowParticipationDesc.text = string.Empty;
		m_labelNowParticipationCount.text = string.Empty;
		m_labelBtnGameStart.text = string.Empty;
		m_labelBtnClose.text = string.Empty;
		m_labelTabFriend.text = string.Empty;
		m_labelTabGuild.text = string.Empty;
	
		// Each label takes its string from the text table in the current language; the
		// participation count label stays empty here and is filled by SetAddSelectTeamCount.
		m_labelGuardianRaidTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21416);
		m_labelGuardianRaidTeanSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(381);
		m_labelNowParticipationDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21417);
		m_labelBtnGameStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21284);
		m_labelBtnClose.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21294);
		m_labelTabFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21024);
		m_labelTabGuild.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);
		
	}	
	
	
	void InitPanelPosition()
	{
		// Position and clip offset are restored together because NGUI scrolling moves them in
		// opposite directions; restoring only one would misalign the visible area.
		m_userPanel.transform.localPosition = m_userInvitePanelPosition;
		m_userPanel.clipOffset = m_userInvitePanelOffset;
		
		SpringPanel springPanel = m_userPanel.GetComponent<SpringPanel>();
		if(springPanel != null)
		{
			// Stops any running spring animation so it cannot drag the panel away from the
			// restored position.
			springPanel.enabled = false;
		}
		
		// Asks the table to lay out its children again on its next update.
		m_inviteUserTable.repositionNow = true;
	}
	
	public override void SetVisible(bool visible)
	{		
		base.SetVisible(visible);
		// Reinitialises text, tab and lists every time the popup is shown.
		if(visible)
		{
			Initialize();
		}	
	}	
	
	public void SetGuardianRaidTeamSelectPopup(int nGeneralTypeCode, int nEnterStageGrade)
	{
		GeneralTypeCode = nGeneralTypeCode;
		EnterStageGrade = nEnterStageGrade;		
		
		// The count label is set and old slots removed before the request; the slots themselves
		// are built by the completion handler.
		SetAddSelectTeamCount();
		DeleteUserListSlot();		
		SendNetworkGetStageGuardianRaidPartySquadEventt();
					
	}	
	
	
	public void SetAddSelectTeamCount()
	{
		// Fills the format text with m_lorvitorParticipationCount and a fixed maximum of 3; right
		// after Initialize the arguments are 0 and 3.
		m_labelNowParticipationCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21418), m_lorvitorParticipationCount, 3);
	}		
	
	public void CreateGuardianRaidTeamSelectSlot()
	{
		DeleteUserListSlot();
		
		// If the prefab cannot be created, the method returns with the old slots already deleted,
		// leaving the list empty.
		GameObject prefab = EodUIManager.Get.CreateSubUI("GuardianRaidTeamSelectSlot");
		if(prefab == null)
		{
			return;
		}
		
		List<PartyMember> listUserTemp = new List<PartyMember>();
		
		switch(m_eUserType)
		{
		case eInviteUserType.eFriend:
			
			// Candidates are shown by guardian level, highest first; OrderByDescending is stable,
			// so levels 5, 12, 5 become 12, 5, 5 with the tied members in server order.
			listUserTemp = m_listFriendPartyMemberData.OrderByDescending(target => target.player.guardianLevel).ToList();
			
			for(int i=0; i < listUserTemp.Count; ++i)
			{
				GameObject obj = NGUITools.AddChild(m_inviteUserTable.gameObject, prefab);
				EodUIGuardianRaidTeamSelectSlot slot = obj.GetComponent<EodUIGuardianRaidTeamSelectSlot>();
				slot.SetGuardianRaidTeamSelectSlot(this, m_eUserType, listUserTemp[i]);
				// The transform is reset so each new child starts at the table's origin before the
				// table positions it.
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localRotation = Quaternion.identity;
				slot.transform.localScale = Vector3.one;
				
				m_listGuardianRaidTeam.Add(slot);
			}
			break;
			
		case eInviteUserType.eGuild:
			listUserTemp = m_listGuildPartyMemberData.OrderByDescending(target => target.player.guardianLevel).ToList();
			
			for(int i=0; i < listUserTemp.Count; ++i)
			{				
				GameObject obj = NGUITools.AddChild(m_inviteUserTable.gameObject, prefab);
				EodUIGuardianRaidTeamSelectSlot slot = obj.GetComponent<EodUIGuardianRaidTeamSelectSlot>();
				slot.SetGuardianRaidTeamSelectSlot(this, m_eUserType, listUserTemp[i]);
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localRotation = Quaternion.identity;
				slot.transform.localScale = Vector3.one;
				
				m_listGuardianRaidTeam.Add(slot);
			}
			break;
		}
		
		m_inviteUserTable.repositionNow = true;

		// Sets repositionNow again after the scroll position is restored.
		InitPanelPosition();		
	}	
	
	/// <summary>
	/// Adds only while fewer than three are picked; it does not check for duplicates itself, which
	/// CheckPartyUserName does.
	/// </summary>
	public void AddSelecttPartyMember(PartyMember m_userData)
	{
		if(m_listSelectPartyMemberData.Count < 3)
		{
			m_listSelectPartyMemberData.Add(m_userData);
			SetAddSelectTeamCount();
		}
	}	
	/// <summary>
	/// Matches by nickname. Breaking straight after Remove means the foreach never advances over
	/// the changed list, which would throw.
	/// </summary>
	public void RemoveSelecttPartyMember(PartyMember pSelectUserData)
	{
		if(m_listSelectPartyMemberData.Count > 0)
		{
			foreach(PartyMember pmd in m_listSelectPartyMemberData)
			{
				if(pmd.player.nickname == pSelectUserData.player.nickname)
				{
					m_listSelectPartyMemberData.Remove(pmd);
					SetAddSelectTeamCount();
					break;
				}
			}
		}
	}
	/// <summary>
	/// True only when fewer than three are picked and no picked member has the same nickname; with
	/// three picked it returns false without looking at names.
	/// </summary>
	public bool CheckPartyUserName(PartyMember pSelectUserData)
	{
		bool bAddCheck=false;
		if(m_listSelectPartyMemberData.Count < 3)
		{
			bAddCheck = true;
			foreach(PartyMember pmd in m_listSelectPartyMemberData)
			{
				if(pmd.player.nickname == pSelectUserData.player.nickname)
				{
					bAddCheck=false;
					break;
				}
			}
			
		}
		else
		{
			bAddCheck=false;
		}
		return bAddCheck;
	}	
	
	/// <summary>
	/// False when the selected character's info is missing or its remaining raid play count is zero
	/// or less.
	/// </summary>
	public bool CheckRemainedGuardianRaidPlayCount()
	{
		bool bAllowRaidStart=false;
		
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(info != null)
		{
			if(info.GuardianRaidRemainPlayCount <= 0)
			{
				bAllowRaidStart = false;
			}
			else
			{
				bAllowRaidStart = true;
			}
		}
		else
		{
			bAllowRaidStart = false;
		}
		
		return bAllowRaidStart;
	}		
	public void OnToggleFriendTab()
	{
		// Touches with more than one finger are ignored, as in every click handler here.
		if(UnityEngine.Input.touchCount > 1) return;
		
		// The toggle notifies on both turning on and turning off; only the change that turns this
		// tab on rebuilds the list.
		if(!m_FriendTab.value) return;
		
		m_eUserType = eInviteUserType.eFriend;		
		
		DeleteUserListSlot();			
		CreateGuardianRaidTeamSelectSlot();		
	}	
		
	public void OnToggleGuildTab()
	{
		if(UnityEngine.Input.touchCount > 1) return;
		
		if(!m_GuildTab.value) return;
		
		m_eUserType = eInviteUserType.eGuild;	
		
		DeleteUserListSlot();			
		CreateGuardianRaidTeamSelectSlot();	
	}	
	
	public void OnClickToBakc()
	{
		if(UnityEngine.Input.touchCount > 1) return;
		
		// Leaves the current state through the state manager; the enter reply also calls this
		// after loading the raid scene.
		EodStateManager.Get.OutState();
	}	
	
	public void OnClickClose()
	{
		if(UnityEngine.Input.touchCount > 1) return;

		EodUIManager.Get.RemoveUI("GuardianRaidTeamSelectPopup");		
	}	
	
	public void OnClickGameStart()
	{
		if(UnityEngine.Input.touchCount > 1) return;
		
		// With no plays left, only an OK message is shown and nothing is sent.
		if (!CheckRemainedGuardianRaidPlayCount())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText
			(
				EodUISystemMessage.eState.OK,
				EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(380),
				null,
				null,
				null
			);
			
			return;
		}
		
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(229);
		// The enter request is sent at once when the inventory check returns true; otherwise the
		// callback passed to the check can send it.
		if (info.CheckInventoryOverflow(CharacterInfo.InventoryCheckMinimum, message, () =>
		                                {
			SendNetworkEnterStageGuardianRaidEvent();
		}))
		{
			SendNetworkEnterStageGuardianRaidEvent();
		}
	}
	
	void SendNetworkGetStageGuardianRaidPartySquadEventt()
	{
		// The waiting UI shown here is removed in OnCompleteGetStageGuardianRaidPartySquadEvent on
		// both the success and error paths.
		EodUIManager.Get.CreateWaitingUI();
		getStageGuardianRaidPartySquadEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageGuardianRaidPartySquadEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GET_STAGE_GUARDIAN_RAID_PARTY_SQUAD_RESPONSE);
		getStageGuardianRaidPartySquadEvent.OnTransfer = OnTransferGetStageGuardianRaidPartySquadEvent;
		getStageGuardianRaidPartySquadEvent.OnComplete = OnCompleteGetStageGuardianRaidPartySquadEvent;
		getStageGuardianRaidPartySquadEvent.Transfer();
	}
	/// <summary>
	/// Fills the request with the stored auto-login number and the selected character id; a field
	/// stays unset when its source cannot be loaded.
	/// </summary>
	void OnTransferGetStageGuardianRaidPartySquadEvent(PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad.Request request)
	{
		CAutoLoginAccount autoAccount = new CAutoLoginAccount();
		
		bool bLoadLoginAccount = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount);
		if(bLoadLoginAccount)
		{
			request.authenticationNumber      	 = ulong.Parse(autoAccount.strAutoLoginNumber);
		}
		else
		{
		}
		
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if(info != null)
		{
			request.characterId	= info.CharacterID;
		}
		else
		{
		}		
	}

	void OnCompleteGetStageGuardianRaidPartySquadEvent(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuardianRaidPartySquad.Response response)
	{
		// A null response is the error path: the code below shows a message with the numeric
		// result.
		if(response != null)
		{
			CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(info != null)
			{
				if(response.friends != null)
				{
					foreach(var member in response.friends)
					{
						{
							m_listFriendPartyMemberData.Add(member);
						}
						

					}
				}
				
				if(response.guildMembers != null)
				{
					
					foreach(var member in response.guildMembers)
					{
						{
							m_listGuildPartyMemberData.Add(member);
						}
					}
	
				}		
				
				// Slots are built only when the response and the character info are both present.
				CreateGuardianRaidTeamSelectSlot();
				
			}
			else
			{
			}
		}
		else
		{
			switch (result)
			{
				// 파티원 검색 실패	
			case PelveBex.EvilOfDarkness.Result.Game.FIND_PARTY_MEMBER_FAIL_10301:
			// FIND_PARTY_MEMBER_FAIL_10301 falls through to default, so every failure shows the
			// same message with its result code.
			default:
				
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText
				(
					EodUISystemMessage.eState.OK,
					string.Format("{0} Error - {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(34), result),
					null,
					null,
					null
				);
				break;
			}
		}
		
		EodUIManager.Get.RemoveWaitingUI();
	}
	
	void SendNetworkEnterStageGuardianRaidEvent()
	{
		EodUIManager.Get.CreateWaitingUI();
		enterStageGuardianRaidEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageGuardianRaidEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ENTER_STAGE_GUARDIAN_RAID_RESPONSE);
		enterStageGuardianRaidEvent.OnTransfer = OnTransferEnterStageGuardianRaid;
		enterStageGuardianRaidEvent.OnComplete = OnCompleteEnterStageGuardianRaid;			
		enterStageGuardianRaidEvent.Transfer();
	}
	/// <summary>
	/// Returns early, leaving the request unfilled, if the login account or character info cannot
	/// be loaded.
	/// </summary>
	void OnTransferEnterStageGuardianRaid(PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid.Request request)
	{
		CAutoLoginAccount autoAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoAccount))
			return;
		
		var info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (info == null)
			return;
		
		request.authenticationNumber = ulong.Parse(autoAccount.strAutoLoginNumber);
		request.characterId = info.CharacterID;
		
		request.stageCode = GeneralTypeCode;
		
		request.autoUsingSequalceSkill = EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.GUARDIAN_RAID);
		request.ignoreInventoryWarning  = info.IgnoreInventoryWarning();
		
		// The chosen stage is also stored as the current stage on the data manager before the
		// request goes out.
		EodDataManager.Get.CurrentSelectedStageCode = GeneralTypeCode;
		// Counts the player plus partners: two picked members give a value of 3, and none gives 1.
		request.partyPlayMode = (sbyte)(m_listSelectPartyMemberData.Count + 1);
		
		if (m_listSelectPartyMemberData.Count > 0)
		{
			// Partner ids go into the array in selection order; with no partners the field is sent
			// as null.
			var characterIDList = new ulong[m_listSelectPartyMemberData.Count];
			var index = 0;
			
			foreach (var member in m_listSelectPartyMemberData)
			{
				characterIDList[index] = member.player.representativeCharacterId;
				index++;
			}

			request.partyMembers = characterIDList;
		}
		else
		{
			request.partyMembers = null;
		}
	}
	
	/// <summary>
	/// Linear search of the selected partners by representative character id; null when the id is
	/// not among them.
	/// </summary>
	PartyMember GetMemberData(ulong characterId)
	{
		foreach (var member in m_listSelectPartyMemberData)
		{
			if (characterId == member.player.representativeCharacterId)
			{
				return member;
			}
		}
		
		return null;
	}
	void OnCompleteEnterStageGuardianRaid(int result, PelveBex.EvilOfDarkness.Protocol.Game.EnterStageGuardianRaid.Response response)
	{
		// The waiting UI is removed before the result is handled, so every result code clears it.
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
		case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
			if (response != null)
			{
				
				if (response.characterInfos != null)
				{
					// The global raid friend list is reset before the returned partners are added.
					EodDataManager.Get.InitGuardianRaidFriend();

					foreach (var member in response.characterInfos)
					{
						var pmd = GetMemberData(member.characterId);
						// Returned characters that match no selected partner are skipped, since
						// their name, class and levels come from the PartyMember data.
						if (pmd == null)
						{
							continue;
						}

						var playerInfo = new CharacterInfo();
						playerInfo.CharacterID = member.characterId;
						playerInfo.ClassType = (eClass)pmd.player.characterClass;

						var friendData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(playerInfo.ClassType);
						if (friendData != null)
						{
							playerInfo.GeneralTypeCode = friendData.generalTypeCode;
						}
						else
						{}

						playerInfo.Name = pmd.player.nickname;
						playerInfo.Level = (ObscuredInt)pmd.player.characterLevel;
						playerInfo.GuardianLevel = (ObscuredInt)pmd.player.guardianLevel;
						playerInfo.GuildPoint = (ObscuredInt)(int)pmd.player.guild;

						// A guardian level of 0 is raised to 1.
						if ((int)playerInfo.GuardianLevel == 0)
						{
							playerInfo.GuardianLevel = 1;
						}

						if (member.equippedAvatarItems != null)
						{
							foreach (var avatar in member.equippedAvatarItems)
							{
								var avatarData = EodGameDatascriptManager.Get.AvatarTable.GetData(avatar.avatarItemCode);
								if (avatarData != null)
								{
									var avatarInfo = new AvatarInfo();
									avatarInfo.GeneralTypeCode = avatarData.avatarIndex; // avatarItemCode
									avatarInfo.ClassType = avatarData.classType;
									avatarInfo.EquipType = avatarData.equipType;
									avatarInfo.Count = 1;
									avatarInfo.PartModelCode = avatarData.avatarPartsGeneralCode;
			
									// A nonzero equip type from the server marks the avatar as
									// equipped.
									if (avatar.equipType != 0)
									{
										avatarInfo.IsEquipCheck = true;
									}
									else
									{
										avatarInfo.IsEquipCheck = false;
									}
	
									playerInfo.AvatarRack.Add(avatarInfo);
								}
								else
								{
	
								}
							}
						}
						else
						{

						}


						if (member.equippedItems != null)
						{
						
							foreach (var itemData in member.equippedItems)
							{
								var equipItem = new ItemInfo(itemData, playerInfo, true);
							
								if (itemData.fixedOptions != null)
								{
									foreach (var item in itemData.fixedOptions)
									{
										
									}
								}
							
								if (itemData.optionChangeNominates != null)
								{
								}
							
								if (itemData.randomOptions != null)
								{
								}
							
								if (itemData.runestoneOptions != null)
								{
								}
							}
						
							// Item effects are applied after all items are created. The default
							// skills are made next so the skill updates below have entries to
							// find.
							playerInfo.SetMatchingUserItemEffect();
						
							PelveBex.EvilOfDarkness.Client.PlayerDataGenerator.MakeDefaultSkills(playerInfo, playerInfo.GeneralTypeCode, false);
							PelveBex.EvilOfDarkness.Client.PlayerDataGenerator.MakeDefaultPassiveSkills(playerInfo, playerInfo.GeneralTypeCode, false);
							PelveBex.EvilOfDarkness.Client.PlayerDataGenerator.MakeDefaultGuardianSkills(playerInfo, playerInfo.GeneralTypeCode, false);

							if (member.equippedGuardianStones != null)
							{
								foreach (var ownStone in member.equippedGuardianStones)
								{
									ItemInfo own = null;
									// A stone already present takes the server level and its
									// slot. A new stone also takes its grades from the item table.
									own = playerInfo.FindGuardianStone(ownStone.typeCode);
									if (own != null)
									{
										own.EnhanceLevel = (ObscuredInt)ownStone.level;
										own.Count = 1;
										own.SlotIndex = ownStone.equipSlotIndex;
										// A slot index of -1 means the stone is owned but not
										// equipped.
										own.IsEquipCheck = own.SlotIndex > -1 ? true : false;
									}
									else
									{
										own = new ItemInfo();
										own.GeneralTypeCode = (ObscuredInt)ownStone.typeCode;
										own.EquipType = eEquipType.GUARDIAN_STONE;
										own.EnhanceLevel = (ObscuredInt)ownStone.level;
										own.Count = 1;
										own.SlotIndex = (ObscuredInt)ownStone.equipSlotIndex;
										own.IsEquipCheck = own.SlotIndex > -1 ? true : false;
										
										var itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)own.GeneralTypeCode);
										if (itemData != null)
										{
											own.Grade = (ObscuredInt)itemData.itemGrade;
											own.ItemGrade = itemData.grade;
										}
										else
										{
										}
										
										playerInfo.GuardianStones.Add(own);
									}
								}
							}
							else
							{
							}							
							
							
							if (member.activeSkills != null)
							{
								foreach (var activeSkill in member.activeSkills)
								{
									// Only skills already made by the default skill generators are
									// updated; codes not found there are ignored.
									var activeSkillData = playerInfo.FindActiveSkillByCode(activeSkill.skillCode);
									if (activeSkillData != null)
									{
										activeSkillData.GeneralTypeCode = activeSkill.skillCode;
										activeSkillData.SkillLaneIndex = activeSkill.slotIndex;
										activeSkillData.SkillEquipeLane = activeSkill.skillLane;
										activeSkillData.SkillUpgradeLv = (ObscuredInt)activeSkill.level;
										activeSkillData.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
										
										// An active skill counts as equipped only when its lane is
										// nonzero and its slot index is not -1.
										if (activeSkill.skillLane != 0 && activeSkill.slotIndex != -1)
										{
											activeSkillData.IsEquip = true;
										}
										else
										{
											activeSkillData.IsEquip = false;
										}
									}
								}
							}
							else
							{
							}
							
							if (member.passiveSkills != null)
							{
								foreach (var passiveSkill in member.passiveSkills)
								{
									var passiveSkillData = playerInfo.FindPassiveSkillByCode(passiveSkill.skillCode);
									if (passiveSkillData != null)
									{
										passiveSkillData.GeneralTypeCode = passiveSkill.skillCode;
										passiveSkillData.SkillLaneIndex = passiveSkill.slotIndex;
										passiveSkillData.SkillEquipeLane = passiveSkill.skillLane;
										passiveSkillData.SkillUpgradeLv = (ObscuredInt)passiveSkill.level;
										// Passive and guardian skills are given the ACTIVE skill
										// type and are always marked equipped.
										passiveSkillData.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
										passiveSkillData.IsEquip = true;
									}
								}
							}
							else
							{
							}
														
							if (member.guardianPassiveSkills != null)
							{
								foreach (var guardianSkill in member.guardianPassiveSkills)
								{
									var guardianSkillData = playerInfo.FindGuardianSkillByCode(guardianSkill.skillCode);
									if (guardianSkillData != null)
									{
										guardianSkillData.GeneralTypeCode = guardianSkill.skillCode;
										guardianSkillData.SkillLaneIndex = guardianSkill.slotIndex;
										guardianSkillData.SkillEquipeLane = guardianSkill.skillLane;
										guardianSkillData.SkillUpgradeLv = (ObscuredInt)guardianSkill.level;
										guardianSkillData.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
										guardianSkillData.IsEquip = true;
									}
								}
							}
							else
							{}
							
							
							// The rack is first filled with every servant in the table at level 1,
							// unsummoned and unequipped; equipped servants from the server then
							// overwrite the matching entry by type code.
							var servantData = EodGameDatascriptManager.Get.ServantTable.GetDataList();
							if (servantData != null)
							{
								foreach (var servant in servantData)
								{
									var servantInfo = new ServantInfo();
									servantInfo.GeneralTypeCode = servant.generalTypeCode;
									servantInfo.eGrade = servant.summonGrade;
									servantInfo.Level = 1;
									servantInfo.IsSummonCheck = false;
									servantInfo.EquipIndex = -1;
									
									playerInfo.ServantRack.Add(servantInfo);
								}
							}
							
							
							if (member.equippedServants != null)
							{
								foreach (var servantInfo in member.equippedServants)
								{
									var servantRac = playerInfo.ServantRack.Find(target => target.GeneralTypeCode == servantInfo.typeCode);
									// Servants whose type code has no rack entry are skipped.
									if (servantInfo != null && servantRac != null)
									{
										servantRac.GeneralTypeCode = servantInfo.typeCode;
										servantRac.Level = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)servantInfo.level;
										servantRac.Experience = (CodeStage.AntiCheat.ObscuredTypes.ObscuredLong)servantInfo.experience;
										servantRac.EquipIndex = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)servantInfo.equipSlotIndex;
										servantRac.eGrade = (eSummonGrade)servantInfo.grade;
										servantRac.IsSummonCheck = true;
									}
								}
							}
							else
							{ }
						}
						else
						{}
						
						// Each rebuilt partner is added to the global raid friend list.
						EodDataManager.Get.SetGuardianRaidFriendList(playerInfo);
					}
				}
				

				CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				
				if(info != null)
				{
					// Play counts and reset count come from the server reply; the grade stored on
					// setup is recorded as the last played grade.
					info.GuardianRaidPlayCountMax = (ObscuredInt)response.playCountMax;
					info.GuardianRaidRemainPlayCount = (ObscuredInt)response.remainPlayCount;
					info.GuardianRaidResetCount = (ObscuredInt)response.resetCount;
					info.StageGuardianRaidInfoData.lastPlayedStageGradeGuardianRaid = EnterStageGrade;	
				}
				else
				{
				}
				
				if(EodDataManager.Get.GetAutoConnectionSkillState(eInGameMode.GUARDIAN_RAID))
				{
					// With auto-connect skills on, the gold cost for this stage is subtracted from
					// the local gold count.
					info.AddWorthesItemCount(eEquipType.GOLD, -EodDataManager.Get.GetStageAutoConnectingSkillGold(eInGameMode.GUARDIAN_RAID, GeneralTypeCode), false);
				}				
				
				// The in-game scene is loaded in raid mode, then the current state is left.
				EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.IN_GAME, eInGameMode.GUARDIAN_RAID);
				
				OnClickToBakc();
			}
			break;

		// The server reports no remaining plays; a localized OK message is shown.
		case PelveBex.EvilOfDarkness.Result.Game.NOT_ENOUGH_GUARDIAN_RAID_PLAY_COUNT_2061:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(232);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			break;
		
		// Other result codes produce no message here.
		default:
			if (!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
				
			}
			break;
		}
	}
	
}
