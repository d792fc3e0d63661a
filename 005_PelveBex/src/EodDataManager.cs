/*
 * Holds the client's player session state in one Unity component: the account, currencies and VIP
 * values, the selected character slot, guild membership, friend and raid or guild-war rosters, and
 * color palettes. Other code reaches it through the static Get, which forwards to the game
 * manager's DataManager. Many lookups use SelectCharacterID as an index into SlotDataList, or use
 * selectClassType to choose a per-class registry key. Per-stage toggles for bonus gems and auto
 * skill are read and written through EodRegistManager as CStageConsumItemState records. Level
 * previews walk rows from the game datascript tables, and ConvertToCharacterInfo builds a
 * CharacterInfo for another player from a server cache and a basic character packet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Client;

using Data = PelveBex.EvilOfDarkness.Data;
using GameDataScript = PelveBex.EvilOfDarkness.GameDatascript;
using eUIName = PelveBex.EvilOfDarkness.Client.Define.UISetKeyName;

/// <summary>
/// Sealed MonoBehaviour. The instance other code uses is the one EodGameManager exposes as
/// DataManager, and the static Get below returns that instance.
/// </summary>
public sealed class EodDataManager : MonoBehaviour 
{
	#region GameObjectName

	/// <summary>
	/// Holds the name constant for the GameObject that carries this component, so callers write
	/// EodDataManager.GameObjectName.Owner instead of repeating the literal.
	/// </summary>
	public static class GameObjectName
	{
		public const string Owner = "DataManager";
	}

	#endregion


	public int m_nLobbyMapCode = 0;

	/// <summary>
	/// Slot index into SlotDataList for the current character. -1 means nothing is selected, and
	/// GetCharacterInfo() then returns null instead of indexing the list.
	/// </summary>
	public int m_SelectCharacterID = -1;

	public string m_Nickname;
	public ulong m_PlayerID = 0;
	public int m_VipLevel = 0;
	public int m_VipPoint = 0;
	public int m_GameCashMoney = 0;
	public int m_FriendshipPoint = 0;
	public int m_LastPlayAct = 0;
	public int m_LastSelectTranscendenceStage = 0;
    public int m_CurrentBoughtPremiumPackage;
    public int m_PreviousBoughtPremiumPackage;
    public int m_RemainMonthlyRewardCount;
    public int m_todayDeletableFriendCount;
    public int m_AddMonthlyReward;

    public int m_nowEntryCostAmount;
	private int m_CraftMaterialStageMoveType = 0;

	public uint m_nowRiftDungeonWaveAuthNumber = 0;
	public ulong m_nowStageAuthNumber = 0; // the entered stage's number (EnterStageNormal, EnterStageElite), which its result brings back
    // Lobby Scene의 CharacterView 스크립트에서 정보 수집

    public int m_BeforeCharacterLevel = 0;
	public ulong m_RepresentativeCharacterID = 0;
	public DateTime m_RepresentativeCharacterChangeDateTime;

	public ulong m_GuildID = 0;
	public string m_GuildName;
	/// <summary>
	/// Starts at None until guild data assigns a membership.
	/// </summary>
	public eGuildMembership m_GuildMembership = eGuildMembership.None;
	public DateTime m_GuildReActivetyDateTime;

    /// <summary>
    /// Starts at DateTime.MinValue, so it compares as earlier than any real time until it is
    /// assigned.
    /// </summary>
    public DateTime m_FreeGachaPurchaseTime = DateTime.MinValue;

	public int m_LoginServerGTC;

	/// <summary>
	/// Backing field for CheckGuildState. Only the property reads or writes it.
	/// </summary>
	private bool m_checkGuildState;


	/// <summary>
	/// Null until the AccountInfo setter runs. SaveAccountData, GetMyCharacterByTypeCode and the
	/// LastClearStage setter dereference it without a check, so they need an account to be set
	/// first. OnApplicationQuit checks it for null.
	/// </summary>
	private PelveBex.EvilOfDarkness.Data.Account accountInfo;
	private PelveBex.EvilOfDarkness.Data.CharacterInfo selectedCharacter;
  
	//저장소
	public AnalyticsRecord analyticsRecord = new AnalyticsRecord();
	//사람 가챠
	public ShopBuyCount normalGachaRecord = new ShopBuyCount();
	//소환수 가챠
	public ShopBuyCount specialGachaRecord = new ShopBuyCount();

	public ShopBuyCount freeAdmissionRecord = new ShopBuyCount();

    public eOccupationWarMode m_eOccupationWarMode= eOccupationWarMode.None;

	/// <summary>
	/// Chooses which per-class registry key GetIncreaseItemRegistID and
	/// GetAutoConnectionSkillRegistID return, and SavePurchaseData stores it in PurchaseData. Left
	/// at Unknow, both key methods return eNone.
	/// </summary>
	public PelveBex.EvilOfDarkness.Define.Character.eClass selectClassType = PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow;

	#region Property

	/// <summary>
	/// Opponent data returned by GetPvPUerCharacter.
	/// </summary>
	public PelveBex.EvilOfDarkness.Data.CharacterInfo m_matchingUserInfo;

	public string Nickname { get { return m_Nickname; } set { m_Nickname = value; } }
	public ulong PlayerID { get { return m_PlayerID; } set { m_PlayerID = value; } }
	public int VipLevel { get { return m_VipLevel; } set { m_VipLevel = value; } }

	public int VipPoint { get { return m_VipPoint; } set { m_VipPoint = value; } }
	public int GameCashMoney { get { return m_GameCashMoney; } set { m_GameCashMoney = value; } }
	public int FriendshipPoint { get { return m_FriendshipPoint; } set { m_FriendshipPoint = value; } }
	public int SelectCharacterID { get { return m_SelectCharacterID; } set { m_SelectCharacterID = value; } }

	public int CurrentBoughtPremiumPackage { get { return m_CurrentBoughtPremiumPackage; } set { m_CurrentBoughtPremiumPackage = value; } }
	public int RemainMonthlyRewardCount { get { return m_RemainMonthlyRewardCount; } set { m_RemainMonthlyRewardCount = value; } }
	public int TodayDeletableFriendCount { get { return m_todayDeletableFriendCount; } set { m_todayDeletableFriendCount = value; } }
	public int AddMonthlyReward { get { return m_AddMonthlyReward; } set { m_AddMonthlyReward = value; } }

	public int NowEntryCostAmount { get { return m_nowEntryCostAmount; } set { m_nowEntryCostAmount = value; } }
	public int CraftMaterialStageMoveType { get { return m_CraftMaterialStageMoveType; } set { m_CraftMaterialStageMoveType = value; } }

	public int BeforeCharacterLevel { get { return m_BeforeCharacterLevel; } set { m_BeforeCharacterLevel = value; } }
    /// <summary>
    /// On the OneStore market the package name comes from IapManager's OneStoreID. On every other
    /// market it is the app's bundle identifier.
    /// </summary>
    public string PackageName
    {
        get
        {
            return (EodGameManager.Get.MarketType == eMarketType.OneStore) ? IapManager.Instance.OneStoreID : Application.bundleIdentifier;
        }
    }

	/// <summary>
	/// Wraps m_checkGuildState with no extra logic. Any caller can read or set the flag.
	/// </summary>
	public bool CheckGuildState
	{
		get { return m_checkGuildState; }
		set { m_checkGuildState = value; }
	}

	#endregion

    /// <summary>
    /// List of tutorial codes. Callers fill and read it directly, since it is public.
    /// </summary>
    public List<int> m_completeTutorialList = new List<int>();


	#region Merge Start

	/// <summary>
	/// Not cached: every access goes through EodGameManager.Get. It is valid only while that
	/// manager and its DataManager exist, and it may be a different object from a stray
	/// EodDataManager instance.
	/// </summary>
	public static EodDataManager Get
	{
		get
		{
			return EodGameManager.Get.DataManager;
		}
	}

	/// <summary>
	/// Set and read only from outside; no method here consults it.
	/// </summary>
	private bool m_bStageDataLoaded = false;
	public bool StageDataLoaded
	{
		get { return m_bStageDataLoaded; }
		set { m_bStageDataLoaded = value; }
	}

	/// <summary>
	/// Indexed by slot number in GetCharacterInfo, SetLastSelectCharacterID and elsewhere. Every
	/// entry must have a non-null m_CharacterInfo. A slot whose GeneralTypeCode is 0 or below
	/// counts as empty in CheckCreateCharacter and GetCharacterInfoByUserID.
	/// </summary>
	public List<CSlostData> SlotDataList = new List<CSlostData>();
	public AttendanceInfo attendanceInfo = new AttendanceInfo();
	public AttendanceInfo specialAttendanceInfo = new AttendanceInfo();

	/// <summary>
	/// Private list that only GetCharacterByTypeCode searches.
	/// </summary>
	private List<CharacterInfo> characterList = new List<CharacterInfo>();

	// 길드 정보 수정
	public GuildInfo guildInfo = new GuildInfo();

	public List<CharacterInfo> pvpUserList = new List<CharacterInfo>();
    public List<SkillInfo> skillAnalytics = new List<SkillInfo>();

	/// <summary>
	/// True only when the selected character is level 50 or higher and has guardian level 1 or
	/// higher. With no selection it is false. Example: level 50 with guardian level 0 gives false;
	/// level 49 with guardian level 3 also gives false.
	/// </summary>
	public bool IsGuardianCharacter
	{
		get
		{
			CharacterInfo mychar = Get.GetCharacterInfo();
			if (mychar == null)
				return false;
			return ((mychar.Level >= 50) && (mychar.GuardianLevel >= 1)) ? true : false;
		}
	}

	#region FriendList

	/// <summary>
	/// Friend entries. GetRandomFriendInfo and GetFriendCount read this list directly.
	/// </summary>
	public List<CFriendInfoData> m_firendInfoDataList = new List<CFriendInfoData>();

	/// <summary>
	/// Picks one friend uniformly. The int overload of UnityEngine.Random.Range excludes its
	/// maximum, so the index runs from 0 to Count - 1. An empty list returns null instead of
	/// calling Range(0, 0).
	/// </summary>
	public CFriendInfoData GetRandomFriendInfo()
	{
		int totalCount = m_firendInfoDataList.Count;
		if (totalCount == 0)
			return null;
		int rndNum = UnityEngine.Random.Range(0, totalCount);
		return m_firendInfoDataList[rndNum];
	}

	/// <summary>
	/// Returns the list's Count. The zero branch returns the same value the last line would.
	/// </summary>
	public int GetFriendCount()
	{
		int totalCount = m_firendInfoDataList.Count;
		if (totalCount == 0)
			return 0;
		return totalCount;

	}

	#endregion

	/// <summary>
	/// These three rosters are filled one entry at a time by their Set methods and emptied by the
	/// matching Init method. Callers must clear before refilling, or old entries stay.
	/// </summary>
	private List<CharacterInfo> m_lstGuardianRaidFriends = new List<CharacterInfo>();
	private List<CharacterInfo> m_lstGuildWarMembers = new List<CharacterInfo>();
	private List<CharacterInfo> m_lstGuildWarEnemys = new List<CharacterInfo>();

	#region GuardianRaid

	public List<CharacterInfo> GetGuardianRaidFriendList()
	{
		// Returns the live list, so changes the caller makes show up here.
		return m_lstGuardianRaidFriends;
	}

	/// <summary>
	/// Returns null for an empty list or an index at or past Count. A negative index passes this
	/// test, and the List indexer then throws ArgumentOutOfRangeException.
	/// </summary>
	public CharacterInfo GetGuardianRaidFriendIndex(int nIndex)
	{
		if (m_lstGuardianRaidFriends.Count == 0 || m_lstGuardianRaidFriends.Count <= nIndex)
			return null;
		return m_lstGuardianRaidFriends[nIndex];
	}

	/// <summary>
	/// Empties the raid friend roster; SetGuardianRaidFriendList appends after this.
	/// </summary>
	public void InitGuardianRaidFriend()
	{
		m_lstGuardianRaidFriends.Clear();
	}

	/// <summary>
	/// Appends without checking for duplicates or null, so adding the same friend twice leaves two
	/// entries.
	/// </summary>
	public void SetGuardianRaidFriendList(CharacterInfo pFriend)
	{
		m_lstGuardianRaidFriends.Add(pFriend);
	}

	#endregion //

	#region GuildWar
	/// <summary>
	/// Clears both guild-war rosters together, so members and enemies are rebuilt as a pair.
	/// </summary>
	public void InitGuildWarLists()
	{
		m_lstGuildWarMembers.Clear();
		m_lstGuildWarEnemys.Clear();
	}
	public List<CharacterInfo> GetGuildWarMemberList()
	{
		return m_lstGuildWarMembers;
	}

	/// <summary>
	/// Same bounds rule as GetGuardianRaidFriendIndex: null at or past Count, and an exception for
	/// negative indices.
	/// </summary>
	public CharacterInfo GetGuildWarMemberIndex(int nIndex)
	{
		if (m_lstGuildWarMembers.Count == 0 || m_lstGuildWarMembers.Count <= nIndex)
			return null;
		return m_lstGuildWarMembers[nIndex];
	}

	/// <summary>
	/// Appends in call order. GetGuildWarMemberIndex then sees the members in that order.
	/// </summary>
	public void SetGuildWarMemberList(CharacterInfo pMember)
	{
		m_lstGuildWarMembers.Add(pMember);
	}


	public List<CharacterInfo> GetGuildWarEnemyList()
	{
		return m_lstGuildWarEnemys;
	}

	/// <summary>
	/// Same bounds rule as the member lookup, applied to the enemy roster.
	/// </summary>
	public CharacterInfo GetGuildWarEnemyIndex(int nIndex)
	{
		if (m_lstGuildWarEnemys.Count == 0 || m_lstGuildWarEnemys.Count <= nIndex)
			return null;
		return m_lstGuildWarEnemys[nIndex];
	}

	public void SetGuildWarEnemyList(CharacterInfo pEnemy)
	{
		m_lstGuildWarEnemys.Add(pEnemy);
	}
	#endregion //
	#endregion //

	/// <summary>
	/// Clears every slot's LastSelectCharacterID to -1. An empty SlotDataList leaves nothing to
	/// change.
	/// </summary>
	public void Initialize()
	{
		//맨 처음 필요하여 만든 데이터 초기화(마지막 선택 캐릭터 ID)
		for (int i = 0; i < SlotDataList.Count; ++i)
			SlotDataList[i].m_CharacterInfo.LastSelectCharacterID = -1;
	}

    /// <summary>
    /// Packs the product type, the current selectClassType, the purchase flag and the type code
    /// into a PurchaseData. It writes that under the eInApppurchaseClassType registry key with
    /// class Unknow, the same key LoadPurchaseData reads.
    /// </summary>
    public void SavePurchaseData(bool isPurchase,int generalTypeCode = 0,eProductType productType = eProductType.None)
	{
        var purchaseData = new PurchaseData(productType,selectClassType,isPurchase,generalTypeCode);
			
		EodRegistManager.Get.SaveReg_Class(
			EodRegistManager.ERegID.eInApppurchaseClassType,
			purchaseData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow);
	}

	/// <summary>
	/// Fills a new PurchaseData from the same registry key. The load's bool result is not checked,
	/// so when nothing was stored the caller gets the default-constructed object.
	/// </summary>
	public PurchaseData LoadPurchaseData()
	{
		PurchaseData purchaseData = new PurchaseData();
		EodRegistManager.Get.LoadReg_Class(
			EodRegistManager.ERegID.eInApppurchaseClassType,
			purchaseData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow);

		return purchaseData;
	}

	public void SetSlotInformation()
	{
	}
		
	//캐릭터를 고르면 그캐릭터를 자동저장엿..
	public void SetLastSelectCharacterID(int nSlot, int nID)
	{
		// Resets every slot first, so after the call only nSlot carries a last-selected ID. nSlot
		// must be a valid index into SlotDataList or the assignment throws.
		for (int i = 0; i < SlotDataList.Count; ++i)
			SlotDataList[i].m_CharacterInfo.LastSelectCharacterID = -1;

		SlotDataList[nSlot].m_CharacterInfo.LastSelectCharacterID = nID;

	}

	//어느 던전에 필요한 레벨
	public int GetDungeonEntryLevel(eInGameMode stageType)
	{
		// Starts at 1, which is returned for modes with no case below and when a mode's table has
		// no first row. For most modes the first table row's recommendLevelMin or recommendLevel
		// stands for the whole mode.
		int nLevel = 1;

		switch (stageType) 
		{
		case eInGameMode.NormalStage:
			// GetDataFirst gives one row, so only the first normal stage's minimum level sets the
			// entry level for all normal stages.
			PelveBex.EvilOfDarkness.GameDatascript.Stage stage = EodGameDatascriptManager.Get.StageTable.GetDataFirst();
				if (stage != null)
					nLevel = stage.recommendLevelMin;
			break;
		case eInGameMode.EliteStage:
			PelveBex.EvilOfDarkness.GameDatascript.EliteStage eliteStage = EodGameDatascriptManager.Get.EliteStageTable.GetDataFirst();
				if (eliteStage != null)
					nLevel = eliteStage.recommendLevelMin;
			break;
		case eInGameMode.WeeklyDungeon:
			PelveBex.EvilOfDarkness.GameDatascript.WeeklyStage weeklyStage = EodGameDatascriptManager.Get.WeeklyStageTable.GetDataFirst();
				if (weeklyStage != null)
					nLevel = weeklyStage.recommendLevel;
			break;
		case eInGameMode.GuildRaid:
			nLevel = 15;
			PelveBex.EvilOfDarkness.GameDatascript.DefaultValue entryLevel = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014006);
			if (entryLevel != null)
				nLevel = 15;
			break;
			
		case eInGameMode.RiftDungeon:
			PelveBex.EvilOfDarkness.GameDatascript.RiftStage riftStage = EodGameDatascriptManager.Get.RiftStageTable.GetDataFirst();
				if (riftStage != null)
					nLevel = riftStage.recommendLevel;
			break;
		case eInGameMode.TranscendenceStage:
			PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage transcendenceStage = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataFirst();
				if (transcendenceStage != null)
					nLevel = transcendenceStage.recommendLevel;
			break;
        case eInGameMode.OccupationWar:
                // Occupation war uses recommendLevelMin, like normal and elite stages. The other
                // table-driven modes use recommendLevel.
                var occupationtStage = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataFirst();
                if (occupationtStage != null)
                    nLevel = occupationtStage.recommendLevelMin;
                break;

        case eInGameMode.GuardianRaid:
                var guardanRaid = EodGameDatascriptManager.Get.GuardianRaidTable.GetDataFirst();
                if (guardanRaid != null)
                    nLevel = guardanRaid.recommendLevel;
                else
                {

                }
                break;

        default:
			break;
		}

		return nLevel;
	}

	//가능성 체크
	public bool CheckIncreaseTicket(eInGameMode stageType, eBonusType eType, bool readOnly = false)
	{
		// Returns false whenever the per-class record for this mode cannot be loaded. Once it is
		// loaded, the result is the stored flag for eType, but only if the character holds that
		// bonus gem or readOnly is set. Example: eType Exp, stored bExp true, no BonusTopaz held
		// and readOnly false clears bExp, saves the record and returns false.
		bool bCheck = false;

		CStageConsumItemState registItemData = new CStageConsumItemState();

		// The key depends on both the mode and Get.selectClassType. Different classes therefore
		// keep separate bonus toggles for the same mode.
		EodRegistManager.ERegID regID = GetIncreaseItemRegistID(stageType);
		if (EodRegistManager.Get.LoadReg_Class(
			regID, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
		{
			// Needs a selected character. With SelectCharacterID below zero this is null, and the
			// gem count below dereferences it.
			CharacterInfo pCharacterInfo = GetCharacterInfo(SelectCharacterID);
			eEquipType gemType = eEquipType.None;
			// Each ternary keeps the previous value unless eType matches. eType holds one value,
			// so at most one line changes gemType; any other bonus type leaves None.
			gemType = (eType == eBonusType.Item) ? eEquipType.BonusDragonsAgate : gemType;
			gemType = (eType == eBonusType.Exp) ? eEquipType.BonusTopaz : gemType;
			gemType = (eType == eBonusType.Gold) ? eEquipType.BonusOrichalcum : gemType;
			
			if (pCharacterInfo.GetWorthesItemCount(gemType) > 0)
			{
				// Reads the stored toggle for the bonus type the caller asked about. The other two
				// flags are not looked at.
				bCheck = (eType == eBonusType.Item) ? registItemData.bItem : bCheck;
				bCheck = (eType == eBonusType.Exp) ? registItemData.bExp : bCheck;
				bCheck = (eType == eBonusType.Gold) ? registItemData.bGold : bCheck;
			}
			else
			{
				if(readOnly)
				{
					bCheck = (eType == eBonusType.Item) ? registItemData.bItem : bCheck;
					bCheck = (eType == eBonusType.Exp) ? registItemData.bExp : bCheck;
					bCheck = (eType == eBonusType.Gold) ? registItemData.bGold : bCheck;
				}
				else
				{
					// Clears only the flag for eType and keeps the other two as stored. Saving
					// makes later calls return false until something sets the flag again.
					registItemData.bItem = (eType == eBonusType.Item) ? false : registItemData.bItem;
					registItemData.bExp = (eType == eBonusType.Exp) ? false : registItemData.bExp;
					registItemData.bGold = (eType == eBonusType.Gold) ? false : registItemData.bGold;

					EodRegistManager.Get.SaveReg_Class(
						regID,
						registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow);
				}  
			}
		}

		return bCheck;
	}

	//어떤 던전에서 
	public EodRegistManager.ERegID GetIncreaseItemRegistID(eInGameMode stageType)
	{
		// Maps four modes to a per-class key. Example: RiftDungeon with Lancer gives
		// eRiftStageIncreaseItemLancer_Class. Other modes, and classes other than the four listed,
		// return eNone.
		EodRegistManager.ERegID registID = EodRegistManager.ERegID.eNone;
		switch (stageType)
		{
		case eInGameMode.NormalStage:
			// Reads selectClassType through Get, the manager's instance, not through this object.
			// The two match only when this is that instance.
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eNormalStageIncreaseItemWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eNormalStageIncreaseItemFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eNormalStageIncreaseItemLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eNormalStageIncreaseItemSorceress_Class : registID;
			break;
		case eInGameMode.EliteStage:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eEliteStageIncreaseItemWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eEliteStageIncreaseItemFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eEliteStageIncreaseItemLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eEliteStageIncreaseItemSorceress_Class : registID;
			break;
		case eInGameMode.WeeklyDungeon:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eWeeklyStageIncreaseItemWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eWeeklyStageIncreaseItemFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eWeeklyStageIncreaseItemLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eWeeklyStageIncreaseItemSorceress_Class : registID;
			break;
		case eInGameMode.RiftDungeon:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eRiftStageIncreaseItemWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eRiftStageIncreaseItemFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eRiftStageIncreaseItemLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eRiftStageIncreaseItemSorceress_Class : registID;
			break;
		default:
			break;
		}
		return registID;
	}

	//오토스킬
	public bool GetAutoConnectionSkillState(eInGameMode stageType)
	{
		// Returns the stored bAutoSkill for the per-class key of this mode, or false if the load
		// fails. GuildWar and WorldBoss return true no matter what is stored.
		bool bCheck = false;

		CStageConsumItemState registItemData = new CStageConsumItemState();

		EodRegistManager.ERegID regID = GetAutoConnectionSkillRegistID(stageType);
		if (EodRegistManager.Get.LoadReg_Class(
			regID, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
		{
			bCheck = registItemData.bAutoSkill;
		}

		// Applied after the load, so no stored value can turn auto skill off for these two modes.
		// The key method has no case for them, so they get eNone.
		if (stageType == eInGameMode.GuildWar || stageType == eInGameMode.WorldBoss)
			bCheck = true;
		return bCheck;
	}

	/// <summary>
	/// True only when the stored bAutoSkill is set and the selected character holds at least as
	/// many IceCoffinGem as the stage's cost. Example: a cost of 30 with 25 held gives false. A
	/// cost of 0, from an unlisted mode or a missing row, passes whenever the count is 0 or more.
	/// </summary>
	public bool CheckAutoConnectionSkill(eInGameMode stageType, int nGeneralTypeCode)
	{
		bool bCheck = false;

		CStageConsumItemState registItemData = new CStageConsumItemState();

		EodRegistManager.ERegID regID = GetAutoConnectionSkillRegistID(stageType);
		if (EodRegistManager.Get.LoadReg_Class(
			regID, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
		{
			if (registItemData.bAutoSkill == false)
			{
				bCheck = false;
			}
			else
			{
				// Like CheckIncreaseTicket, this needs a selected character, because the result is
				// dereferenced at once.
				CharacterInfo pCharacterInfo = GetCharacterInfo(SelectCharacterID);
				if (pCharacterInfo.GetWorthesItemCount(eEquipType.IceCoffinGem) >= GetStageAutoConnectingSkillGold(stageType, nGeneralTypeCode))
				{
					bCheck = true;
				}
				else
				{
					bCheck = false;
				}
			}
		}

		return bCheck;
	}

	/// <summary>
	/// Same shape as GetIncreaseItemRegistID but covers six modes, adding TranscendenceStage and
	/// GuardianRaid. It uses a separate key set, so auto-skill and bonus toggles never share a
	/// record even though both load CStageConsumItemState.
	/// </summary>
	public EodRegistManager.ERegID GetAutoConnectionSkillRegistID(eInGameMode stageType)
	{
		EodRegistManager.ERegID registID = EodRegistManager.ERegID.eNone;
		switch (stageType)
		{
		case eInGameMode.NormalStage:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eNormalStageAutoSkillWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eNormalStageAutoSkillFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eNormalStageAutoSkillLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eNormalStageAutoSkillSorceress_Class : registID;
			break;
		case eInGameMode.EliteStage:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eEliteStageAutoSkillWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eEliteStageAutoSkillFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eEliteStageAutoSkillLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eEliteStageAutoSkillSorceress_Class : registID;
			break;
		case eInGameMode.WeeklyDungeon:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eWeeklyStAutoSkillWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eWeeklyStAutoSkillFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eWeeklyStAutoSkillLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eWeeklyStAutoSkillSorceress_Class : registID;
			break;
		case eInGameMode.RiftDungeon:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eRiftStAutoSkillWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eRiftStAutoSkillFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eRiftStAutoSkillLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eRiftStAutoSkillSorceress_Class : registID;
			break;
		case eInGameMode.TranscendenceStage:
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eTranscendenceStAutoSkillWarrior_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eTranscendenceStAutoSkillFighter_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eTranscendenceStAutoSkillLancer_Class : registID;
			registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eTranscendenceStAutoSkillSorceress_Class : registID;
			break;
			case eInGameMode.GuardianRaid:
				registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Warrior) ? EodRegistManager.ERegID.eGuardianRaidStAutoSkillWarrior_Class : registID;
				registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Fighter) ? EodRegistManager.ERegID.eGuardianRaidStAutoSkillFighter_Class : registID;
				registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Lancer) ? EodRegistManager.ERegID.eGuardianRaidStAutoSkillLancer_Class : registID;
				registID = (Get.selectClassType == PelveBex.EvilOfDarkness.Define.Character.eClass.Sorceress) ? EodRegistManager.ERegID.eGuardianRaidStAutoSkillSorceress_Class : registID;
				break;
		default:
			break;
		}
		return registID;
	}

	/// <summary>
	/// Looks up the row for nGeneralTypeCode in the mode's table and returns its
	/// autoConnectionSkillGold. Modes without a case, and codes with no row, return 0. Example: a
	/// WeeklyDungeon code missing from WeeklyStageTable gives 0.
	/// </summary>
	public int GetStageAutoConnectingSkillGold(eInGameMode stageType, int nGeneralTypeCode)
	{
		int consumeGold = 0;
		switch (stageType)
		{
		case eInGameMode.NormalStage:
			PelveBex.EvilOfDarkness.GameDatascript.Stage stageData = EodGameDatascriptManager.Get.StageTable.GetData(nGeneralTypeCode);	
				if (stageData != null)
					consumeGold = stageData.autoConnectionSkillGold;
				else
				{
				}
			break;
		case eInGameMode.EliteStage:
			PelveBex.EvilOfDarkness.GameDatascript.EliteStage eliteStageData = EodGameDatascriptManager.Get.EliteStageTable.GetData(nGeneralTypeCode);
				if (eliteStageData != null)
					consumeGold = eliteStageData.autoConnectionSkillGold;
				else
				{
				}
			break;
		case eInGameMode.RiftDungeon:
			PelveBex.EvilOfDarkness.GameDatascript.RiftStage riftStageData = EodGameDatascriptManager.Get.RiftStageTable.GetData(nGeneralTypeCode);
				if (riftStageData != null)
					consumeGold = riftStageData.autoConnectionSkillGold;
				else
				{
				}
			break;
		case eInGameMode.TranscendenceStage:
			PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage transcendentData = EodGameDatascriptManager.Get.TranscendentStageTable.GetData(nGeneralTypeCode);
				if (transcendentData != null)
					consumeGold = transcendentData.autoConnectionSkillGold;
				else
				{
				}
			break;
        case eInGameMode.WeeklyDungeon:
                PelveBex.EvilOfDarkness.GameDatascript.WeeklyStage weeklyStageData = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(nGeneralTypeCode);
                if (weeklyStageData != null)
                    consumeGold = weeklyStageData.autoConnectionSkillGold;
                else
                {
                }
            break;
        case eInGameMode.GuardianRaid:
                PelveBex.EvilOfDarkness.GameDatascript.GuardianRaid GuardianRaidData = EodGameDatascriptManager.Get.GuardianRaidTable.GetData(nGeneralTypeCode);
                if (GuardianRaidData != null) consumeGold = GuardianRaidData.autoConnectionSkillGold;
                else
                {
                }
                break;
        default:
			break;
		}
		return consumeGold;
	}

	/// <summary>
	/// Keys on the slot number instead of class and mode: SelectCharacterID 0 to 5 picks one of six
	/// slot-keyed records. Any other value, including -1, matches no case and returns false.
	/// </summary>
	public bool CheckAutoSkillState()
	{
		// Starts false, so a failed load in any case leaves the result false.
		bool bCheck = false;

		CStageConsumItemState registItemData = new CStageConsumItemState();
		switch (Get.SelectCharacterID)
		{
		case 0:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot0_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
				bCheck = false;
			}
			break;
		case 1:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot1_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
				bCheck = false;
			}
			break;
		case 2:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot2_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
			}
			break;
		case 3:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot3_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
				bCheck = false;
			}
			break;
		case 4:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot4_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
				bCheck = false;
			}
			break;
		case 5:
			if (EodRegistManager.Get.LoadReg_Class(
				EodRegistManager.ERegID.eNormalStageIncreaseItemSlot5_Class, registItemData, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknow))
			{
				bCheck = registItemData.bAutoSkill;
			}
			else
			{
				bCheck = false;
			}
			break;			
		}		
		return bCheck;
	}

	//캐릭터의
	public PelveBex.EvilOfDarkness.Data.CharacterInfo GetCharacterInfo()
	{
		// Returns null when no slot is selected. Otherwise m_SelectCharacterID must be below
		// SlotDataList.Count, or the indexer throws.
		if (m_SelectCharacterID < 0)
			return null;

		return SlotDataList[m_SelectCharacterID].m_CharacterInfo;
	}

	/// <summary>
	/// Same as the overload above but with an explicit slot. Negative slots give null; slots at or
	/// past Count throw.
	/// </summary>
	public PelveBex.EvilOfDarkness.Data.CharacterInfo GetCharacterInfo(int nSlot)
	{
		if (nSlot < 0)
			return null;

		return SlotDataList[nSlot].m_CharacterInfo;
	}

	/// <summary>
	/// Delegates to the character's active-skill lookup. pCharacter must not be null.
	/// </summary>
	public PelveBex.EvilOfDarkness.Data.SkillInfo GetFollowTypeCharacterSkillInfo(PelveBex.EvilOfDarkness.Data.CharacterInfo pCharacter, int nSkillCode)
	{
		Data.SkillInfo pSkillInfo = null;

		pSkillInfo = pCharacter.FindActiveSkillByCode(nSkillCode);

		return pSkillInfo;
	}

	/// <summary>
	/// Skips empty slots (GeneralTypeCode 0 or below), so an empty slot is never returned even if
	/// its CharacterID equals userID. Returns the first match in slot order, or null.
	/// </summary>
	public PelveBex.EvilOfDarkness.Data.CharacterInfo GetCharacterInfoByUserID(ulong userID)
	{
		foreach (CSlostData data in SlotDataList)
		{
			if (data.m_CharacterInfo.GeneralTypeCode > 0 && data.m_CharacterInfo.CharacterID == userID)
			{
				return data.m_CharacterInfo;
			}
		}

		return null;
	}

	/// <summary>
	/// Stops at the first slot with a created character. An empty SlotDataList, or all-empty slots,
	/// gives false.
	/// </summary>
	public bool CheckCreateCharacter()
	{
		bool result = false;
		foreach (CSlostData data in SlotDataList)
		{
			if (data.m_CharacterInfo.GeneralTypeCode > 0)
			{
				result = true;
				return result;
			}
		}

		return result;
	}

	/// <summary>
	/// Returns the live list, not a copy, so callers can change slot data through it.
	/// </summary>
	public List<CSlostData> GetSlotDataList()
	{
		return SlotDataList;
	}
	
	/// <summary>
	/// List.Find returns the first character with that type code, or null if none matches.
	/// </summary>
	public PelveBex.EvilOfDarkness.Data.CharacterInfo GetCharacterByTypeCode(int typeCode)
	{
		return characterList.Find((CharacterInfo character) => character.GeneralTypeCode == typeCode);
	}

	/// <summary>
	/// Searches the account's characters instead of characterList. Needs AccountInfo to be set
	/// first.
	/// </summary>
	public CharacterInfo GetMyCharacterByTypeCode(int typeCode)
	{
		return accountInfo.Characters.Find((CharacterInfo character) => character.GeneralTypeCode == typeCode);
	}

	public CharacterInfo GetPvPUerCharacter()
	{
		return m_matchingUserInfo;
	}

	/// <summary>
	/// Public arrays, so Unity serializes them with the component. The getters below index them
	/// without a bounds check, and an out-of-range index throws IndexOutOfRangeException.
	/// </summary>
	public Color[] ItemGradeColor;
	public Color[] ItemBaseColor;
	public Color[] LabelTextColor;
	public Color[] CharacterNameColor;
	public Color[] ChattingTextColor;
    public Color[] CharacterTitleColor;

	/// <summary>
	/// GetItemGradeColorHashCode reads m_strItemGradeList at index grade minus one, so grade 7
	/// needs at least seven entries.
	/// </summary>
	public string[] m_strColorList;
	public string[] m_strItemGradeList;

	public int[] characterBaseCode;

	public Color GetLabelTextColor(int nIndex)
	{
		return LabelTextColor[nIndex];
	}

    public Color GetCharacterTitleColor(int nIndex)
    {
        return CharacterTitleColor[nIndex];
    }

	/// <summary>
	/// Grade g from 1 to 7 returns m_strItemGradeList[g - 1]; example: grade 3 reads index 2. Any
	/// other grade, including 0 and negative values, returns string.Empty.
	/// </summary>
	public string GetItemGradeColorHashCode(int itemGrade)
	{
		string szCjharacter = string.Empty;
		switch (itemGrade)
		{
		case 1:
			szCjharacter = m_strItemGradeList[0];
			break;
		case 2:
			szCjharacter = m_strItemGradeList[1];
			break;
		case 3:
			szCjharacter = m_strItemGradeList[2];
			break;
		case 4:
			szCjharacter = m_strItemGradeList[3];
			break;
		case 5:
			szCjharacter = m_strItemGradeList[4];
			break;
		case 6:
			szCjharacter = m_strItemGradeList[5];
			break;
		case 7:
			szCjharacter = m_strItemGradeList[6];
			break;	
		}

		return szCjharacter;
	}



	public Color GetCharacterNameColor(int nIndex)
	{
		return CharacterNameColor[nIndex];
	}

	public Color GetChattingTextColor(int nIndex)
	{
		return ChattingTextColor[nIndex];
	}

	/// <summary>
	/// Returns the m_strColorList entry at nIndex, with the same unchecked indexing as the color
	/// getters.
	/// </summary>
	public string GetColorToString(int nIndex)
	{
		return m_strColorList[nIndex];
	}

	/// <summary>
	/// Needs accountInfo to be set. The save itself is done by Account.Save.
	/// </summary>
	public void SaveAccountData()
	{
		accountInfo.Save();
	}

	public PelveBex.EvilOfDarkness.Data.Account AccountInfo { get { return accountInfo; } set { accountInfo = value; } }
	public PelveBex.EvilOfDarkness.Data.CharacterInfo SelectedCharacter { get { return selectedCharacter; } set { selectedCharacter = value; } }
  
	private int currentSelectedStageCode;
	public int CurrentSelectedStageCode { get { return currentSelectedStageCode; } set { currentSelectedStageCode = value; } }
	/// <summary>
	/// Write-only. It stores straight into the account, so AccountInfo must be set before any
	/// assignment.
	/// </summary>
	public int LastClearStage { set { accountInfo.LastClearStage = value; } }

    public int posionCount=0;
    public bool isVisibleDeepLink;

	void Start()
	{
		float fTemp = 0.0f;
		for (int i = 1; i < 61; ++i)
			fTemp = i;
	}

	/// <summary>
	/// Unity calls this when the application quits. The account is saved locally only when the game
	/// manager instance still exists, its NetworkConnectionState is false and an account is set; in
	/// every other case nothing is saved here.
	/// </summary>
	private void OnApplicationQuit()
	{
		if (EodGameManager.GetInstance != null)//업데이트 이후로 게임매니저가 종료됬는데 여기에 왔다는 얘기..
		{
			if (EodGameManager.GetInstance.NetworkConnectionState == false)
			{
				if (accountInfo != null)
				{
					accountInfo.Save();
				}
			}
		}
	}

	/// <summary>
	/// Resources.Load reads from a Resources folder. The as cast gives null when the asset is
	/// missing or is not a GameObject, and GetComponent gives null when the prefab has no UIAtlas.
	/// </summary>
	public UIAtlas GetAtlas(string strPath)
	{
		GameObject objResource = null;
		objResource = Resources.Load(strPath) as GameObject;

		if (objResource != null)
			return objResource.GetComponent<UIAtlas>();

		return null;
}

	//캐릭터의 레벨..
	public int GetCharacterNextLevel(int stageExp)
	{
		// Predicts the selected character's level after gaining stageExp, up to a cap of 50.
		// Returns 0 with no character, when the level is already 50 or more, or when the rows run
		// out. Each row under 50 either stops with its level, if the remaining experience is below
		// its need, or subtracts its need. Example: level 10 with 80 experience plus 100 gives
		// 180; rows needing 150 and then 200 leave 30, which stops at level 11.
		int curLevel = 0, nNextLevel = 0;
		// Kept as long so the running total and the subtractions stay in 64-bit arithmetic.
		long getEXP = 0;

		CharacterInfo charInfo = Get.GetCharacterInfo(Get.SelectCharacterID);
		if (charInfo != null )
		{
			if (charInfo.Level < 50)
			{
				curLevel = charInfo.Level;
				getEXP = charInfo.Experience + stageExp;

				List<PelveBex.EvilOfDarkness.GameDatascript.PlayerLevelExperience> playerExpTable = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetDataList(curLevel);
				foreach (PelveBex.EvilOfDarkness.GameDatascript.PlayerLevelExperience playerStatTable in playerExpTable)
				{
					if (playerStatTable.level < 50)
					{
						if (getEXP < playerStatTable.needExperienceToNextLevel)
						{
							nNextLevel = playerStatTable.level;

                            break;
						}

						getEXP -= playerStatTable.needExperienceToNextLevel;
					}
					else
					{
						// Reaching a row at level 50 or above ends the walk with the cap itself,
						// whatever experience is left.
						nNextLevel = 50;

                        break;
					}
				}
			}
		}

		return nNextLevel;
	}

	/// <summary>
	/// Guardian version of GetCharacterNextLevel, using gNeedNextExp and a cap of 2000. Experience
	/// equal to a row's need moves on to the next row. Example: guardian level 5 with 40 plus 60
	/// gives 100; a level-5 row needing 100 leaves 0, and the next row stops at level 6. No
	/// character, or a level already at 2000, gives 0.
	/// </summary>
	public int GetCharacterGuardiansNextLevel(int stageExp)
	{
        int curLevel = 0, nNextLevel = 0;
        long getEXP = 0;

		CharacterInfo charInfo = Get.GetCharacterInfo(Get.SelectCharacterID);
        if (charInfo != null)
        {
            if (charInfo.GuardianLevel < 2000)
            {
                curLevel = charInfo.GuardianLevel;
                getEXP = charInfo.GuardianExperience + stageExp;

				if( curLevel < 2000)
				{
					List<PelveBex.EvilOfDarkness.GameDatascript.CharacterGuardianLevel> guardianLevlTable = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataList(curLevel);
					foreach (PelveBex.EvilOfDarkness.GameDatascript.CharacterGuardianLevel guardianStatTable in guardianLevlTable)
					{
						if (guardianStatTable.guardianlevel < 2000)
						{
							if (getEXP < guardianStatTable.gNeedNextExp)
							{
								nNextLevel = guardianStatTable.guardianlevel;
								break;
							}

							getEXP -= guardianStatTable.gNeedNextExp;
						}
						else
						{
							// A row at level 2000 or above ends the walk at the cap.
							nNextLevel = 2000;
							break;
						}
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
		else
		{

		}
		return nNextLevel;
	}

	//캐릭터의 레벨..
	public float GetCharacterNextExp(int stageExp)
	{
		// Adds stageExp to the selected character's experience and walks the rows for curLevel
		// only while curLevel is below the table's Count. A row below Count returns curLevel as a
		// float when the total is under its needExperience; otherwise the walk moves on without
		// subtracting. The first row at or past Count returns the total minus that row's
		// needExperience. No character, or no stopping row, gives 0.
		int curLevel = 0;
		long getEXP = 0;
		float fResult = 0.0f;

		CharacterInfo charInfo = Get.GetCharacterInfo(Get.SelectCharacterID);
		if (charInfo != null)
		{
			curLevel = charInfo.Level;
			getEXP = charInfo.Experience + stageExp;

			if (curLevel < EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count)
			{				
				List<PelveBex.EvilOfDarkness.GameDatascript.PlayerLevelExperience> playerExpTable = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetDataList(curLevel);

				foreach (PelveBex.EvilOfDarkness.GameDatascript.PlayerLevelExperience playerStatTable in playerExpTable)
				{
					if (playerStatTable.level < EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count)
					{
						if (getEXP < playerStatTable.needExperience)
						{
							fResult = curLevel;
							break;
						}
					}
					else
					{
						fResult = getEXP - playerStatTable.needExperience;
						break;
					}
				}
			}
		}
		else
		{

		}
		return fResult;
	}

	//홈에서는 인벤과 돈들이 나와서...
	public void UpdateWorthesTween()
	{
		// Refreshes the goods tween on the Lobby and DisplayWorthes UI units separately. The as
		// cast yields null when a unit is missing or of another type, so either refresh can be
		// skipped without affecting the other.
		EodUILobby pLobby = EodUIManager.Get.GetUIUnit(eUIName.Lobby) as EodUILobby;
		if (pLobby != null)
		{
			pLobby.UpdateGoodsTween();
		}

		EodUIDisplayWorthes pDisplay = EodUIManager.Get.GetUIUnit(eUIName.DisplayWorthes) as EodUIDisplayWorthes;
		if (pDisplay != null)
		{
			pDisplay.UpdateGoodsTween();
		}
	}

	/// <summary>
	/// Builds a CharacterInfo for another player from their cache and basic character packet. Only
	/// a null pCache returns null; pCharacterInfo is dereferenced right away and must not be null.
	/// Steps run in order: costume, class row, level values, avatars, then equipment and skills,
	/// and last the servant rack.
	/// </summary>
	public CharacterInfo ConvertToCharacterInfo(PlayerCache pCache, PlayerCharacter.Basic pCharacterInfo)
	{
		if (pCache == null)
			return null;

		CharacterInfo pCharacter = new CharacterInfo();
		pCharacter.CharacterID = pCharacterInfo.characterId;
		// The packet carries the class as a number, cast straight to eClass. The class table
		// lookup below depends on this value.
		pCharacter.ClassType = (eClass)pCharacterInfo.characterClass;

        // The costume is built from ctpImageCharacter alone, as one normal-grade item with
        // IsEquipCheck false. No table lookup fills in other item data.
        Data.ItemInfo pItemData = new Data.ItemInfo();
        pItemData.GeneralTypeCode = pCache.ctpImageCharacter;
        pItemData.Count = 1;
        pItemData.Grade = 1;
        pItemData.IsEquipCheck = false;
        pItemData.ItemGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade.eNormal;

        pCharacter.EquipedCostumeItem = pItemData;
        // GeneralTypeCode comes from the class row. If no row exists it keeps its default, and the
        // default-skill generators below are called with that value.
        PelveBex.EvilOfDarkness.GameDatascript.Character pData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(pCharacter.ClassType);
        if (pData != null)
            pCharacter.GeneralTypeCode = pData.generalTypeCode;
        else
        {

        }

		pCharacter.Name = pCache.nickname;
		pCharacter.Level = pCharacterInfo.level;

		pCharacter.GuardianLevel = pCache.guardianLevel;
		pCharacter.GuildPoint = 0;
		// A cache guardian level of 0 is stored as 1, so the converted character has guardian
		// level 1 or higher.
		if (pCharacter.GuardianLevel == 0)
		{
			pCharacter.GuardianLevel = 1;
		}
	
		//0626 아바타의 리스트
		//옷장리스트의 전체 목록
		if (pCharacterInfo.equippedAvatarItems != null)
		{
			foreach (AvatarItem avatar in pCharacterInfo.equippedAvatarItems)
			{
				PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarTable = EodGameDatascriptManager.Get.AvatarTable.GetData(avatar.avatarItemCode);

				if (avatarTable != null)
				{
					// 리스트에 넣은 후 
					AvatarInfo pAvatarInfo = new AvatarInfo();

					pAvatarInfo.GeneralTypeCode = avatarTable.avatarIndex;	// 현재 아바타 인덱스(시리얼값)
					pAvatarInfo.ClassType = avatarTable.classType;			// 사용대상(일반, 소서 궁...)
					pAvatarInfo.EquipType = avatarTable.equipType;			// 홈텍스처, 헤어텍스처, 어깨 텍스처...
					pAvatarInfo.Count = 1;									// 갯수는 보여줄 필요 X
					pAvatarInfo.PartModelCode = avatarTable.avatarPartsGeneralCode;

					// Any non-zero equipType from the server marks the avatar as equipped; 0
					// leaves it in the rack unequipped.
					if (avatar.equipType != 0)
					{
						pAvatarInfo.IsEquipCheck = true;
					}
					else
					{
						pAvatarInfo.IsEquipCheck = false;
					}

					// Only avatars found in AvatarTable reach the rack; unknown avatar codes are
					// dropped.
					pCharacter.AvatarRack.Add(pAvatarInfo);
				}
				else
				{
				}
			}
		}

		// Everything from here through the guardian passive skills runs only when equippedItems is
		// non-null. Without it the character gets no item effects, no default skills, no guardian
		// stones and no server skill data.
		if (pCharacterInfo.equippedItems != null)
		{
			foreach (EquipmentItem equippedItem in pCharacterInfo.equippedItems)
			{
				ItemInfo pItemInfo = new ItemInfo(equippedItem, pCharacter, true);
			}

			// Runs after the equipped-items loop, so it applies once every item has been
			// constructed with pCharacter.
			pCharacter.SetMatchingUserItemEffect();

			// Default skills must exist before the server skill lists below. Those loops only
			// update skills that the Find methods return, so a server skill code with no default
			// entry is ignored.
			PlayerDataGenerator.MakeDefaultSkills(pCharacter, pCharacter.GeneralTypeCode, false);
			PlayerDataGenerator.MakeDefaultPassiveSkills(pCharacter, pCharacter.GeneralTypeCode, false);
			PlayerDataGenerator.MakeDefaultGuardianSkills(pCharacter, pCharacter.GeneralTypeCode, false);


			if (pCharacterInfo.equippedGuardianStones != null)
			{
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.GuardianStone guardianStone in pCharacterInfo.equippedGuardianStones)
				{
					ItemInfo pItemInfo = null;
					// A guardian stone that already exists on the character keeps its entry and
					// takes the server's level, as a new stone does.
					pItemInfo = pCharacter.FindGuardianStone(guardianStone.typeCode);
					if (pItemInfo != null)
					{
						pItemInfo.EnhanceLevel = guardianStone.level;
						pItemInfo.Count = 1;
						pItemInfo.SlotIndex= guardianStone.equipSlotIndex;
						// A SlotIndex of -1 means the stone is not equipped; 0 or higher marks it
						// equipped.
						pItemInfo.IsEquipCheck = pItemInfo.SlotIndex > -1 ? true : false;
					}
					else
					{
						pItemInfo = new ItemInfo();
						pItemInfo.GeneralTypeCode = guardianStone.typeCode;
						pItemInfo.EquipType = eEquipType.GuardianRelic;
						pItemInfo.EnhanceLevel = guardianStone.level;
						pItemInfo.Count = 1;
						pItemInfo.SlotIndex = guardianStone.equipSlotIndex;
						pItemInfo.IsEquipCheck = pItemInfo.SlotIndex > -1 ? true : false;
						// Grade data comes from the item table. When the code has no row, Grade
						// and ItemGrade keep the values a new ItemInfo starts with.
						PelveBex.EvilOfDarkness.GameDatascript.Item itemTable = EodGameDatascriptManager.Get.ItemTable.GetData(pItemInfo.GeneralTypeCode);
						if (itemTable != null)
						{
							pItemInfo.Grade = itemTable.itemGrade;
							pItemInfo.ItemGrade = itemTable.grade;
						}
						else
						{
						}

						// Only stones not already on the character are added, so each type code
						// appears once.
						pCharacter.GuardianStones.Add(pItemInfo);
					}
				}
			}


			if (pCharacterInfo.activeSkills != null)
			{
				
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill pActiveSkill in pCharacterInfo.activeSkills)
				{
					{
						SkillInfo skinfo = pCharacter.FindActiveSkillByCode(pActiveSkill.skillCode);
						if (skinfo != null)
						{
							skinfo.GeneralTypeCode = pActiveSkill.skillCode;
							skinfo.SkillLaneIndex = pActiveSkill.slotIndex;
							skinfo.SkillEquipeLane = pActiveSkill.skillLane;
							skinfo.SkillUpgradeLv = pActiveSkill.level;
							skinfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Additional;
							// An active skill counts as equipped only when both its lane is
							// non-zero and its slot is not -1. Either condition alone leaves it
							// unequipped.
							if (pActiveSkill.skillLane != 0 && pActiveSkill.slotIndex != -1)
								skinfo.IsEquip = true; 
							else
								skinfo.IsEquip = false;
						}
					}
				}
			}

			if (pCharacterInfo.passiveSkills != null)
			{
				foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill pPassiveSkill in pCharacterInfo.passiveSkills)
				{
					SkillInfo skinfo = pCharacter.FindPassiveSkillByCode(pPassiveSkill.skillCode);

					if (skinfo != null)
					{
						skinfo.GeneralTypeCode = pPassiveSkill.skillCode;
						skinfo.SkillLaneIndex = pPassiveSkill.slotIndex;
						skinfo.SkillEquipeLane = pPassiveSkill.skillLane;
						skinfo.SkillUpgradeLv = pPassiveSkill.level;
						skinfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Additional;
						// Unlike active skills, every passive skill the server sends is marked
						// equipped whatever its lane or slot.
						skinfo.IsEquip = true;
					}
				}
			}

			if (pCharacterInfo.guardianPassiveSkills != null)
			{
                
                foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Skill pPassiveSkill in pCharacterInfo.guardianPassiveSkills)
				{
					
					SkillInfo skinfo = pCharacter.FindGuardianSkillByCode(pPassiveSkill.skillCode);
					if (skinfo != null)
					{
						skinfo.GeneralTypeCode = pPassiveSkill.skillCode;
						skinfo.SkillLaneIndex = pPassiveSkill.slotIndex;
						skinfo.SkillEquipeLane = pPassiveSkill.skillLane;
						skinfo.SkillUpgradeLv = pPassiveSkill.level;
						skinfo.SkillType = PelveBex.EvilOfDarkness.TableEnum.eSkillType.Additional;
						// Guardian passive skills follow the passive rule: every one found is
						// marked equipped.
						skinfo.IsEquip = true;
				
					}
				}
			}
		}

        // Runs whether or not equippedItems was present. It adds one entry per servant table row
        // at level 1, unsummoned and with EquipIndex -1, so the equipped-servant loop below has
        // entries to overwrite.
        List<PelveBex.EvilOfDarkness.GameDatascript.Servant> idList = EodGameDatascriptManager.Get.ServantTable.GetDataList();

		if (idList != null)
		{
			foreach(PelveBex.EvilOfDarkness.GameDatascript.Servant data in idList)
			{
				ServantInfo infoData = new ServantInfo();

				infoData.GeneralTypeCode = data.generalTypeCode;				
				infoData.eGrade = data.summonGrade;
                infoData.Level = 1;
                infoData.IsSummonCheck = false;
				infoData.EquipIndex = -1;

				pCharacter.ServantRack.Add(infoData);
			}
		}

		if (pCharacterInfo.equippedServants != null)
		{
			foreach (PelveBex.EvilOfDarkness.Protocol.Common.Data.Servant servantInfo in pCharacterInfo.equippedServants)
			{
				// Find returns null when the server sends a servant code missing from the table.
				// The null check below tests this result, so such a code is skipped.
				ServantInfo pServantDta = pCharacter.ServantRack.Find((ServantInfo target) =>
				{
					return target.GeneralTypeCode == servantInfo.typeCode;
				});

				if (pServantDta != null)
				{
					pServantDta.GeneralTypeCode = servantInfo.typeCode;
					pServantDta.Level = servantInfo.level;
					pServantDta.Experience = servantInfo.experience;
					pServantDta.EquipIndex = servantInfo.equipSlotIndex;
					// The packet's grade, cast to eSummonGrade, replaces the grade copied from the
					// table.
					pServantDta.eGrade = (eSummonGrade)servantInfo.grade;
					// Marks the servants the server reported. Those left false are the table-only
					// entries added above.
					pServantDta.IsSummonCheck = true;
				}
			}
		}
		// The result is a new object, not stored in SlotDataList or any roster, so the caller
		// decides where it goes.
		return pCharacter;
	}
}
