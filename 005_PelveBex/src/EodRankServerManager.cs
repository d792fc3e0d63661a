/*
 * Drives the client side of a ranking server. It loads the server address from EodNetworkManager,
 * pings it, and sends PvP, solo and party transcendence rank updates and rank queries through one
 * ExRankClient. Connection attempts and rank updates start in a coroutine that waits on a
 * completion flag, while Update runs the 3-second resend timers and the 10-second notice timeout
 * on those same flags. The ranking notice flow checks a per-type cooldown kept in the registry,
 * then queries the player's own PvP and solo transcendence ranks in turn. It broadcasts a chat
 * notice for ranks 1 to 20, and test flags in Update can send batches of dummy rank entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Reached through the static Get property, which returns the instance held by EodGameManager. All
/// server requests go through m_rankClient, which OutStateRankServer ends and sets to null.
/// </summary>
public sealed class EodRankServerManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "RankServerManager";
    }

	public static int m_joinCount = 0;
	
	/// <summary>
	/// Created at construction, and created again by CmdSetServer when null. CmdPing and every Cmd
	/// request method use it without a null check, so after OutStateRankServer, CmdSetServer has to
	/// run before any of them.
	/// </summary>
	private EodRankNetServer.ExRankClient m_rankClient = new EodRankNetServer.ExRankClient();
	/// <summary>
	/// Filled by CmdSetServer or CmdConnectServer together with m_rankServerPort, and copied into
	/// the client by CmdPing.
	/// </summary>
	public string m_rankServerIP = string.Empty;
	
	public bool m_bLog = true;

	public WelraRel.PvpUserData m_nowPvPUpdateInfoData; //resultLevelMainRightObj에서 사용

	public CPartyUserInfo	m_transcendenceMyData;	
	public CPartyUserInfo	m_transcendenceUserData;
	
	public bool m_checkLobbyRankServerJoin = false; //로비동안에 자동으로 접속해보기
	public bool m_checkFirstRankServerJoin;
	public bool m_checkRankServerJoin; //접속상태 유무
	public bool m_checkRankServerJoinOverTime;
	
	public bool m_checkTranscendenceSoloRankingRankUpdate; //초월계단 솔로랭킹 갱신 체크완료
	public bool m_checkTranscendenceSoloRankingRankUpdateOverTime; //초월계단 솔로랭킹 갱신 체크 타임
	
	public bool m_checkTranscendencePartyRankingRankUpdate; //초월계단 파티랭킹 갱신 체크완료
	public bool m_checkTranscendencePartyRankingRankUpdateOverTime; //초월계단 파티랭킹 갱신 체크 타임

	public bool m_checkPvPRankingUserNoticeComplete; //pvp랭킹 공지체크
	public bool m_checkTranscendenceRankingUserNoticeComplete; //초월계단 솔로랭킹 공지체크
	public bool m_checkRankingUserNoticeWait; //공지응답 타임아웃체크
	
	/// <summary>
	/// Seconds accumulated by Update for each running timer. Each one resets to 0 when it reaches
	/// its limit, which is 10 s for the notice wait and 3 s for the others.
	/// </summary>
	public float m_nowRankingUserNoticeWaitTime;
	public float m_nowRankServerJoinOverTime;
	public float m_nowTranscendenceSoloRankingRankUpdateOverTime;
	public float m_nowTranscendencePartyRankingRankUpdateOverTime;
	
	/// <summary>
	/// Number of 3-second periods that have passed without completion. Update resends while it is
	/// below 3 and marks the update complete once it reaches 3; only the matching coroutine resets
	/// it to 0.
	/// </summary>
	public int m_nowTranscendenceSoloRankingRankUpdateCount;
	public int m_nowTranscendencePartyRankingRankUpdateCount;
	
	/// <summary>
	/// Stage and play time of the last result, kept so that Update can resend the same update on
	/// retry.
	/// </summary>
	public int m_transcendenceStageGrade;
	public int m_transcendencePlayTime;
	
	/// <summary>
	/// Records which UI asked for the latest rank query. The nick, range, friend and my-nick query
	/// methods set it; the last-week and party queries leave it unchanged.
	/// </summary>
	public eRankUIStateType m_eRankUIStateType = eRankUIStateType.eNone;
	
	public int m_rankServerPort;

	private int m_testPlayTime = 287520;


	#region Update()
	public void Update()
	{
		// Test batch: every 0.5 s it sends one dummy solo rank entry, and after 1100 entries it
		// resets the timer and counter and turns the flag off. This block and the PvP block share
		// m_testTime and m_testRankCount, so running both at once mixes their counts.
		if(m_tesMakeTranscendenceRank)
		{
			m_testTime += Time.deltaTime;
			if(m_testTime >= 0.5f)
			{
				m_testTime = 0.0f;
				TestTranscendenceSoloRank();
				m_testRankCount ++;	
			}
			
			if(m_testRankCount >= 1100)
			{
				m_testTime = 0.0f;
				m_testRankCount = 0;
				m_tesMakeTranscendenceRank = false;
			}	
		}
		
		
		// Same batch for PvP, at one entry per second and stopping at 110 entries.
		if(m_tesMakePvPRank)
		{
			m_testTime += Time.deltaTime;
			if(m_testTime >= 1.0f)
			{
				m_testTime = 0.0f;
				TestMakePvPRank();
				m_testRankCount ++;	
			}
			
			if(m_testRankCount >= 110)
			{
				m_testTime = 0.0f;
				m_testRankCount = 0;
				m_tesMakePvPRank = false;
			}	
		}
		
		// While this flag is on, the address is reloaded and pinged every 3 seconds; it keeps
		// repeating until the flag is cleared, for example by Initialize.
		if(m_checkRankServerJoinOverTime) //접속 연결체크 타임안에 접속안되면 한번더 접속
		{
			m_nowRankServerJoinOverTime += Time.deltaTime;	
			if(m_nowRankServerJoinOverTime >= 3.0f)
			{
				m_nowRankServerJoinOverTime = 0.0f;
				CmdSetServer();
				CmdPing();
			}
		}
		
		// Retry trace from count 0: at 3 s, 6 s and 9 s the same update is resent and the count
		// becomes 1, 2 and 3. At 12 s the count is 3, so the update is marked complete without a
		// reply, which lets the waiting coroutine end and reset the timer and count.
		if(m_checkTranscendenceSoloRankingRankUpdateOverTime) //랭크 갱신(타임안에 체크가없으면 용량부족이나 네트워크 불량으로 인식)
		{
			m_nowTranscendenceSoloRankingRankUpdateOverTime += Time.deltaTime;	
			if(m_nowTranscendenceSoloRankingRankUpdateOverTime >= 3.0f)
			{
				m_nowTranscendenceSoloRankingRankUpdateOverTime = 0.0f;
				if(m_nowTranscendenceSoloRankingRankUpdateCount >= 3)
				{
					m_checkTranscendenceSoloRankingRankUpdate = true;
				}
				else
				{
					CmdTranscendSoloRankUpdate(m_transcendenceStageGrade, m_transcendencePlayTime, m_transcendenceMyData);
				}
				m_nowTranscendenceSoloRankingRankUpdateCount++;
			}
		}
		
		// Party retries follow the same pattern of three resends 3 seconds apart, always with game
		// key 1001.
		if(m_checkTranscendencePartyRankingRankUpdateOverTime) //랭크 갱신(타임안에 체크가없으면 용량부족이나 네트워크 불량으로 인식)
		{
			m_nowTranscendencePartyRankingRankUpdateOverTime += Time.deltaTime;	
			if(m_nowTranscendencePartyRankingRankUpdateOverTime >= 3.0f)
			{
				m_nowTranscendencePartyRankingRankUpdateOverTime = 0.0f;
				if(m_nowTranscendencePartyRankingRankUpdateCount >= 3)
				{
					m_checkTranscendencePartyRankingRankUpdate = true;
				}
				else
				{
					CmdTranscendPartyRankUpdate(m_transcendenceStageGrade, m_transcendencePlayTime, 1001, m_transcendenceMyData, m_transcendenceUserData);
				}
				m_nowTranscendencePartyRankingRankUpdateCount++;
			}
		}
		
		// The whole notice sequence, including its 5-second gap, gets 10 seconds, after which the
		// flags reset and the coroutine is stopped. StopCoroutine with a string only stops
		// coroutines started with the same name string, and that is how SetRankingUserNotice
		// starts it.
		if(m_checkRankingUserNoticeWait)
		{
			m_nowRankingUserNoticeWaitTime += Time.deltaTime;
			if(m_nowRankingUserNoticeWaitTime >= 10.0f)
			{
				m_checkPvPRankingUserNoticeComplete = false;
				m_checkTranscendenceRankingUserNoticeComplete = false;
				m_checkRankingUserNoticeWait = false;
				m_nowRankingUserNoticeWaitTime = 0.0f;
				StopCoroutine("StartCoroutineSetRankingUserNotice");
			}
			
		}
	}
	#endregion ------
	
	#region Initialize --------
	/// <summary>
	/// Clears connection, update and cached-data state. The retry counters, the notice flags and
	/// every test flag except m_checkTestAutoUpgrade are left as they are.
	/// </summary>
	public void Initialize()
	{
		m_nowPvPUpdateInfoData = null;
		m_transcendenceMyData = null;
		m_transcendenceUserData = null;
		
		m_checkRankServerJoin = false;
		m_checkRankServerJoinOverTime = false;
		m_checkLobbyRankServerJoin = false;
		
		m_checkTranscendenceSoloRankingRankUpdate = false;
		m_checkTranscendenceSoloRankingRankUpdateOverTime = false;
		m_nowTranscendenceSoloRankingRankUpdateOverTime = 0.0f;

		m_checkTranscendencePartyRankingRankUpdate = false;
		m_checkTranscendencePartyRankingRankUpdateOverTime = false;
		m_nowTranscendencePartyRankingRankUpdateOverTime = 0.0f;
		m_transcendenceStageGrade = 0;
		m_transcendencePlayTime = 0;
		
		m_checkTestAutoUpgrade = false;
		m_testPlayTime = 287520;
	}
	#endregion -----
	
	#region SetRankServerJoin()
	//랭킹서버 접속타임
	public void SetRankServerJoin()
	{
		StartCoroutine("StartCroutineRanktServerConnection");
	}
	
	/// <summary>
	/// Marks the first join, turns on Update's 3-second reconnect timer and sends the first ping.
	/// It then yields every frame until m_checkRankServerJoin is true; this method never turns the
	/// timer off.
	/// </summary>
	private System.Collections.IEnumerator StartCroutineRanktServerConnection()
	{
		m_checkFirstRankServerJoin = true;
		
		m_checkRankServerJoinOverTime = true;
		
		CmdSetServer();
		CmdPing();
		
		while(m_checkRankServerJoin == false)
		{
			yield return false;
		}
		
		yield return true;
	}
	
	#endregion -----
	
	#region SetTranscendenceSoloRankingUpdate()
	//갱신 재시도 횟수(3회)
	
	private System.Collections.IEnumerator StartCroutineTranscendenceSoloRankingUpdate()
	{
		// Sends the first attempt at once. Update handles the resends while this loop waits for
		// the completion flag, which Update also sets after three resends.
		CmdTranscendSoloRankUpdate(m_transcendenceStageGrade, m_transcendencePlayTime, m_transcendenceMyData);
		
		while(m_checkTranscendenceSoloRankingRankUpdate == false)
		{
			yield return false;
		}
		
		// On completion, the flag, the retry timer and the count are all reset, so the next result
		// starts from zero.
		m_checkTranscendenceSoloRankingRankUpdate = false;
		m_checkTranscendenceSoloRankingRankUpdateOverTime = false;
		m_nowTranscendenceSoloRankingRankUpdateOverTime = 0.0f;
		m_nowTranscendenceSoloRankingRankUpdateCount = 0;
		
		yield return true;
	}
	
	public void TestTranscendenceSoloRank()
	{
		// Random.Range with ints excludes the upper bound, so the dummy value runs from 110000 to
		// 299999. It is passed as play time, with the stage taken from m_transcendenceStageGrade.
		// m_transcendenceMyData must already be set, because its nick is overwritten.
		int nRanK = UnityEngine.Random.Range(110000, 300000);
		int nStage = UnityEngine.Random.Range(1, 35);
		string strName = string.Format("DummyUser{0}", m_testRankCount);
	 	m_transcendenceMyData.nick = strName;
		CmdTranscendSoloRankUpdate(m_transcendenceStageGrade, nRanK, m_transcendenceMyData);
	}
	#endregion ----

	#region SetTranscendencePartyRankingUpdate()
	//갱신 재시도 횟수(3회)
	
	private System.Collections.IEnumerator StartCroutineTranscendencePartyRankingUpdate()
	{
		// First attempt; the partner entry comes from m_transcendenceUserData as it was given to
		// SetTranscendencePartyRankingInfo.
		CmdTranscendPartyRankUpdate(m_transcendenceStageGrade, m_transcendencePlayTime, 1001, m_transcendenceMyData, m_transcendenceUserData);
		
		while(m_checkTranscendencePartyRankingRankUpdate == false)
		{
			yield return false;
		}
		
		m_checkTranscendencePartyRankingRankUpdate = false;
		m_checkTranscendencePartyRankingRankUpdateOverTime = false;
		m_nowTranscendencePartyRankingRankUpdateOverTime = 0.0f;
		m_nowTranscendencePartyRankingRankUpdateCount = 0;
		
		yield return true;
	}
	#endregion ----

	#region CreateMatchingConsent()
	/// <summary>
	/// Only the transcendent dungeon type is handled; any other type does nothing.
	/// </summary>
	public void CreateMatchingConsent(eMatchingDungeonType eType)
	{
		switch(eType)
		{
			case eMatchingDungeonType.eTranscendentMatching: //초월던전
			{
				// If the consent UI already exists, it is removed before being shown again. Both
				// branches then fill it with the inviter name and stage level from
				// EodPartyClientManager.
				if(EodUIManager.Get.ExistUIUnit("MatchingConsent") == true)
				{
					EodUIManager.Get.RemoveUI("MatchingConsent");
					EodUIManager.Get.SetVisible("MatchingConsent", true);
					EodUIMatchingConsent uiMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
					if(uiMatchingConsent != null)
					{
						uiMatchingConsent.SetEodUIMatchingConsent(EodPartyClientManager.Get.InviterName, EodPartyClientManager.Get.InviteStageLevel, eMatchingDungeonType.eTranscendentMatching);
					}
				}
				else
				{
					EodUIManager.Get.SetVisible("MatchingConsent", true);
					EodUIMatchingConsent uiMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
					if(uiMatchingConsent != null)
					{
						uiMatchingConsent.SetEodUIMatchingConsent(EodPartyClientManager.Get.InviterName, EodPartyClientManager.Get.InviteStageLevel, eMatchingDungeonType.eTranscendentMatching);
					}
				}
			}
			break;
		}
	}
	#endregion ------

	#region SetChattingChannelInfo()
	//채널 레벨에 따른 채널 인원수 얻어오기
	public void SetChattingChannelInfo()
	{
		// Does nothing if the chatting UI unit is missing or is not an EodUIChatting.
		EodUIChatting uiChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
		if(uiChatting != null)
		{
			uiChatting.m_channelChagePopup.SetChattingServerChannelInfo();
		}
	}
	#endregion -------
	
	#region SetPvPRanking()
	//pvp랭킹갱신
	public void SetPvPResulPlayerInfo(int resultValue)
	{
		// resultValue is sent as the win value and lose is always 0. If the selected character has
		// no info, nothing is sent.
		EodDataManager dataManager = EodDataManager.Get;
		CharacterInfo characterInfo = dataManager.GetCharacterInfo(dataManager.SelectCharacterID);
		if(characterInfo != null)
		{
			CmdPvpRankUpdate(characterInfo ,resultValue);
		}
	}
	
	/// <summary>
	/// Sends one PvP update with win value 1, under the name DummyUser followed by the current test
	/// count.
	/// </summary>
	public void TestMakePvPRank()
	{
		EodDataManager dataManager = EodDataManager.Get;
		CharacterInfo characterInfo = dataManager.GetCharacterInfo(dataManager.SelectCharacterID);
		if(characterInfo != null)
		{
			CharacterInfo info = new CharacterInfo();
			info = characterInfo;
			info.Name = string.Format("DummyUser{0}", m_testRankCount);
			CmdPvpRankUpdate(info, 1);
		}
	}
	
	/// <summary>
	/// Stores the given object by reference and replaces any earlier one.
	/// </summary>
	public void SetPvPRankUpdateData(WelraRel.PvpUserData mMyRank)
	{
		m_nowPvPUpdateInfoData = null;
		m_nowPvPUpdateInfoData = mMyRank;
	}
	#endregion ----

	#region SetTranscendenceRanking()
	/// <summary>
	/// Snapshots the selected character's name, class, type code, level and guardian level into a
	/// new CPartyUserInfo. Update reuses that snapshot for resends, and the update coroutine is
	/// then started by name.
	/// </summary>
	public void SetTranscendenceSoloRankingInfo(int nStage, int playTime)
	{
		m_transcendenceMyData = null;
		m_transcendenceStageGrade = 0;
		m_transcendencePlayTime = 0;
		
		m_checkTranscendenceSoloRankingRankUpdate = false;
		// Turned on here, so Update's 3-second retry clock starts along with the first send.
		m_checkTranscendenceSoloRankingRankUpdateOverTime = true;
		
		EodDataManager dataManager = EodDataManager.Get;
		CharacterInfo characterInfo = dataManager.GetCharacterInfo(dataManager.SelectCharacterID);
		if(characterInfo != null)
		{
			m_transcendenceStageGrade = nStage;
			m_transcendencePlayTime = playTime;

			m_transcendenceMyData = new CPartyUserInfo();
			m_transcendenceMyData.nick = characterInfo.Name;
			m_transcendenceMyData.char_class = (int)characterInfo.ClassType;
			m_transcendenceMyData.char_code = characterInfo.GeneralTypeCode;
			m_transcendenceMyData.lv = (int)characterInfo.Level;
			m_transcendenceMyData.gd_lv = (int)characterInfo.GuardianLevel;
			
			StartCoroutine("StartCroutineTranscendenceSoloRankingUpdate");
		}
	}
	
	/// <summary>
	/// Works like the solo version, but also keeps pPartyUserInfo by reference as the partner
	/// entry. The party update lists this player first and the partner second.
	/// </summary>
	public void SetTranscendencePartyRankingInfo(CPartyUserInfo pPartyUserInfo, int nStage, int playTime)
	{
		m_transcendenceMyData = null;
		m_transcendenceUserData = null;
		m_transcendenceUserData = pPartyUserInfo;
		
		m_transcendenceStageGrade = 0;
		m_transcendencePlayTime = 0;
		
		m_checkTranscendencePartyRankingRankUpdate = false;
		m_checkTranscendencePartyRankingRankUpdateOverTime = true;
		
		EodDataManager dataManager = EodDataManager.Get;
		CharacterInfo characterInfo = dataManager.GetCharacterInfo(dataManager.SelectCharacterID);
		if(characterInfo != null)
		{
			m_transcendenceStageGrade = nStage;
			m_transcendencePlayTime = playTime;
			m_transcendenceMyData = new CPartyUserInfo();
			m_transcendenceMyData.nick = characterInfo.Name;
			m_transcendenceMyData.char_class = (int)characterInfo.ClassType;
			m_transcendenceMyData.char_code = characterInfo.GeneralTypeCode;
			m_transcendenceMyData.lv = (int)characterInfo.Level;
			m_transcendenceMyData.gd_lv = (int)characterInfo.GuardianLevel;
			
			StartCoroutine("StartCroutineTranscendencePartyRankingUpdate");
		}
	}
			
	#endregion ----

	#region SetRankingUserNotice()

	/// <summary>
	/// Returns true when a PvP ranking notice may be sent: when nothing is stored yet, or when the
	/// stored time is at least 3 hours old. Example: saved at 10:00, now 12:59 gives Hours 2 and
	/// false, while now 13:00 gives Hours 3 and true. Any span of a day or more returns true.
	/// </summary>
	public bool CheckPvPRankingUserTime()
	{
		bool value = false;
		string strRegValue = string.Empty;
		strRegValue = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.ePvPRankUserNotice);
	    // The value is stored as year;month;day;hour;minute;second in local time. The index reads
	    // and int.Parse throw if there are fewer than six fields or a field is not a number.
	    if (strRegValue != string.Empty || strRegValue != string.Empty)
		{
			string[] timesInfo = System.Text.RegularExpressions.Regex.Split(strRegValue, ";");
			int year = int.Parse(timesInfo[0]);
			int month = int.Parse(timesInfo[1]);
			int day = int.Parse(timesInfo[2]);
			int hour = int.Parse(timesInfo[3]);
			int min = int.Parse(timesInfo[4]);
			int sec = int.Parse(timesInfo[5]);
			
			// If the clock is behind the stored time by less than a day, Hours is negative and the
			// result is false.
			DateTime nowTime = DateTime.Now;
			DateTime lastTime = new DateTime(year,month,day,hour,min,sec);
			TimeSpan time = nowTime - lastTime;
			if(time.Days == 0)
			{
				if(time.Hours > 2)
				{
					value = true;
				}
				else
				{
					value = false;
				}
			}
			else
			{
				value = true;
			}
		}
		else
		{
			value = true;
		}
		return value;
	}
	
	public void SavePvPRankingUserTime()
	{
		DateTime time = DateTime.Now;
		// Written in the format that CheckPvPRankingUserTime parses back.
		string strRegValue = string.Format("{0};{1};{2};{3};{4};{5}", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
		EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.ePvPRankUserNotice, strRegValue);
	}

	/// <summary>
	/// Same rule as the PvP check but on the transcendence notice key, so each notice type has its
	/// own 3-hour cooldown.
	/// </summary>
	public bool CheckTranscendenceRankingUserTime()
	{
		bool value = false;
		string strRegValue = string.Empty;
		strRegValue = EodRegistManager.Get.LoadReg_String(EodRegistManager.ERegID.eTranscendenceRankUserNotice);
	    if (strRegValue != string.Empty || strRegValue != string.Empty)
		{
			string[] timesInfo = System.Text.RegularExpressions.Regex.Split(strRegValue, ";");
			int year = int.Parse(timesInfo[0]);
			int month = int.Parse(timesInfo[1]);
			int day = int.Parse(timesInfo[2]);
			int hour = int.Parse(timesInfo[3]);
			int min = int.Parse(timesInfo[4]);
			int sec = int.Parse(timesInfo[5]);
			
			DateTime nowTime = DateTime.Now;
			DateTime lastTime = new DateTime(year,month,day,hour,min,sec);
			TimeSpan time = nowTime - lastTime;
			if(time.Days == 0)
			{
				if(time.Hours > 2)
				{
					value = true;
				}
				else
				{
					value = false;
				}
			}
			else
			{
				value = true;
			}
		}
		else
		{
			value = true;
		}
		return value;
	}
	
	public void SaveTranscendenceRankingUserTime()
	{
		DateTime time = DateTime.Now;
		string strRegValue = string.Format("{0};{1};{2};{3};{4};{5}", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
		EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eTranscendenceRankUserNotice, strRegValue);
	}
	
	/// <summary>
	/// Skipped while a tutorial is in progress, or when neither notice type is past its cooldown.
	/// Otherwise both completion flags clear and Update's 10-second timeout starts before the
	/// coroutine.
	/// </summary>
	public void SetRankingUserNotice()
	{
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null )
		{
			return;
		}
		
		if(CheckPvPRankingUserTime() == false && CheckTranscendenceRankingUserTime() == false)
		{
			return;	
		}
		
		m_checkPvPRankingUserNoticeComplete = false;
		m_checkTranscendenceRankingUserNoticeComplete = false;
		m_checkRankingUserNoticeWait = true;
		
		StartCoroutine("StartCoroutineSetRankingUserNotice");
	}
	
	/// <summary>
	/// Runs the two queries one after the other: first the PvP own-rank query, then, 5 seconds
	/// later, the solo transcendence nick query for the character's class. Each step waits until
	/// its Receive method sets the completion flag.
	/// </summary>
	private System.Collections.IEnumerator StartCoroutineSetRankingUserNotice()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(characterInfo != null)
		{
			m_checkPvPRankingUserNoticeComplete = false;
			CmdPvpMyNickRank(eRankUIStateType.ePvPRankingNotice, characterInfo.Name);
			while(m_checkPvPRankingUserNoticeComplete == false)
			{
				yield return false;
			}
		
			//시간차 
			yield return new WaitForSeconds(5);

			m_checkTranscendenceRankingUserNoticeComplete = false;
			EodRankServerManager.Get.CmdTranscendSoloNickRank(eRankUIStateType.eTranscendenceRankingNotice, (int)characterInfo.ClassType, characterInfo.Name);
			while(m_checkTranscendenceRankingUserNoticeComplete == false)
			{
				yield return false;
			}
		
			// After this yield the coroutine resumes and falls through to the reset below, which
			// also turns off Update's timeout. If no character info is found, the reset runs at
			// once.
			yield return true;	
		}
		
		m_checkPvPRankingUserNoticeComplete = false;
		m_checkTranscendenceRankingUserNoticeComplete = false;
		m_checkRankingUserNoticeWait = false;
		m_nowRankingUserNoticeWaitTime = 0.0f;
	}
	
	/// <summary>
	/// The completion flag is set before any check, so the waiting coroutine moves on even when the
	/// rank is null, the cooldown is active or the rank is outside 1 to 20.
	/// </summary>
	public void ReceivePvPRankingUserNotice(eRankUIStateType eRankType, WelraRel.PvpUserData pRank)
	{
		m_checkPvPRankingUserNoticeComplete = true;
		if(pRank != null)
		{
			if(CheckPvPRankingUserTime() == false)
			{
				return;
			}	
			
			if(pRank.nick != string.Empty || pRank.nick != string.Empty)
			{
				// Only ranks 1 to 20 are announced. The cooldown time is saved just before
				// sending, so later results within 3 hours are not announced; the message is
				// nick;rank with notify type 101.
				if(pRank.rank_no >= 1 && pRank.rank_no <= 20)
				{
					SavePvPRankingUserTime();
					string notifyMsg = string.Format("{0};{1}", pRank.nick, pRank.rank_no);
					EodChatServerManager.Get.CmdSendNotifyMsg(-1, notifyMsg, 101, 1, 1, 1, 1, 2, 3, 1); 
				}
			}
		}
	}
	
	public void ReceiveTranscendenceRankingUserNotice(eRankUIStateType eRankType, WelraRel.TranscendUserData mTranscendUserData)
	{
		// Transcendence notices use type 102 under the same rule, except that the name check comes
		// before the cooldown check.
		m_checkTranscendenceRankingUserNoticeComplete = true;
		if(mTranscendUserData != null)
		{
			if(mTranscendUserData.nick != string.Empty || mTranscendUserData.nick != string.Empty)
			{
				if(CheckTranscendenceRankingUserTime() == false)
				{
					return;
				}	
				
				if(mTranscendUserData.rank_no >= 1 && mTranscendUserData.rank_no <= 20)
				{
					SaveTranscendenceRankingUserTime();
					string notifyMsg = string.Format("{0};{1}", mTranscendUserData.nick, mTranscendUserData.rank_no);
					EodChatServerManager.Get.CmdSendNotifyMsg(-1, notifyMsg, 102, 1, 1, 1, 1, 2, 3, 1); 
				}
			}
		}
	}
	
	/// <summary>
	/// Turns a received notify message into a channel chat message with option None and error code
	/// 0, and passes it with the notify type to the chat manager. It is dropped during a tutorial
	/// or when the ranking user notice setting is off.
	/// </summary>
	public void ReceiveCreatRankUserNoticeUI(WelraRel.RP_SC_NOTIFY_MSG pRp)
	{
		if(EodTutorialManager.Get.m_nowProgressTutorialData != null )
		{
			return;
		}
		
		if(EodGameSettings.Get.GetnoticeSettings().rankingUserNotice == false)
		{
			return;
		}
		
		WelraRel.RP_SC_CHANNEL_CHAT message = new WelraRel.RP_SC_CHANNEL_CHAT();
		message.mMsg = pRp.mMsg;
		message.mOpt = "None";
		message.mErrCode = 0;
		EodChatServerManager.Get.ReceiveRankingUserTotalChatting(message, pRp.mType);
	}

	#endregion ----

	#region CmdSetServer()
	public void CmdSetServer()
	{
		// Reads the ranking server entry from EodNetworkManager on each call; the ushort port
		// widens to int.
		string url = EodNetworkManager.Get.RankingServer.url;
		ushort port = EodNetworkManager.Get.RankingServer.port;
		m_rankServerIP = url;
		m_rankServerPort = port;
			
		if(m_rankClient == null)
		{
			m_rankClient = new EodRankNetServer.ExRankClient();
		}
	}
	#endregion -------
	
	#region CmdPing()
	/// <summary>
	/// Copies the stored address into the client before the ping, so CmdSetServer has to run first
	/// to load it.
	/// </summary>
	public void CmdPing()
	{
		m_rankClient.mServerIp = m_rankServerIP;
		m_rankClient.mServerPort = m_rankServerPort;
		m_rankClient.RqPing();
	}
	#endregion -------
	
	#region CmdPvpRank()
	/// <summary>
	/// Builds the loadout sent with a PvP result: equipped avatars, items and guardian stones;
	/// equipped active, passive and guardian skills; every set item effect; and the guild name when
	/// it is non-empty. It is serialized with false, while the solo transcendence update uses true.
	/// </summary>
	private void CmdPvpRankUpdate(CharacterInfo characterInfo, int nResult)
	{
		string nick = characterInfo.Name;
		int avatar = characterInfo.GeneralTypeCode;
		int level = (int)characterInfo.Level;
		int guardian_level = (int)characterInfo.GuardianLevel;
		int win = nResult;
		int lose = 0;
		
		RankUserInvenItemData inven_data = new RankUserInvenItemData();
		if(EodDataManager.Get.m_GuildName != string.Empty || EodDataManager.Get.m_GuildName != string.Empty)
		{
			inven_data.strGuildName = EodDataManager.Get.m_GuildName;
		}
		
		foreach (AvatarInfo iterItem in characterInfo.AvatarRack)
		{
			if (iterItem.IsEquipCheck == true)
				inven_data.AvatarRack.Add(iterItem);
		}
		
		foreach (ItemInfo iterItem in characterInfo.ItemRack) 
		{
			if (iterItem.IsEquipCheck == true)
				inven_data.ItemRack.Add(iterItem);
		}
		
		foreach (ItemInfo iterItem in characterInfo.GuardianStones) 
		{
			if (iterItem.IsEquipCheck == true)
				inven_data.GuardianStones.Add(iterItem);
		}
		
		foreach(SkillInfo iterSkill in characterInfo.ActiveSkillRack) 
		{
			if(iterSkill.IsEquip == true)
				inven_data.ActiveSkillRack.Add(iterSkill);
		}
		
		foreach(SkillInfo iterSkill in characterInfo.PassiveSkillRack) 
		{
			if(iterSkill.IsEquip == true)
				inven_data.PassiveSkillRack.Add(iterSkill);
		}
		
		foreach(SkillInfo iterSkill in characterInfo.GuardianSkillRack) 
		{
			if(iterSkill.IsEquip == true)
				inven_data.GuardianSkillRack.Add(iterSkill);
		}
		
		foreach(OptionData iterAttr in characterInfo.SetItemEffectRack)
		{
			inven_data.SetItemEffectRack.Add(iterAttr);
		}
		
		byte[] bData = EodNetworkManager.Get.Serialize(inven_data, false);
		
		m_rankClient.RqPvpRankUpdate(nick, avatar, level, guardian_level, win, lose, bData);
	}
	
	public void CmdPvpNickRank(eRankUIStateType eRankUIType, string nick)
	{
		m_eRankUIStateType = eRankUIType;
		m_rankClient.RqPvpNickRank(nick);
	}
	
	public void CmdPvpRangeRank(eRankUIStateType eRankUIType, int nStartRange, int nEndRange)
	{
		m_eRankUIStateType = eRankUIType;
		m_rankClient.RqPvpRangeRank(nStartRange, nEndRange);
	}
	
	/// <summary>
	/// Copies the nick list into a LinkedList in the same order, the form RqPvpFriendRank takes.
	/// </summary>
	public void CmdPvpFriendRank(eRankUIStateType eRankUIType, List<string> args)
	{
		m_eRankUIStateType = eRankUIType;
		LinkedList<string> nickList = new LinkedList<string>();
		foreach (string nick in args)
		{
			nickList.AddLast(nick);
		}
		
		m_rankClient.RqPvpFriendRank(nickList);
	}
	
	public void CmdPvpLastWeekRank(string nick)
	{
		m_rankClient.RqPvpLastWeekRank(nick);
	}
	
	public void CmdPvpMyNickRank(eRankUIStateType eRankUIType, string nick)
	{
		m_eRankUIStateType = eRankUIType;
		m_rankClient.RqPvpMyNickRank(nick);
	}
	#endregion ------
	
	#region Transcendence Ranking
	/// <summary>
	/// Sends a solo update with mode value 1000 and hero altar level 0. Stage, play time and the
	/// character fields come from the arguments, while the loadout is rebuilt from the selected
	/// character at send time; if no character info is found, the loadout data stays null.
	/// </summary>
	private void CmdTranscendSoloRankUpdate(int stageStep, int playTime, CPartyUserInfo pUserData)
	{
		int nStage = stageStep;
		int playTimeValue = playTime;
		int nHellMode = 1000; //솔로하드모드
		string nick = pUserData.nick;
		int char_class = pUserData.char_class;
		int char_code = pUserData.char_code;
		int lv = pUserData.lv;
		int gd_lv = pUserData.gd_lv;
		int heroAltarLevel = 0; //영웅의 제단은 제한적으로 인해 0
		byte[] bData = null;
		
		RankUserInvenItemData inven_data = new RankUserInvenItemData();
		if(EodDataManager.Get.m_GuildName != string.Empty || EodDataManager.Get.m_GuildName != string.Empty)
		{
			inven_data.strGuildName = EodDataManager.Get.m_GuildName;
		}
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(characterInfo !=  null)
		{
			foreach (AvatarInfo iterItem in characterInfo.AvatarRack)
			{
				if (iterItem.IsEquipCheck == true)
					inven_data.AvatarRack.Add(iterItem);
			}
			
			foreach (ItemInfo iterItem in characterInfo.ItemRack) 
			{
				if (iterItem.IsEquipCheck == true)
					inven_data.ItemRack.Add(iterItem);
			}
			
			foreach (ItemInfo iterItem in characterInfo.GuardianStones) 
			{
				if (iterItem.IsEquipCheck == true)
					inven_data.GuardianStones.Add(iterItem);
			}
			
			foreach(SkillInfo iterSkill in characterInfo.ActiveSkillRack) 
			{
				if(iterSkill.IsEquip == true)
					inven_data.ActiveSkillRack.Add(iterSkill);
			}
			
			foreach(SkillInfo iterSkill in characterInfo.PassiveSkillRack) 
			{
				if(iterSkill.IsEquip == true)
					inven_data.PassiveSkillRack.Add(iterSkill);
			}
			
			foreach(SkillInfo iterSkill in characterInfo.GuardianSkillRack) 
			{
				if(iterSkill.IsEquip == true)
					inven_data.GuardianSkillRack.Add(iterSkill);
			}
			
			foreach(OptionData iterAttr in characterInfo.SetItemEffectRack)
			{
				inven_data.SetItemEffectRack.Add(iterAttr);
			}
			
			bData = EodNetworkManager.Get.Serialize(inven_data, true);
		}
		
		m_rankClient.RqTranscendSoloRankUpdate(nStage, playTimeValue, nHellMode, char_class, nick, char_code, lv, gd_lv, heroAltarLevel, bData);
	}
	
	public void CmdTranscendSoloNickRank(eRankUIStateType eRankUIType, int classType, string strNickName)
	{
		m_eRankUIStateType = eRankUIType;
		m_rankClient.RqTranscendSoloNickRank(classType, strNickName);
	}
	
	public void CmdTranscendSoloRangeRank(eRankUIStateType eRankUIType, int nStartRange, int nEndRange, int classType, string strNickName)
	{
		m_eRankUIStateType = eRankUIType;
		m_rankClient.RqTranscendSoloRangeRank(nStartRange, nEndRange, classType, strNickName);
	}
	
	/// <summary>
	/// Sends two party entries in order, this player then the partner. Each carries nick, type
	/// code, level and guardian level, with no class and no loadout data.
	/// </summary>
	public void CmdTranscendPartyRankUpdate(int partyStep, int playTime, int gameKey, CPartyUserInfo MyInfo, CPartyUserInfo UserInfo)
	{
		int nStage = partyStep;
		int nPlayTime = playTime;
		int nGameKey = gameKey;
		
		WelraRel.RqTranscendPartyUserData pMyUser = new WelraRel.RqTranscendPartyUserData();
		pMyUser.nick = MyInfo.nick;
		pMyUser.char_code = MyInfo.char_code;
		pMyUser.lv = MyInfo.lv;
		pMyUser.gd_lv = MyInfo.gd_lv;
		pMyUser.inven_data = null;

		WelraRel.RqTranscendPartyUserData pUser = new WelraRel.RqTranscendPartyUserData();
		pUser.nick = UserInfo.nick;
		pUser.char_code = UserInfo.char_code;
		pUser.lv = UserInfo.lv;
		pUser.gd_lv = UserInfo.gd_lv;
		pUser.inven_data = null;
		
		LinkedList<WelraRel.RqTranscendPartyUserData> partyDatas = new LinkedList<WelraRel.RqTranscendPartyUserData>();
		partyDatas.AddLast(pMyUser);
		partyDatas.AddLast(pUser);

		m_rankClient.RqTranscendPartyRankUpdate(nStage, nPlayTime, nGameKey, partyDatas);
	}
	
	/// <summary>
	/// Reads args[1] and args[2], skipping args[0], and joins them as "A and B" for the query; args
	/// needs at least three elements.
	/// </summary>
	public void CmdTranscendPartyNickeRank(string[] args)
	{
		int index = 1;
		string nick1 = args[index++];
		string nick2 = args[index++];
		
		string fullNick = nick1 + " and " + nick2;
		
		m_rankClient.RqTranscendPartyNickRank(fullNick);
	}
	
	/// <summary>
	/// The client call takes the range first and the nick last.
	/// </summary>
	public void CmdTranscendPartyRangeRank(string strNick, int nStartRange, int nEndRange)
	{		
		m_rankClient.RqTranscendPartyRangeRank(nStartRange, nEndRange, strNick);
	}
	#endregion ------
			
	#region SamplesE
	/// <summary>
	/// Parses args from index 1 as id, serial, account id, nick, level and a UTF-8 string; Convert
	/// throws on fields that are not numbers.
	/// </summary>
	private void CmdSetUserInfo(string[] args)
	{
		if (m_rankClient == null)
		{
			m_rankClient = new EodRankNetServer.ExRankClient();
		}

		int index = 1;
		string id = args[index++];
		int serial = Convert.ToInt32(args[index++]);
		long account_id = Convert.ToInt64(args[index++]);
		string nick = args[index++];
		int level = Convert.ToInt32(args[index++]);
		byte[] bData = System.Text.Encoding.UTF8.GetBytes(args[index++]);
	}
	
	/// <summary>
	/// Reads the ip from args[1] and the port from args[2], and stores them as the current address
	/// before Begin.
	/// </summary>
	private void CmdConnectServer(string[] args)
	{
		int index = 1;
		string ip = args[index++];
		int port = Convert.ToInt32(args[index++]);
		
		m_rankServerIP = ip;
		m_rankServerPort = port;
		m_rankClient.Begin(ip,port);
	}

	/// <summary>
	/// args is not read.
	/// </summary>
	private void CmdDisconnectServer(string[] args)
	{
		m_rankClient.End();
	}
	#endregion ---
	
	#region Occupation Record
	public void CmdOccupationRecord(string strUserName)
	{
		m_rankClient.RqOccupationRecord(strUserName);
	}
	#endregion ----
	
	#region OutStateRankServer()
	/// <summary>
	/// Resets state through Initialize, then ends and drops the client; CmdSetServer creates a new
	/// one before the next use.
	/// </summary>
	public void OutStateRankServer()
	{
		Initialize();
		
		if(m_rankClient != null)
		{
			m_rankClient.End();
			m_rankClient = null;
		}
	}
	#endregion -----
	
	#region private template singleton
	/// <summary>
	/// Returns whichever instance EodGameManager holds; the class does not register itself.
	/// </summary>
	public static EodRankServerManager Get
	{
		get
		{
			return EodGameManager.Get.RankServerManager;
		}
	}
	#endregion
	
	#region TestRank
	/// <summary>
	/// Test flags and counters read by Update; each batch turns its own flag off once it reaches
	/// its count.
	/// </summary>
	public bool m_tesMakeTranscendenceRank = false;
	public bool m_tesMakePvPRank = false;
	public float m_testTime = 0.0f;
	public int m_testRankCount = 0;
	public bool m_checkTestAutoUpgrade = false;
	#endregion ---
}
