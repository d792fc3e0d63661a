/*
 * Collects conversion helpers plus the shared constants and validity checks for players,
 * characters, stages, achievements, missions, quests, guilds and posts. PrimitiveConvert turns
 * objects or strings into typed ids and amounts by parsing their text. The Define classes pair
 * each kind of id or code with a sentinel value and an IsValid test against it. Many range checks
 * compare enum members by numeric order, so they hold only while those enums keep that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness
{
	/// <summary>
	/// Each object overload calls ToString and passes the text to its string overload, so a null
	/// object throws NullReferenceException, except in ToDateTime. The string overloads use the
	/// current culture. They throw FormatException on text that is not a number and
	/// OverflowException when the value does not fit; for example, ToItemID("70000") exceeds
	/// UInt16's 65535.
	/// </summary>
	public static class PrimitiveConvert
    {
		public static uint ToBitField32(object value) { return ToBitField32(value.ToString()); }
        public static uint ToBitField32(string value) { return UInt32.Parse(value); }
		
		public static ulong ToBitField64(object value) { return ToBitField64(value.ToString()); }
        public static ulong ToBitField64(string value) { return UInt64.Parse(value); }

		public static int ToResultCode(object value) { return ToResultCode(value.ToString()); }
        public static int ToResultCode(string value) { return Int32.Parse(value); }
		
		public static int ToGeneralTypeCode(object value) { return ToGeneralTypeCode(value.ToString()); }
        public static int ToGeneralTypeCode(string value) { return Int32.Parse(value); }

		public static long ToBigGeneralTypeCode(object value) { return ToBigGeneralTypeCode(value.ToString()); }
        public static long ToBigGeneralTypeCode(string value) { return Int64.Parse(value); }
		
        public static ulong ToUserID(object value) { return ToUserID(value.ToString()); }
        public static ulong ToUserID(string value) { return UInt64.Parse(value); }
		
		public static ulong ToAuthenticationNumber(object value) { return ToAuthenticationNumber(value.ToString()); }
        public static ulong ToAuthenticationNumber(string value) { return UInt64.Parse(value); }
		
		public static ulong ToCharacterID(object value) { return ToCharacterID(value.ToString()); }
        public static ulong ToCharacterID(string value) { return UInt64.Parse(value); }

		public static UInt16 ToItemID(object value) { return ToItemID(value.ToString()); }
        public static UInt16 ToItemID(string value) { return UInt16.Parse(value); }

		public static int ToStatusInt(object value) { return ToStatusInt(value.ToString()); }
        public static int ToStatusInt(string value) { return Int32.Parse(value); }

		/// <summary>
		/// Single.Parse takes the decimal separator from the current culture. On a machine whose
		/// culture uses a comma, "1.5" may fail or parse to a different number.
		/// </summary>
		public static float ToStatusReal(object value) { return ToStatusReal(value.ToString()); }
        public static float ToStatusReal(string value) { return Single.Parse(value); }
        
        public static int ToMoneyGameCash(object value) { return ToMoneyGameCash(value.ToString()); }
        public static int ToMoneyGameCash(string value) { return Int32.Parse(value); }

        public static int ToMoneyGamePlay(object value) { return ToMoneyGamePlay(value.ToString()); }
        public static int ToMoneyGamePlay(string value) { return Int32.Parse(value); }

        public static ulong ToGuildID(object value) { return ToGuildID(value.ToString()); }
        public static ulong ToGuildID(string value) { return UInt64.Parse(value); }

        /// <summary>
        /// Null, or text that is null or empty, yields default(DateTime) instead of throwing. Any
        /// other text goes to DateTime.Parse, which throws FormatException if it is not a date.
        /// </summary>
        public static DateTime ToDateTime(object value) { return (value == null) ? default(DateTime) : ToDateTime(value.ToString()); }
        public static DateTime ToDateTime(string value) { return (String.IsNullOrEmpty(value) == true) ? default(DateTime) : DateTime.Parse(value); }
    }
}

namespace PelveBex.EvilOfDarkness.Define
{
    /// <summary>
    /// The two sentinels behave differently. Invalid (0) fails IsValid, while None (-1) passes
    /// IsValid and is caught only by IsNone. Callers that must reject both need both checks.
    /// </summary>
    public static class GeneralTypeCode
    {
		public const int Invalid = 0;
        public const int None = -1;

		public static bool IsValid(int value)  { return (value != Invalid); }
 		public static bool IsValid(long value) { return (value != Invalid); }
        public static bool IsNone(int value)   { return (value == None); }
    }

    public static class Identifier
    {
        /// <summary>
        /// default(ulong) is 0, so both sentinels are zero and any non-zero id or number counts as
        /// valid.
        /// </summary>
        public const ulong InvalidUID = default(ulong);
        public const ulong InvalidAuthenticationNumber = default(ulong);
        
        public static bool IsValidUID(ulong uid) { return (uid != InvalidUID); }
        public static bool IsValidAuthenticationNumber(ulong authenticationNumber) { return (authenticationNumber != InvalidAuthenticationNumber); }
    }

    public static class Player
    {
        public const UInt64 InvalidID = 0ul;
        
        public const int GuardianLevelMinimum = 1;
        public const int GuardianLevelMaximum = 2000;
        
		public const int AccountByteSizeMinimum	= 6;
		public const int AccountByteSizeMaximum	= 96;

        public const int NicknameByteSizeMimimum = 6;
		public const int NicknameLengthMimimum	 = 2;
		public const int NicknameByteSizeMaximum = 36;
		public const int NicknameLengthMaximum	 = 8;

        public const int DescriptionLengthMinimum	= 5;
		public const int DescriptionLengthMaximum	= 100;	// 100자

        public static bool IsValidID(UInt64 userId) { return (userId != InvalidID); }

        /// <summary>
        /// Maps a state to a single bit by shifting 1 left by its numeric value, so state 3 gives
        /// 8. A shift on a UInt32 uses only the low five bits of the count, so a value of 32 gives
        /// 1 again.
        /// </summary>
        public static UInt32 ToNoticeState(eNoticeState state) { return 1u << (int)state; }
        /// <summary>
        /// Starts from zero and folds each state into the result through BitField.Add. An empty
        /// sequence returns 0, and a null sequence throws when enumerated.
        /// </summary>
        public static UInt32 ToNoticeState(IEnumerable<eNoticeState> states)
        {
            UInt32 bits = 0u;

            foreach (var state in states) 
                 bits = BitField.Add(bits, (UInt32)state);

            return bits;
        }
    }
    
    public static class Character
    {
        /// <summary>
        /// Several names share one value. For example, WARRIOR, BARSEKER and Citizen all equal
        /// Berserker (0), so turning a value back into a name may give any of them.
        /// </summary>
        [Obsolete("This enumeration is obsoleted. Use eCharacterClass enumeration instead.")] 
        public enum eClass
        {
		    Berserker			        = 0,
		    DemonHunter			        = 1,
		    Archon			            = 2,
		    Knight			            = 3,
            DogNpc		                = 4,
		    PeapleNpc			        = 5,
		    Monster			            = 100,

		    None = -1,
		    All  = -2,
		    BEGIN = 101,
		    Warrior = 102,
		    Fighter = 103,
		    Lancer = 104,
		    Sorceress = 105,
		    Priest = 106,
		    Archer = 107,
		    Wizard = 108,
		    Max = 109,
		    DK = 110,
		    MG = 111,
		    Magician = 112,
		    Negora = 113,
		    BARSEKER = Berserker,
		    Cleric = 115,
		    MUNDO = DemonHunter,
		    ROGUE = 118,
		    AS = 119,
		    ASSASSIN = 120,
		    Citizen = Berserker,
		    Haman = 122,
		    RANGER = 123,
		    RangeDealer = 124,
		    Soldier = 125,
		    Summon = 126,
		    Supporter = 127,
		    THEIF = 128,
		    TOTEM = 129,
		    USER = 130,
		    eClass_Hunter = 131,
		    eClass_NPC = 132,
		    eClass_Paladin = 133,
		    eClass_Warlock = 134,
		    eTypeBow = 135,
		    eTypeSpear = 136,
		    eTypeWand = 137,
		    Healer = 138,
		    // names callers use for the members above
		    ARCHON = Archon,
		    KNIGHT = Knight,
		    MONSTER = Monster,
		    NONE = None,
		    NoClass = None,
		    INVALID = None,
		    Unknow = None,
		    InValid = None,
		    Unknown = None,
		    Invalid = None,
		    Null = None,
		    ECC_NONE = None,
		    ERROR = None,
		    E_INVALID = None,
		    NOT = None,
		    _Null = None,
		    eClassNone = None,
		    eClass_NONE = None,
		    eNone = None,
		    eTypeUnknown = None,
		    // the lobby's notices read the account's record, kept for no class, under this name
		    ALL = None,
		    warrior = Warrior,
		    eTypeFighter = Fighter,
		    WIZARD = Wizard,
		    MAX = Max,
		    eClass_Rogue = ROGUE,
		    assassin = ASSASSIN,
		    // the guild war squad's class counts (EodUIGuildBattleWindowReady.SetDeckJobCounts), keyed by the four player classes
		    WARRIOR = Berserker,
		    ARCHER = DemonHunter,
		    MAGE = Archon,
		    // the tutorial's names for the four player classes, whose portraits sit at the class values
		    Agent = DemonHunter,
		    Cult = Archon,
		    Traveler = Knight,
		    NPC = eClass_NPC,
        }

        /// <summary>
        /// Parses into eCharacterClass, not the eClass above. Unknown names throw, and the
        /// one-argument form ignores case.
        /// </summary>
        public static eCharacterClass ParseClass(string value) { return (eCharacterClass)Enum.Parse(typeof(eCharacterClass), value, true); }
        public static eCharacterClass ParseClass(string value, bool ignoreCase) { return (eCharacterClass)Enum.Parse(typeof(eCharacterClass), value, ignoreCase); }

        #region
        public static class Servant
        {
	        public enum SetupType
	        {
		        Invalid = 0,
		        ReplaceAll = 1,
		        ReplaceOnlyEquivalent = 2,
		        AddOnlyEmpty = 3,
		        ReplaceEquivalentAndAddEmpty = 4,
		        Reset = 5,
	        };

            /// <summary>
            /// First and Last bound the grade range by their values in TableEnum.eSummonGrade.
            /// Count is the inclusive span between them, so it matches the number of grades only
            /// while those values are consecutive.
            /// </summary>
            public const TableEnum.eSummonGrade First = TableEnum.eSummonGrade.Normal;
            public const TableEnum.eSummonGrade Last = TableEnum.eSummonGrade.Immortal;
			public const int Count = Last - First + 1;
			public const int EquipCountMaximum = 3;

            /// <summary>
            /// Rejects only None. Any other value is accepted, including values beyond Last.
            /// </summary>
            public static bool IsValidGrade(TableEnum.eSummonGrade grade)
            {
                if(grade == TableEnum.eSummonGrade.None) return false;

                return true;
            }

            /// <summary>
            /// Returns None for None and for any grade at or above Last. Otherwise it returns the
            /// next numeric value, which relies on the grades having consecutive values.
            /// </summary>
            public static TableEnum.eSummonGrade NextGrade(TableEnum.eSummonGrade grade)
            {
                if(IsValidGrade(grade) == false) return TableEnum.eSummonGrade.None;

                var lastGrade = Servant.Last;
                if(grade >= lastGrade) return TableEnum.eSummonGrade.None;

                var i = (int)grade;
                ++i;

                var nextGrade = (TableEnum.eSummonGrade)i;
                return nextGrade;
            }
        }
        #endregion

#pragma warning disable 0612, 0618

	    /// <summary>
	    /// Player classes occupy values 0 to 3, giving ClassLength 4. Both IsValidClass overloads
	    /// accept exactly this range. In eClass that means Berserker, DemonHunter, Archon and
	    /// Knight with their aliases; DogNpc (4), None (-1) and Monster (100) fail.
	    /// </summary>
	    public const int ClassFirst	= 0;
		public const int ClassLast	= 3;
	    public const int ClassLength = (ClassLast - ClassFirst + 1);

	    public const UInt64 InvalidID = 0ul;

	    public const int PlayerCharacterLevelMinimum = 1;
	    public const int PlayerCharacterLevelMaximum = 50;

	    public const int MonsterLevelMinimum = 1;
        
	    [Obsolete("This function is obsoleted. Use another overloading function instead.")] public static bool IsValidClass(eClass classType) { var temp = (int)classType; var min = ClassFirst; var max = ClassLast; if (temp < min || max < temp) { return false; }  return true; }
		public static bool IsValidClass(eCharacterClass classType) { var temp = (int)classType; var min = ClassFirst; var max = ClassLast; if (temp < min || max < temp) { return false; }  return true; }
	    
        public static bool IsValidID(UInt64 Value) { return (Value != Character.InvalidID); }
        /// <summary>
        /// Both bounds are inclusive, so 1 and 50 pass while 0 and 51 fail.
        /// </summary>
        public static bool IsValidLevel(Int32 level) { return (level >= PlayerCharacterLevelMinimum && level <= PlayerCharacterLevelMaximum); }
       
#pragma warning restore 0612, 0618
    }

    public static class Stage
    {
		#region Type Definitions
		/// <summary>
		/// Stage kinds are plain int constants rather than an enum, numbered 0 to 9 with Length 10.
		/// IsValid checks that range, so a new kind must also raise Length.
		/// </summary>
		public static class Type
		{
	        public const int Length = 10;
            public const int First = 0;
            public const int Last = Length -1;

            public const int Lobby      = 0;
            public const int Town       = 1;
            public const int Scenario   = 2;
            public const int RandomDungeon = 3;
            public const int WorldBossRaid = 4;
            public const int Transcendence = 5;
            public const int Arena = 6;
            public const int GuildWar = 7;
            public const int Hidden = 8;
			public const int Event = 9;

	        public static bool IsValid(int Value) { return (Value >= First) && (Value <= Last); }
		};

		public enum eResult
		{
			None = 0,
			Win = 1,
			Defeat = 2,
			COMPLETE = 3,
			Total = 4,
			// names callers use for the members above
			NONE = None,
			Clear = Win,
			Success = Win,
			Fail = Defeat,
			Failed = Defeat,
		};
        #endregion
		
        public static bool IsValidPartyPlayMode(ePartyPlayMode mode) { return mode != ePartyPlayMode.Invalid; }
        public static bool IsPartyPlay(ePartyPlayMode mode) { return mode == ePartyPlayMode.Party2 || mode == ePartyPlayMode.Party3 || mode == ePartyPlayMode.Party4; }
        public static bool IsValidPartyPlayRankType(ePartyPlayRankType type) { return type != ePartyPlayRankType.Invalid; }
		
        /// <summary>
        /// Gives 2, 3 or 4 for the matching party mode and 0 for any other mode, including Invalid,
        /// so 0 means the mode is not a party mode.
        /// </summary>
        public static int GetPartyMemberCount(ePartyPlayMode mode)
        {
            var count = 0;
            switch (mode)
            {
                case ePartyPlayMode.Party2:
                    count = 2;
                    break;
                case ePartyPlayMode.Party3:
                    count = 3;
                    break;
                case ePartyPlayMode.Party4:
                    count = 4;
                    break;
            }

            return count;
        }

        public static bool IsValidOccupationWarMode(eOccupationWarMode mode) { return mode != eOccupationWarMode.eNone; }
    }

    public static class Achievement
    {
	    /// <summary>
	    /// Range check by numeric order from None through Completed, so it depends on
	    /// eAchievementState keeping those two as its ends.
	    /// </summary>
	    public static bool IsValidState(eAchievementState state) { return state >= eAchievementState.None && state <= eAchievementState.Completed; }

	    /// <summary>
	    /// All three parts must be valid. The low part is a plain integer and counts as valid
	    /// whenever it is non-zero, negative values included.
	    /// </summary>
	    public static bool IsValidGroup(eAchievementGroupHigh high, eAchievementGroupMid mid, Int32 low) { if (!IsValidGroupHigh(high) || !IsValidGroupMid(mid) || !IsValidGroupLow(low)) { return false; } return true; }
	    public static bool IsValidGroupHigh(eAchievementGroupHigh value) { return (value != eAchievementGroupHigh.Invalid); }
	    public static bool IsValidGroupMid(eAchievementGroupMid value) { return (value != eAchievementGroupMid.Invalid); }
	    public static bool IsValidGroupLow(Int32 value) { return (value != 0); }
    }
    
    public static class Mission
    {
	    public static bool IsValidState(eMissionState state) { return state >= eMissionState.None && state <= eMissionState.PrividedReward; }

	    public static bool IsValidGroup(eMissionGroupHigh high, eMissionGroupMid mid, eMissionGroupLow low) { if (!IsValidGroupHigh(high) || !IsValidGroupMid(mid) || !IsValidGroupLow(low)) { return false; } return true; }
	    public static bool IsValidGroupHigh(eMissionGroupHigh value) { return (value != eMissionGroupHigh.Invalid); }
	    public static bool IsValidGroupMid(eMissionGroupMid value) { return (value != eMissionGroupMid.Invalid); }
	    public static bool IsValidGroupLow(eMissionGroupLow value) { return (value != eMissionGroupLow.Invalid); }

        /// <summary>
        /// Accepts None through Monthly by numeric order, so a period type declared after Monthly
        /// would be rejected.
        /// </summary>
        public static bool IsValidPeriodType(eMissionPeriodType type) { return type >= eMissionPeriodType.None && type <= eMissionPeriodType.Monthly; }
    }

	public static class Quest
	{
		public static bool IsValidState(eQuestState state) { return state >= eQuestState.None && state <= eQuestState.Completed; }
	}

    public static class Guild
    {
        /// <summary>
        /// Guild ids, like character, item and post ids, use 0 to mean no id.
        /// </summary>
        public const UInt64 InvalidID = 0ul;

        public const int RequiredCharacterLevelForToCreate = 30;
        
        public const int MaximumMemberCount = 50;
        
        public const int NameByteLengthMinimum = 6;
        public const int NameByteLengthMaximum = 24;
        
        public const int RequestToJoinCountMaximum = 10;

        public const int RecommendCountMaximumPerOnce = 10;

        public const float WaitingSecondsForNextRecommend = 10.0f;

        public const float WaitingHoursForNextGuildActivity = 24.0f;        // 하루
        public const float WaitingHoursForNextGuildAttendance = 24.0f;      // 하루
        public const int RankCountByPage = 100;

        public const int WaitingDaysForAutoCancelRequest = 7;

        public static bool IsValidID(UInt64 Value) { return (Value != InvalidID); }

        /// <summary>
        /// Treats every membership except NotMember, Withdrawal and Banished as a member. Master,
        /// and any value added to the enum later, count as members unless added to this list.
        /// </summary>
        public static bool IsMember(eGuildMembership membership) { switch(membership) { case eGuildMembership.NotMember: case eGuildMembership.Withdrawal: case eGuildMembership.Banished: return false; } return true; }
        public static bool IsMaster(eGuildMembership membership) { return membership == eGuildMembership.Master; }
    }

    public static class Post
    {
        public const UInt64 InvalidID = 0ul;
        public static bool IsValidID(ulong postId) { return (postId != InvalidID); }
    }
}
