/*
 * One row of the PvP ranking table, showing rank, class icon, levels, nickname and points for one
 * PvpUserData record, with buttons to send a friend request and to view that player's equipment.
 * The equipment view runs a coroutine that sends a nick-rank request and waits on
 * m_checkNickPvPItemInfo. Meanwhile Update resends every 3 s and gives up after three resends. The
 * parent receives the reply and calls SetReceiveFriendRankingItemInfo on the slot at its
 * m_selectSlotIndex, which clears the flags and ends the wait. The friend request is a one-shot
 * network event; the result code chooses the message shown.
 */
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using System.Collections;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIPlayerVsPlayerRankingSlot : MonoBehaviour
{
	public EodUIPlayerVsPlayerRanking m_mainParent;

	public GameObject m_btnRequestFriend;

	public GameObject m_btnShowEquipItem;

	public WelraRel.PvpUserData m_userRankUserInfo;

	public UISprite m_ClassImage;

	public UILabel m_LabelRankScore;

	public UILabel m_LabelCharacterLv;

	public UILabel m_LabelGuardianLv;

	public UILabel m_LabelCharacterName;

	public UILabel m_LabelLeaguePoint;

	public UILabel m_LabelShowEquipItem;

	public UILabel m_LabelRequestFriend;

	public eRankingTypeState m_eRankingTypeState;

	public eClass m_currentClassType;

	/// <summary>
	/// Wait flag polled by StartCroutineEquipItemInfo; cleared by the reply or by Update's give-up.
	/// </summary>
	public bool m_checkNickPvPItemInfo;

	/// <summary>
	/// Enables the retry timer in Update.
	/// </summary>
	public bool m_checkNickPvPItemInfoTime;

	public float m_nowNickPvPItemInfoTime;

	/// <summary>
	/// Number of resends made by Update since the request started.
	/// </summary>
	public int m_nickPvPItemInfoTimeCoun;

	/// <summary>
	/// Position in the parent's m_pvpRankingSlot list, matching the rank-sorted order.
	/// </summary>
	public int m_slotIndex;

	public int m_winValue;

	public int m_lossValue;

	public int m_winContinueCur;

	public int m_winContinueMax;

	private RequestFriendByNicknameEvent eventHandlerRequestFriendByNickname;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	/// <summary>
	/// Runs only while an equipment request is pending. The count check comes before the time
	/// check. After resends at 3, 6 and 9 s, the count reaches 3, and the next frame stops the
	/// coroutine and removes the waiting UI.
	/// </summary>
	private void Update()
	{
		if (!m_checkNickPvPItemInfoTime)
		{
			return;
		}
		m_nowNickPvPItemInfoTime += Time.deltaTime;
		if (m_nickPvPItemInfoTimeCoun == 3)
		{
			m_checkNickPvPItemInfo = false;
			m_checkNickPvPItemInfoTime = false;
			m_nowNickPvPItemInfoTime = 0f;
			m_nickPvPItemInfoTimeCoun = 0;
			StopCoroutine("StartCroutineEquipItemInfo");
			EodUIManager.Get.RemoveWaitingUI();
		}
		if (m_nowNickPvPItemInfoTime >= 3f)
		{
			m_nowNickPvPItemInfoTime = 0f;
			m_nickPvPItemInfoTimeCoun++;
			EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.eRankingWindowPvPShowEquipItem, m_userRankUserInfo.nick);
		}
	}

	public void ActiveRequestFriend(bool bCheck)
	{
		NGUITools.SetActive(m_btnRequestFriend, bCheck);
	}

	public void ActiveShowEquipItem(bool bCheck)
	{
		NGUITools.SetActive(m_btnShowEquipItem, bCheck);
	}

	public void Initialize()
	{
		InitializeText();
		m_checkNickPvPItemInfo = false;
		m_checkNickPvPItemInfoTime = false;
		m_nowNickPvPItemInfoTime = 0f;
		m_slotIndex = 0;
	}

	private void InitializeText()
	{
		m_LabelRankScore.text = string.Empty;
		m_LabelCharacterLv.text = string.Empty;
		m_LabelGuardianLv.text = string.Empty;
		m_LabelCharacterName.text = string.Empty;
		m_LabelLeaguePoint.text = string.Empty;
		m_LabelShowEquipItem.text = string.Empty;
		m_LabelRequestFriend.text = string.Empty;
		m_LabelShowEquipItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21223);
		m_LabelRequestFriend.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21226);
	}

	/// <summary>
	/// Called by the parent's CreatePvPRankingSlot. A null record leaves the labels at the values
	/// set by Initialize.
	/// </summary>
	public void SetPlayerVsPlayerRankingSlot(int slotIndex, EodUIPlayerVsPlayerRanking pParent, WelraRel.PvpUserData pRankUserInfo, eRankingTypeState eRankingType)
	{
		Initialize();
		m_slotIndex = slotIndex;
		m_mainParent = pParent;
		m_userRankUserInfo = pRankUserInfo;
		m_eRankingTypeState = eRankingType;
		if (m_userRankUserInfo != null)
		{
			m_winValue = m_userRankUserInfo.win_tot;
			m_lossValue = m_userRankUserInfo.loss_tot;
			m_winContinueCur = m_userRankUserInfo.win_continue_cur;
			m_winContinueMax = m_userRankUserInfo.win_continue_max;
			SetCharacterImage();
			SetRankingScore();
			SetCharacterLv();
			SetGuardianLv();
			SetCharacterName();
			SetLeaguePoint();
		}
	}

	/// <summary>
	/// Looks up the icon by char_code in the CharacterTable; a missing row or an empty icon name
	/// keeps the prefab's sprite.
	/// </summary>
	public void SetCharacterImage()
	{
		PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetData(m_userRankUserInfo.char_code);
		if (data != null)
		{
			if (!(data.iconImageName == string.Empty))
			{
				m_ClassImage.spriteName = data.iconImageName;
			}
		}
		else
		{
		}
	}

	private void SetRankingScore()
	{
		m_LabelRankScore.text = string.Empty;
		long rank_no = m_userRankUserInfo.rank_no;
		m_LabelRankScore.text = $"{rank_no}{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21137)}";
		// Ranks 1 and 2 get a line height of 36; rank 3 and beyond get 26.
		if (rank_no < 3)
		{
			m_LabelRankScore.lineHeight = 36;
		}
		else
		{
			m_LabelRankScore.lineHeight = 26;
		}
	}

	private void SetCharacterLv()
	{
		m_LabelCharacterLv.text = string.Empty;
		// For example, lv 45 shows "Lv.45", and gd_lv 7 below shows "(GD Lv.7)".
		m_LabelCharacterLv.text = $"Lv.{m_userRankUserInfo.lv}";
	}

	private void SetGuardianLv()
	{
		m_LabelGuardianLv.text = string.Empty;
		m_LabelGuardianLv.text = $"(GD Lv.{m_userRankUserInfo.gd_lv})";
	}

	private void SetCharacterName()
	{
		m_LabelCharacterName.text = string.Empty;
		m_LabelCharacterName.text = m_userRankUserInfo.nick;
	}

	private void SetLeaguePoint()
	{
		m_LabelLeaguePoint.text = string.Empty;
		m_LabelLeaguePoint.text = $"{m_userRankUserInfo.point}{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21138)}";
	}

	/// <summary>
	/// Shows the waiting UI, sends the first nick-rank request and waits until the flag clears.
	/// Update handles the resends, and the end of this coroutine resets all retry state.
	/// </summary>
	private IEnumerator StartCroutineEquipItemInfo()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		m_checkNickPvPItemInfo = true;
		m_checkNickPvPItemInfoTime = true;
		EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.eRankingWindowPvPShowEquipItem, m_userRankUserInfo.nick);
		while (m_checkNickPvPItemInfo)
		{
			yield return false;
		}
		m_checkNickPvPItemInfo = false;
		m_checkNickPvPItemInfoTime = false;
		m_nowNickPvPItemInfoTime = 0f;
		m_nickPvPItemInfoTimeCoun = 0;
		yield return true;
	}

	/// <summary>
	/// Called by the parent when equipment data arrives; it stops the retry timer and removes the
	/// waiting UI.
	/// </summary>
	public void SetReceiveFriendRankingItemInfo()
	{
		m_checkNickPvPItemInfo = false;
		m_checkNickPvPItemInfoTime = false;
		m_nowNickPvPItemInfoTime = 0f;
		m_nickPvPItemInfoTimeCoun = 0;
		EodUIManager.Get.RemoveWaitingUI();
	}

	/// <summary>
	/// Ignores multi-touch, and sends only when the row has a record.
	/// </summary>
	public void OnClickRequestFriend()
	{
		if (Input.touchCount > 1)
		{
		}
		else if (m_userRankUserInfo != null)
		{
			SendNetworkRequestFriend();
		}
	}

	public void OnClickShowItem()
	{
		if (Input.touchCount > 1)
		{
		}
		else if (m_userRankUserInfo != null)
		{
			// The index is stored before the request starts, so the parent can route the reply to
			// this slot.
			m_mainParent.m_selectSlotIndex = m_slotIndex;
			StartCoroutine("StartCroutineEquipItemInfo");
		}
		else
		{
		}
	}

	/// <summary>
	/// Callbacks are attached before Transfer sends the request.
	/// </summary>
	private void SendNetworkRequestFriend()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		eventHandlerRequestFriendByNickname = EodNetworkManager.Get.GetEventHandlerTest<RequestFriendByNicknameEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.RequestFriendByNicknameRequest);
		eventHandlerRequestFriendByNickname.OnTransfer = OnTransferRequestFriendByNickname;
		eventHandlerRequestFriendByNickname.OnComplete = OnCompleteRequestFriendByNickname;
		eventHandlerRequestFriendByNickname.Transfer();
	}

	/// <summary>
	/// Builds the request from the saved auto-login number, the selected character's ID and this
	/// row's nickname. ulong.Parse throws if the stored number is not a plain unsigned integer.
	/// </summary>
	private void OnTransferRequestFriendByNickname(RequestFriendByNickname.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount, eClass.NONE))
		{
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
		}
		else
		{
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.characterId = characterInfo.CharacterID;
		}
		else
		{
		}
		request.nickname = m_userRankUserInfo.nick;
	}

	/// <summary>
	/// A non-null response shows a success message with the nickname and hides the request button.
	/// Otherwise each listed result code shows its own text-table message and also hides the
	/// button. Any other code shows nothing and leaves the button visible.
	/// </summary>
	private void OnCompleteRequestFriendByNickname(int result, RequestFriendByNickname.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (response != null)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(298), m_userRankUserInfo.nick);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text);
			ActiveRequestFriend(bCheck: false);
		}
		else
		{
			switch (result)
			{
			case 5001:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(294));
				ActiveRequestFriend(bCheck: false);
				break;
			case 5004:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(293));
				ActiveRequestFriend(bCheck: false);
				break;
			case 5006:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(292));
				ActiveRequestFriend(bCheck: false);
				break;
			case 5010:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(295));
				ActiveRequestFriend(bCheck: false);
				break;
			case 5011:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(296));
				ActiveRequestFriend(bCheck: false);
				break;
			case 5012:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(297));
				ActiveRequestFriend(bCheck: false);
				break;
			}
		}
	}
}
