/*
 * Shows one party member in the guardian raid team-selection popup and lets the player add or
 * remove that member from the parent popup's selection. SetGuardianRaidTeamSelectSlot stores the
 * parent, type and member, then marks the slot as selected if the member is already in the
 * parent's m_listSelectPartyMemberData. It then fills the labels and shows one of the three
 * buttons. The select click checks the parent's CheckPartyUserName and the raid entry level, then
 * raises the parent's shared m_lorvitorParticipationCount (up to 3) and calls
 * AddSelecttPartyMember; the ready-participation click undoes both. Initialize clears labels,
 * flags and buttons so a slot can be reused.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIGuardianRaidTeamSelectSlot : MonoBehaviour
{
	public EodUIGuardianRaidTeamSelectPopup m_mainParent;

	public PartyMember m_userData;
	public GameObject m_btnUserSelect;
	public GameObject m_btnReadyParticipation;
	public GameObject m_btnCompleted;

	public UISprite m_ClassImage;
	public UILabel m_labeUserName;
	public UILabel m_labelGuildName;
	public UILabel m_labeUserLevel;
	public UILabel m_labeUserGDLevel;
	public UILabel m_labeBtnUserSelect;
	public UILabel m_labeBtnReadyParticipation;
	public UILabel m_labeBtnCompleted;

	/// <summary>
	/// Set by SetGuardianRaidTeamSelectSlot and reset to eNone by Initialize.
	/// </summary>
	public eInviteUserType m_eNowUserType = eInviteUserType.eNone;
	/// <summary>
	/// True while this member is in the parent's selection. It decides which button SetButtonState
	/// shows and guards the parent counter against being changed twice by the same slot.
	/// </summary>
	public bool m_checkUserSelect = false;
	/// <summary>
	/// Set by SetCharacterLevel: true when the member's level reaches the guardian raid entry
	/// level.
	/// </summary>
	private bool m_checkLimitedLevel = false; 

	void Awake()
	{

	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// 길드 초대버튼을 활성화/비활성화 시킨다.
	/// </summary>
	public void ActiveBtnUserSelect(bool bCheck)
	{
		NGUITools.SetActive(m_btnUserSelect, bCheck);
	}

	public void ActiveBtnReadyParticipation(bool bCheck)
	{
		NGUITools.SetActive(m_btnReadyParticipation, bCheck);
	}

	public void ActiveBtnCompleted(bool bCheck)
	{
		NGUITools.SetActive(m_btnCompleted, bCheck);
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public void Initialize()
	{
		InitializeText();

		m_eNowUserType = eInviteUserType.eNone;
		m_checkUserSelect = false;
		m_checkLimitedLevel = false;

		ActiveBtnUserSelect(false);
		ActiveBtnReadyParticipation(false);
		ActiveBtnCompleted(false);
	}

	private void InitializeText()
	{
		m_labeUserName.text = string.Empty;
		m_labelGuildName.text = string.Empty;
		m_labeUserLevel.text = string.Empty;
		m_labeUserGDLevel.text = string.Empty;
		m_labeBtnUserSelect.text = string.Empty;
		m_labeBtnReadyParticipation.text = string.Empty;
		m_labeBtnCompleted.text = string.Empty;

		// The three button captions come from the text table in the current language, replacing
		// the empty text set just above.
		m_labeBtnUserSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21296);
		m_labeBtnReadyParticipation.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21419);
		m_labeBtnCompleted.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21420);
	}

	public void SetGuardianRaidTeamSelectSlot(EodUIGuardianRaidTeamSelectPopup pParent, eInviteUserType eUserType, PartyMember pUserData)
	{
		m_mainParent = pParent;
		m_userData = pUserData;
		m_eNowUserType = eUserType;

		if (m_userData != null)
		{
			// SetPartyMemberSelectState must run before SetButtonState, because the button choice
			// reads m_checkUserSelect. With a null member the call only asserts, and the slot
			// keeps whatever it showed before.
			SetPartyMemberSelectState();
			SetUserInfo();
			SetButtonState();
		}
		else
			UnityEngine.Debug.Assert(false, "슬롯에 아무정보도 없음.");
	}

	public void SetUserInfo()
	{
		SetCharacterName();
		SetCharacterLevel();
		SetGuardianLevel();
		SetGuildName();
		SetCharacterImage();
	}

	/// <summary>
	/// 유저 레벨
	/// </summary>
	public void SetCharacterLevel()
	{
		m_labeUserLevel.text = string.Empty;
		m_labeUserLevel.text = string.Format("Lv.{0}", m_userData.player.representativeCharacterLevel);

		// 레이드 입장 레벨 체크
		if(m_userData.player.representativeCharacterLevel < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.GUARDIANRAID))
		{
			m_labeUserLevel.color = EodDataManager.Get.GetLabelTextColor(1);
			m_checkLimitedLevel = false;
		}
		else
		{
			m_labeUserLevel.color = EodDataManager.Get.GetLabelTextColor(3);
			m_checkLimitedLevel = true;
		}
	}

	/// <summary>
	/// 유저 닉네임
	/// </summary>
	public void SetCharacterName()
	{
		m_labeUserName.text = string.Empty;
		m_labeUserName.text = m_userData.player.nickname;
	}

	/// <summary>
	/// 유저 가디언레벨
	/// </summary>
	public void SetGuardianLevel()
	{
		m_labeUserGDLevel.text = string.Empty;
		m_labeUserGDLevel.text = string.Format("GD Lv.{0}", m_userData.player.guardianLevel);
	}

	/// <summary>
	/// 유저 해당 길드
	/// </summary>
	public void SetGuildName()
	{
		m_labelGuildName.text = string.Empty;

		// The bracketed guild name is written only when guildName is not empty; otherwise the
		// label stays cleared.
		if (m_userData.player.guildName != string.Empty ||
			m_userData.player.guildName != string.Empty)
			m_labelGuildName.text = string.Format("[{0}]", m_userData.player.guildName);
	}

	/// <summary>
	/// 버튼 상태 변경
	/// </summary>
	public void SetButtonState()
	{
		// All three buttons are hidden first so exactly one ends up visible. Completed shows when
		// the member can't join; otherwise UserSelect shows when the member is unselected, and
		// ReadyParticipation when selected.
		ActiveBtnUserSelect(false);
		ActiveBtnReadyParticipation(false);
		ActiveBtnCompleted(false);

		if (m_userData.enableToJoin == false)
		{
			ActiveBtnCompleted(true);
		}
		else
		{
			if (m_checkUserSelect == false)
			{
				ActiveBtnUserSelect(true);
			}
			else
			{
				ActiveBtnReadyParticipation(true);
			}
		}
	}

	public void SetCharacterImage()
	{
		Character eodCharData= null;

		// The stored class number is cast to eClass to find the character table row. An empty icon
		// name leaves the current sprite unchanged, and a missing row only logs an error.
		eodCharData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((PelveBex.EvilOfDarkness.Define.Character.eClass)m_userData.player.representativeCharacterClass);
		if (eodCharData != null)
		{
			if (eodCharData.iconImageName == string.Empty)
				return;

			m_ClassImage.spriteName = eodCharData.iconImageName;
		}
		else
			Debug.LogError("Character class is invalid : " + (PelveBex.EvilOfDarkness.Define.Character.eClass)m_userData.player.representativeCharacterClass);
	}

	public void SetPartyMemberSelectState()
	{
		// Members are matched by nickname. This only ever sets the flag to true, so Initialize is
		// what clears it before the slot is reused.
		if (m_mainParent.m_listSelectPartyMemberData.Count > 0)
		{
			foreach (PartyMember info in m_mainParent.m_listSelectPartyMemberData)
			{
				if (info.player.nickname == m_userData.player.nickname)
				{
					m_checkUserSelect = true;
					break;
				}
			}
		}
	}

	public bool CheckCharacterLevel()
	{
		bool bRetCheck = false;
		CharacterInfo playCharacterInfo = EodDataManager.Get.SelectedCharacter;

		// Uses the same comparison as SetCharacterLevel but evaluates it fresh, returning true
		// when the level is at or above the entry level.
		if (m_userData.player.representativeCharacterLevel < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.GUARDIANRAID))
		{
			// 초대 불가능
			bRetCheck = false;
		}
		else
		{
			// 초대 가능
			bRetCheck = true;
		}

		return bRetCheck;
	}

	#region OnClick Button

	/// <summary>
	/// 닫기 버튼
	/// </summary>
	public void OnClickClose()
	{
		// Taps made while more than one finger is down are ignored; each click handler starts with
		// this guard.
		if(Input.touchCount > 1)
			return;
	}

	/// <summary>
	/// 초대 버튼
	/// </summary>
	public void OnClickUserSelect()
	{
		if(Input.touchCount > 1)
			return;

		// When the parent's CheckPartyUserName returns false, the click stops here without a
		// message.
		if (!m_mainParent.CheckPartyUserName(m_userData))
			return;

		// 레벨제한 체크
		if (!CheckCharacterLevel())
		{
			// The level quoted in the message comes from the first GuardianRaid row, or 30 if
			// there is none, and is placed into text 386.
			GuardianRaid gdRaidData = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataFirst();
			int iRecommendLvForUI = 30;

			if (gdRaidData != null)
				iRecommendLvForUI = gdRaidData.recommendLevel;

			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(
				EodUISystemMessage.eState.OK
				, string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(386), iRecommendLvForUI)
				, null
				, null
				, null);
			return;
		}

		if (m_checkUserSelect == false)
		{
			// The parent counter is shared by all slots. At 0, 1 or 2 a select goes through; at 3
			// text 382 is shown and nothing changes.
			if (m_mainParent.m_lorvitorParticipationCount < 3)
			{
				m_mainParent.m_lorvitorParticipationCount++;
				m_checkUserSelect = true;
				// The button switches to ready-participation before the member is added to the
				// parent's list.
				SetButtonState();

				m_mainParent.AddSelecttPartyMember(m_userData);
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(
					EodUISystemMessage.eState.OK
					, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(382)
					, null
					, null
					, null);
			}
		}
	}

	/// <summary>
	/// 수락 버튼
	/// </summary>
	public void OnClickReadyParticipation()
	{
		if(Input.touchCount > 1)
			return;

		// Only a selected slot decrements, so one slot can't lower the shared count twice.
		if (m_checkUserSelect == true)
		{
			m_mainParent.m_lorvitorParticipationCount--;
			m_checkUserSelect = false;
			SetButtonState();

			m_mainParent.RemoveSelecttPartyMember(m_userData);
		}
	}
	#endregion
}
