/*
 * Runs the PvP arena screen. It fills labels from the text table and asks the rank server for the
 * player's own rank, the top-100 list, last week's rank and the matched opponent's rank, then
 * builds NGUI rank slots from the replies. Request chains run in coroutines that spin on boolean
 * flags, and the reply setters (SetMyRankingInfo, SetRankServerRankingUserInfoList,
 * SetLastWeekRankInfo and others) clear those flags; Update re-sends some requests every two
 * seconds while their OverTime flag is set. Season timers compare server time with the settlement
 * window to show or hide the start-button block. Entrance reset, weekly reward claim and friend
 * lookup use network event handlers: a transfer callback fills the request, and a completion
 * callback updates character data and the UI.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Game;
using WelraRel;

public sealed class EodUIPvP : EodUIBase
{
	/// <summary>
	/// Popup that lists the reward for each rank grade; its slots are built once by
	/// CreatPvPRankingRewardSlot.
	/// </summary>
	public GameObject m_rankingRewardPopup;
	public GameObject m_initEntrancePopup;

	public GameObject m_rewardItemObject;
	/// <summary>
	/// Overlay shown during season settlement. Taps on it go to OnClickPvPStartBlock instead of the
	/// start button.
	/// </summary>
	public GameObject m_btnPvPStartBlock;
	/// <summary>
	/// When active, it covers the weekly reward claim button. It is hidden only while
	/// m_LastRankRewardItemGrade is above zero.
	/// </summary>
	public GameObject m_btnSeosonRewardBlock;

	public MatchStageArenaAsync.Response m_matchingUserInfo = null;

	// 전체 랭킹 TabUI
	public UITable m_rankingRewardUITable = null;
	/// <summary>
	/// Parent of the rank slots. It is asked to reposition after each slot is added and after the
	/// list is rebuilt.
	/// </summary>
	public UITable m_UItable = null;
	/// <summary>
	/// Scroll panel whose local position and clip offset are captured in Awake and restored by
	/// InitPanelPosition.
	/// </summary>
	public UIPanel m_ScrollPanel = null;

	/// <summary>
	/// Starting scroll state, so that a rebuilt rank list can be scrolled back to its first entry.
	/// </summary>
	private Vector2 m_rankListPanelPosition;
	private Vector2 m_rankListPanelOffset;

	/// <summary>
	/// Tab toggles. The click handlers check their value, and SetPvPRefresh sets them from code.
	/// </summary>
	public UIToggle m_totalRankingTab = null;
	public UIToggle m_friendRankingTab = null;
	// 진출 도전 횟수
	public UISlider m_todayEntranceCount = null;
	/// <summary>
	/// Filled as (5 - resets used) / 5 by SetPvPStageInfo.
	/// </summary>
	public UISlider m_initEntranceCount = null;

	/// <summary>
	/// Sprite that shows the player's rank grade icon, set through SetRankingIcoonImage.
	/// </summary>
	public UISprite itemIcon;
	/// <summary>
	/// Reward item icon. It may carry an extra UISprite added by SetSpriteImage, and the two are
	/// enabled in turn.
	/// </summary>
	public UITexture textureRewardItemIcon;
	
	// text
	public UILabel m_labelMainTitle = null;
	public UILabel m_labelTotalRankingTab = null;
	public UILabel m_labelFriendRankingTab = null;
	public UILabel m_labelSeasonEndTime = null;

	public UILabel m_labelScoreApplicationDesc = null;
	public UILabel m_labelLeagueWarRecord = null;

	public UILabel m_labelNowStandardRewardDesc = null;
	//아이템, 젬
	public UILabel m_labelBtnSeasonReward = null;

	public UILabel m_labelBtnGetReward = null;
	public UILabel m_labelBtnInitEntranceCount = null;
	public UILabel m_labelBtnBtnPvPStart = null;
	public UILabel m_labelTodayEntranceCountBar = null;
	public UILabel m_labelEntranceInitCountBar = null; 
	public UILabel m_labelScoreDesc = null;
	public UILabel m_labelNowConsecutiveWinDesc = null;
	public UILabel m_labelMaxConsecutiveWinDesc = null; 
	public UILabel m_labelLeagueRankingDesc = null;
	public UILabel m_labelLeaguePointDesc = null;
	public UILabel m_labelScoreValue = null; 
	public UILabel m_labelNowConsecutiveWinValue = null;
	public UILabel m_labelMaxConsecutiveWinValue = null;
	public UILabel m_labelLeagueRankingValue = null;
	public UILabel m_labelLeaguePointValue = null;
	
	public UILabel m_labelInitEntranceTitle = null;
	public UILabel m_labelInitEntranceQuestion = null;
	public UILabel m_labelGemPrice = null;
	public UILabel m_labelTodayInitCount = null;
	public UILabel m_labelBtnInitEntranceOK = null;
	public UILabel m_labelBtnInitEntranceCancel = null;

	// 보상
	public UILabel m_labelSeasonRewardGemCount = null;
	public UILabel m_labelSeasonRewardItemCount = null;

	/// <summary>
	/// Slot instances owned by this window. DeleteItemSlot destroys them before each rebuild.
	/// </summary>
	public List<EodUIPvPSlot> m_RankSlotList = new List<EodUIPvPSlot>();
	/// <summary>
	/// Last rank list received, from either the total or the friend reply. CreateRankSlot shows a
	/// copy sorted by rank_no.
	/// </summary>
	public List<WelraRel.PvpUserData> m_rankUserInfoList = new List<WelraRel.PvpUserData>();
	/// <summary>
	/// Filled only once per instance; later opens of the reward popup reuse these slots.
	/// </summary>
	public List<EodUIPvPRankingRewardSlot> m_pvpRankingRewardSlotList = new List<EodUIPvPRankingRewardSlot>();
	/// <summary>
	/// Friend nicknames sent with the friend rank request. Cleared when the friend tab is chosen
	/// and appended to in OnCompleteGetFriends.
	/// </summary>
	public List<string> m_friendNameList = new List<string>();

	/// <summary>
	/// The player's own record from the rank server. Null until SetMyRankingInfo receives a
	/// non-null reply.
	/// </summary>
	public WelraRel.PvpUserData m_rankingMyInfo = null;
	/// <summary>
	/// The matched opponent's record, handed to the match UI together with m_rankingMyInfo in
	/// OnClickFightStart.
	/// </summary>
	public WelraRel.PvpUserData m_rankingUserInfo = null;

	/// <summary>
	/// Which list is requested. Initialize does its reset only while this is eNone.
	/// </summary>
	public eRankingTypeState m_eRankingType;
	
	/// <summary>
	/// True means the next total-ranking request runs the full StartCroutineMyRankInfo chain
	/// instead of the list-only one.
	/// </summary>
	public bool m_checkPvPFirstRankingInfo = true;
	/// <summary>
	/// Loop flag of StartCroutineMyRankInfo's first wait; SetMyRankingInfo clears it.
	/// </summary>
	public bool m_checkMyRankingInformation = false;
	public bool m_checkMyRankingInformationOverTime = false; 
	
	public bool m_checkMatchingUserRankingInformation = false;
	/// <summary>
	/// While true, Update re-sends the opponent nick rank request every two seconds;
	/// SetUserRankingInfo clears it.
	/// </summary>
	public bool m_checkMatchingUserRankingInformationOverTime = false;
	
	public bool m_checkFriendRankingInformation = false;
	/// <summary>
	/// While true, Update re-sends the friend rank request every two seconds;
	/// SetFriendRankingUserList clears it.
	/// </summary>
	public bool m_checkFriendRankingInformationOverTime = false;
	
	/// <summary>
	/// StartCroutineMyRankInfo waits for this to become true again after sending the range request.
	/// SetRankServerRankingUserInfoList and SetMachingUserNickName both set it.
	/// </summary>
	public bool m_checkMatchinUserName = false;
	/// <summary>
	/// Three season timer modes that Update advances. All three share the m_nowSeasonEndTime
	/// accumulator.
	/// </summary>
	public bool m_checkSeasonEndTime = false;
	public bool m_checkPvPStartSeasonEndTime = false;
	public bool m_checkPvPLastRankGradeInfo = false;
	public bool m_checkSeasonTime = false;
	
	/// <summary>
	/// Wait flag of StartCroutineSecondMyRankInfo; SetRankServerRankingUserInfoList clears it.
	/// </summary>
	public bool m_checkUserRankingListInformation = false; 
	/// <summary>
	/// Wait flag of StartCoroutineUserEquipItemInfo. The OverTime flag also makes Update re-send
	/// the request every two seconds.
	/// </summary>
	public bool m_checkUserEquipItemInfo = false;
	public bool m_checkUserEquipItemInfoOverTime = false;
	
	/// <summary>
	/// Wait flag for the last-week rank reply; SetLastWeekRankInfo clears it.
	/// </summary>
	public bool m_checkLastWeekRankInfo = false;
	/// <summary>
	/// One-shot triggers. Update acts on each once and clears it in the same frame.
	/// </summary>
	public bool m_checkTestRefresh = false;
	public bool m_testServeTime = false;
	
	/// <summary>
	/// Seconds since the last resend for each polling loop. Each loop resets its own value to zero
	/// when it resends.
	/// </summary>
	public float m_nowMyRankingInformationOverTime = 0;
	public float m_nowMatchingUserRankingInformationOverTime = 0;
	public float m_nowUserRankingListInformationOverTime = 0;
	public float m_nowFriendRankingInformationOverTime = 0;
	
	public float m_nowUserEquipItemInfoOverTime = 0;
	/// <summary>
	/// One-second accumulator shared by the season timers in Update.
	/// </summary>
	public float m_nowSeasonEndTime = 0;
	public float m_nowkLastWeekRankInfo = 0;

	/// <summary>
	/// Remaining plays and plays per day. Filled by SetRemaindEntranceCount and refilled after a
	/// reset.
	/// </summary>
	public  int m_EntranceCount = 0; 
	public  int m_EntranceMaxCount = 0;
	/// <summary>
	/// Gem cost of the next reset: the table base price times (resets used + 1).
	/// </summary>
	public  int m_EntranceInitGemPrice = 0;
	public  int m_EntranceInitCount = 0;
	/// <summary>
	/// Initialize sets this to 1, and SetMyRankingInfo replaces it with the player's grade.
	/// </summary>
	public  int m_RewardItemGrade = 0;
	/// <summary>
	/// Last week's grade. -1 means nothing to claim; a value above zero uncovers the claim button.
	/// </summary>
	public  int m_LastRankRewardItemGrade = 0;
	/// <summary>
	/// Counts frames, not seconds, while equipment polling is active. All reset points set it back
	/// to zero.
	/// </summary>
	public  int m_UserEquipItemInfoOverTimeCount = 0;

	/// <summary>
	/// Opponent nickname used for the nick rank requests. Nothing is requested while it is null or
	/// empty.
	/// </summary>
	public string m_strMatchingUserName = null;
	/// <summary>
	/// Nickname whose equipment is being fetched for the rank user view window.
	/// </summary>
	public string m_strSelectUserName = null;

    /// <summary>
    /// Settlement window from the server. The begin time drives every countdown, and the end time
    /// is read only by SetSeasonRewardCalculate.
    /// </summary>
    public DateTime m_timeCalcPvpRankBegin;
    public DateTime m_timeCalcPvpRankEnd;

	public enum eCharacterInfoType { Name, Class};

	// 초기화 이벤트
	private ResetPlayCountStageArenaAsyncEvent resetPlayCountStageArenaAsyncEvent;
	// 랭킹 보상 받기
	private RewardStageArenaAsyncWeeklyEvent RewardStageArenaAsyncWeeklyEvent;
	// 친구 가져오기
	private GetFriendsEvent eventHandlerGetFriends;

	/// <summary>
	/// Captured before any list is built, so InitPanelPosition returns to the layout-time scroll
	/// position.
	/// </summary>
	private void Awake()
	{
		m_rankListPanelPosition = m_ScrollPanel.transform.localPosition;
		m_rankListPanelOffset = m_ScrollPanel.clipOffset;
	}
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// 친구 랭킹
		if (m_checkFriendRankingInformationOverTime)
		{
			// Friend rank polling. It runs only after OnCompleteGetFriends found at least one
			// friend, and stops when SetFriendRankingUserList arrives.
			m_nowFriendRankingInformationOverTime += Time.deltaTime;
			if (m_nowFriendRankingInformationOverTime >= 2.0f)
			{
				m_nowFriendRankingInformationOverTime = 0.0f;
				EodRankServerManager.Get.CmdPvpFriendRank(eRankUIStateType.ePvPWindow, m_friendNameList);
			}
		}
		// 상대방 랭킹
		if (m_checkMatchingUserRankingInformationOverTime)
		{
			// Opponent rank polling. It is set in the first full ranking chain and stops when
			// SetUserRankingInfo arrives.
			m_nowMatchingUserRankingInformationOverTime += Time.deltaTime;
			if (m_nowMatchingUserRankingInformationOverTime >= 2.0f)
			{
				m_nowMatchingUserRankingInformationOverTime = 0.0f;
				// No request is sent until a matching nickname is known; the timer still resets
				// every two seconds.
				if (!string.IsNullOrEmpty(m_strMatchingUserName))
				{
					EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.ePvPWindow, m_strMatchingUserName);
				}
			}
		}
		
		
		// 상대방 장비
		if (m_checkUserEquipItemInfoOverTime == true)
		{
			m_nowUserEquipItemInfoOverTime += Time.deltaTime;
			if (m_nowUserEquipItemInfoOverTime >= 2.0f)
			{
				m_nowUserEquipItemInfoOverTime = 0.0f;
				// Equipment lookups use the same nick rank request with the equip UI state, so the
				// reply goes to SetReceiveUserRankingInfo.
				EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.ePvPWindoShowPvPEquipItem, m_strSelectUserName);
			}
			
			// Increments once per frame while polling, independent of the two-second resend.
			m_UserEquipItemInfoOverTimeCount++;
		}
		
		// check pvp end time
		if (m_checkSeasonEndTime == true)
		{
			m_nowSeasonEndTime += Time.deltaTime;
			if (m_nowSeasonEndTime >= 1.0f)
			{
				// Subtracting one second, rather than zeroing, keeps the fractional overshoot. For
				// example, 1.03 becomes 0.03, so the ticks stay about one second apart. Each
				// active season block below adds this frame's deltaTime to the same accumulator.
				m_nowSeasonEndTime--;
				SetSeasonEndRemainedTime();
			}
		}
		
		// check pvp start time
		if (m_checkPvPStartSeasonEndTime == true)
		{
			// Same shared accumulator, used while settlement is in progress.
			m_nowSeasonEndTime += Time.deltaTime;
			if (m_nowSeasonEndTime >= 1.0f)
			{
				m_nowSeasonEndTime--;
				SetSeasonRewardCalculate();
			}
		}
		
		// check Match pvp info
		if (m_checkTestRefresh == true)
		{
			// Cleared before sending, so one set of the flag produces exactly one refresh request.
			m_checkTestRefresh = false;
			EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPUIRefresh);
		}
		
		// 랭킹 리신 타임
		if (m_testServeTime == true)
		{
			// Refreshes the test server time before recomputing settlement, in the same frame.
			m_testServeTime = false;
			EodGameManager.Get.UpdateTestServerTime();
			SetSeasonRewardCalculate();
		}
		
		// check pvp season time
		if (m_checkSeasonTime == true)
		{
			// Regular countdown. SetSeasonTime stops it once settlement is about to begin.
			m_nowSeasonEndTime += Time.deltaTime;
			if (m_nowSeasonEndTime >= 1.0f)
			{
				m_nowSeasonEndTime--;
				SetSeasonTime();
			}
		}
	}
	
	public void Initialize()
	{
		// Resets only before a ranking tab has been chosen. After SetPvPRefresh has set
		// eTotalRanking, making the window visible again keeps the current state.
		if (m_eRankingType == eRankingTypeState.eNone)
		{
			InitializeText();
			// The grade values start at "grade 1, no claimable reward" until the rank replies
			// arrive.
			m_RewardItemGrade = 1;
			m_LastRankRewardItemGrade = -1;
			
			m_checkUserEquipItemInfo = false;
			m_checkUserEquipItemInfoOverTime = false;
			
			m_checkSeasonEndTime = false;
			m_checkPvPStartSeasonEndTime = false;
			
			m_checkPvPLastRankGradeInfo = false;
			m_checkSeasonTime = false;
			
			m_nowUserEquipItemInfoOverTime = 0.0f;
			m_UserEquipItemInfoOverTimeCount = 0;
			m_nowSeasonEndTime = 0.0f;
			
			// Makes the total ranking tab the checked one when the toggle group starts.
			m_totalRankingTab.startsActive = true;
			
			m_eRankingType = eRankingTypeState.eNone;
			
			m_strMatchingUserName = null;
			m_strSelectUserName = null;
			
			m_rankingMyInfo = null;
			m_rankingUserInfo = null;
			
			// Hides both the lobby buttons and the lobby's scene UI, plus the character mini info,
			// while PvP is open.
			SetLobbyUIState(false, false);
			SetCharMiniInfoUIState(false);
			
			// All popups and blocks start hidden. The season reward block is shown again only by
			// the rank chain or the claim flow.
			ActiveRankingRewardPopup(false);
			ActiveInitEntrancePopup(false);
			ActiveRewardItem(false);
			ActivePvPStartBlock(false);
			ActiveSeosonRewardBlock(false);
			
			// Fills the entrance bars from the selected character; the SetRemaindEntranceCount
			// call inside also caches the counts.
			SetPvPStageInfo();
		}
	}
	
	private void InitializeText()
	{
		// Labels are blanked first. Those not refilled below, such as the gem price and season end
		// time, stay empty until their own setters run.
		m_labelMainTitle.text = string.Empty;
		
		m_labelTotalRankingTab.text = string.Empty;
		m_labelFriendRankingTab.text = string.Empty;
		
		m_labelSeasonEndTime.text = string.Empty;
		
		m_labelScoreApplicationDesc.text = string.Empty;
		m_labelLeagueWarRecord.text = string.Empty;
		
		m_labelNowStandardRewardDesc.text = string.Empty;
		m_labelBtnSeasonReward.text = string.Empty;
		m_labelBtnGetReward.text = string.Empty;
		
		m_labelBtnInitEntranceCount.text = string.Empty;
		m_labelBtnBtnPvPStart.text = string.Empty;
		m_labelTodayEntranceCountBar.text = string.Empty;
		m_labelEntranceInitCountBar.text = string.Empty;
		
		m_labelScoreDesc.text = string.Empty;
		m_labelNowConsecutiveWinDesc.text = string.Empty;
		m_labelMaxConsecutiveWinDesc.text = string.Empty;
		m_labelLeagueRankingDesc.text = string.Empty;
		m_labelLeaguePointDesc.text = string.Empty;
		m_labelScoreValue.text = string.Empty;
		m_labelNowConsecutiveWinValue.text = string.Empty;
		m_labelMaxConsecutiveWinValue.text = string.Empty;
		m_labelLeagueRankingValue.text = string.Empty;
		m_labelLeaguePointValue.text = string.Empty;
		
		m_labelInitEntranceTitle.text = string.Empty;
		m_labelInitEntranceQuestion.text = string.Empty;
		m_labelGemPrice.text = string.Empty;
		m_labelTodayInitCount.text = string.Empty;
		m_labelBtnInitEntranceOK.text = string.Empty;
		m_labelBtnInitEntranceCancel.text = string.Empty;
		
		m_labelSeasonRewardGemCount.text = string.Empty;
		m_labelSeasonRewardItemCount.text = string.Empty;
		
		m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21030);
		m_labelTotalRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21129);
		m_labelFriendRankingTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21306);
		
		m_labelScoreApplicationDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21308);
		m_labelLeagueWarRecord.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21309);
		
		m_labelNowStandardRewardDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21316);
		m_labelBtnSeasonReward.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21315);
		m_labelBtnGetReward.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21128);
		
		m_labelBtnInitEntranceCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21319);
		
		m_labelBtnBtnPvPStart.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21136);
		
		// These receive the raw format template here. SetPvPStageInfo blanks them and writes the
		// formatted counts.
		m_labelTodayEntranceCountBar.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21317);
		m_labelEntranceInitCountBar.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21318);
		
		m_labelScoreDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21310);
		m_labelNowConsecutiveWinDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21311);
		m_labelMaxConsecutiveWinDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21312);
		m_labelLeagueRankingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21313);
		m_labelLeaguePointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21314);
		// "-" is the placeholder the Set* value methods also use when m_rankingMyInfo is null.
		m_labelScoreValue.text = "-";
		m_labelNowConsecutiveWinValue.text = "-";
		m_labelMaxConsecutiveWinValue.text = "-";
		m_labelLeagueRankingValue.text = "-";
		m_labelLeaguePointValue.text = "-";
		
		m_labelInitEntranceTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(256); //랭킹 도전 횟수 초기화.
		m_labelInitEntranceQuestion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(148); //젬을 사용하여 도전 횟수를 초기화 하시겠습니까?
		m_labelTodayInitCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185); 
		m_labelBtnInitEntranceOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085); //초기화
		m_labelBtnInitEntranceCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086); //취소
		m_labelSeasonRewardGemCount.text = "0";
		// Zero placeholders in the same "X{count}" form used by SetSeasonRewardItemCount.
		m_labelSeasonRewardItemCount.text = "X0";	
	}
	
	public void SetPvPRefresh()
	{
		// Slots go first so the old list is not shown while the new one loads.
		DeleteItemSlot();

		// Setting the toggles from code restores the total tab. m_checkPvPFirstRankingInfo forces
		// the full request chain again.
		m_totalRankingTab.value = true; 
		m_friendRankingTab.value = false;
		m_checkPvPFirstRankingInfo = true;
		
		SetPvPStageInfo();
		
		m_eRankingType = eRankingTypeState.eTotalRanking;
		SendnetworkUserRankingInfo();
	}
	
	public void ActiveRankingRewardPopup(bool bCheck)
	{
		// NGUITools.SetActive switches the whole popup hierarchy. The four helpers below do the
		// same for their objects.
		NGUITools.SetActive(m_rankingRewardPopup, bCheck);
	}
	
	public void ActiveInitEntrancePopup(bool bCheck)
	{
		NGUITools.SetActive(m_initEntrancePopup, bCheck);
	}
	
	public void ActiveRewardItem(bool bCheck)
	{
		NGUITools.SetActive(m_rewardItemObject, bCheck);
	}
	
	public void ActivePvPStartBlock(bool bCheck)
	{
		NGUITools.SetActive(m_btnPvPStartBlock, bCheck);
	}
	
	public void ActiveSeosonRewardBlock(bool bCheck)
	{
		NGUITools.SetActive(m_btnSeosonRewardBlock, bCheck);
	}
	
	private void DeleteItemSlot()
	{
		foreach(EodUIPvPSlot obj in m_RankSlotList)
		{
			// Slots are destroyed and their references dropped, so a rebuild never leaves stale
			// entries in the list.
			Destroy(obj.gameObject);
		}
		m_RankSlotList.Clear();
	}

	public void SetPvPStageInfo()
	{
		// 현재 캐릭터
		SetRemaindEntranceCount();
		
		m_labelTodayEntranceCountBar.text = string.Empty;
		m_labelEntranceInitCountBar.text = string.Empty;

		// If no character is selected, the stage info labels stay blank.
		var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			// Remaining plays are shown out of a fixed 10. For example, 7 remaining gives the
			// label "7/10" in the template's form and a slider value of 0.7.
			int nTodayEntranceCount = (int)characterInfo.PvPRemainPlayCount;
			m_labelTodayEntranceCountBar.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21317), nTodayEntranceCount, 10);
			m_todayEntranceCount.value = nTodayEntranceCount / 10.0f;

			// Remaining resets are 5 minus resets used. For example, 2 used gives 3 remaining and
			// a slider value of 3 / 5 = 0.6.
			int nEntranceInitCount = 5 - (int)characterInfo.PvPResetCount;
			m_labelEntranceInitCountBar.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21318), nEntranceInitCount, 5);
			m_initEntranceCount.value = nEntranceInitCount / 5.0f;
		}
	}
	
	private void InitPanelPosition()
	{
		// Returns the panel to its Awake position and offset, which scrolls the list back to the
		// first entry.
		m_ScrollPanel.transform.localPosition = (Vector3)m_rankListPanelPosition;
		m_ScrollPanel.clipOffset = m_rankListPanelOffset;
		SpringPanel panel = m_ScrollPanel.GetComponent<SpringPanel>();
		if (panel != null)
		{
			// Disabling an active SpringPanel stops it from pulling the panel away from the
			// restored position.
			panel.enabled = false;
		}
		m_UItable.repositionNow = true;
	}
	
	public override void SetVisible (bool visible)
	{
		base.SetVisible (visible);
		// Opening the window runs Initialize, which only resets while no tab is chosen.
		if (visible == true)
		{
			Initialize();
		}
	}
	
	public void CreateRankSlot()
	{
		DeleteItemSlot();
		
		// The sub-UI object is a template that NGUITools.AddChild clones for each row. If it
		// cannot be created, the method returns with the list already emptied.
		GameObject obj = EodUIManager.Get.CreateSubUI ("PvPSlot");
		if (obj == null)
		{
			return;
		}
		List<PvpUserData> userList = new List<PvpUserData>();
		// Sorts ascending by rank_no, so rank 1 is the first row. The stored m_rankUserInfoList
		// keeps the server order.
		userList = m_rankUserInfoList.OrderBy(target => target.rank_no).ToList();
		for (int loop = 0; loop < userList.Count; loop++)
		{
			GameObject uiRankSlotObject = NGUITools.AddChild(m_UItable.gameObject, obj);
			EodUIPvPSlot rankSlot = uiRankSlotObject.GetComponent<EodUIPvPSlot>();
			rankSlot.SetEodUIRankSlot(this, userList[loop]);
			// Clones start at identity under the table, and the UITable reposition then lays them
			// out.
			rankSlot.transform.localPosition = Vector3.zero;
			rankSlot.transform.localRotation = Quaternion.identity;
			rankSlot.transform.localScale = Vector3.one;
			m_RankSlotList.Add(rankSlot);
			m_UItable.repositionNow = true;   
		}
		m_UItable.repositionNow = true;
		// Scrolls back to the top after the new rows are in place.
		InitPanelPosition();
	}
	
	public void CreatPvPRankingRewardSlot()
	{
		// The reward table is static, so the slots are built on the first open only. If the
		// template fails, nothing is built and the next open tries again.
		if (m_pvpRankingRewardSlotList.Count == 0)
		{
			GameObject obj = EodUIManager.Get.CreateSubUI ("PvPRankingRewardSlot");
			if (obj == null)
			{
				return;
			}

			// One slot per PVPRanking table row, in table order.
			List<PVPRanking> tableData = EodGameDatascriptManager.Get.PVPRankingTable.List;
			for (int loop = 0; loop < tableData.Count; loop++)
			{
				GameObject uiRankingRewardSlotObject = NGUITools.AddChild(m_rankingRewardUITable.gameObject, obj);
				EodUIPvPRankingRewardSlot rankingRewardSlot = uiRankingRewardSlotObject.GetComponent<EodUIPvPRankingRewardSlot>();
				rankingRewardSlot.SetPvPRankingRewardSlot(tableData[loop]);
				rankingRewardSlot.transform.localPosition = Vector3.zero;
				rankingRewardSlot.transform.localRotation = Quaternion.identity;
				rankingRewardSlot.transform.localScale = Vector3.one;
				m_pvpRankingRewardSlotList.Add(rankingRewardSlot);
			}
			m_rankingRewardUITable.repositionNow = true;
		}
	}
	
	private void SetLobbyUIState(bool visible, bool bisiblTop)
	{
		// The Lobby unit is fetched through GenerateUIUnit. Only a non-null EodUILobby is changed:
		// `visible` controls the lobby buttons and `bisiblTop` the scene UI.
		EodUILobby uiLobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;
		if (uiLobby != null)
		{ 
			uiLobby.SetVisibleSceneUI(bisiblTop);
			uiLobby.SetVisibleLobbyButtonUI(visible);
		}
	}
	
	private void SetCharMiniInfoUIState(bool visible)
	{
		EodUICharMiniInfo uiCharMini = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;
		if (uiCharMini != null)
		{
			uiCharMini.SetVisibleSceneUI(visible);
		}
	}

	/// <summary>
	/// Called after a non-null own-rank reply. It refreshes every value label, the reward preview
	/// and the grade icon.
	/// </summary>
	public void SetPvPRankCharacterInfo() 
	{
		//아이템 스프라이트 , 보상//아이템수량
		SetScore();
		SetNowConsecutiveWin();
		SetMaxConsecutiveWin();
		SetLeagueRanking();
		SetLeaguePoint();
		SetRewardItem();
		SetRankingImage();
	}
	
	public void SetScore()
	{
		m_labelScoreValue.text = "-";
		if (m_rankingMyInfo != null)
		{
			// Template 21140 receives total wins and total losses as its two arguments.
			m_labelScoreValue.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21140), m_rankingMyInfo.win_tot, m_rankingMyInfo.loss_tot);
		}
	}
	
	public void SetNowConsecutiveWin()
	{
		m_labelNowConsecutiveWinValue.text = "-";
		if (m_rankingMyInfo != null)
		{
			// The number is followed directly by the unit text from the table, with no separator.
			m_labelNowConsecutiveWinValue.text = string.Format("{0}{1}", m_rankingMyInfo.win_continue_cur, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21320 ));
		}
	}
	
	public void SetMaxConsecutiveWin()
	{
		m_labelMaxConsecutiveWinValue.text = "-";
		if (m_rankingMyInfo != null)
		{
			m_labelMaxConsecutiveWinValue.text = string.Format("{0}{1}", m_rankingMyInfo.win_continue_max, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21320 ));
		}
	}
	
	public void SetLeagueRanking()
	{
		m_labelLeagueRankingValue.text = "-";
		if (m_rankingMyInfo != null)
		{
			m_labelLeagueRankingValue.text = string.Format("{0}{1}", m_rankingMyInfo.rank_no, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21137 ));
		}
	}
	
	public void SetLeaguePoint()
	{
		m_labelLeaguePointValue.text = "-";
		if (m_rankingMyInfo != null)
		{
			m_labelLeaguePointValue.text = string.Format("{0}{1}", m_rankingMyInfo.point, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21138 ));
		}
	}
	
	private void SetRankingImage()
	{
		// Grade 0 leaves the current icon as it is. A grade with no table row or image row does
		// the same.
		if( m_rankingMyInfo.grade != 0 )
		{
			var rankData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(m_rankingMyInfo.grade);
			if (rankData != null)
			{
				var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(rankData.iconImageCode);
				if (imageData != null)
				{
					SetRankingIcoonImage(imageData.atlasName, imageData.fileName);
				}
			}
		}
	}
	
	private void SetRankingIcoonImage(string filePath, string fileName)
	{
		// The atlas is looked up by name through EodDataManager, and the sprite is picked by file
		// name.
		itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		itemIcon.spriteName = fileName;
	}
	
	public void SetRewardItem()
	{
	    // 현재 캐릭터
		if( m_rankingMyInfo != null)
		{
			// The reward object is shown for any own-rank record. With grade 0, the icon and
			// counts keep their previous values.
			ActiveRewardItem (true);
			if( m_rankingMyInfo.grade != 0 )
			{
				PVPRanking tableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(m_rankingMyInfo.grade);
				if (tableData != null)
				{
					SetImageRewardItem(m_rankingMyInfo.grade);
					SetSeasonRewardItemCount( m_rankingMyInfo.grade);
				}
			}
		}
		else
		{
			ActiveRewardItem (false);
		}
	}
	
	private void SetImageRewardItem(int nRewardItemGrade)
	{
		PVPRanking tableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(nRewardItemGrade);
		if (tableData != null)
		{
			// The preview shows the grade's season reward item. The texture path is used, so any
			// UISprite added by SetSpriteImage is disabled first.
			var itemData = EodGameDatascriptManager.Get.ItemTable.GetData (tableData.seasonItemRewardGtc);
			if (itemData != null)
			{
				UISprite sprite = textureRewardItemIcon.GetComponent<UISprite>();
				if (sprite != null)
					sprite.enabled = false;
				textureRewardItemIcon.enabled = true;
				textureRewardItemIcon.mainTexture = GetTexture(itemData);
				
			}
		}
	}
	
	public void SetSeasonRewardItemCount(int nRewardItemGrade)
	{
		// A known grade shows its table values. For example, seasonGemReward 300 and
		// seasonItemRewardCount 2 give "300" and "X2"; an unknown grade gives "0" and "X0".
		m_labelSeasonRewardGemCount.text = string.Empty;
		m_labelSeasonRewardItemCount.text = string.Empty;
		
		PVPRanking tableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(nRewardItemGrade);
		if (tableData != null)
		{
			m_labelSeasonRewardGemCount.text = tableData.seasonGemReward.ToString();
			m_labelSeasonRewardItemCount.text = string.Format("X{0}", tableData.seasonItemRewardCount);
		}
		else
		{
			m_labelSeasonRewardGemCount.text = "0";
			m_labelSeasonRewardItemCount.text = "X0";		
		}		
	}
	
	private void SetItemImage(int rewardGeneralCode)
	{
		if( m_rankingMyInfo != null)
		{
			// Resolves the item row, then its image row, and builds a resource path from the
			// image's file path and file name.
			var itemData = EodGameDatascriptManager.Get.ItemTable.GetData(rewardGeneralCode);
			if (itemData != null)
			{	
				var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
				if (imageData != null)
				{
					SetItemImage((imageData.filePath + imageData.fileName), itemData.iconImageCode);
				}
			}
		}
	}
	
	private void SetItemImage(string filePathName, int nImageCode)
	{
		// Texture paths are relative to "GameData/". If the texture does not load, the icon falls
		// back to the sprite from the image table.
		string filePath = "GameData/" + filePathName;
		Texture unitImage = EodResourceManager.Get.LoadTexture(filePath);
		if (unitImage == null)
		{
			//기존 텍스쳐를 UI스프라이트로 변경
			SetSpriteImage(nImageCode);
		}
		else
		{
			//텍스쳐가 있으면 기존 사용
			UISprite sprite = textureRewardItemIcon.GetComponent<UISprite>();
			if (sprite != null)
				sprite.enabled = false;
			textureRewardItemIcon.enabled = true;
			textureRewardItemIcon.mainTexture = unitImage;
		}
	}
	
	private void SetSpriteImage(int nImagerCode)
	{
		var imagTableData = EodGameDatascriptManager.Get.ImageTable.GetData( nImagerCode );
		
		if (imagTableData != null)
		{
			// Shows a sprite at the same depth in place of the texture widget; textureRewardItemIcon
			// is only hidden, so a later reward icon set still reaches it.
			UISprite sprite = textureRewardItemIcon.GetComponent<UISprite>();
			if (sprite == null)
				sprite = textureRewardItemIcon.gameObject.AddComponent<UISprite>();
			sprite.enabled = true;
			sprite.depth = textureRewardItemIcon.depth;
			textureRewardItemIcon.enabled = false;
			// The atlas prefab is loaded from Resources by name. If it is missing, the sprite
			// stays enabled with no atlas change and the texture stays hidden.
			GameObject unitAtlasObj = Resources.Load(imagTableData.atlasName) as GameObject;
			if (unitAtlasObj != null)
			{
				sprite.atlas = unitAtlasObj.GetComponent<UIAtlas>();
				sprite.spriteName = imagTableData.fileName;
			}
		}
	}
	
	public void SetRewardGemCount()
	{		
		if( m_rankingMyInfo != null)
		{
			if( m_rankingMyInfo.grade != 0 )
			{
				PVPRanking rankTableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(m_rankingMyInfo.grade);
				if (rankTableData != null)
				{
					
				}
			}
		}
	}
	
	public void SetRewardItemCount()
	{
		if( m_rankingMyInfo != null)
		{		
			var rankTableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(m_rankingMyInfo.grade);
			if( m_rankingMyInfo.grade != 0 && rankTableData != null )
			{
				
			}
		}
	}
	
	// 남은 횟수 체크 란 캐릭터에
	public void SetRemaindEntranceCount()
	{
		// Counts are only overwritten when the character or the table row exists; otherwise the
		// previous values remain.
		var entranceCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (entranceCharacter != null)
		{
			m_EntranceCount = (int)entranceCharacter.PvPRemainPlayCount;
		}
		
		// 하루 만큼 횟수
		var defaultData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007005);
		if (defaultData != null)
		{
			m_EntranceMaxCount = (int)defaultData.value;
		}
	}
	
	public void SetPvPLimitCountInitPrice()
	{
		int nResetCount = 0;
		
		var entranceCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (entranceCharacter != null)
		{
			nResetCount = (int)entranceCharacter.PvPResetCount;
		}
		
		var defaultData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000016);
		if (defaultData != null)
		{
			// The price grows with each reset already used. For example, a base of 20 with 2
			// resets used gives 20 * 3 = 60.
			m_EntranceInitGemPrice = (int)defaultData.value * (nResetCount + 1);
			m_labelGemPrice.text = m_EntranceInitGemPrice.ToString();
		}
		
	}
	
	public void SetTodayInitCount()
	{
		m_labelTodayInitCount.text = string.Empty;
		
		var limitEntranceCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (limitEntranceCharacter != null)
		{

			m_EntranceInitCount = (int)limitEntranceCharacter.PvPResetCount;
			var defaultData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014014);
			if (defaultData != null)
			{
				// Shows resets used against the limit from entry 1014014, the same limit
				// CheckRankingEntranceInit enforces.
				m_labelTodayInitCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21185), m_EntranceInitCount, defaultData.value);
			}
		}
	}
	
	// 랭킹 정보 #new
	public void SetRankServerRankingUserInfoList(List<WelraRel.PvpUserData> pRankList)
	{
		// Releases StartCroutineSecondMyRankInfo's wait and raises the flag
		// StartCroutineMyRankInfo waits on after its range request.
		m_checkUserRankingListInformation = false;
		m_checkMatchinUserName = true;
		m_nowUserRankingListInformationOverTime = 0.0f;
		
		if (pRankList != null)
		{
			// The received list replaces the previous one. A null reply leaves the list as it was
			// and builds no slots.
			m_rankUserInfoList = pRankList;
			CreateRankSlot();
		}
	}
	
	// 랭킹 정보 #new
	public void SetFriendRankingUserList(List<WelraRel.PvpUserData> pRankList)
	{
		// Ends both the coroutine wait and Update's two-second friend rank polling.
		m_checkFriendRankingInformation = false;
		m_checkFriendRankingInformationOverTime = false;
		m_nowFriendRankingInformationOverTime = 0.0f;

		if (pRankList != null)
		{
			m_rankUserInfoList = pRankList;
			CreateRankSlot();
		}
	}
	
	// 최초 내 정보 #new

	public void SetMyRankingInfo(WelraRel.PvpUserData pRank)
	{
		m_checkMyRankingInformation = false;
		m_checkMyRankingInformationOverTime = false;
		m_nowMyRankingInformationOverTime = 0.0f;

		// Cleared first, so a null reply leaves m_rankingMyInfo null even if an earlier reply had
		// set it.
		m_rankingMyInfo = null;
		if (pRank != null)
		{
			m_rankingMyInfo = pRank;
			m_RewardItemGrade = m_rankingMyInfo.grade;
			var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				// Copies the record into the selected character's MyPvPRankInfoData, including the
				// serialized inventory data.
				characterInfo.MyPvPRankInfoData.PvP_Point = m_rankingMyInfo.point;
				characterInfo.MyPvPRankInfoData.Win_Continue_Cur = m_rankingMyInfo.win_continue_cur;
				characterInfo.MyPvPRankInfoData.Win_Continue_Max = m_rankingMyInfo.win_continue_max;
				characterInfo.MyPvPRankInfoData.Win_Count = m_rankingMyInfo.win_tot;
				characterInfo.MyPvPRankInfoData.Loss_Count = m_rankingMyInfo.loss_tot;
				characterInfo.MyPvPRankInfoData.Rank_No = m_rankingMyInfo.rank_no;
				characterInfo.MyPvPRankInfoData.Grade = m_rankingMyInfo.grade;
				characterInfo.MyPvPRankInfoData.invenData = m_rankingMyInfo.inven_data;
			}
			
			SetPvPRankCharacterInfo();
		}
	}
	
	public void SetLastWeekRankInfo(WelraRel.PvpUserData pRank)
	{
		if (pRank != null)
		{
			// A positive grade uncovers the claim button. If the grade has no table row, the value
			// becomes -1 and the block covers the button again.
			m_LastRankRewardItemGrade = pRank.grade;
			
			if(m_LastRankRewardItemGrade > 0)
			{
			    ActiveSeosonRewardBlock(false);
			}
			
			PVPRanking tableData = EodGameDatascriptManager.Get.PVPRankingTable.GetRankGrade(m_LastRankRewardItemGrade);
			if (tableData != null)
			{
				// Overwrites the reward preview that SetRewardItem drew with last week's grade.
				SetImageRewardItem(m_LastRankRewardItemGrade);
				SetSeasonRewardItemCount( m_LastRankRewardItemGrade);
				
			}
			else
			{
				m_LastRankRewardItemGrade = -1;
				ActiveSeosonRewardBlock(true);
			}
		}
		
		// Cleared even for a null reply, so StartCroutineMyRankInfo's wait always ends once this
		// is called.
		m_checkLastWeekRankInfo = false;
	}
	
	//시즌 종료 받아오면
	public void SetSeasonEndTime(DateTime mCalcPvpRankBegin, DateTime mCalcPvpRankEnd)
	{
        m_timeCalcPvpRankBegin = mCalcPvpRankBegin;
        m_timeCalcPvpRankEnd = mCalcPvpRankEnd;
		// SetSeasonRewardButtonState sets the timer flags first, and SetSeasonEndRemainedTime then
		// recomputes them. When settlement is not in progress, only m_checkSeasonTime stays set,
		// so SetSeasonTime refreshes the label each second.
		m_checkSeasonEndTime = true;
		
		SetSeasonRewardButtonState();
		SetSeasonEndRemainedTime();
	}
	
	public void SetSeasonRewardButtonState()
	{		
		DateTime timeServerDt = EodGameManager.Get.ServerdateTime;
		DateTime varTestEndDateData = m_timeCalcPvpRankBegin;

		// Time left until settlement begins; it is negative once settlement has begun.
		TimeSpan calcTime = varTestEndDateData.Subtract(timeServerDt);
		string sCheckTime = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21307);

		m_labelSeasonEndTime.text = string.Format(sCheckTime, calcTime.Days, calcTime.Hours, calcTime.Minutes);
		// True only within the last minute before the begin time or the first hour after it. For
		// example, 30 seconds left gives Minutes 0, and 30 minutes past gives Minutes -30. Two
		// hours past has Hours -2 and takes the else branch.
		if (calcTime.Days == 0 && calcTime.Hours == 0 && calcTime.Minutes <= 0)
		{
			m_checkSeasonEndTime = false;
			m_checkPvPStartSeasonEndTime = true;
			m_nowSeasonEndTime = 0.0f;
		}
		else
		{
			m_checkSeasonTime = true;
		}
	}
	
	public void SetSeasonEndRemainedTime()
	{
		DateTime timeServerDt = EodGameManager.Get.ServerdateTime;
		DateTime varTestEndDateData = m_timeCalcPvpRankBegin;

		// Same difference as above, used against the settlement window.
		TimeSpan calcTime = varTestEndDateData.Subtract(timeServerDt);
		int nPvPSeasonRewardEndTime = 3;
		
		string sCheckTime = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21307);
		m_labelSeasonEndTime.text = string.Format(sCheckTime, calcTime.Days, calcTime.Hours, calcTime.Minutes);
		// Treated as settling from 1 minute before settlement begins until 3 hours after it
		// began. Settling blocks the start button with a fixed message; otherwise every season
		// timer stops.
		if(calcTime.TotalMinutes <= 1 && calcTime.TotalHours >= -nPvPSeasonRewardEndTime) 
		{
			m_checkSeasonTime = false;
			m_checkSeasonEndTime = false;
			m_checkPvPStartSeasonEndTime = true;
			m_nowSeasonEndTime = 0.0f;

			ActivePvPStartBlock(true);
			// Replaces the countdown text set just above with a fixed settling message.
			m_labelSeasonEndTime.text = "시즌 보상 정산중입니다.";
		}
		else
		{
			m_checkSeasonEndTime = false;
			m_checkPvPStartSeasonEndTime = false;
			m_nowSeasonEndTime = 0.0f;
			ActivePvPStartBlock(false);
		}
	}
	
	public void SetSeasonRewardCalculate()
	{
		DateTime timeServerDt = EodGameManager.Get.ServerdateTime;
		DateTime varTestEndDateData = m_timeCalcPvpRankEnd;

		TimeSpan calcTime = varTestEndDateData.Subtract(timeServerDt);
		
        if (calcTime.Days == 0 && calcTime.Hours == 0 && calcTime.Minutes <= 0)
        {
        }
	}
	
	public void SetSeasonTime()
	{
		// Reads TestServerdateTime, while the other season methods use ServerdateTime.
		DateTime timeServerDt = EodGameManager.Get.TestServerdateTime;
		DateTime varTestEndDateData = m_timeCalcPvpRankBegin;

		TimeSpan calcTime = varTestEndDateData.Subtract(timeServerDt);
		string sCheckTime = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21307);

		m_labelSeasonEndTime.text = string.Format(sCheckTime, calcTime.Days, calcTime.Hours, calcTime.Minutes);
		// Near or just past the begin time, the per-second countdown stops and
		// SetSeasonEndRemainedTime decides about settlement. For example, 40 seconds left gives
		// TotalMinutes 0.67, which is at most 1, so settlement starts.
		if (calcTime.Days == 0 && calcTime.Hours == 0 && calcTime.Minutes <= 0)
		{
			m_checkSeasonTime = false;
			SetSeasonEndRemainedTime();
		}
	}

	public void SetUserRankingInfo(WelraRel.PvpUserData pRank)
	{
		m_checkMatchingUserRankingInformation = false;
		m_checkMatchingUserRankingInformationOverTime = false;
		m_nowMatchingUserRankingInformationOverTime = 0.0f;
		
		// Ends Update's opponent rank polling. The record is stored even when EodDataManager has
		// no matching user info.
		m_rankingUserInfo = null;
		if(pRank != null)
		{
			m_rankingUserInfo = pRank;
			if(EodDataManager.Get.m_matchingUserInfo != null)
			{
				if (EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData == null)
				{
					// The matching user's rank holder is created if it is missing, so the copies
					// below have a target.
					EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData = new MyPvPRankInfo();
				}
				EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.PvP_Point = m_rankingUserInfo.point;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Continue_Cur = m_rankingUserInfo.win_continue_cur;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Continue_Max = m_rankingUserInfo.win_continue_max;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Win_Count = m_rankingUserInfo.win_tot;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Loss_Count = m_rankingUserInfo.loss_tot;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Rank_No = m_rankingUserInfo.rank_no;
                EodDataManager.Get.m_matchingUserInfo.MyPvPRankInfoData.Grade = m_rankingUserInfo.grade;
			}
		}
	}
	
	public void SetReceiveUserRankingInfo(WelraRel.PvpUserData pUserRankData)
	{
		// Ends both the coroutine wait and Update's two-second resend for equipment info.
		m_checkUserEquipItemInfo = false;
		m_checkUserEquipItemInfoOverTime = false;
		m_nowUserEquipItemInfoOverTime = 0.0f;
		m_UserEquipItemInfoOverTimeCount = 0;
		
		// A coroutine started by name can be stopped by the same name, so this ends
		// StartCoroutineUserEquipItemInfo early.
		StopCoroutine("StartCoroutineUserEquipItemInfo");
		EodUIManager.Get.RemoveWaitingUI();
		
		if (pUserRankData != null)
		{
			if(pUserRankData.inven_data != null)
			{
				if(pUserRankData.inven_data.Length != 0)
				{
					// The inventory blob is deserialized and cast to RankUserInvenItemData. An
					// empty or null blob skips the view window.
					var invenData = (RankUserInvenItemData)EodNetworkManager.Get.Dserialize(pUserRankData.inven_data);
					if(invenData != null)
					{
						// The view window opens only if it does not already exist. This PvP window
						// is then hidden.
						if (!EodUIManager.Get.ExistUIUnit("RankUserViewWindow"))
						{
							EodStateManager.Get.InState(eStatePosition.PvPRankingUserViewWindow);
							EodUIRankUserViewWindow uiRankUserviewWindow = EodUIManager.Get.GenerateUIUnit("RankUserViewWindow", null) as EodUIRankUserViewWindow;
							if (uiRankUserviewWindow != null)
							{
								
								var rankingUserData = new CRankingUserData();
								rankingUserData.nick = pUserRankData.nick;
								rankingUserData.char_code = pUserRankData.char_code;
								// Fields the PvP record lacks are filled with -1.
								rankingUserData.class_type = -1;
								rankingUserData.lv = pUserRankData.lv;
								rankingUserData.gd_lv = pUserRankData.gd_lv;
								rankingUserData.step = -1;
								rankingUserData.play_time = -1;
								rankingUserData.rank_no = pUserRankData.rank_no;
								rankingUserData.rank_point = pUserRankData.point;
								rankingUserData.win_tot = pUserRankData.win_tot;
								rankingUserData.loss_tot = pUserRankData.loss_tot;
								rankingUserData.inven_data = pUserRankData.inven_data;
								
								uiRankUserviewWindow.SetVisible(true);
								
								uiRankUserviewWindow.SetRankUserViewWindow(eRankUIStateType.ePvPWindoShowPvPEquipItem, rankingUserData, invenData);
							}
							SetVisible(false);
						}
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
		else
		{
			EodUIManager.Get.RemoveWaitingUI();
		}
	}
	
	public void SetMachingUserNickName(string strUserName)
	{
		// Raising m_checkMatchinUserName also satisfies StartCroutineMyRankInfo's wait after its
		// range request.
		m_strMatchingUserName = strUserName;
		m_checkMatchinUserName = true;
	}
	
	public void SetUserEquipItemInfo(string strUserName)
	{
		m_strSelectUserName = strUserName;
		// Starts both the coroutine, which sends the first request and waits, and Update's
		// two-second resend. Both stop in SetReceiveUserRankingInfo.
		m_checkUserEquipItemInfo = true;
		m_checkUserEquipItemInfoOverTime = true;
		m_nowUserEquipItemInfoOverTime = 0.0f;
		m_UserEquipItemInfoOverTimeCount = 0;
		
		StartCoroutine("StartCoroutineUserEquipItemInfo");
	}

	public bool CheckRankingEntranceInitState()
	{
		// Returns true when no plays remain or no character is selected. True blocks the fight
		// start and allows a reset.
		bool bRetValue = true;
		var chra = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if (chra != null)
		{
			if( (int)chra.PvPRemainPlayCount > 0 )
			{
				bRetValue = false;
			}
		}

		return bRetValue;
	}
	
	public bool CheckRankingEntranceInit()
	{
		// Returns true unless resets used reach the limit from entry 1014014. A missing character
		// or table row also returns true.
		bool bRetValue = true;
		var chra = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if (chra != null)
		{
			var defaultData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014014);
			if (defaultData != null)
			{
				if ((int)chra.PvPResetCount >= (int)defaultData.value)
				{
					bRetValue = false;
				}
			}
		}
		return bRetValue;
	}
	
	public void SendnetworkUserRankingInfo()
	{
		// Stops earlier chains by name so only one of them waits on the shared flags. Old slots
		// are removed before any reply arrives.
		StopCoroutine("StartCroutineMyRankInfo");
		StopCoroutine("StartCroutineFriendRankInfo");
		DeleteItemSlot();
		switch(m_eRankingType)
		{
		    case eRankingTypeState.eTotalRanking:
			    // The first total request also asks for the player's own rank, last week's rank
			    // and the opponent's rank. Later requests only re-fetch the top-100 list.
			    if (m_checkPvPFirstRankingInfo == true)
			    {
				    m_checkPvPFirstRankingInfo = false;
				    m_checkMyRankingInformation = true;
				    m_checkUserRankingListInformation = true;
				    m_checkMatchingUserRankingInformation = true;
				    m_checkMyRankingInformationOverTime = true;
				    m_checkMatchingUserRankingInformationOverTime = true;
				    StartCoroutine("StartCroutineMyRankInfo");
			    }
			    else
			    {
				    m_checkUserRankingListInformation = true;
				    StartCoroutine("StartCroutineSecondMyRankInfo");
			    }
			    break;
		    case eRankingTypeState.eFriendRanking:
				// The friend list is fetched first, and OnCompleteGetFriends starts the friend
				// rank request.
				SendNetworkGetFriends();
			    break;
		}
	}
	
	IEnumerator StartCroutineMyRankInfo()
	{
		// 화면 가리기 시작
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			EodRankServerManager.Get.CmdPvpMyNickRank(eRankUIStateType.ePvPWindow, characterInfo.Name);
		}
		
		m_nowMyRankingInformationOverTime = 0.0f;
		// Resends every three seconds until SetMyRankingInfo clears the flag. Yielding false waits
		// one frame.
		while (m_checkMyRankingInformation == true)
		{
			m_nowMyRankingInformationOverTime += Time.deltaTime;
			if (m_nowMyRankingInformationOverTime >= 3.0f)
			{
				m_nowMyRankingInformationOverTime = 0.0f;
				if (characterInfo != null)
				{
					EodRankServerManager.Get.CmdPvpMyNickRank(eRankUIStateType.ePvPWindow, characterInfo.Name);
				}
			}
			yield return false;
		}
		m_checkMyRankingInformation = false;
		// Lowered before the range request, so only a new list reply or a nickname update ends the
		// wait below.
		m_checkMatchinUserName = false;
		
		// Requests ranks 1 to 100. This request is not resent while waiting.
		EodRankServerManager.Get.CmdPvpRangeRank(eRankUIStateType.ePvPWindow, 1, 100);
		
		while (m_checkMatchinUserName == false)
		{
			yield return false;
		}
		m_checkMatchinUserName = false;
		
		// 보상 List
		m_checkLastWeekRankInfo = true;
		m_nowkLastWeekRankInfo = 0.0f;
		EodRankServerManager.Get.CmdPvpLastWeekRank(characterInfo.Name);
		
		// Resends every three seconds until SetLastWeekRankInfo clears the flag.
		while (m_checkLastWeekRankInfo == true)
		{
			m_nowkLastWeekRankInfo += Time.deltaTime;
			if (m_nowkLastWeekRankInfo >= 3.0f)
			{
				m_nowkLastWeekRankInfo = 0.0f;
				
				EodRankServerManager.Get.CmdPvpLastWeekRank(characterInfo.Name);
			}
			yield return false;
		}
		m_checkLastWeekRankInfo = false;
		m_nowkLastWeekRankInfo = 0.0f;
				
		if (!string.IsNullOrEmpty(m_strMatchingUserName))
		{
			// One immediate opponent request. Update keeps polling every two seconds until
			// SetUserRankingInfo answers.
			EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.ePvPWindow, m_strMatchingUserName);
		}
		
		m_checkUserRankingListInformation = false;
		
		// Shows the claim button only if SetLastWeekRankInfo left a positive grade.
		if(m_LastRankRewardItemGrade > 0)
		{
			ActiveSeosonRewardBlock(false);
		}
		else
		{
			ActiveSeosonRewardBlock(true);
		}
			
			
		// 화면 가리기 끝
		EodUIManager.Get.RemoveWaitingUI();

		yield return true;
	}
	
	IEnumerator StartCroutineSecondMyRankInfo()
	{
		// 화면 가리기 시작
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		EodRankServerManager.Get.CmdPvpRangeRank(eRankUIStateType.ePvPWindow, 1, 100);
		
		// Waits, without resending, until SetRankServerRankingUserInfoList clears the flag.
		while (m_checkUserRankingListInformation == true)
		{
			yield return false;
		}
		m_checkUserRankingListInformation = false;
		// 화면 가리기 끝
		EodUIManager.Get.RemoveWaitingUI();
		yield return true;
	}
	
	IEnumerator StartCroutineFriendRankInfo()
	{
		// Sent once here. Update repeats it every two seconds because OnCompleteGetFriends also
		// set the OverTime flag.
		EodRankServerManager.Get.CmdPvpFriendRank(eRankUIStateType.ePvPWindow, m_friendNameList);
		
		while (m_checkFriendRankingInformation == true)
		{
			yield return false;
		}
		m_checkFriendRankingInformation = false;
		m_checkFriendRankingInformationOverTime = false;
		m_nowFriendRankingInformationOverTime = 0.0f;

		yield return true;
	}
	
	IEnumerator StartCoroutineUserEquipItemInfo()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		EodRankServerManager.Get.CmdPvpNickRank(eRankUIStateType.ePvPWindoShowPvPEquipItem, m_strSelectUserName);
		
		// SetReceiveUserRankingInfo clears this flag and also stops this coroutine by name, so the
		// lines below may not run.
		while (m_checkUserEquipItemInfo == true)
		{
			yield return false;
		}
		
		m_checkUserEquipItemInfo = false;
		m_checkUserEquipItemInfoOverTime = false;
		m_nowUserEquipItemInfoOverTime = 0.0f;
		m_UserEquipItemInfoOverTimeCount = 0;
		EodUIManager.Get.RemoveWaitingUI();
		
		yield return true;
	}
	
	// 전체 랭킹 순위
	public void ClickTotalRankingTab()
	{
		// Returns unless this tab is now checked, so only the tab being selected sends a request.
		if (m_totalRankingTab.value != true)
			return;
		m_eRankingType = eRankingTypeState.eTotalRanking;
		SendnetworkUserRankingInfo();
	}
	
	// 친구 랭킹 순위
	public void ClickFriendRankingTab()
	{
		if (m_friendRankingTab.value != true)
			return;
		
		m_eRankingType = eRankingTypeState.eFriendRanking;
		// The names are cleared so OnCompleteGetFriends builds a fresh list instead of appending
		// to the old one.
		m_friendNameList.Clear();
		SendnetworkUserRankingInfo();
	}
	
	public void OnClickGoToBack()
	{
		// Ignored during multi-touch. The other click handlers use the same guard.
		if (Input.touchCount > 1)
		{
			return;
		}
		
		EodStateManager.Get.OutState();
	}
	
	public void OnClickGuide()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		var uiGuidebook = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
		if (uiGuidebook)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			uiGuidebook.SetVisible(true);
			uiGuidebook.LinkGuideCatagory(1006001);	//guide id
		}
	}

	public void OnPvPUIBack()
	{
		// Clears the shared PvP user list, restores the dungeon main UI state and removes this
		// window before the lobby is reset.
		EodDataManager.Get.pvpUserList.Clear();
		EodSceneManager.Get.eNowSceneUIState = eNowSceneUIState.eOnlyDunGeonMainUI;
		EodUIManager.Get.RemoveUI("PvP");
		var uiLobby = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;
		if (uiLobby && uiLobby.Visible)
		{
			uiLobby.ContentsUIReset();
		}

		EodSceneManager.Get.CurrentScene.GetMap().ActiveMapLight (true);
	}
	
	public void OnClickCloseRankingReward()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		ActiveRankingRewardPopup(false);
	}
	
	public void OnClickSeasonReward()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		ActiveRankingRewardPopup(true);
		// Opens the popup before its slots are built; the slots are built on the first open only.
		CreatPvPRankingRewardSlot();
	}
	
	public void OnClickFightStart()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		// With no plays left, or no selected character, only the message is shown.
		if (CheckRankingEntranceInitState() == true)
		{
			// message 창 띄우기.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(261), null, null, null);
			return;
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.PvPMatchUI);

			EodUIManager.Get.SetVisible("PvPMatch", true);
			EodUIPvPMatch uiPvPMatch = EodUIManager.Get.GetUIUnit("PvPMatch") as EodUIPvPMatch;
			if (uiPvPMatch != null)
			{
				// Passes whichever rank records have arrived; either may still be null.
				uiPvPMatch.SetEodPvPMatch(m_rankingMyInfo, m_rankingUserInfo);

			}
			// This window is removed after the match UI has been given its data.
			EodUIManager.Get.RemoveUI("PvP");
		}
	}
	
	public void OnClickPvPStartBlock()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		// message 창 띄우기.
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		
		// The block covers the start button during settlement, so this message replaces starting a
		// match.
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "시즌보상 정산중입니다. 정산이 끝나면 이용할 수 있습니다."
		                               , null, null, null );
		return;
	}
	
	//보상 받기 버튼
	public void OnClickGetReward()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		SendNetworkRewardStageArenaAsyncWeeklyEvent();
	}
	
	//진출 초기화
	public void OnClickInitEntranceCount()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		// 1. 초기화 버튼 눌렀을 때 횟수 검사 
		if (CheckRankingEntranceInitState() == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(243), null, null, null );
			return;
		}
		// 2. 초기화 가능 횟수 검사
		if (CheckRankingEntranceInit() == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(241), null, null, null );
			
			return;
		}
		ActiveInitEntrancePopup(true);
		SetTodayInitCount();
		SetPvPLimitCountInitPrice();
	}
	
	public void OnClickInitEntranceOK()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		// The popup closes as soon as the request is sent. The result arrives later in
		// OnCompleteResetPlayCountStageArenaAsyncEvent.
		SendNetworkResetPlayCountStageArenaAsyncEvent();
		ActiveInitEntrancePopup(false);
	}
	
	public void OnClickInitEntranceCancel()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		ActiveInitEntrancePopup(false);
	}
	
	public void OnMessage()
	{
	}
	
	/// 초기화 하는 
	private void SendNetworkResetPlayCountStageArenaAsyncEvent()
	{
		// Request pattern shared by the three network calls here: show the waiting UI, get the
		// handler, assign the transfer and completion callbacks, then Transfer. The handler is
		// kept in a field.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		resetPlayCountStageArenaAsyncEvent = EodNetworkManager.Get.GetEventHandlerTest<ResetPlayCountStageArenaAsyncEvent>(eProtocolCode.ResetPlayCountStageArenaAsyncReq);
		resetPlayCountStageArenaAsyncEvent.OnTransfer = OnTransferResetPlayCountStageArenaAsyncEvent;
		resetPlayCountStageArenaAsyncEvent.OnComplete = OnCompleteResetPlayCountStageArenaAsyncEvent;
		resetPlayCountStageArenaAsyncEvent.Transfer();
		
	}
	
	private void OnTransferResetPlayCountStageArenaAsyncEvent(ResetPlayCountStageArenaAsync.Request request)
	{
		var autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			// The authentication number comes from the stored auto-login account. If nothing is
			// stored, it keeps its default value.
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		}
		
		var selectCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectCharacterInfo != null)
		{
			request.characterId = selectCharacterInfo.CharacterID;
		}
	}
	
	private void OnCompleteResetPlayCountStageArenaAsyncEvent(int result, ResetPlayCountStageArenaAsync.Response response)
	{
		// The waiting UI is removed on entry and again before returning, whatever the result.
		EodUIManager.Get.RemoveWaitingUI();
		
		if (response != null)
		{
			
			var characInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characInfo != null)
			{
				// The server's reset count replaces the local one, and remaining plays are
				// refilled to the daily value from entry 1007005.
				characInfo.PvPResetCount = response.resetCount;
				m_EntranceInitCount = response.resetCount;

				var defaultData = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1007005);
				if (defaultData != null)
				{
					// 진출 횟수 초기화
					characInfo.PvPRemainPlayCount = (int)defaultData.value;
					m_EntranceCount = (int)characInfo.PvPRemainPlayCount;
				}

				SetPvPStageInfo( );

				// Gem 액수
				var defaultData2 = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1000016);
				if (defaultData2 != null)
				{
					// Price of the reset just performed. For example, a base of 20 with the count
					// going from 1 to 2 gives 40, the same amount SetPvPLimitCountInitPrice showed
					// beforehand as 20 * (1 + 1).
					m_EntranceInitGemPrice = (int)defaultData2.value * (int)characInfo.PvPResetCount;
					m_labelGemPrice.text = m_EntranceInitGemPrice.ToString();
				}
				// Gems are deducted locally by that amount, and the animated currency display is
				// updated.
				characInfo.AddWorthesItemCount((int)eEquipType.Gem, -m_EntranceInitGemPrice, false);
				AnalyticsManager.Instance.LogGemToResetColosseum(m_EntranceInitGemPrice, (int)characInfo.Level, (int)characInfo.GuardianLevel);
				EodDataManager.Get.UpdateWorthesTween();
			}
			
			SetTodayInitCount();
		}
		else
		{
			switch (result)
			{
			// No message for this code. Codes not listed also show nothing.
			case (int)EodResultCode.PVP_NOT_RESET_PERMISSION:
				break;
			case (int)EodResultCode.INSUFFICIENT_WORTH_DIAMOND:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(238), null, null, null );
				break;
			case (int)EodResultCode.OTHER_FATIGUE_CONSUMPTION_ERROR:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(245), null, null, null );
				break;
			}
		}
		EodUIManager.Get.RemoveWaitingUI();
	}
	
	private void SendNetworkGetFriends()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		eventHandlerGetFriends = EodNetworkManager.Get.GetEventHandlerTest<GetFriendsEvent>(eProtocolCode.GetFriendsReq);
		eventHandlerGetFriends.OnTransfer = OnTransferGetFriends;
		eventHandlerGetFriends.OnComplete = OnCompleteGetFriends;
		eventHandlerGetFriends.Transfer();
		
	}
	
	private void OnTransferGetFriends(GetFriends.Request request)
	{
		var autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		}
		
		var selectCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectCharacterInfo != null)
		{
			request.characterId = selectCharacterInfo.CharacterID;
		}
	}
	
	private void OnCompleteGetFriends(int result, GetFriends.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (response != null)
		{
			if (response.friends != null)
			{
				foreach(var data in response.friends)
				{
					// Nicknames are appended to the list that ClickFriendRankingTab emptied.
					m_friendNameList.Add(data.playerCache.nickname);
				}

				// With no friends, no rank request is sent and the list stays empty, since
				// SendnetworkUserRankingInfo already removed the slots.
				if( m_friendNameList.Count > 0 ) 
				{
					m_checkFriendRankingInformation = true;
					m_checkFriendRankingInformationOverTime = true;
					StartCoroutine("StartCroutineFriendRankInfo");
				}
			}
		}
	}
	
	// 우편 보상 받기
	private void SendNetworkRewardStageArenaAsyncWeeklyEvent()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		RewardStageArenaAsyncWeeklyEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardStageArenaAsyncWeeklyEvent>(eProtocolCode.RewardStageArenaAsyncWeeklyReq);
		RewardStageArenaAsyncWeeklyEvent.OnTransfer = OnTransferRewardStageArenaAsyncWeeklyEvent;
		RewardStageArenaAsyncWeeklyEvent.OnComplete = OnCompleteRewardStageArenaAsyncWeeklyEvent;
		RewardStageArenaAsyncWeeklyEvent.Transfer();
		
	}
	
	private void OnTransferRewardStageArenaAsyncWeeklyEvent(RewardStageArenaAsyncWeekly.Request request)
	{
		var autoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
		}
		
		var selectCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (selectCharacterInfo != null)
		{
			request.characterId = selectCharacterInfo.CharacterID;
		}
	}
	
	private void OnCompleteRewardStageArenaAsyncWeeklyEvent(int result, RewardStageArenaAsyncWeekly.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (response != null)
		{
			var characInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characInfo != null)
			{
				// 랭킹 보상 받기
				if (response.rewards != null)
				{
					foreach(Worth data in response.rewards)
					{
					}
					
					// After a claim, the preview returns to the current grade and the claim button
					// is covered again.
					SetRewardItem();
                    m_LastRankRewardItemGrade = -1;
                    ActiveSeosonRewardBlock(true);
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    // OnMessage is passed as the OK callback. Its body is empty, so closing the
                    // message does nothing further here.
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(368), OnMessage, null, null );
				}
			}
		}
		else
		{
			switch (result)
			{
			// Only this failure code shows a message; other failures are silent.
			case (int)EodResultCode.NOT_WEEKLY_RANKING_REWARD:
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(304), null, null, null );
				break;
			}
		}
	}
}
