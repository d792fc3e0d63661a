/*
 * Runs the guild war window: it loads the player's guild war squad and standing from the server,
 * lets the player edit offence and defence decks, browse season and contribution rewards, request
 * a match, claim the weekly personal reward and enter the battle scene. Opening the window calls
 * Initialize, and on the first open that sends the party squad request, whose reply fills
 * partyResponse and builds the member list, deck slots and score labels. Starting a battle needs a
 * match first: the match reply is cached in matchGuildResponse, and SendStartGuildBattle then uses
 * it with the chosen opponent. The enter reply turns the server's member and enemy data into
 * CharacterInfo objects for the shared data manager before loading the in-game scene. Each request
 * follows the same pattern: show the waiting UI, fill the request in an OnTransfer callback, then
 * remove the waiting UI and handle the result in OnComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Result;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Action = System.Action;
using GuardianStone = PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone;

public sealed class EodUIGuildBattleWindow : EodUIBase
{
	/// <summary>
	/// Which reward list the reward panel shows. None means no list has been built yet.
	/// </summary>
	private enum RewardViewType
	{
		None,
		Season,
		Contribute
	}

	/// <summary>
	/// Reply to the party squad request. It is assigned only in OnCompleteGetGuildWarPartySquad, so
	/// every member that reads it needs that request to have succeeded first.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Game.GetStageGuildWarAsyncPartySquad.Response partyResponse { get; private set; }

	/// <summary>
	/// Cached match reply. While it is set, the start button reopens the match window instead of
	/// asking the server again, and SendStartGuildBattle reads the matched guild from it.
	/// </summary>
	public PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Response matchGuildResponse { get; private set; }

	public UITable tableGuildMember;

	public UITable rankingRewardUITable;

	public UITable tableDeckMemeber;

	public UILabel RemainBattleCount;

	public GameObject ObjectRankingRewardParent;

	public GameObject GuildBattleInfoWindow;

	public EodUIGuildBattleWindowReady BattleWindowReady;

	public EodUIGuildBattleMatchWindow BattleMatchWindow;

	public UILabel labelGuildRank;

	public UILabel labelGuildPoint;

	public UILabel labelMyPoint;

	public UILabel labelLeftGuildTime;

	public UISlider sliderLeftGuildTime;

	public EodUIButtonExtension buttonGuildBattleInfo;

	public EodUIButtonExtension buttonOffenceTeamDeck;

	public EodUIButtonExtension buttonDefenceTeamDeck;

	public EodUIButtonExtension buttonStartBattle;

	public EodUIButtonExtension buttonGetGuildReward;

	public EodUIButtonExtension buttonGetPersonalReward;

	public EodUIButtonExtension buttonSetGuildReward;

	public EodUIButtonExtension buttonSetPersonalReward;

	public EodUIButtonExtension[] DeckNumberButton;

	public GameObject RetryObject;

	private Guild guildData;

	/// <summary>
	/// Chooses between the GuildWar and GuildWar4vs4 in-game modes when the battle scene loads.
	/// </summary>
	private bool m_is4Vs4;

	private EnterStageGuildWarEvent enterStageGuildWarEvent;

	private GetStageGuildWarPartySquadEvent getStageGuildWarPartySquadEvent;

	private MatchStageGuildWarEvent matchStageGuildWarEvent;

	private RewardStageGuildWarEvent rewardStageGuildWarEvent;

	/// <summary>
	/// Copy of the cached guild's members, used to look up the local player and deck members by
	/// user ID.
	/// </summary>
	private List<PlayerCache> GuildMembers = new List<PlayerCache>();

	/// <summary>
	/// One slot per deck position. Besides holding the slots, a non-empty list tells Initialize
	/// that the squad data has already been loaded.
	/// </summary>
	private List<EodUIGuildBattleWindowReadyDeckSlot> DeckSlot = new List<EodUIGuildBattleWindowReadyDeckSlot>();

	private List<EodUIGuildMembershipSlot> slotList = new List<EodUIGuildMembershipSlot>();

	private List<EodUIGuildRankingRewardSlot> guildRankingRewardSlotList = new List<EodUIGuildRankingRewardSlot>();

	/// <summary>
	/// Remembered across hides of the reward panel, so reopening it keeps the last tab without
	/// rebuilding.
	/// </summary>
	private RewardViewType rewardViewType;

	/// <summary>
	/// The weekday on which the server's calculation window falls and toward which the time-left
	/// countdown runs.
	/// </summary>
	private readonly DayOfWeek GUILD_WAR_NOT_ABLE_WEEK = DayOfWeek.Monday;

	/// <summary>
	/// Drops the references to the guild data and the member slot list when the object is
	/// destroyed.
	/// </summary>
	private void OnDestroy()
	{
		guildData = null;
		slotList = null;
	}

	/// <summary>
	/// Each time the window is shown it resets through Initialize. Hiding does nothing more than
	/// the base class.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Resets the sub-panels to the info view and reloads guild data from the shared cache. The
	/// squad request is sent only while DeckSlot is empty, which in practice means the first open;
	/// later opens reuse the slots already built.
	/// </summary>
	private void Initialize()
	{
		labelLeftGuildTime.text = string.Empty;
		GuildBattleReadyVisible(false);
		GuildRewardVisible(false);
		BattleMatchWindow.SetVisible(false);
		BattleMatchWindow.Initialize();
		guildData = EodDataManager.Get.guildInfo.data;
		GuildMembers = new List<PlayerCache>(guildData.members);
		BattleWindowReady.SetGuildData(guildData);
		if (DeckSlot.Count <= 0)
		{
			// The start and personal reward buttons stay off until the squad reply arrives and
			// SetBattleInformaition decides their state.
			buttonStartBattle.Active(false);
			buttonGetPersonalReward.Active(false);
			BattleWindowReady.InitDeckInfo();
			SendGetGuildDeck();
		}
		EodUIGuild eodUIGuild = (EodUIGuild)EodUIManager.Get.GetUIUnit("Guild");
		// The retry object is shown only when no "Guild" UI unit exists.
		RetryObject.SetActive(eodUIGuild == null);
	}

	/// <summary>
	/// Builds MAX_DECK_MEMBER_COUNT deck slots once, at 0.55 scale, under the deck table. Later
	/// calls return at once, so the slot count is fixed after the first build.
	/// </summary>
	private void CreateDeckSlots()
	{
		if (0 < DeckSlot.Count)
		{
			return;
		}
		GameObject eodUIGuildBattleWindowReadyDeckSlot = EodUIManager.Get.CreateSubUI("GuildBattleWindowReadyDeckSlot");
		for (int i = 0; i < BattleWindowReady.MAX_DECK_MEMBER_COUNT; i++)
		{
			GameObject gameObject = NGUITools.AddChild(tableDeckMemeber.gameObject, eodUIGuildBattleWindowReadyDeckSlot);
			gameObject.transform.localScale = Vector3.one * 0.55f;
			EodUIGuildBattleWindowReadyDeckSlot component = gameObject.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			component.Initialize(i);
			DeckSlot.Add(component);
		}
		tableDeckMemeber.Reposition();
	}

	/// <summary>
	/// Rebuilds the member list sorted by contribution points, highest first. The server list does
	/// not supply the local player's entry here, so one is put together from the cached member
	/// whose userId matches PlayerID and from partyResponse.myGuildWarContributionPoint. Old slots
	/// are destroyed immediately so the table reposition below does not count them. If the slot
	/// prefab cannot be created, the old list stays as it is.
	/// </summary>
	private void CreateGuildMemberSlot(GuildMember[] guildMemberDatas)
	{
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildBattleMemberSlot");
		if (null == gameObject)
		{
			return;
		}
		foreach (EodUIGuildMembershipSlot slot in slotList)
		{
			UnityEngine.Object.DestroyImmediate(slot.gameObject);
		}
		slotList.Clear();
		List<GuildMember> list = new List<GuildMember>(guildMemberDatas);
		GuildMember guildMember = new GuildMember();
		guildMember.player = GuildMembers.Find((PlayerCache i) => i.userId == EodDataManager.Get.PlayerID);
		guildMember.contributionPoint = partyResponse.myGuildWarContributionPoint;
		list.Add(guildMember);
		// Descending order: for example, points 30, 120 and 75 end up as 120, 75, 30.
		list.Sort((GuildMember i, GuildMember j) => (int)(j.contributionPoint - i.contributionPoint));
		foreach (GuildMember item in list)
		{
			GameObject slotObject = NGUITools.AddChild(tableGuildMember.gameObject, gameObject);
			EodUIGuildMembershipSlot component = slotObject.GetComponent<EodUIGuildMembershipSlot>();
			component.SetEodUIGuildMembershipSlot(item.player, true);
			component.SetContributePoint(item.contributionPoint);
			slotList.Add(component);
		}
		tableGuildMember.Reposition();
	}

	/// <summary>
	/// Marks deck deckId as selected by turning its own button off and every other deck button on,
	/// then fills the slots from that deck.
	/// </summary>
	public void ChangeDeckNumber(int deckId)
	{
		for (int i = 0; i < DeckNumberButton.Length; i++)
		{
			DeckNumberButton[i].Active(i != deckId);
		}
		SetDeckSlots(deckId);
	}

	/// <summary>
	/// Fills the deck slots from BattleWindowReady.TotalDecks[deckId]. The deck must not be longer
	/// than DeckSlot, because each entry indexes the slot with the same position.
	/// </summary>
	private void SetDeckSlots(int deckId)
	{
		List<ulong> nowDeck = BattleWindowReady.TotalDecks[deckId];
		for (int i = 0; i < nowDeck.Count; i++)
		{
			// Position 0 always shows the local player, whatever ID the deck stores there.
			if (i == 0)
			{
				PlayerCache playerCache = GuildMembers.Find((PlayerCache member) => member.userId == EodDataManager.Get.PlayerID);
				DeckSlot[i].InitInformation(playerCache);
			}
			else if (nowDeck.Count <= i)
			{
				DeckSlot[i].InitInformation((PlayerCache)null);
			}
			else
			{
				// A deck ID that matches no cached member gives null to the slot.
				PlayerCache playerCache2 = GuildMembers.Find((PlayerCache data) => data.userId == nowDeck[i]);
				DeckSlot[i].InitInformation(playerCache2);
			}
		}
	}

	/// <summary>
	/// Copies the squad reply into the shared guild info and fills the rank, point, remaining count
	/// and time labels.
	/// </summary>
	private void SetBattleInformaition()
	{
		// A missing record is replaced by one with zero war points, so the point label and the
		// shared guildWarRecord are never null.
		if (partyResponse.guildWarRecord == null)
		{
			partyResponse.guildWarRecord = new GuildWarRecord();
			partyResponse.guildWarRecord.warPoint = 0uL;
		}
		EodDataManager.Get.guildInfo.guildWarRemainGame = partyResponse.remainCount;
		EodDataManager.Get.guildInfo.guildWarRecord = partyResponse.guildWarRecord;
		EodDataManager.Get.guildInfo.guildWarContribute = partyResponse.myGuildWarContributionPoint;
		EodDataManager.Get.guildInfo.rankByGuildWar = partyResponse.rankByGuildWar;
		RemainBattleCount.text = partyResponse.remainCount.ToString();
		buttonStartBattle.Active(true);
		// A rank of zero or below is shown as "-".
		string text = ((partyResponse.rankByGuildWar <= 0) ? "-" : partyResponse.rankByGuildWar.ToString());
		labelGuildRank.text = $"{text}\uc704";
		labelGuildPoint.text = $"{partyResponse.guildWarRecord.warPoint}점";
		labelMyPoint.text = $"{partyResponse.myGuildWarContributionPoint}점";
		SetGuildWarLeftTime();
		// The personal reward button is shown only when last week's reward exists and the server
		// calculation window is not open.
		buttonGetPersonalReward.Active(partyResponse.isExistLastWeekReward && !IsServerCalculateHour());
	}

	/// <summary>
	/// Writes the time left until the next GUILD_WAR_NOT_ABLE_WEEK day at the hour from default
	/// value 1014024. During the calculation window it shows fixed text instead. The label shows
	/// days and hours if at least a day is left, hours if at least an hour is left, and otherwise a
	/// text with no numbers.
	/// </summary>
	private void SetGuildWarLeftTime()
	{
		string empty = string.Empty;
		if (IsServerCalculateHour())
		{
			empty = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
		}
		else
		{
			DateTime serverdateTime = EodGameManager.Get.ServerdateTime;
			int num = (int)EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014024).value;
			// Sunday counts as 7 instead of 0, so the weekdays run Monday 1 to Sunday 7.
			int weekday = ((serverdateTime.DayOfWeek != DayOfWeek.Sunday) ? ((int)serverdateTime.DayOfWeek) : 7);
			// With Monday as 1 this is 8 - weekday. Wednesday (3) gives 5 days and Sunday (7)
			// gives 1 day. Monday itself gives 7, so the target is always a later date, never
			// today.
			int daysLeft = 7 + (int)GUILD_WAR_NOT_ABLE_WEEK - weekday;
			DateTime dateTime = serverdateTime.AddDays(daysLeft);
			// Keeps the target date and sets the time to the table hour. For example, if that hour
			// were 4, Wednesday 10:00 would give the next Monday 04:00, which is 4 days and 18
			// hours away.
			dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, num, 0, 0);
			TimeSpan timeSpan = dateTime - serverdateTime;
			if (0 < timeSpan.Days)
			{
				empty = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72097), timeSpan.Days, timeSpan.Hours);
			}
			else if (0 < timeSpan.Hours)
			{
				empty = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72098), timeSpan.Hours);
			}
			else
			{
				empty = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72099));
			}
		}
		labelLeftGuildTime.text = empty;
	}

	/// <summary>
	/// A battle can start only while partyResponse reports remaining games and the calculation
	/// window is closed.
	/// </summary>
	public bool IsCanStartGuildWar()
	{
		return 0 < partyResponse.remainCount && !IsServerCalculateHour();
	}

	/// <summary>
	/// True only on GUILD_WAR_NOT_ABLE_WEEK when the server hour is at least the value of 1014024
	/// and below the value of 1014025. The start is inclusive and the end is exclusive, and the
	/// values are compared with whole hours.
	/// </summary>
	public bool IsServerCalculateHour()
	{
		DateTime serverdateTime = EodGameManager.Get.ServerdateTime;
		if (serverdateTime.DayOfWeek != GUILD_WAR_NOT_ABLE_WEEK)
		{
			return false;
		}
		int num = (int)EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014024).value;
		int endHour = (int)EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014025).value;
		return num <= serverdateTime.Hour && serverdateTime.Hour < endHour;
	}

	/// <summary>
	/// Returns from deck editing to the info view.
	/// </summary>
	public void OnClickGuildBattleInfo()
	{
		GuildBattleReadyVisible(false);
	}

	public void OnClickOffenceDeckEdit()
	{
		GuildBattleReadyVisible(true);
	}

	/// <summary>
	/// Deck index 1 is the defence deck. The offence handler uses the default, 0.
	/// </summary>
	public void OnClickDefenceDeckEdit()
	{
		GuildBattleReadyVisible(true, 1);
	}

	public void OnClickGuildRankReward()
	{
		GuildRewardVisible(true);
	}

	public void OnClickGuildReward()
	{
	}

	public void OnClickPersonalReward()
	{
		// Taps are ignored while two or more touches are down. The other click handlers use the
		// same guard.
		if (1 >= Input.touchCount)
		{
			if (IsServerCalculateHour())
			{
				string textByCurrentLanguage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, textByCurrentLanguage);
			}
			else
			{
				SendRewardStageGuildWarEvent();
			}
		}
	}

	/// <summary>
	/// Used as the OK callback of error messages. It leaves the current UI state.
	/// </summary>
	public void OnClickBuildRankClose()
	{
		EodStateManager.Get.OutState();
	}

	public void OnClickChangeDeck1()
	{
		if (1 >= Input.touchCount)
		{
			ChangeDeckNumber(0);
		}
	}

	public void OnClickChangeDeck2()
	{
		if (1 >= Input.touchCount)
		{
			ChangeDeckNumber(1);
		}
	}

	public void OnClickChangeDeck3()
	{
		if (1 >= Input.touchCount)
		{
			ChangeDeckNumber(2);
		}
	}

	/// <summary>
	/// Three outcomes: a refusal message, reopening a cached match, or a new match request.
	/// </summary>
	public void OnClickStartBattle()
	{
		if (1 >= Input.touchCount)
		{
			if (!IsCanStartGuildWar())
			{
				// Text 72094 is used while the calculation window is open. Otherwise the refusal
				// can only come from remainCount being zero or less, and text 72093 is used.
				string textByCurrentLanguage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((!IsServerCalculateHour()) ? 72093 : 72094);
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, textByCurrentLanguage);
			}
			else if (matchGuildResponse != null)
			{
				EodStateManager.Get.InState(eStatePosition.GuildBattleRank);
				BattleMatchWindow.SetVisible(true);
			}
			else
			{
				SendMatchStageGuildWarEvent();
			}
		}
	}

	public void OnClickSeasonReward()
	{
		if (1 >= Input.touchCount)
		{
			CreateRewardSlot(RewardViewType.Season);
		}
	}

	public void OnClickContributeReward()
	{
		if (1 >= Input.touchCount)
		{
			CreateRewardSlot(RewardViewType.Contribute);
		}
	}

	/// <summary>
	/// Closes one layer per call: first the reward panel, then the match window, and only then the
	/// whole window. Before removing the whole window it sets the guild UI back to its membership
	/// or join view, depending on whether m_GuildMembership is above 2.
	/// </summary>
	public void OnClose()
	{
		if (ObjectRankingRewardParent.activeSelf)
		{
			GuildRewardVisible(false);
			return;
		}
		if (BattleMatchWindow.gameObject.activeSelf)
		{
			BattleMatchWindow.SetVisible(false);
			return;
		}
		EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
		if (eodUIGuild != null)
		{
			if (2 < (int)EodDataManager.Get.m_GuildMembership)
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildMembership);
			}
			else
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildJoin);
			}
		}
		EodUIManager.Get.RemoveUI("GuildBattleWindow");
	}

	/// <summary>
	/// Switches between the info view and the deck editor. While editing, the button of the deck
	/// being edited is off, so only the other deck can be picked. Leaving the editor turns both
	/// buttons back on.
	/// </summary>
	private void GuildBattleReadyVisible(bool _visible, int nextDeckID = 0)
	{
		GuildBattleInfoWindow.SetActive(!_visible);
		BattleWindowReady.SetVisible(_visible);
		buttonGuildBattleInfo.Active(_visible);
		if (_visible)
		{
			buttonOffenceTeamDeck.Active(nextDeckID != 0);
			buttonDefenceTeamDeck.Active(nextDeckID != 1);
			BattleWindowReady.ChangeDeckNumber(nextDeckID);
			ToolTipInfo.SetTooltipState(eStatePosition.GuildBattleDeck);
		}
		else
		{
			buttonOffenceTeamDeck.Active(true);
			buttonDefenceTeamDeck.Active(true);
		}
	}

	/// <summary>
	/// The first time the panel opens it builds the season list. After that it keeps whichever list
	/// was built last.
	/// </summary>
	private void GuildRewardVisible(bool _visible)
	{
		ObjectRankingRewardParent.SetActive(_visible);
		if (_visible && rewardViewType == RewardViewType.None)
		{
			CreateRewardSlot(RewardViewType.Season);
		}
		if (_visible)
		{
			EodStateManager.Get.InState(eStatePosition.GuildBattleRank);
		}
	}

	/// <summary>
	/// Rebuilds only when the requested tab differs from the current one, so repeated taps on the
	/// active tab do nothing.
	/// </summary>
	private void CreateRewardSlot(RewardViewType type)
	{
		if (rewardViewType != type)
		{
			rewardViewType = type;
			switch (rewardViewType)
			{
			case RewardViewType.Season:
				CreateGuildRankingRewardSlot();
				break;
			case RewardViewType.Contribute:
				CreateGuildContributeRewardSlot();
				break;
			}
		}
	}

	/// <summary>
	/// Shows the season rankings in one column, sorted by rankGrade from lowest to highest. The old
	/// slots are removed with a deferred Destroy, so they stay until the end of the frame; the
	/// table is flagged to reposition rather than laid out right away.
	/// </summary>
	private void CreateGuildRankingRewardSlot()
	{
		foreach (EodUIGuildRankingRewardSlot guildRankingRewardSlot in guildRankingRewardSlotList)
		{
			UnityEngine.Object.Destroy(guildRankingRewardSlot.gameObject);
		}
		guildRankingRewardSlotList.Clear();
		rankingRewardUITable.columns = 1;
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildBattleRankingRewardSlot");
		if (null == gameObject)
		{
			return;
		}
		List<GuildWarRanking> guildRankingReward = EodGameDatascriptManager.Get.GuildWarRankingTable.GetGuildRankingReward();
		guildRankingReward.Sort((GuildWarRanking i, GuildWarRanking j) => i.rankGrade - j.rankGrade);
		for (int j = 0; j < guildRankingReward.Count; j++)
		{
			GameObject slotObject = NGUITools.AddChild(rankingRewardUITable.gameObject, gameObject);
			EodUIGuildRankingRewardSlot component = slotObject.GetComponent<EodUIGuildRankingRewardSlot>();
			component.SetPvPRankingRewardSlot(guildRankingReward[j], true);
			component.transform.localPosition = Vector3.zero;
			component.transform.localRotation = Quaternion.identity;
			component.transform.localScale = Vector3.one;
			guildRankingRewardSlotList.Add(component);
		}
		// The button for the tab being shown is turned off, and the button for the other tab is
		// turned on.
		buttonSetGuildReward.Active(false);
		buttonSetPersonalReward.Active(true);
		rankingRewardUITable.repositionNow = true;
		// The scroll reset is delayed by 0.1 s by method name, so the name string must keep
		// matching ResetRewardDragScroll.
		Invoke("ResetRewardDragScroll", 0.1f);
	}

	/// <summary>
	/// Same as the season list, but it uses two columns, the contribution reward table and slot
	/// prefab, and passes false to the slot setup.
	/// </summary>
	private void CreateGuildContributeRewardSlot()
	{
		foreach (EodUIGuildRankingRewardSlot guildRankingRewardSlot in guildRankingRewardSlotList)
		{
			UnityEngine.Object.Destroy(guildRankingRewardSlot.gameObject);
		}
		guildRankingRewardSlotList.Clear();
		rankingRewardUITable.columns = 2;
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildBattleContributeRewardSlot");
		if (null == gameObject)
		{
			return;
		}
		List<GuildWarRanking> contributeReward = EodGameDatascriptManager.Get.GuildWarRankingTable.GetContributeReward();
		contributeReward.Sort((GuildWarRanking i, GuildWarRanking j) => i.rankGrade - j.rankGrade);
		for (int j = 0; j < contributeReward.Count; j++)
		{
			GameObject slotObject = NGUITools.AddChild(rankingRewardUITable.gameObject, gameObject);
			EodUIGuildRankingRewardSlot component = slotObject.GetComponent<EodUIGuildRankingRewardSlot>();
			component.SetPvPRankingRewardSlot(contributeReward[j], false);
			component.transform.localPosition = Vector3.zero;
			component.transform.localRotation = Quaternion.identity;
			component.transform.localScale = Vector3.one;
			guildRankingRewardSlotList.Add(component);
		}
		buttonSetGuildReward.Active(true);
		buttonSetPersonalReward.Active(false);
		rankingRewardUITable.repositionNow = true;
		Invoke("ResetRewardDragScroll", 0.1f);
	}

	/// <summary>
	/// Scrolls the reward list back to its start, if the table's parent has a UIScrollView.
	/// </summary>
	private void ResetRewardDragScroll()
	{
		UIScrollView component = rankingRewardUITable.transform.parent.GetComponent<UIScrollView>();
		if (null != component)
		{
			component.SetDragAmount(0f, 0f, false);
		}
	}

	/// <summary>
	/// Requests the party squad. The reply is handled in OnCompleteGetGuildWarPartySquad.
	/// </summary>
	private void SendGetGuildDeck()
	{
		EodUIManager.Get.CreateWaitingUI();
		getStageGuildWarPartySquadEvent = EodNetworkManager.Get.GetEventHandlerTest<GetStageGuildWarPartySquadEvent>(eProtocolCode.GET_STAGE_GUILD_WAR_PARTY_SQUAD);
		getStageGuildWarPartySquadEvent.OnTransfer = OnTransferGetGuildWarPartySquad;
		getStageGuildWarPartySquadEvent.OnComplete = OnCompleteGetGuildWarPartySquad;
		getStageGuildWarPartySquadEvent.Transfer();
	}

	/// <summary>
	/// Fills the request with the stored auto-login number and the selected character's ID. If the
	/// auto-login record cannot be loaded, or the character is missing, the request goes out with
	/// those fields unset.
	/// </summary>
	private void OnTransferGetGuildWarPartySquad(GetStageGuildWarAsyncPartySquad.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			return;
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			request.characterId = characterInfo.CharacterID;
		}
	}

	/// <summary>
	/// On success the steps run in a set order. The server time is stored before
	/// SetBattleInformaition works out the countdown. partyResponse is assigned before
	/// CreateGuildMemberSlot and SetBattleInformaition read it. The deck slots exist before
	/// ChangeDeckNumber(0) fills them.
	/// </summary>
	private void OnCompleteGetGuildWarPartySquad(int result, GetStageGuildWarAsyncPartySquad.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			EodGameManager.Get.ServerdateTime = response.nowTime;
			partyResponse = response;
			BattleWindowReady.SetDeckInfo(response);
			BattleWindowReady.Initialize();
			CreateGuildMemberSlot(response.guildMembers);
			CreateDeckSlots();
			ChangeDeckNumber(0);
			SetBattleInformaition();
			return;
		}
		// Any failure shows text 271 with the raw result code. Result 2329 shows the same text as
		// the calculation window instead. Pressing OK leaves the state through
		// OnClickBuildRankClose.
		string text = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271)} result : {result}";
		if (result == 2329)
		{
			text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
		}
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, OnClickBuildRankClose);
	}

	/// <summary>
	/// Enters the battle against the matched guild. matchGuildResponse must be set first, because
	/// the request reads the matched guild ID from it.
	/// </summary>
	public void SendStartGuildBattle()
	{
		EodUIManager.Get.CreateWaitingUI();
		enterStageGuildWarEvent = EodNetworkManager.Get.GetEventHandlerTest<EnterStageGuildWarEvent>(eProtocolCode.ENTER_STAGE_GUILD_WAR);
		enterStageGuildWarEvent.OnTransfer = OnTransferStartGuildBattle;
		enterStageGuildWarEvent.OnComplete = OnCompleteStartGuildBattle;
		enterStageGuildWarEvent.Transfer();
	}

	private void OnTransferStartGuildBattle(EnterStageGuildWarAsync.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			return;
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo == null)
		{
			return;
		}
		int generalTypeCode = EodGameDatascriptManager.Get.TownTable.GetData(120900001).generalTypeCode;
		request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
		request.characterId = characterInfo.CharacterID;
		request.stageCode = generalTypeCode;
		request.guildPvpPlayMode = 10;
		request.matchedGuildId = matchGuildResponse.matchedGuild.guildId;
		request.requestBattleUserId = BattleMatchWindow.nowSelectedUserId;
		// Counts the deck members that are neither empty (0) nor the local player. The play mode
		// sent is that count plus one: for example, three such members give 4.
		List<ulong> list = BattleWindowReady.NowDeckMember.FindAll((ulong i) => 0 < i && i != EodDataManager.Get.m_PlayerID);
		request.guildPvpPlayMode = (sbyte)(list.Count + 1);
	}

	/// <summary>
	/// On success it rebuilds the shared guild war lists. Allies come from offence deck 0, leaving
	/// out the local player; enemies come from the defence squad in the reply. IDs that cannot be
	/// resolved are skipped. The remaining game count is lowered locally before the scene loads.
	/// </summary>
	private void OnCompleteStartGuildBattle(int result, EnterStageGuildWarAsync.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			EodDataManager.Get.InitGuildWarLists();
			List<ulong> totalDeck = BattleWindowReady.TotalDecks[0];
			for (int i = 0; i < totalDeck.Count; i++)
			{
				ulong userID = totalDeck[i];
				if (userID != EodDataManager.Get.m_PlayerID)
				{
					CharacterInfo characterInfo = CreateCharacterInfo(userID, isMyMember: true);
					if (characterInfo != null)
					{
						EodDataManager.Get.SetGuildWarMemberList(characterInfo);
					}
				}
			}
			ulong[] defenseDeckSquad = response.defenseDeckSquad;
			for (int i = 0; i < defenseDeckSquad.Length; i++)
			{
				ulong userID2 = defenseDeckSquad[i];
				CharacterInfo characterInfo2 = CreateCharacterInfo(userID2, isMyMember: false);
				if (characterInfo2 != null)
				{
					EodDataManager.Get.SetGuildWarEnemyList(characterInfo2);
				}
			}
			Town data = EodGameDatascriptManager.Get.TownTable.GetData(120900001);
			EodDataManager.Get.guildInfo.guildWarRemainGame--;
			EodDataManager.Get.CurrentSelectedStageCode = data.generalTypeCode;
			if (!m_is4Vs4)
			{
				EodGameManager.Get.SceneManager.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.InGame, eInGameMode.GuildWar);
			}
			else
			{
				EodGameManager.Get.SceneManager.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.InGame, eInGameMode.GuildWar4vs4);
			}
			return;
		}
		string text = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271)} result : {result}";
		if (result == 2329)
		{
			text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
		}
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, OnClickBuildRankClose);
	}

	/// <summary>
	/// Looks up the user in the squad reply for an ally, or in the match reply for an enemy, and
	/// converts the entry. Returns null when the ID is not found.
	/// </summary>
	public CharacterInfo CreateCharacterInfo(ulong userID, bool isMyMember)
	{
		if (isMyMember)
		{
			GuildMember guildMember = partyResponse.guildMembers.Where((GuildMember i) => i.player.userId == userID).FirstOrDefault();
			if (guildMember != null)
			{
				return ConvertToCharacterInfo(guildMember.player, guildMember.characterCache);
			}
			return null;
		}
		MatchedUser matchedUser = matchGuildResponse.matchedGuildMembers.Where((MatchedUser i) => i.player.userId == userID).FirstOrDefault();
		if (matchedUser != null)
		{
			return ConvertToCharacterInfo(matchedUser.player, matchedUser.character);
		}
		return null;
	}

	/// <summary>
	/// Builds a CharacterInfo from the cached player and character data. It returns null only when
	/// pCache is null; pCharacterInfo is read directly. Skills, guardian stones and servants are
	/// filled only when equippedItems is non-null. Otherwise the result holds just the basic fields
	/// and avatars.
	/// </summary>
	public CharacterInfo ConvertToCharacterInfo(PlayerCache pCache, PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter.Basic pCharacterInfo)
	{
		if (pCache == null)
		{
			return null;
		}
		CharacterInfo characterInfo = new CharacterInfo();
		characterInfo.CharacterID = pCharacterInfo.characterId;
		characterInfo.ClassType = (PelveBex.EvilOfDarkness.Define.Character.eClass)pCharacterInfo.characterClass;
		PelveBex.EvilOfDarkness.GameDatascript.Character dataByClass = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(characterInfo.ClassType);
		if (dataByClass != null)
		{
			characterInfo.GeneralTypeCode = dataByClass.generalTypeCode;
		}
		else
		{
			Debug.LogError("Character is NULL");
		}
		characterInfo.Name = pCache.nickname;
		characterInfo.Level = pCharacterInfo.level;
		characterInfo.GuardianLevel = pCache.guardianLevel;
		characterInfo.GuildPoint = 0;
		// A guardian level of 0 is raised to 1.
		if (characterInfo.GuardianLevel == 0)
		{
			characterInfo.GuardianLevel = 1;
		}
		if (pCharacterInfo.equippedAvatarItems != null)
		{
			AvatarItem[] equippedAvatarItems = pCharacterInfo.equippedAvatarItems;
			for (int i = 0; i < equippedAvatarItems.Length; i++)
			{
				AvatarItem avatarItem = equippedAvatarItems[i];
				PelveBex.EvilOfDarkness.GameDatascript.Avatar data = EodGameDatascriptManager.Get.AvatarTable.GetData(avatarItem.avatarItemCode);
				if (data != null)
				{
					AvatarInfo avatarInfo = new AvatarInfo();
					avatarInfo.GeneralTypeCode = data.avatarIndex;
					avatarInfo.ClassType = data.classType;
					avatarInfo.EquipType = data.equipType;
					avatarInfo.Count = 1;
					avatarInfo.PartModelCode = data.avatarPartsGeneralCode;
					// A non-zero equip type on the server item marks the avatar as equipped.
					if (avatarItem.equipType != 0)
					{
						avatarInfo.IsEquipCheck = true;
					}
					else
					{
						avatarInfo.IsEquipCheck = false;
					}
					characterInfo.AvatarRack.Add(avatarInfo);
				}
				else
				{
					Debug.LogError("AvatarInfo is NULL");
				}
			}
		}
		if (pCharacterInfo.equippedItems != null)
		{
			EquipmentItem[] equippedItems = pCharacterInfo.equippedItems;
			foreach (EquipmentItem pInfo in equippedItems)
			{
				// The new ItemInfo is not kept here. Any effect on the character comes from the
				// constructor, which is given characterInfo.
				new ItemInfo(pInfo, characterInfo, isEquip: true);
			}
			characterInfo.SetMatchingUserItemEffect();
			// The default skill sets are built first. The server skill lists below only update
			// entries whose code is already present, so unknown skill codes are ignored.
			PlayerDataGenerator.MakeDefaultSkills(characterInfo, characterInfo.GeneralTypeCode);
			PlayerDataGenerator.MakeDefaultPassiveSkills(characterInfo, characterInfo.GeneralTypeCode);
			PlayerDataGenerator.MakeDefaultGuardianSkills(characterInfo, characterInfo.GeneralTypeCode);
			if (pCharacterInfo.equippedGuardianStones != null)
			{
				GuardianStone[] equippedGuardianStones = pCharacterInfo.equippedGuardianStones;
				foreach (GuardianStone guardianStone in equippedGuardianStones)
				{
					ItemInfo itemInfo = null;
					itemInfo = characterInfo.FindGuardianStone(guardianStone.typeCode);
					// A stone that already exists only has its slot and equip state updated. Its
					// enhance level takes the received level.
					if (itemInfo != null)
					{
						itemInfo.EnhanceLevel = guardianStone.level;
						itemInfo.Count = 1;
						itemInfo.SlotIndex = guardianStone.equipSlotIndex;
						// A slot index of -1 means the stone is not equipped.
						itemInfo.IsEquipCheck = ((itemInfo.SlotIndex > -1) ? true : false);
						continue;
					}
					itemInfo = new ItemInfo();
					itemInfo.GeneralTypeCode = guardianStone.typeCode;
					itemInfo.EquipType = eEquipType.GUARDIAN_STONE;
					itemInfo.EnhanceLevel = guardianStone.level;
					itemInfo.Count = 1;
					itemInfo.SlotIndex = guardianStone.equipSlotIndex;
					itemInfo.IsEquipCheck = ((itemInfo.SlotIndex > -1) ? true : false);
					PelveBex.EvilOfDarkness.GameDatascript.Item data2 = EodGameDatascriptManager.Get.ItemTable.GetData(itemInfo.GeneralTypeCode);
					if (data2 != null)
					{
						itemInfo.Grade = data2.itemGrade;
						itemInfo.ItemGrade = data2.grade;
					}
					else
					{
						Debug.LogError("ItemData is NULL");
					}
					characterInfo.GuardianStones.Add(itemInfo);
				}
			}
			if (pCharacterInfo.activeSkills != null)
			{
				PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[] activeSkills = pCharacterInfo.activeSkills;
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill in activeSkills)
				{
					SkillInfo skillInfo = characterInfo.FindActiveSkillByCode(skill.skillCode);
					if (skillInfo != null)
					{
						skillInfo.GeneralTypeCode = skill.skillCode;
						skillInfo.SkillLaneIndex = skill.slotIndex;
						skillInfo.SkillEquipeLane = skill.skillLane;
						skillInfo.SkillUpgradeLv = skill.level;
						skillInfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
						// An active skill counts as equipped only when it has a non-zero lane and
						// a slot other than -1.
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
			if (pCharacterInfo.passiveSkills != null)
			{
				PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[] passiveSkills = pCharacterInfo.passiveSkills;
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill2 in passiveSkills)
				{
					SkillInfo skillInfo2 = characterInfo.FindPassiveSkillByCode(skill2.skillCode);
					if (skillInfo2 != null)
					{
						skillInfo2.GeneralTypeCode = skill2.skillCode;
						skillInfo2.SkillLaneIndex = skill2.slotIndex;
						skillInfo2.SkillEquipeLane = skill2.skillLane;
						skillInfo2.SkillUpgradeLv = skill2.level;
						skillInfo2.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
						skillInfo2.IsEquip = true;
					}
				}
			}
			if (pCharacterInfo.guardianPassiveSkills != null)
			{
				PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill[] guardianPassiveSkills = pCharacterInfo.guardianPassiveSkills;
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill skill3 in guardianPassiveSkills)
				{
					SkillInfo skillInfo3 = characterInfo.FindGuardianSkillByCode(skill3.skillCode);
					if (skillInfo3 != null)
					{
						skillInfo3.GeneralTypeCode = skill3.skillCode;
						skillInfo3.SkillLaneIndex = skill3.slotIndex;
						skillInfo3.SkillEquipeLane = skill3.skillLane;
						skillInfo3.SkillUpgradeLv = skill3.level;
						skillInfo3.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.ACTIVE;
						skillInfo3.IsEquip = true;
					}
				}
			}
			// Every servant from the table is first added at level 1, not summoned and with no
			// slot. Equipped servants below then overwrite the entry with the matching type code.
			List<PelveBex.EvilOfDarkness.GameDatascript.Servant> dataList = EodGameDatascriptManager.Get.ServantTable.GetDataList();
			if (dataList != null)
			{
				foreach (PelveBex.EvilOfDarkness.GameDatascript.Servant item in dataList)
				{
					ServantInfo tableServantInfo = new ServantInfo();
					tableServantInfo.GeneralTypeCode = item.generalTypeCode;
					tableServantInfo.eGrade = item.summonGrade;
					tableServantInfo.Level = 1;
					tableServantInfo.IsSummonCheck = false;
					tableServantInfo.EquipIndex = -1;
					characterInfo.ServantRack.Add(tableServantInfo);
				}
			}
			if (pCharacterInfo.equippedServants == null)
			{
				return characterInfo;
			}
			PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant servantInfo;
			foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant equippedServant in pCharacterInfo.equippedServants)
			{
				servantInfo = equippedServant;
				// Find runs right away, so the lambda reads the servantInfo of the current
				// iteration.
				ServantInfo servantInfo2 = characterInfo.ServantRack.Find((ServantInfo target) => target.GeneralTypeCode == servantInfo.typeCode);
				if (servantInfo != null && servantInfo2 != null)
				{
					servantInfo2.GeneralTypeCode = servantInfo.typeCode;
					servantInfo2.Level = servantInfo.level;
					servantInfo2.Experience = servantInfo.experience;
					servantInfo2.EquipIndex = servantInfo.equipSlotIndex;
					servantInfo2.eGrade = (eSummonGrade)servantInfo.grade;
					servantInfo2.IsSummonCheck = true;
				}
			}
		}
		return characterInfo;
	}

	/// <summary>
	/// Asks the server for an opposing guild. The reply opens the match window.
	/// </summary>
	private void SendMatchStageGuildWarEvent()
	{
		EodUIManager.Get.CreateWaitingUI();
		matchStageGuildWarEvent = EodNetworkManager.Get.GetEventHandlerTest<MatchStageGuildWarEvent>(eProtocolCode.MATCH_STAGE_GUILD_WAR);
		matchStageGuildWarEvent.OnTransfer = OnTransferMatchStageGuildWarEvent;
		matchStageGuildWarEvent.OnComplete = OnCompleteMatchStageGuildWarEvent;
		matchStageGuildWarEvent.Transfer();
	}

	private void OnTransferMatchStageGuildWarEvent(MatchStageGuildWarAsync.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			return;
		}
		// When no character is selected, the waiting UI is removed here, because the request is
		// still sent without its fields.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo == null)
		{
			EodUIManager.Get.RemoveWaitingUI();
			return;
		}
		int generalTypeCode = EodGameDatascriptManager.Get.TownTable.GetData(120900001).generalTypeCode;
		request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
		request.characterId = characterInfo.CharacterID;
	}

	/// <summary>
	/// On success it syncs the server time, refreshes the countdown, caches the match, publishes
	/// the enemy guild to the shared guild info and shows the match window. Failures with codes
	/// 2329 and 5118 show their text and keep the current state. Any other code also leaves the
	/// state when OK is pressed.
	/// </summary>
	private void OnCompleteMatchStageGuildWarEvent(int result, MatchStageGuildWarAsync.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			EodGameManager.Get.ServerdateTime = response.nowTime;
			SetGuildWarLeftTime();
			matchGuildResponse = response;
			EodDataManager.Get.guildInfo.guildWarEnemy = response.matchedGuild;
			BattleMatchWindow.SetVisible(true);
			BattleMatchWindow.SetGuildInformation(response);
			EodStateManager.Get.InState(eStatePosition.GuildBattleRank);
			return;
		}
		string empty = string.Empty;
		Action onFunction = null;
		switch (result)
		{
		case 2329:
			empty = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
			onFunction = null;
			break;
		case 5118:
			empty = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(413);
			onFunction = null;
			break;
		default:
			empty = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271)} result : {result}";
			onFunction = OnClickBuildRankClose;
			break;
		}
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty, onFunction);
	}

	/// <summary>
	/// Claims last week's personal guild war reward.
	/// </summary>
	private void SendRewardStageGuildWarEvent()
	{
		EodUIManager.Get.CreateWaitingUI();
		rewardStageGuildWarEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardStageGuildWarEvent>(eProtocolCode.REWARD_STAGE_GUILD_WAR);
		rewardStageGuildWarEvent.OnTransfer = OnTransferRewardStageGuildWarEvent;
		rewardStageGuildWarEvent.OnComplete = OnCompleteRewardStageGuildWarEvent;
		rewardStageGuildWarEvent.Transfer();
	}

	private void OnTransferRewardStageGuildWarEvent(RewardStageGuildWarAsyncWeekly.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			return;
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo == null)
		{
			EodUIManager.Get.RemoveWaitingUI();
			return;
		}
		int generalTypeCode = EodGameDatascriptManager.Get.TownTable.GetData(120900001).generalTypeCode;
		request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
		request.characterId = characterInfo.CharacterID;
	}

	/// <summary>
	/// On success the personal reward button is hidden, so the reward cannot be claimed again from
	/// this window. Result 7002 shows text 407, result 2329 shows the calculation window text, and
	/// any other failure shows text 271 with the code.
	/// </summary>
	private void OnCompleteRewardStageGuildWarEvent(int result, RewardStageGuildWarAsyncWeekly.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			EodGameManager.Get.ServerdateTime = response.nowTime;
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			buttonGetPersonalReward.Active(false);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(406));
			return;
		}
		string text = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271)} result : {result}";
		if (result == 7002)
		{
			text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(407);
		}
		if (result == 2329)
		{
			text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72096);
		}
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text);
	}
}
