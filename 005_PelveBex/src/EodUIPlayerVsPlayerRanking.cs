/*
 * Drives the PvP ranking panel of a ranking window: a header showing the selected character's own
 * score, rank and points, and a scrolling table with one slot per ranked player, either the
 * overall list or the player's friends. Each request goes out through EodRankServerManager, and a
 * coroutine polls a boolean flag, resending on a timer until the matching SetReceive callback
 * flips it. The own-rank coroutine must succeed before the total-ranking coroutine sends its
 * request; the two are linked by m_checkMyRankingInfoSuccess and m_checkGetMyRankingInfo. Friend
 * ranking first fetches friend nicknames over the network, then asks the rank server for those
 * names. On every tab switch the slots are destroyed, then rebuilt sorted by rank.
 */
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIPlayerVsPlayerRanking : MonoBehaviour
{
	public EodUIRankingInfoWindow m_mainParent;

	/// <summary>
	/// Last own-rank record received; Initialize sets it to null. SetScore, SetLeagueRanking and
	/// SetLeaguePoint read it directly, so they are only reached after SetReceiveMyRankingInfo has
	/// stored a non-null value.
	/// </summary>
	public WelraRel.PvpUserData m_rankingMyInfo;

	public UITable m_UItable;

	public UIPanel m_PvPPanel;

	public UIToggle m_totalRankingTab;

	public UIToggle m_friendRankingTab;

	public UILabel m_labelTotalRankingTab;

	public UILabel m_labelFriendRankingTab;

	public UILabel m_labelScoreDesc;

	public UILabel m_labelLeagueRankingDesc;

	public UILabel m_labelLeaguePointDesc;

	public UILabel m_labelScoreValue;

	public UILabel m_labelLeagueRankingValue;

	public UILabel m_labelLeaguePointValue;

	/// <summary>
	/// Set true by the first own-rank reply and cleared only by Initialize; once set, later
	/// total-tab clicks skip waiting for the own-rank coroutine.
	/// </summary>
	public bool m_checkGetMyRankingInfo;

	/// <summary>
	/// Reply-arrived flag polled by StartCroutineMyRanking; SetReceiveMyRankingInfo sets it.
	/// </summary>
	public bool m_checkMyRankingInfo;

	/// <summary>
	/// Handshake from the own-rank coroutine to the total-ranking coroutine; the total coroutine
	/// consumes it by resetting it to false.
	/// </summary>
	public bool m_checkMyRankingInfoSuccess;

	public bool m_checkTotalRankingInfo;

	/// <summary>
	/// True while friend ranking is awaited: OnCompleteGetFriends sets it before starting the
	/// coroutine, and SetReceiveFriendRankingUserList clears it.
	/// </summary>
	public bool m_checkFriendRankingInformation;

	/// <summary>
	/// Each timer accumulates Time.deltaTime and triggers a resend once it reaches its threshold (3
	/// s for own rank, 1 s for total and friend ranking).
	/// </summary>
	public float m_nowMyRaningInfoOverTime;

	public float m_nowTotalRaningInfoOverTime;

	public float m_nowFriendRankingInformationOverTime;

	/// <summary>
	/// Panel position and clip offset captured in Awake, so InitPanelPosition can scroll the list
	/// back to its starting point.
	/// </summary>
	private Vector2 m_rankListPanelPosition;

	private Vector2 m_rankListPanelOffset;

	public List<EodUIPlayerVsPlayerRankingSlot> m_pvpRankingSlot = new List<EodUIPlayerVsPlayerRankingSlot>();

	/// <summary>
	/// Set by a slot when its show-item button is clicked, so SetReceiveFriendRankingItemInfo knows
	/// which slot to notify.
	/// </summary>
	public int m_selectSlotIndex = -1;

	/// <summary>
	/// Replaced by reference with whatever list the server callback delivers.
	/// </summary>
	public List<WelraRel.PvpUserData> m_userRankUserInfoList = new List<WelraRel.PvpUserData>();

	public List<string> m_friendNameList = new List<string>();

	public eRankingTypeState m_eRankingTypeState;

	private GetFriendsEvent eventHandlerGetFriends;

	private void Awake()
	{
		// Captured before any scrolling can move the panel.
		m_rankListPanelPosition = m_PvPPanel.transform.localPosition;
		m_rankListPanelOffset = m_PvPPanel.clipOffset;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
		m_rankingMyInfo = null;
		m_checkGetMyRankingInfo = false;
		m_checkMyRankingInfo = false;
		m_checkMyRankingInfoSuccess = false;
		m_checkTotalRankingInfo = false;
		m_checkFriendRankingInformation = false;
		m_nowMyRaningInfoOverTime = 0f;
		m_nowTotalRaningInfoOverTime = 0f;
		m_nowFriendRankingInformationOverTime = 0f;
		m_selectSlotIndex = -1;
		m_eRankingTypeState = eRankingTypeState.eNone;
		// Makes the total tab the selected one whenever the panel is reinitialised.
		m_totalRankingTab.startsActive = true;
		m_totalRankingTab.value = true;
	}

	private void InitializeText()
	{
		m_labelTotalRankingTab.text = string.Empty;
		m_labelFriendRankingTab.text = string.Empty;
		m_labelScoreDesc.text = string.Empty;
		m_labelLeagueRankingDesc.text = string.Empty;
		m_labelLeaguePointDesc.text = string.Empty;
		m_labelScoreValue.text = string.Empty;
		m_labelLeagueRankingValue.text = string.Empty;
		m_labelLeaguePointValue.text = string.Empty;
		// Every label string comes from the text table by ID for the current language.
		m_labelTotalRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21129);
		m_labelFriendRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21306);
		m_labelScoreDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21310);
		m_labelLeagueRankingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21329);
		m_labelLeaguePointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21314);
		// Value labels show "-" until an own-rank reply fills them.
		m_labelScoreValue.text = "-";
		m_labelLeagueRankingValue.text = "-";
		m_labelLeaguePointValue.text = "-";
	}

	/// <summary>
	/// Restores the scroll position saved in Awake. Disabling SpringPanel stops an in-progress
	/// spring animation from pulling the panel away from the restored position.
	/// </summary>
	private void InitPanelPosition()
	{
		m_PvPPanel.transform.localPosition = m_rankListPanelPosition;
		m_PvPPanel.clipOffset = m_rankListPanelOffset;
		SpringPanel component = m_PvPPanel.GetComponent<SpringPanel>();
		if (component != null)
		{
			component.enabled = false;
		}
		// Asks the UITable to lay out its children again.
		m_UItable.repositionNow = true;
	}

	/// <summary>
	/// Destroys every slot GameObject and empties the list; it must run before
	/// CreatePvPRankingSlot, because that method appends without clearing.
	/// </summary>
	private void DeleteItemSlot()
	{
		foreach (EodUIPlayerVsPlayerRankingSlot item in m_pvpRankingSlot)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		m_pvpRankingSlot.Clear();
	}

	/// <summary>
	/// Entry point from the parent window: reset all state, then start fetching the player's own
	/// rank.
	/// </summary>
	public void SetPlayerVsPlsyerRankingInfo(EodUIRankingInfoWindow pParent)
	{
		m_mainParent = pParent;
		Initialize();
		StartCoroutine("StartCroutineMyRanking");
	}

	/// <summary>
	/// Shows the waiting UI and requests the player's own rank, resending every 3 s until
	/// SetReceiveMyRankingInfo sets the flag. The waiting UI stays up; StartCroutineTotalRanking
	/// removes it. With no character info nothing is sent, and the loop waits for any reply to set
	/// the flag.
	/// </summary>
	private IEnumerator StartCroutineMyRanking()
	{
		m_checkMyRankingInfo = false;
		m_checkMyRankingInfoSuccess = false;
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			EodRankServerManager.Get.CmdPvpMyNickRank(eRankUIStateType.eRangkinWindow, characterInfo.Name);
		}
		while (!m_checkMyRankingInfo)
		{
			// At 60 fps, deltaTime is about 0.0167 s, so roughly 180 frames pass between resends.
			m_nowMyRaningInfoOverTime += Time.deltaTime;
			if (m_nowMyRaningInfoOverTime >= 3f)
			{
				m_nowMyRaningInfoOverTime = 0f;
				if (characterInfo != null)
				{
					EodRankServerManager.Get.CmdPvpMyNickRank(eRankUIStateType.eRangkinWindow, characterInfo.Name);
				}
			}
			// Yielding a plain value makes Unity resume the coroutine on the next frame.
			yield return false;
		}
		m_checkMyRankingInfo = false;
		m_nowMyRaningInfoOverTime = 0f;
		// Releases StartCroutineTotalRanking, which waits on this flag.
		m_checkMyRankingInfoSuccess = true;
		yield return true;
	}

	/// <summary>
	/// On the first total-tab click, waits for the own-rank coroutine to succeed; once any own-rank
	/// reply has arrived, m_checkGetMyRankingInfo skips that wait.
	/// </summary>
	private IEnumerator StartCroutineTotalRanking()
	{
		if (!m_checkGetMyRankingInfo)
		{
			while (!m_checkMyRankingInfoSuccess)
			{
				yield return false;
			}
		}
		m_checkMyRankingInfoSuccess = false;
		m_checkTotalRankingInfo = false;
		// Sends the range request with bounds 1 and 100, resending every second until
		// SetReceiveRankServerRankingUserInfoList sets the flag.
		EodRankServerManager.Get.CmdPvpRangeRank(eRankUIStateType.eRangkinWindow, 1, 100);
		while (!m_checkTotalRankingInfo)
		{
			m_nowTotalRaningInfoOverTime += Time.deltaTime;
			if (m_nowTotalRaningInfoOverTime >= 1f)
			{
				m_nowTotalRaningInfoOverTime = 0f;
				EodRankServerManager.Get.CmdPvpRangeRank(eRankUIStateType.eRangkinWindow, 1, 100);
			}
			yield return false;
		}
		m_checkTotalRankingInfo = false;
		m_nowTotalRaningInfoOverTime = 0f;
		// Removes the waiting UI created by StartCroutineMyRanking.
		EodUIManager.Get.RemoveWaitingUI();
		yield return true;
	}

	/// <summary>
	/// Loops while the flag stays true, resending every second with the same nickname list. The
	/// caller must set the flag before starting, or the loop exits immediately and only the first
	/// request is sent.
	/// </summary>
	private IEnumerator StartCroutineFriendRankInfo()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		EodRankServerManager.Get.CmdPvpFriendRank(eRankUIStateType.eRangkinWindow, m_friendNameList);
		while (m_checkFriendRankingInformation)
		{
			m_nowFriendRankingInformationOverTime += Time.deltaTime;
			if (m_nowFriendRankingInformationOverTime >= 1f)
			{
				m_nowFriendRankingInformationOverTime = 0f;
				EodRankServerManager.Get.CmdPvpFriendRank(eRankUIStateType.eRangkinWindow, m_friendNameList);
			}
			yield return false;
		}
		m_checkFriendRankingInformation = false;
		m_nowFriendRankingInformationOverTime = 0f;
		EodUIManager.Get.RemoveWaitingUI();
		yield return true;
	}

	/// <summary>
	/// Own-rank reply callback. Both flags are set even when pRank is null, so the waiting
	/// coroutine ends and the total ranking proceeds with the header left at "-".
	/// </summary>
	public void SetReceiveMyRankingInfo(WelraRel.PvpUserData pRank)
	{
		m_checkGetMyRankingInfo = true;
		m_checkMyRankingInfo = true;
		// Restarts the total-ranking resend interval.
		m_nowTotalRaningInfoOverTime = 0f;
		if (pRank != null)
		{
			m_rankingMyInfo = pRank;
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				// Mirrors the received figures into the cached CharacterInfo of the selected
				// character.
				characterInfo.MyPvPRankInfoData.PvP_Point = m_rankingMyInfo.point;
				characterInfo.MyPvPRankInfoData.Win_Continue_Cur = m_rankingMyInfo.win_continue_cur;
				characterInfo.MyPvPRankInfoData.Win_Continue_Max = m_rankingMyInfo.win_continue_max;
				characterInfo.MyPvPRankInfoData.Win_Count = m_rankingMyInfo.win_tot;
				characterInfo.MyPvPRankInfoData.Loss_Count = m_rankingMyInfo.loss_tot;
				characterInfo.MyPvPRankInfoData.Rank_No = m_rankingMyInfo.rank_no;
			}
			else
			{
			}
			SetScore();
			SetLeagueRanking();
			SetLeaguePoint();
		}
	}

	public void SetScore()
	{
		m_labelScoreValue.text = "-";
		// The text template receives the win total as {0} and the loss total as {1}; for example,
		// 12 wins and 5 losses fill both placeholders.
		m_labelScoreValue.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21140), m_rankingMyInfo.win_tot, m_rankingMyInfo.loss_tot);
	}

	public void SetLeagueRanking()
	{
		m_labelLeagueRankingValue.text = "-";
		// Rank number followed by the localised suffix, for example 7 plus the suffix text.
		m_labelLeagueRankingValue.text = $"{m_rankingMyInfo.rank_no}{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21137)}";
	}

	public void SetLeaguePoint()
	{
		m_labelLeaguePointValue.text = "-";
		m_labelLeaguePointValue.text = $"{m_rankingMyInfo.point}{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21138)}";
	}

	/// <summary>
	/// Total-ranking callback. It empties the stored list and ends the wait; a null list leaves the
	/// table empty and builds no slots.
	/// </summary>
	public void SetReceiveRankServerRankingUserInfoList(List<WelraRel.PvpUserData> pRankList)
	{
		m_userRankUserInfoList.Clear();
		m_checkTotalRankingInfo = true;
		m_nowTotalRaningInfoOverTime = 0f;
		if (pRankList != null)
		{
			m_userRankUserInfoList = pRankList;
			CreatePvPRankingSlot();
		}
	}

	/// <summary>
	/// Friend-ranking callback. Unlike the total callback, it does not clear the stored list first,
	/// so a null reply leaves the previous list in place.
	/// </summary>
	public void SetReceiveFriendRankingUserList(List<WelraRel.PvpUserData> pRankList)
	{
		m_checkFriendRankingInformation = false;
		m_nowFriendRankingInformationOverTime = 0f;
		if (pRankList != null)
		{
			m_userRankUserInfoList = pRankList;
			CreatePvPRankingSlot();
		}
	}

	/// <summary>
	/// Equipment reply for a slot's show-item click. It first lets the selected slot stop its retry
	/// timer, which also removes the waiting UI. It then deserialises inven_data and opens the
	/// RankUserViewWindow in place of this ranking window.
	/// </summary>
	public void SetReceiveFriendRankingItemInfo(WelraRel.PvpUserData pFriendData)
	{
		if (m_pvpRankingSlot.Count > 0)
		{
			m_pvpRankingSlot[m_selectSlotIndex].SetReceiveFriendRankingItemInfo();
		}
		if (pFriendData != null)
		{
			if (pFriendData.inven_data != null)
			{
				if (pFriendData.inven_data.Length != 0)
				{
					// Dserialize returns an object that is cast to RankUserInvenItemData.
					RankUserInvenItemData rankUserInvenItemData = (RankUserInvenItemData)EodNetworkManager.Get.Dserialize(pFriendData.inven_data);
					if (rankUserInvenItemData != null)
					{
						// Opens at most one view window; if one exists, the reply is ignored.
						if (!EodUIManager.Get.ExistUIUnit("RankUserViewWindow"))
						{
							EodStateManager.Get.InState(eStatePosition.RankUserViewWindow);
							EodUIRankUserViewWindow eodUIRankUserViewWindow = EodUIManager.Get.GenerateUIUnit("RankUserViewWindow") as EodUIRankUserViewWindow;
							if (eodUIRankUserViewWindow != null)
							{
								CRankingUserData cRankingUserData = new CRankingUserData();
								cRankingUserData.nick = pFriendData.nick;
								cRankingUserData.char_code = pFriendData.char_code;
								// Fields this PvP record does not carry are set to -1.
								cRankingUserData.class_type = -1;
								cRankingUserData.lv = pFriendData.lv;
								cRankingUserData.gd_lv = pFriendData.gd_lv;
								cRankingUserData.step = -1;
								cRankingUserData.play_time = -1;
								cRankingUserData.rank_no = pFriendData.rank_no;
								cRankingUserData.rank_point = pFriendData.point;
								cRankingUserData.win_tot = pFriendData.win_tot;
								cRankingUserData.loss_tot = pFriendData.loss_tot;
								cRankingUserData.inven_data = pFriendData.inven_data;
								eodUIRankUserViewWindow.SetVisible(true);
								eodUIRankUserViewWindow.SetRankUserViewWindow(eRankUIStateType.eRankingWindowPvPShowEquipItem, cRankingUserData, rankUserInvenItemData);
							}
							else
							{
							}
							// Hides the ranking window whenever a new view window was generated,
							// even if the cast to EodUIRankUserViewWindow failed.
							m_mainParent.SetVisible(false);
						}
						else
						{
						}
					}
					else
					{
					}
				}
				else
				{
					// The empty, missing and null branches also remove the waiting UI.
					EodUIManager.Get.RemoveWaitingUI();
				}
			}
			else
			{
				EodUIManager.Get.RemoveWaitingUI();
			}
		}
		else
		{
			EodUIManager.Get.RemoveWaitingUI();
		}
	}

	/// <summary>
	/// Builds one slot per stored record from the "PlayerVsPlayerRankingSlot" sub-UI prefab, sorted
	/// by ascending rank_no. For example, ranks 3, 1, 2 become slots 0, 1, 2 holding ranks 1, 2, 3.
	/// If no prefab is returned, nothing is built.
	/// </summary>
	public void CreatePvPRankingSlot()
	{
		GameObject gameObject = EodUIManager.Get.CreateSubUI("PlayerVsPlayerRankingSlot");
		if (!(gameObject == null))
		{
			List<WelraRel.PvpUserData> list = new List<WelraRel.PvpUserData>();
			list = (from target in m_userRankUserInfoList
				orderby target.rank_no
				select target).ToList();
			int i;
			for (i = 0; i < list.Count; i++)
			{
				GameObject slotObject = NGUITools.AddChild(m_UItable.gameObject, gameObject);
				EodUIPlayerVsPlayerRankingSlot component = slotObject.GetComponent<EodUIPlayerVsPlayerRankingSlot>();
				component.SetPlayerVsPlayerRankingSlot(i, this, list[i], m_eRankingTypeState);
				// Resets the transform so the child takes the table's layout rather than the
				// prefab's offset.
				component.transform.localPosition = Vector3.zero;
				component.transform.localRotation = Quaternion.identity;
				component.transform.localScale = Vector3.one;
				m_pvpRankingSlot.Add(component);
				m_UItable.repositionNow = true;
			}
			m_UItable.repositionNow = true;
			// Scrolls back to the top after the new rows are added.
			InitPanelPosition();
		}
	}

	/// <summary>
	/// Ignores multi-touch, and acts only while the toggle's value is true.
	/// </summary>
	public void ClickTotalRankingTab()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		if (!m_totalRankingTab.value)
		{
		}
		else
		{
			DeleteItemSlot();
			m_eRankingTypeState = eRankingTypeState.eTotalRanking;
			StartCoroutine("StartCroutineTotalRanking");
		}
	}

	public void ClickFriendRankingTab()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		if (!m_friendRankingTab.value)
		{
		}
		else
		{
			DeleteItemSlot();
			m_eRankingTypeState = eRankingTypeState.eFriendRanking;
			SendNetworkGetFriends();
		}
	}

	public void OnClickClose()
	{
	}

	/// <summary>
	/// Callbacks are attached before Transfer, so both are in place when the request is built and
	/// when the reply arrives.
	/// </summary>
	private void SendNetworkGetFriends()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetFriendsRequest);
		eventHandlerGetFriends.OnTransfer = OnTransferGetFriends;
		eventHandlerGetFriends.OnComplete = OnCompleteGetFriends;
		eventHandlerGetFriends.Transfer();
	}

	/// <summary>
	/// Fills the friend-list request with the saved auto-login number and the selected character's
	/// ID; each field is left unset if its source is missing.
	/// </summary>
	private void OnTransferGetFriends(GetFriends.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount, eClass.NONE))
		{
			// ulong.Parse throws unless the stored string is a plain unsigned integer within
			// range.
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
	}

	/// <summary>
	/// Removes the waiting UI and collects friend nicknames. The rank request starts only when
	/// there is at least one friend, so with none the table stays empty.
	/// </summary>
	private void OnCompleteGetFriends(int result, GetFriends.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (response != null)
		{
			if (response.friends != null)
			{
				m_friendNameList.Clear();
				foreach (Friend friend in response.friends)
				{
					m_friendNameList.Add(friend.playerCache.nickname);
				}
				if (m_friendNameList.Count > 0)
				{
					m_checkFriendRankingInformation = true;
					StartCoroutine("StartCroutineFriendRankInfo");
				}
			}
			else
			{
			}
		}
		else
		{
		}
	}
}
