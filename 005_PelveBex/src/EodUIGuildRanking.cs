/*
 * Shows the guild ranking tab of the ranking window. SetGuildRanking fills in the player's guild
 * name and level rank from EodDataManager.guildInfo, then requests the level ranking; the two tab
 * toggles request either the level ranking or the guild war ranking. Each request shows a waiting
 * UI and fills the auth number, character id and page in its OnTransfer callback. On success it
 * stores myGuildRank back into guildInfo, refreshes the my-rank label and rebuilds the slot list
 * from rankDatas. A rebuild destroys the old slots, creates one slot per GuildRank under the
 * table, and returns the scroll panel to the spot recorded in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Result;

public sealed class EodUIGuildRanking : MonoBehaviour
{
	public EodUIRankingInfoWindow m_mainParent;

	public UILabel labelMyGuildName;
	public UILabel labelMyGuildRanking;

	public UITable tableGuildSlots;

	public UIPanel panelGuildSlots;
	
	/// <summary>
	/// The slots currently shown. This component creates them and destroys them on every rebuild.
	/// </summary>
	private List<EodUIGuildRankingSlot> rankingSlots = new List<EodUIGuildRankingSlot>();

	// 각 탭 누르면 넣을 변수
	public UIToggle m_totalRankingTab;
	public UIToggle m_GuildWarRankingTab;

	// 랭킹 조회하고 해당 값을 넣어준다.
	private int guildRankPage;

	/// <summary>
	/// Each request replaces the stored handler and sets its callbacks again.
	/// </summary>
	private GetGuildRankByGuildLevelEvent		getGuildRankByGuildLevelEvent;
	private GetGuildRankByGuildWarEvent			getGuildRankByGuildWarEvent;

	/// <summary>
	/// Recorded in Awake, before any scrolling, so InitPanelPosition can bring the list back to its
	/// starting view.
	/// </summary>
	private Vector2		panelResetPosition;
	private Vector2		panelResetOffset;

	void Awake()
	{
		panelResetPosition = panelGuildSlots.transform.localPosition;
		panelResetOffset = panelGuildSlots.clipOffset;
	}

	public void SetGuildRanking(EodUIRankingInfoWindow parent)
	{
		m_mainParent = parent;

		SetMyGuildName();
		SetMyGuildRanking();
		
		SendNetworkEventGetGuildRankByGuildLevel();
	}

	/// <summary>
	/// 클릭시 호출됨
	/// </summary>
	public void ClickTotalRankingTap()
	{
		// Returns while the toggle is off, so only the tab being turned on sends a request.
		if (false == m_totalRankingTab.value)
			return;

		SendNetworkEventGetGuildRankByGuildLevel();
	}

	/// <summary>
	/// 클릭시 호출됨
	/// </summary>
	public void ClickGuildWarTap()
	{
		if (false == m_GuildWarRankingTab.value)
			return;

		SendNetworkEventGetGuildRankByGuildWar();
	}

	#region value change
	private void SetMyGuildName()
	{
		// Shows "-" when the player has no guild membership.
		labelMyGuildName.text = EodDataManager.Get.guildInfo.IsMembership ?
			EodDataManager.Get.guildInfo.data.name : "-";
	}

	private void SetMyGuildRanking()
	{
		// A rank of 0 or below, or no membership, shows "-"; a rank of 5 shows "5위".
		if (EodDataManager.Get.guildInfo.IsMembership &&
			0 < EodDataManager.Get.guildInfo.rankByGuildLevel)
		{
			labelMyGuildRanking.text = string.Format("{0}위"
				, EodDataManager.Get.guildInfo.rankByGuildLevel);
		}
		else
		{
			labelMyGuildRanking.text = "-";
		}
	}

	/// <summary>
	/// Writes the same label as SetMyGuildRanking, so the last response to arrive decides what it
	/// shows.
	/// </summary>
	private void SetMyGuildWarRanking()
	{
		if (EodDataManager.Get.guildInfo.IsMembership &&
			0 < EodDataManager.Get.guildInfo.rankByGuildWar)
		{
			labelMyGuildRanking.text = string.Format("{0}위"
				, EodDataManager.Get.guildInfo.rankByGuildWar);
		}
		else
		{
			labelMyGuildRanking.text = "-";
		}
	}

	private void CreateGuildRankingSlot(GuildRank[] rankDatas)
	{
		//중복해서 게임오브젝트 가져가지 않게 예전꺼 다 날림
		foreach (EodUIGuildRankingSlot slot in rankingSlots)
		{
			// DestroyImmediate removes the old rows now rather than at the end of the frame, so
			// they are gone before new rows are added under the same table. The null checks skip
			// rows that were already destroyed.
			if (slot != null && slot.gameObject != null)
				GameObject.DestroyImmediate(slot.gameObject);
		}

		rankingSlots.Clear();

		// A null list leaves the table empty, since the old slots are already cleared.
		if (null == rankDatas)
			return;
		
		// If the row prefab can't be loaded, the list stays empty.
		GameObject prefab = EodUIManager.Get.CreateSubUI("GuildRankingSlot");
		if (prefab == null)
			return;

		foreach (GuildRank rankData in rankDatas)
		{
			GameObject go = NGUITools.AddChild(tableGuildSlots.gameObject, prefab);
			EodUIGuildRankingSlot slot = go.GetComponent<EodUIGuildRankingSlot>();
			// Whether a row shows war points depends on the war tab's state at the moment the list
			// is built.
			slot.SetGuildRankingSlot(this, rankData, m_GuildWarRankingTab.value);
			rankingSlots.Add(slot);
		}

		// Asks the UITable to lay out its new children.
		tableGuildSlots.repositionNow = true;

		InitPanelPosition();
	}

	/// <summary>
	/// 스크롤뷰 리셋
	/// </summary>
	private void InitPanelPosition()
	{
		panelGuildSlots.transform.localPosition = panelResetPosition;
		panelGuildSlots.clipOffset = panelResetOffset;

		// 스폴 패널을 가지고 있다면 스프링 효과 끄기
		SpringPanel spPanel = panelGuildSlots.GetComponent<SpringPanel>();
		if (spPanel != null)
			spPanel.enabled = false;
	}
	#endregion

	#region network event

	private void SendNetworkEventGetGuildRankByGuildLevel()
	{
		// The waiting UI stays up until the matching OnComplete removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		// The callbacks must be assigned before Transfer so the request and response go through
		// this component.
		getGuildRankByGuildLevelEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildRankByGuildLevelEvent>(eProtocolCode.GetGuildRankByGuildLevel);
		getGuildRankByGuildLevelEvent.OnTransfer = OnTransferGetGuildRankByGuildLevel;
		getGuildRankByGuildLevelEvent.OnComplete = OnCompleteGetGuildRankByGuildLevel;
		getGuildRankByGuildLevelEvent.Transfer();
	}
	private void OnTransferGetGuildRankByGuildLevel(GetGuildRankByGuildLevel.Request request)
	{
		CAutoLoginAccount tempAutoLoginAccount = new CAutoLoginAccount();
		// The auth number is parsed from the stored auto-login string, and ulong.Parse throws if
		// that string is not numeric. If the registry load fails or no character is selected, the
		// request is left without those fields and an assert fires.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAutoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(tempAutoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.rankPage = guildRankPage;
			}
			else
			{
				UnityEngine.Debug.Assert(false, "선택된 캐릭터 데이타가 NULL 입니다.");
			}
		}
		else
		{
			UnityEngine.Debug.Assert(false, "인증 정보가 없음");
		}
	}

	private void OnCompleteGetGuildRankByGuildLevel(int result, GetGuildRankByGuildLevel.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			// Result 0 is success. Other results that Common.IsValid accepts are ignored here, and
			// any others are logged as unknown.
			case 0:
				if (null != response)
				{
					StringBuilder sb = new StringBuilder();
					if (response.rankDatas != null)
					{
						foreach (GuildRank rankData in response.rankDatas)
						{
							sb.AppendLine("guild.guildId : " + rankData.guild.guildId);
						}
					}

					// Stored before SetMyGuildRanking runs, because that method reads the rank
					// from guildInfo.
					EodDataManager.Get.guildInfo.rankByGuildLevel = response.myGuildRank;

					SetMyGuildRanking();

					CreateGuildRankingSlot(response.rankDatas);
				}
				else
				{
					UnityEngine.Debug.Assert(false, "ErrorCode. response is null.");
				}
				break;

			default:
				if (Common.IsValid(result))
				{
				}
				else
				{
					Debug.LogError("UnKnown Status Code. result : " + result);
				}
				break;
		}
	}
	#endregion

	#region network event GuildWarPoint
	private void SendNetworkEventGetGuildRankByGuildWar()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		getGuildRankByGuildWarEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildRankByGuildWarEvent>(eProtocolCode.GetGuildRankByGuildWarPoint);
		getGuildRankByGuildWarEvent.OnTransfer = OnTransferGetGuildRankByGuildWar;
		getGuildRankByGuildWarEvent.OnComplete = OnCompleteGetGuildRankByGuildWar;
		getGuildRankByGuildWarEvent.Transfer();
	}

	private void OnTransferGetGuildRankByGuildWar(GetGuildRankByGuildWarPoint.Request request)
	{
		CAutoLoginAccount tempAutoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tempAutoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(tempAutoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.rankPage = guildRankPage;
			}
			else
			{
				UnityEngine.Debug.Assert(false, "선택된 캐릭터 데이타가 NULL 입니다.");
			}
		}
		else
		{
			UnityEngine.Debug.Assert(false, "인증 정보가 없음");
		}
	}

	private void OnCompleteGetGuildRankByGuildWar(int result, GetGuildRankByGuildWarPoint.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case 0:
				if (null != response)
				{
					StringBuilder sb = new StringBuilder();
					if (response.rankDatas != null)
					{
						foreach (GuildRank rankData in response.rankDatas)
						{
							sb.AppendLine("guild.guildId : " + rankData.guild.guildId);
						}
					}

					// Stored before SetMyGuildWarRanking runs, because that method reads the rank
					// from guildInfo.
					EodDataManager.Get.guildInfo.rankByGuildWar = response.myGuildRank;

					SetMyGuildWarRanking();

					CreateGuildRankingSlot(response.rankDatas);
				}
				else
				{
					UnityEngine.Debug.Assert(false, "ErrorCode. response is null.");
				}
				break;

			default:
				if (Common.IsValid(result))
				{
				}
				else
				{
					Debug.LogError("UnKnown Status Code. result : " + result);
				}
				break;
		}
	}
	#endregion
}
