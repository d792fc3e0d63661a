/*
 * Lets the player pick an opponent from a matched guild and start a guild war against them.
 * Initialize builds a fixed row of ten empty deck slots once. SetGuildInformation then stores the
 * match response, precomputes each opponent's battle power, fills the guild labels and mark,
 * rebuilds the member list and auto-selects its first entry. Selecting a member highlights it,
 * names the enemy, fills the deck row from that member's squad and sets the start button from the
 * guild battle window's check. Handlers that need the guild battle window fetch it from the UI
 * manager and stop quietly when it is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;

public class EodUIGuildBattleMatchWindow :  EodUIBase
{
	public EodUIButtonExtension StartButton;

	/// <summary>
	/// Zero means no opponent is selected; OnClickBattle refuses to act while it is zero.
	/// </summary>
	[HideInInspector] public ulong nowSelectedUserId;

	public UILabel labelGuildName;
	public UILabel labelGuildMaster;
	public UILabel labelEnemyName;
	public UILabel labelRemainCount;
	public GameObject objectGuildMark;

	public UITable GuildMemberTable;
	public UITable GuildSelectedMemberDeck;


	readonly int MAX_DECK_MEMBER_COUNT = 10;
	
	/// <summary>
	/// Latest match response; the label and member-list builders return early while it is null.
	/// </summary>
	PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Response guildData;
	EodUIGuildMark guildMark;

	List<EodUIGuildBattleWindowReadyDeckSlot> MemberItems = new List<EodUIGuildBattleWindowReadyDeckSlot>();
	List<EodUIGuildBattleWindowReadyDeckSlot> DeckItems = new List<EodUIGuildBattleWindowReadyDeckSlot>();

	List<PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser> MatchedUser = new List<PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser>();
	/// <summary>
	/// Battle power per userId, filled once per response so deck slots can show it without
	/// recalculating.
	/// </summary>
	Dictionary<ulong, int> BattlePowerDic = new Dictionary<ulong, int>();


	void OnDestroy()
	{
		MemberItems.Clear();
		DeckItems.Clear();
		MatchedUser.Clear();
		BattlePowerDic.Clear();
	}

	public void Initialize()
	{
		CreateDeckItems();
	}

	public void SetGuildInformation(PelveBex.EvilOfDarkness.Protocol.Game.MatchStageGuildWarAsync.Response response)
	{
		guildData = response;
		MatchedUser = new List<PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser>(guildData.matchedGuildMembers);

		SetBattlePowerDictionary();
		SetGuildInformation();
		CreateGuildMemberItems();

		// Resetting the selection to 0 before auto-selecting keeps the first member from being
		// skipped by the same-selection check in OnClickMemberSlot.
		ClearSelectedEnemy();
		if(0 < MemberItems.Count)
		{
			OnClickMemberSlot(MemberItems[0]);
		}
	}

	void CreateDeckItems()
	{
		// Deck slots are created once and reused; later calls only repopulate them.
		if (0 < DeckItems.Count) return;

		GameObject memberPrefab = EodUIManager.Get.CreateSubUI("GuildBattleWindowReadyDeckSlot");
		for (int i = 0; i < MAX_DECK_MEMBER_COUNT; ++i)
		{
			GameObject newlead = NGUITools.AddChild(GuildSelectedMemberDeck.gameObject, memberPrefab);
			EodUIGuildBattleWindowReadyDeckSlot deckSlot = newlead.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();

			deckSlot.Initialize(i);
			// The cast picks the PlayerCache overload so the slot starts empty.
			deckSlot.InitInformation((PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache)null);

			DeckItems.Add(deckSlot);
		}

		GuildSelectedMemberDeck.Reposition();
	}

	void SetGuildInformation()
	{
		if (guildData == null) return;

		labelGuildName.text = string.Format("Lv{0} {1}", guildData.matchedGuild.level, guildData.matchedGuild.name);
		labelGuildMaster.text = string.Format("Lv.{0} {1}", guildData.matchedGuild.masterPlayer.representativeCharacterLevel, guildData.matchedGuild.masterPlayer.nickname);
		labelRemainCount.text = guildData.remainPlayCount.ToString();


		if (guildMark == null)
		{
			GameObject prefab = EodUIManager.Get.CreateSubUI("GuildMark");
			if (prefab == null)
			{
				return;
			}

			GameObject newMark = NGUITools.AddChild(objectGuildMark, prefab);
			guildMark = newMark.GetComponent<EodUIGuildMark>();
		}

		guildMark.SetEodUIGuildMark(guildData.matchedGuild);

	}

	void CreateGuildMemberItems()
	{
		if (guildData == null) return;

		// Old member slots are destroyed first so repeated responses don't stack entries.
		ClearGuildMembers();

		// Members who already fought in this guild war are skipped, as are those whose
		// representative character level is below the threshold read from the default value table
		// (0 when the entry is missing).
		List<ulong> battledUserList = new List<ulong>(guildData.battledGuildWarUsers);
		GameObject memberPrefab = EodUIManager.Get.CreateSubUI("GuildBattleWindowReadyDeckSlot");

		int checkLevel = 0;
		DefaultValue value = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014028);
		if (value != null)
		{
			checkLevel = (int)value.value;
		}
		
		for (int i = 0; i < guildData.matchedGuildMembers.Length; ++i)
		{
			if (battledUserList.Contains(guildData.matchedGuildMembers[i].player.userId)) continue;
			if (guildData.matchedGuildMembers[i].player.representativeCharacterLevel < checkLevel) continue;

			GameObject newlead = NGUITools.AddChild(GuildMemberTable.gameObject, memberPrefab);
			newlead.AddComponent<UIDragScrollView>();
			EodUIGuildBattleWindowReadyDeckSlot memberSlot = newlead.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();

			// The slot index is the position in matchedGuildMembers, not in MemberItems, so
			// skipped members leave gaps, e.g. indices 0, 2, 3.
			memberSlot.Initialize(i);
			memberSlot.InitInformation(guildData.matchedGuildMembers[i].player);
			// Clicks on a member slot come back through OnClickMemberSlot.
			memberSlot.onClickSlot += OnClickMemberSlot;

			MemberItems.Add(memberSlot);
		}

		GuildMemberTable.Reposition();
	}

	void ClearGuildMembers()
	{
		foreach(EodUIGuildBattleWindowReadyDeckSlot item in MemberItems)
		{
			Destroy(item.gameObject);
		}
		MemberItems.Clear();
	}

	void ClearSelectedEnemy()
	{
		nowSelectedUserId = 0;
		labelEnemyName.text = string.Empty;

		foreach(EodUIGuildBattleWindowReadyDeckSlot item in DeckItems)
		{
			item.InitInformation((PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache)null);
		}

		StartButton.Active(false);
	}

	void SetDeckSlots(ulong[] userID)
	{
		for (int i = 0; i < DeckItems.Count; ++i)
		{
			// Slots past the end of the squad array are cleared, so a squad of 3 fills slots 0 to
			// 2 and empties the other 7.
			if (userID.Length <= i)
			{
				DeckItems[i].InitInformation((PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache)null);
				continue;
			}

			// An ID that matches no opponent leaves its slot empty instead of showing earlier
			// data.
			PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser info = MatchedUser.Find(u => u.player.userId == userID[i]);
			if (info != null)
			{
				DeckItems[i].InitInformation(info.player);
				DeckItems[i].SetBattlePower(BattlePowerDic[userID[i]]);
			}
			else
			{
				DeckItems[i].InitInformation((PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache)null);
			}


		}
	}

	void SetBattlePowerDictionary()
	{
		EodUIGuildBattleWindow guildBattleWindow = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
		if(guildBattleWindow == null || guildData == null) return;
		BattlePowerDic.Clear();

		foreach(PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser item in guildData.matchedGuildMembers)
		{
			PelveBex.EvilOfDarkness.Data.CharacterInfo playerCharacterInfo = guildBattleWindow.ConvertToCharacterInfo(item.player, item.character);
			EodAbilityStatus status = new EodAbilityStatus();
			status.InitOptionAblility(playerCharacterInfo);

			// Dictionary.Add throws on a repeated userId, so each matched member is expected to
			// appear once.
			BattlePowerDic.Add(item.player.userId, status.GetBattlePower());
		}

	}

	public void OnClickClose()
	{
		// Ignored while more than one finger is on the screen.
		if(1 < Input.touchCount) return;
		EodStateManager.Get.OutState();
	}

	void OnClickMemberSlot(EodUIGuildBattleWindowReadyDeckSlot clickedSlot)
	{
		if(1 < Input.touchCount) return;
		// Clicking the already selected member does nothing.
		if(nowSelectedUserId == clickedSlot.MemberData.userId) return;

		PelveBex.EvilOfDarkness.Protocol.Common.Data.MatchedUser info = MatchedUser.Find(u => u.player.userId == clickedSlot.MemberData.userId);
		if (info == null) return;

		// The previous highlight is found by userId among the current slots; none exists right
		// after a rebuild.
		EodUIGuildBattleWindowReadyDeckSlot prevSelectedSlot = MemberItems.Find(i => i.MemberData.userId == nowSelectedUserId);
		if(prevSelectedSlot != null)
		{
			prevSelectedSlot.SetSelectedIcon(false);
		}

		clickedSlot.SetSelectedIcon(true);

		nowSelectedUserId = clickedSlot.MemberData.userId;
		labelEnemyName.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72083), info.player.nickname);

		SetDeckSlots(info.deckSquad);

		EodUIGuildBattleWindow guildBattleWindow = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
		if(guildBattleWindow == null) return;

		// The start button reflects the guild battle window's check at selection time;
		// OnClickBattle checks again before sending.
		StartButton.Active(guildBattleWindow.IsCanStartGuildWar());
	}

	public void OnClickBattle()
	{
		if (1 < Input.touchCount) return;
		if (nowSelectedUserId == 0) return;

		EodUIGuildBattleWindow guildBattleWindow = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
		if(guildBattleWindow == null) return;

		if (!guildBattleWindow.IsCanStartGuildWar())
		{
			// When a war can't start, one of two text entries is chosen by IsServerCalculateHour
			// and shown in an OK message instead of sending.
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(guildBattleWindow.IsServerCalculateHour() ? 72094 : 72093);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message);
			return;
		}

		guildBattleWindow.SendStartGuildBattle();
	}
}
