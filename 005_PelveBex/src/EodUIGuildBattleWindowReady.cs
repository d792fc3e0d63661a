/*
 * Drives the guild war deck-editing window. It keeps two decks of user IDs: index 0 is sent as the
 * attack squad and index 1 as the defense squad. Each deck is a fixed list of ten slots, with the
 * local player in the first slot and 0 in empty ones. Saved decks live in TotalDecks and working
 * copies in EditDecks; NowDeckMember points at the selected deck's working list, so member and
 * deck slot clicks edit EditDecks directly and SetDeckSlots redraws slots, selection sprites and
 * class counts afterwards. InitDeckInfo must run before SetDeckInfo, which loads server decks and
 * the ability data GetBattlePower reads. Saving sends both decks' nonzero IDs only when something
 * differs, and on success copies the edits into TotalDecks.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Game;

using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

using DataCharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using UnitOptionAbility = PelveBex.EvilOfDarkness.Client.EodAbilityStatus;
using Guild = PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild;

public class EodUIGuildBattleWindowReady : EodUIBase
{
	/// <summary>
	/// Pairs a class with the label that SetDeckJobCounts writes that class's deck count into.
	/// </summary>
	[System.Serializable]
	public struct eClassLabel
	{
		public eClass labelEClass;
		public UILabel uiLabel;
	}

	// GameObject Link
	public UITable tableGuildMember;
	public UITable tableDeckMemeber;

	public EodUIButtonExtension[] DeckNumberButton;

    public List<eClassLabel> LabelClassCount;

    public UILabel LabelTotalCount;

	// Data
	private Guild guildData;
	
	/// <summary>
	/// Decks as last loaded or saved; OnClickSaveDeck compares them with EditDecks to decide
	/// whether anything needs sending.
	/// </summary>
	[HideInInspector]
	public List<List<ulong>> TotalDecks = new List<List<ulong>>();

	/// <summary>
	/// Working copies of the decks; these list objects are kept in place (CopyDeckList refills
	/// them), so NowDeckMember can alias one of them.
	/// </summary>
	[HideInInspector]
	public List<List<ulong>> EditDecks = new List<List<ulong>>();

	[HideInInspector]
	public int nowDeckID = 0;
	/// <summary>
	/// Not a copy: ChangeDeckNumber and SetDeckInfo assign EditDecks[nowDeckID] here, so every add,
	/// remove, reset or auto-fill changes that edit deck. Until one of them runs it is the empty
	/// list created here.
	/// </summary>
	[HideInInspector]
	public List<ulong> NowDeckMember = new List<ulong>();

	private List<PlayerCache> GuildMembers = new List<PlayerCache>();

    /// <summary>
    /// Ability data per user ID, built by SetDeckInfo from the server's guild member list and read
    /// by GetBattlePower.
    /// </summary>
    private Dictionary<ulong, UnitOptionAbility> GuildMembersDetail = new Dictionary<ulong, UnitOptionAbility>();

	private List<EodUIGuildBattleWindowReadyMemeberSlot> MemberSlot = new List<EodUIGuildBattleWindowReadyMemeberSlot>();
	private List<EodUIGuildBattleWindowReadyDeckSlot> DeckSlot = new List<EodUIGuildBattleWindowReadyDeckSlot>();

	private ulong nowSelectedID = 0;

	public readonly int MAX_DECK_MEMBER_COUNT = 10;
	private readonly int MAX_DECK_COUNT = 2;
	/// <summary>
	/// Most members of one class allowed in a deck; the player's own slot counts toward it.
	/// </summary>
	private readonly int LIMIT_CLASS_ON_DECK_COUNT = 4;

	// Response Event
	private SaveGuildWarDeckSquadEvent saveGuildWarDeckSquadEvent = null;

	void OnDestroy()
	{
        guildData = null;
        TotalDecks.Clear();
        EditDecks.Clear();
        NowDeckMember.Clear();
        GuildMembers.Clear();
		MemberSlot.Clear();
		DeckSlot.Clear();
        GuildMembersDetail.Clear();
	}

	/// <summary>
	/// Each deck starts as the player's ID followed by nine zeros, e.g. [me,0,0,...,0]. The edit
	/// deck gets its own list with the same values, so editing leaves TotalDecks untouched.
	/// </summary>
	public void      InitDeckInfo()
	{
		for (int i = 0; i < MAX_DECK_COUNT; ++i)
		{
			var deckMember = new List<ulong>();
			for (int j = 0; j < MAX_DECK_MEMBER_COUNT; ++j)
			{
				if (j == 0)
					deckMember.Add(EodDataManager.Get.PlayerID);
				else
					deckMember.Add(0);
			}

			var editDeckMembers = new List<ulong>();
			CopyDeckList(deckMember, editDeckMembers);

			TotalDecks.Add(deckMember);
			EditDecks.Add(editDeckMembers);
		}

		nowDeckID = 0;
	}

	/// <summary>
	/// Server arrays are padded with 0 up to MAX_DECK_MEMBER_COUNT, or cut off past it: a three-ID
	/// attack squad becomes [a,b,c,0,0,0,0,0,0,0]. A null squad leaves that deck as it was.
	/// Indexing TotalDecks[0] and [1] requires InitDeckInfo to have run first.
	/// </summary>
	public void      SetDeckInfo(GetStageGuildWarAsyncPartySquad.Response response)
	{
		if (response.attackDeckSquad != null)
		{
			TotalDecks[0] = new List<ulong>();
			for (int i = 0; i < MAX_DECK_MEMBER_COUNT; ++i)
			{
				if (i < response.attackDeckSquad.Length)
					TotalDecks[0].Add(response.attackDeckSquad[i]);
				else
					TotalDecks[0].Add(0UL);
			}
			
			CopyDeckList(TotalDecks[0], EditDecks[0]);
		}
		if (response.defenseDeckSquad != null)
		{
			TotalDecks[1] = new List<ulong>();
			for (int i = 0; i < MAX_DECK_MEMBER_COUNT; ++i)
			{
				if (i < response.defenseDeckSquad.Length)
					TotalDecks[1].Add(response.defenseDeckSquad[i]);
				else
					TotalDecks[1].Add(0UL);
			}

			CopyDeckList(TotalDecks[1], EditDecks[1]);
		}

		// EditDecks were refilled in place, so this keeps NowDeckMember on the selected deck's
		// working list.
		NowDeckMember = EditDecks[nowDeckID];

		EodUIGuildBattleWindow parentUI = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
		// Returning here skips the rebuild, so GuildMembersDetail keeps whatever an earlier call
		// stored and GetBattlePower uses that data or falls back.
		if (parentUI == null)
			return;

        // 종합전투력 계산을 위해서 정보 입력한다.
        GuildMembersDetail.Clear();
        // Each member's ability is built through the parent window's character conversion; a
        // userId repeated in guildMembers makes Dictionary.Add throw.
        foreach (var item in response.guildMembers)
        {
            DataCharacterInfo tempDataCharaterInfo = parentUI.ConvertToCharacterInfo(item.player, item.characterCache);
            UnitOptionAbility tempAbility = new UnitOptionAbility();
            tempAbility.InitOptionAblility(tempDataCharaterInfo);
            GuildMembersDetail.Add(item.player.userId, tempAbility);
        }
	}

	public void      SetGuildData(Guild guildData)
	{
		this.guildData = guildData;

		// Every later lookup by userId searches this list, and the player must be in it for deck
		// slot 0 to show anyone.
		GuildMembers = new List<PlayerCache>(guildData.members);
	}

	/// <summary>
	/// Runs after SetGuildData and the deck setup. Member rows need the member list, and their
	/// battle powers show 0 without SetDeckInfo's data. ChangeDeckNumber indexes EditDecks.
	/// </summary>
	public void      Initialize()
	{
		nowSelectedID = 0;

		CreateMemberList();

		CreateDeckSlots();

		ChangeDeckNumber(nowDeckID);
	}

	/// <summary>
	/// Ids at or above MAX_DECK_COUNT are ignored, so only 0 and 1 switch decks.
	/// </summary>
	public void      ChangeDeckNumber(int deckId)
	{
		if (MAX_DECK_COUNT <= deckId)
			return;

		nowDeckID = deckId;

		NowDeckMember = EditDecks[nowDeckID];

		// The selected deck's button is made inactive and every other button active.
		for (int i = 0; i < DeckNumberButton.Length; ++i)
			DeckNumberButton[i].Active(i != nowDeckID);

		SetDeckSlots();

	}


	//============================================================
	//	멤버 리스트
	//============================================================
	private void     CreateMemberList()
	{
		// Existing rows are destroyed first so a second Initialize does not stack duplicate member
		// rows.
		foreach (var memberSlot in MemberSlot)
			DestroyImmediate(memberSlot.gameObject);
		MemberSlot.Clear();

		GameObject memberSlotPrefab = EodUIManager.Get.CreateSubUI("GuildBattleWindowReadyMemeberSlot");

        int LimitLevel = 0;
        // Minimum representative character level for listing, read from the default value table;
        // with no row the limit stays 0 and every member is listed.
        PelveBex.EvilOfDarkness.GameDatascript.DefaultValue tResult = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014028);
        if (tResult != null)
        {
            LimitLevel = (int)tResult.value;
        }

		for (int i = 0; i < GuildMembers.Count; ++i)
		{
            // 출전제한 레벨 미만이면 리스팅 제외
            if (GuildMembers[i].representativeCharacterLevel < LimitLevel)
                continue;

			GameObject memberGO = NGUITools.AddChild(tableGuildMember.gameObject, memberSlotPrefab);
			EodUIGuildBattleWindowReadyMemeberSlot slot = memberGO.GetComponent<EodUIGuildBattleWindowReadyMemeberSlot>();

            int battlePower = GetBattlePower(GuildMembers[i].userId);
			slot.Initialize(GuildMembers[i], battlePower);

			slot.onClickSlot += OnClickMemeberSlot;
			MemberSlot.Add(slot);
		}

		tableGuildMember.Reposition();
	}

	/// <summary>
	/// Looks up the server-supplied ability first. For the local player without an entry it uses
	/// the live entity's combat ability. Anyone else unknown shows 0.
	/// </summary>
	public int GetBattlePower(ulong userID)
	{
        if (GuildMembersDetail.ContainsKey(userID))
        {
            return GuildMembersDetail[userID].GetBattlePower();
        }
        else if ((userID == EodDataManager.Get.m_PlayerID) && (EodEntityManager.Get.MyEntity != null) && (EodEntityManager.Get.MyEntity.GetCombateAblility() != null))
        {
            return EodEntityManager.Get.MyEntity.GetCombateAblility().GetBattlePower();
        }
        //================================================================================================================
        // 길드에서 받아올수 없는 길드원이며, 자신이 아니면 전투력 미표시.
        //================================================================================================================
        return 0;
	}

	private void     CreateDeckSlots()
	{
		// Deck slots are built once and reused; later calls only refresh their contents through
		// SetDeckSlots.
		if (0 < DeckSlot.Count)
			return;

		GameObject deckSlotPrefab = EodUIManager.Get.CreateSubUI("GuildBattleWindowReadyDeckSlot");

		for (int i = 0; i < MAX_DECK_MEMBER_COUNT; ++i)
		{
			GameObject go = NGUITools.AddChild(tableDeckMemeber.gameObject, deckSlotPrefab);

			EodUIGuildBattleWindowReadyDeckSlot slot = go.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			slot.Initialize(i);

			slot.onClickSlot += OnClickDeckSlot;

			DeckSlot.Add(slot);
		}

		tableDeckMemeber.Reposition();
	}

	/// <summary>
	/// Does nothing when the member is already here, all ten slots are filled, the member sits in
	/// the other deck, or the member is not in GuildMembers. At the class cap it shows a message
	/// with the cap value. Otherwise the member takes the first empty slot.
	/// </summary>
	private void     AddDeckMember(ulong userID)
	{
		if (NowDeckMember.Contains(userID))
			return;

		if (MAX_DECK_MEMBER_COUNT <= NowDeckMemberCount())
			return;

		if (IsInOtherDeck(userID))
			return;

		// 선택한 유저의 클래스 찾고, 현재 덱안의 클래스 체크
		PlayerCache SelectedMember = GuildMembers.Find(i => i.userId == userID);
		if (SelectedMember == null)
			return;

		if (!IsEnoughClassToDeck(SelectedMember))
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72090);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, string.Format(text, LIMIT_CLASS_ON_DECK_COUNT), null, null, null);
			return;
		}

		// A zero slot exists here because the list keeps MAX_DECK_MEMBER_COUNT entries and fewer
		// than that are nonzero.
		int index = NowDeckMember.FindIndex(i => i == 0);

		NowDeckMember[index] = userID;

		SetDeckSlots();
	}

	/// <summary>
	/// Removing and then appending 0 shifts later members up and keeps the length at ten:
	/// [me,A,B,C,0,...] without A becomes [me,B,C,0,...,0].
	/// </summary>
	private void     RemoveDeckMember(ulong userID)
	{
		if (!NowDeckMember.Contains(userID))
			return;

		NowDeckMember.Remove(userID);
		NowDeckMember.Add(0);

		SetDeckSlots();
	}

	private void     OnClickMemeberSlot(EodUIGuildBattleWindowReadyMemeberSlot clickedSlot)
	{
		// Ignores taps made with more than one finger on screen.
		if (1 < Input.touchCount)
			return;

		ulong userID = clickedSlot.MemberData.userId;

        //자신은 덱에서 삭제하지 않는다.
        if (userID == EodDataManager.Get.PlayerID) return;

		// Tapping a member toggles them: removed if in the current deck, otherwise passed through
		// AddDeckMember's checks.
		if (NowDeckMember.Contains(userID))
			RemoveDeckMember(userID);
		else
			AddDeckMember(userID);
	}

	private void     OnClickDeckSlot(EodUIGuildBattleWindowReadyDeckSlot clickedSlot)
	{
		if (1 < Input.touchCount)
			return;

		// Slot 0 holds the player and cannot be cleared.
		if (clickedSlot.SlotID == 0)
			return;

		if (clickedSlot.MemberData != null)
		{
			RemoveDeckMember(clickedSlot.MemberData.userId);
		}
	}


	//============================================================
	//	덱 버튼
	//============================================================
	public void      OnClickAutoDeckSet()
	{
		// Rewrites slots 1 to 9 of the current deck only. Members in the other deck are left out,
		// but members already in this deck compete for places again.
		if (1 < Input.touchCount)
			return;

		// 랭킹 테이블
		List<PlayerCache> RankingTable = new List<PlayerCache>();

		// Class Number Table
		Dictionary<eClass, int> classNumTable = new Dictionary<eClass, int>()
		{
			{ eClass.WARRIOR, 0 },
			{ eClass.ARCHER, 0 },
			{ eClass.MAGE, 0 },
			{ eClass.KNIGHT, 0 }
		};
		// The player's selected class starts at 1 because slot 0 holds the player.
		classNumTable[EodDataManager.Get.selectClassType] += 1;

		// Ranking Battle Power
		Dictionary<ulong, int> BattlePowerDic = new Dictionary<ulong, int>();

        // 출전 레벨 제한 레벨
        int LimitLevel = 0;
        PelveBex.EvilOfDarkness.GameDatascript.DefaultValue tResult = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014028);
        if (tResult != null)
        {
            LimitLevel = (int)tResult.value;
        }

        foreach (PlayerCache member in GuildMembers)
        {
            //출전 시키지 않는 자신는 넘긴다.
			if (member.userId == EodDataManager.Get.PlayerID)
				continue;

            // 출전제한 레벨 미만이면 리스팅 제외
            if (member.representativeCharacterLevel < LimitLevel)
                continue;

            // Skips a userId already added, so a repeated member takes one slot and BattlePowerDic
            // never gets the same key twice.
            if (RankingTable.Find(i => i.userId == member.userId) != null)
                continue;


			if (IsInOtherDeck(member.userId))
				continue;

			RankingTable.Add(member);
			BattlePowerDic.Add(member.userId, GetBattlePower(member.userId));
		}

		// 정렬
		RankingTable.Sort((a, b) =>
		{
			// 힘
			if (BattlePowerDic[a.userId] != BattlePowerDic[b.userId])
				return BattlePowerDic[b.userId] - BattlePowerDic[a.userId];

			// 레벨
			if(a.representativeCharacterLevel == b.representativeCharacterLevel)
				return b.guardianLevel - a.guardianLevel;
			else 
				return b.representativeCharacterLevel - a.representativeCharacterLevel;
		});
		
		/////////////////////////////////////////////////////////////////////
		// 배치
		/////////////////////////////////////////////////////////////////////
		int filledSlotCount = 1;
		// Candidates are ordered by battle power, then representative level, then guardian level,
		// highest first. Walking that order skips anyone whose class already has
		// LIMIT_CLASS_ON_DECK_COUNT entries: with the player a warrior and five warriors ranked
		// top, three are placed and two skipped. Filling stops once slot 9 is set.
		for (int i = 0; i < RankingTable.Count; ++i)
		{
			if (LIMIT_CLASS_ON_DECK_COUNT <= classNumTable[(eClass)RankingTable[i].representativeCharacterClass])
				continue;

			classNumTable[(eClass)RankingTable[i].representativeCharacterClass] += 1;

			NowDeckMember[filledSlotCount] = RankingTable[i].userId;

			++filledSlotCount;

			if (MAX_DECK_MEMBER_COUNT <= filledSlotCount)
				break;
		}

		// Slots the ranking could not fill are set to 0, clearing members left from before.
		if (filledSlotCount < MAX_DECK_MEMBER_COUNT)
		{
			for (; filledSlotCount < MAX_DECK_MEMBER_COUNT; ++filledSlotCount)
				NowDeckMember[filledSlotCount] = 0;
		}

		RankingTable.Clear();

		SetDeckSlots();
	}

	/// <summary>
	/// Sends only when some slot of either deck differs from the saved decks, and then both decks
	/// go out together.
	/// </summary>
	public void      OnClickSaveDeck()
	{
		bool isChanged = false;
		for (int i = 0; i < TotalDecks.Count; ++i)
		{
			for (int j = 0; j < TotalDecks[i].Count; ++j)
			{
				// Decks are compared slot by slot, so the same members in another order also count
				// as a change.
				if (TotalDecks[i][j] != EditDecks[i][j])
				{
					isChanged = true;
					break;
				}
			}
			if (isChanged)
				break;
		}

		if (isChanged)
		{
			SendDeckUpdate();
		}
	}

	public void      OnClickChangeDeck1()
	{
		if (1 < Input.touchCount)
			return;

		ChangeDeckNumber(0);
	}

	public void      OnClickChangeDeck2()
	{
		if (1 < Input.touchCount)
			return;

		ChangeDeckNumber(1);
	}

	public void      OnClickChangeDeck3()
	{
		if (1 < Input.touchCount)
			return;

		ChangeDeckNumber(2);
	}

	/// <summary>
	/// Clears every slot but the player's slot 0 in the current deck only; the other deck and the
	/// saved decks stay as they are.
	/// </summary>
	public void      OnClickDeckReset()
	{
		if (1 < Input.touchCount)
			return;

		for (int i = 1; i < NowDeckMember.Count; ++i)
			NowDeckMember[i] = 0;

		SetDeckSlots();
	}

	/// <summary>
	/// Slot 0 shows the player found in GuildMembers. Other slots show the member whose ID is in
	/// NowDeckMember; a 0 or unknown ID finds nobody and leaves the slot empty.
	/// </summary>
	private void     SetDeckSlots()
	{
        //덱 슬롯 셋팅
		for (int i = 0; i < MAX_DECK_MEMBER_COUNT; ++i)
		{
			// 첫번째 슬롯은 자신 (PRECONDITION : GUILD MEMBER CONTAINS ME) 
			if (i == 0)
			{
				PlayerCache me = GuildMembers.Find(member => member.userId == EodDataManager.Get.PlayerID);
				DeckSlot[i].InitInformation(me);
			}
			// 혹시 List를 건드린다면
			else if (NowDeckMember.Count <= i)
			{
				DeckSlot[i].InitInformation((PlayerCache)null);
			}
			else
			{
				PlayerCache tempData = GuildMembers.Find(data => data.userId == NowDeckMember[i]);
				DeckSlot[i].InitInformation(tempData);
			}
		}

        // 길드원의 덱 포함 여부 표시
		foreach (EodUIGuildBattleWindowReadyMemeberSlot slot in MemberSlot)
		{
            // Each member row marks whether it is in the current deck and, separately, whether it
            // is in the other deck.
            slot.SetSelectedSprite(NowDeckMember.Contains(slot.MemberData.userId));
			// The player sits in slot 0 of both decks, so IsInOtherDeck is true for them while
			// deck 1 is shown; excluding the player stops that mark. The second flag is true while
			// deck 1 is shown, meaning the member is in deck 0.
			if (slot.MemberData.userId != EodDataManager.Get.PlayerID && IsInOtherDeck(slot.MemberData.userId))
			{
                // 다른 덱의 경우 공수 , 현재 선택된 덱에서 포함 되면 별로 
                slot.SetOtherDeckSprite(true, nowDeckID != 0);
			}
			else
            {
                slot.SetOtherDeckSprite(false, false);
			}
		}

        SetDeckJobCounts();
	}

    /// <summary>
    /// Counts classes among guild members whose IDs are in the current deck. The player counts by
    /// characterClass and others by representativeCharacterClass, the same rule IsEnoughClassToDeck
    /// uses.
    /// </summary>
    private void     SetDeckJobCounts()
    {
        Dictionary<eClass, int> classNumTable = new Dictionary<eClass, int>()
		{
			{ eClass.WARRIOR, 0 },
			{ eClass.ARCHER, 0 },
			{ eClass.MAGE, 0 },
			{ eClass.KNIGHT, 0 }
		};

        List<PlayerCache> Temp_NowDeckMember = GuildMembers.FindAll(i => NowDeckMember.Contains(i.userId));

        // 클래스 리스트 구성
        foreach (var item in Temp_NowDeckMember)
        {
            // USER ? 대표캐릭터의 직업 : 서버에서 보낸 대표캐릭터 직업
            if (item.userId == EodDataManager.Get.PlayerID)
                classNumTable[(eClass)item.characterClass] += 1;
            else
                classNumTable[(eClass)item.representativeCharacterClass] += 1;
        }


        foreach (eClassLabel temp in LabelClassCount)
        {
            if (classNumTable.ContainsKey(temp.labelEClass))
            {
                temp.uiLabel.text = classNumTable[temp.labelEClass].ToString();
            }
            else
            {
                // A label whose class is missing from the table shows 0.
                temp.uiLabel.text = "0";
            }

        }
    }


    /// <summary>
    /// Counts current-deck members sharing the candidate's representative class. With three already
    /// it returns true (3 &lt; 4); with four it returns false. A null candidate passes.
    /// </summary>
    private bool     IsEnoughClassToDeck(PlayerCache SelectedMember)
    {
        if (SelectedMember == null)
            return true; 

        // 현재 덱의 클래스들과 비교
        int ClassCount = 0;
        foreach (ulong id in NowDeckMember)
        {
            // UserID = 0 이면 스킵
            if(id == 0)
                continue;

            PlayerCache CompareMember = GuildMembers.Find(i => i.userId == id);
            if (CompareMember == null)
                continue;

            // Empty slots and users missing from GuildMembers are skipped. The player's own slot
            // counts toward their class.
            // USER ? 대표캐릭터의 직업 : 서버에서 보낸 대표캐릭터 직업
            eClass compareClass = (CompareMember.userId == EodDataManager.Get.PlayerID) ? (eClass)CompareMember.characterClass : (eClass)CompareMember.representativeCharacterClass;
            if (compareClass == (eClass)SelectedMember.representativeCharacterClass)
                ClassCount++;
        }
        return (ClassCount < LIMIT_CLASS_ON_DECK_COUNT);
    }

	/// <summary>
	/// The player is found in deck 0 first, so for them this is true whenever deck 1 is selected.
	/// </summary>
	private bool     IsInOtherDeck(ulong userID)
	{
		int num = GetDeckNumByUserId(userID);
		return (num != -1) && (num != nowDeckID);
	}

	/// <summary>
	/// Returns the first edit deck holding the ID, or -1 if no deck does.
	/// </summary>
	private int      GetDeckNumByUserId(ulong userID)
	{
		for(int i = 0; i < EditDecks.Count; ++i)
		{
			if (EditDecks[i].Contains(userID))
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Counts nonzero slots; [me,A,0,...,0] gives 2.
	/// </summary>
	private int      NowDeckMemberCount()
	{
		int memberCount = 0;
		for (int i = 0; i < NowDeckMember.Count; ++i)
		{
			if (0 < NowDeckMember[i])
				++memberCount;
		}

		return memberCount;
	}

	/// <summary>
	/// Refills dest in place instead of replacing it, so anything holding dest, such as
	/// NowDeckMember, sees the new values.
	/// </summary>
	private void     CopyDeckList(List<ulong> origin, List<ulong> dest)
	{
		dest.Clear();
		foreach (ulong id in origin)
			dest.Add(id);
	}


	//============================================================
	//	Requests & Responses
	//============================================================
	private void     SendDeckUpdate()
	{
		// The waiting UI stays up until OnCompleteDeckUpdate removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		// Both callbacks are set before Transfer so they are in place when the request is built
		// and answered.
		saveGuildWarDeckSquadEvent = EodNetworkManager.Get.GetEventHandlerTest<SaveGuildWarDeckSquadEvent>(eProtocolCode.eSaveGuildWarDeckSquadEvent);
		saveGuildWarDeckSquadEvent.OnTransfer = OnTransferDeckUpdate;
		saveGuildWarDeckSquadEvent.OnComplete = OnCompleteDeckUpdate;
		saveGuildWarDeckSquadEvent.Transfer();
	}

	/// <summary>
	/// Returns without filling the request when the auto-login account cannot be loaded or the
	/// selected character is unknown. ulong.Parse throws if the stored number is not a valid
	/// unsigned integer.
	/// </summary>
	private void     OnTransferDeckUpdate(SaveGuildWarDeckSquad.Request request)
	{
		CAutoLoginAccount account = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account, eClass.ERROR))
			return;

		DataCharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo == null)
			return;

		request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
		request.characterId = characterInfo.CharacterID;

		// Zero slots are dropped, so [me,A,0,B,0,...] is sent as [me,A,B] with the player's ID
		// still first.
		request.attackDeckSquad = EditDecks[0].FindAll(i => i != 0).ToArray();
		request.defenseDeckSquad = EditDecks[1].FindAll(i => i != 0).ToArray();
	}

	private void     OnCompleteDeckUpdate(int result, SaveGuildWarDeckSquad.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			// On result 0 the edits become the saved decks, so OnClickSaveDeck sends nothing until
			// something is edited again; the parent window is then switched to deck 0.
			case 0:

				for (int i = 0; i < TotalDecks.Count; ++i)
					CopyDeckList(EditDecks[i], TotalDecks[i]);

				EodUIGuildBattleWindow parentUI = EodUIManager.Get.GetUIUnit("GuildBattleWindow") as EodUIGuildBattleWindow;
				if (parentUI != null)
					parentUI.ChangeDeckNumber(0);

				break;

			default:

				// Results that Result.Common.IsValid rejects are also logged. In either case the
				// player sees the text entry followed by the numeric result.
				if (!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
					Debug.LogError(string.Format("Result : {0}", result));
				}

				string message = string.Format("{0} result : {1}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(271), result);
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
				break;
		}
	}
}
