/*
 * Holds client-side game data types, network payload shapes and player records, plus a few helpers
 * that act on them. COptionEntity is a timed option driven once per frame through Update: it
 * counts its lifetime, flags itself for removal, and can raise evenly spaced events that a caller
 * takes through IsEventOn. The Send_ classes are field-only serializable payloads, and several
 * info classes look up table rows through the datascript manager when read. NoticeStateInfo pushes
 * player and character notice masks down to its NoticeData entries. ToolTipInfo decides whether to
 * show a tutorial tooltip, using a saved registry bit mask so a tooltip group is normally shown
 * only once.
 */
using PelveBex.EvilOfDarkness;

namespace PelveBex.EvilOfDarkness.Data
{
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// A timed option on an entity: SetOptionInfo configures it, Update advances its timers each
    /// frame, and the owner reads Remove and IsEventOn to act on expiry and on periodic events.
    /// </summary>
    public class COptionEntity
    {
        private COptionManager _OptMng;
        private int _MakeIndex;
        private EOptionBase _eOptionBase;
        private long _AttributeCode;
        private eOptionValueType _eType;
        private EodEntity _Attacker;
        private float _Value;
        /// <summary>
        /// Packed shadow of _Value, written by the Value setter alongside _Value and compared
        /// against it on every read.
        /// </summary>
        private float _ValuePacking;
        private int _OptionGroupCode;
        private float _DelayTick;
        private float _DelayCheckTime;
        /// <summary>
        /// Seconds accumulated by Update; once it reaches _LifeCheckTime the option is flagged for
        /// removal.
        /// </summary>
        private float _Tick;
        private float _LifeCheckTime;
        private bool _NeedRemove;
        private bool _UseUpdate = true;		
        private bool _UseEventUpdate;
        /// <summary>
        /// Seconds since the last periodic event; reduced by one interval per event so leftover
        /// time carries into the next interval.
        /// </summary>
        private float _EventTick;
        private float _EventCheckTime;
        /// <summary>
        /// Number of periodic events requested through nApplyHitTimes; _NowEventCount counts how
        /// many have fired.
        /// </summary>
        private int _EventCount;
        private int _NowEventCount;
        private bool _EventOn;

        public float Value { 
            get {
                // Each read checks the value against its packed copy with DataPacking.IsHacking
                // and, when that reports a mismatch, calls HackingQuitApplication before the value
                // is still returned.
                if(DataPacking.IsHacking(_Value, _ValuePacking))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }
				return _Value;				
			} 
            set {
                // Writing through the setter keeps _Value and _ValuePacking in step; assigning
                // _Value directly would make the next read fail the check.
                _Value = value;
				_ValuePacking = DataPacking.Packing(_Value);
            } 
		}
        public COptionManager OptMng { get { return _OptMng; } }
        public EOptionBase OptionEnum { get { return _eOptionBase; } set { _eOptionBase = value; } }
        public long AttributeCode { get { return _AttributeCode; } }
        public int MakeIndex { get { return _MakeIndex; } set { _MakeIndex = value; } }
        public bool UseUpdate { get { return _UseUpdate; } set { _UseUpdate = value; } }
        public float LifeCheckTime { get { return _LifeCheckTime; } }
        /// <summary>
        /// Reading this property consumes the flag: it returns true at most once per raised event
        /// and resets _EventOn to false.
        /// </summary>
        public bool IsEventOn { get { bool ReturnValue = _EventOn; if (_EventOn) { _EventOn = false; } return ReturnValue; } }
        public bool Remove { get { return _NeedRemove; } set { _NeedRemove = value; } }
        public EodEntity Attacker { get { return _Attacker; } set { _Attacker = value; } }


        /// <summary>
        /// Resets the option for reuse: lifeTime is the total duration in seconds, and
        /// nApplyHitTimes splits that duration into equal event intervals.
        /// </summary>
        public void SetOptionInfo(
		#region Parameter
		int makeIndex, 
		EOptionBase eOptionBase, 
		long attributeCode,
		float fValue, 
		float lifeTime,
		int nApplyHitTimes,
		bool bUpdateUse = true
		#endregion
		)
        {
            if (eOptionBase == EOptionBase.Accr_Factor) { }

            _UseUpdate = bUpdateUse;
            _UseEventUpdate = false;
			_EventOn = false;
            _MakeIndex = makeIndex;
            _eOptionBase = eOptionBase;

            _AttributeCode = attributeCode;
            // Assigned through the property so the packed copy is refreshed too.
            Value = fValue;

            // A lifetime of zero turns off UseUpdate, so the value is applied without a countdown;
            // bUpdateUse is overridden in that case.
            if (lifeTime == 0.0f) { _UseUpdate = false; }

            _NeedRemove = false;
            _LifeCheckTime = lifeTime;

            // Periodic events need both a lifetime and a hit count, e.g. lifeTime 3 and
            // nApplyHitTimes 3 give _EventCheckTime 1, so one event fires per elapsed second.
            if (lifeTime != 0.0f && nApplyHitTimes > 0)
            {
                _UseEventUpdate = true;
                _EventCount = nApplyHitTimes;
                _NowEventCount = 0;
				_EventTick = 0.0f;
                _EventCheckTime = lifeTime / nApplyHitTimes;
			}
            else if(lifeTime == 0.0f && nApplyHitTimes > 0)
            {
                
            }
        }

        /// <summary>
        /// Advances the lifetime and event timers by one frame; the caller reads Remove and
        /// IsEventOn afterwards.
        /// </summary>
        public void Update()
        {
            // While the last-monster camera sequence plays, no time is added, so lifetimes and
            // event intervals pause.
            if(EodCamera.Get.LastMonsterCameraPlaying == true)
            {
                return;
            }

            float fDeltaTime = Time.deltaTime;


            _Tick += fDeltaTime;

            // Expiry is sticky: once the tick passes the lifetime, UseUpdate stays off and Remove
            // stays on until SetOptionInfo is called again.
            if (_Tick >= _LifeCheckTime)
            {
                _UseUpdate = false;
                _NeedRemove = true;
            }

            if (_UseEventUpdate)
            {
                _EventTick += Time.deltaTime;

                // At most one event fires per frame; if a frame is longer than the interval, the
                // surplus stays in _EventTick and fires on later frames.
                if (_EventTick >= _EventCheckTime)
                {
                    _EventOn = true;
                    _NowEventCount += 1;
					_EventTick -= _EventCheckTime;
                }

                // On expiry the event timer stops, and the option raises one final event and jumps
                // _NowEventCount to _EventCount, unless the counter already stands at exactly one
                // past _EventCount.
                if(!_UseUpdate)
                {
					_UseEventUpdate = false;

                    if (_EventCount != _NowEventCount - 1)
                    {
                        _EventOn = true;
                        _NowEventCount = _EventCount;
                    }
                    else
                    {
                        _EventOn = false;
                    }                    
                }
                else
                {
                    return;
                }
            }
        }
    }

	/// <summary>
	/// Payload for creating a player; position and rotation are carried as integers, and
	/// m_nMakeEntityKey starts at -1.
	/// </summary>
	[Serializable]
	public sealed class Send_CreatePlayerData
	{
		public string m_strUserName  = string.Empty;
		public int m_PosX = 0;
		public int m_PosY = 0;
		public int m_PosZ = 0;
		public int m_RotateX = 0;
		public int m_RotateY = 0;
		public int m_RotateZ = 0;
		public float m_fLife = 0;
		public bool m_bRejoinAnswer = false;
		public int m_nMakeEntityKey = -1;
	}
	
	/// <summary>
	/// Payload for an entity's move or action; m_nBombbitEntityKey starts at -1.
	/// </summary>
	[Serializable]
	public sealed class Send_EntityActMoveData
	{
		public int m_nEntityKey = 0;
		public int m_PosX = 0;
		public int m_PosY = 0;
		public int m_PosZ = 0;
		public int m_nDirect = 0;
		public int m_nMoveSpeed = 0;
		public int m_nMoveSpeedRatio = 0;
		public int m_nAttackSpeedRatio = 0;
		public int m_nActionCode = 0;
		public int m_nPacktetIndex = 0;
		public bool m_bDirectMove = false;
		public int m_nBombbitEntityKey = -1;
	}
	
	/// <summary>
	/// Payload for showing damage on screen; the owner and servant keys start at -1.
	/// </summary>
	[Serializable]
	public sealed class Send_DamageUIData
	{
		public int m_nEntityKey = 0;	// 대미지 받은놈
		public int m_nDamaged = 0;		// 받은 대미지
        public float m_fMaxLife = 0;
        public float m_fLife = 0;
		public bool m_bIsCritical = false;   // 크리티컬
        public int m_nOwnerEntityKey = -1;
		public int m_nServantOwnerKey = -1;
		public int m_nServantCountIndex = -1;
        public bool m_bIsNormalColor = true;
	}
	
	[Serializable]
	public sealed class Send_HpRegenData
	{
		public int m_nEntityKey = -1;
		public float m_fNowLife = 0;
		public float m_fMaxLife = 0;
	}
	
	[Serializable]
	public sealed class Send_PlayerDieData
	{
		public int m_nDieEntityKey = 0;
		public int m_nAttackerEntityKey = 0;
		
		// 몬스터 좌표값
		public int m_nMonsterPosX;
		public int m_nMonsterPosY;
		public int m_nMonsterPosZ;
		
		public int m_nRightX;
		public int m_nRightY;
		public int m_nRightZ;
		
		public int m_nLeftX;
		public int m_nLeftY;
		public int m_nLeftZ;
		
		// 몬스터 절반 높이
		public int m_nMonsterHalfHeight;
		
		public bool m_bMultyPlayer;
	}
	
	[Serializable]
	public sealed class SendReviveData
	{
        public int m_nEntityKey = -1;
	}
	
	[Serializable]
	public sealed class Send_EffectCreateData
	{
        public int m_nEntityKey = -1;
        public string m_strEffectPrefab = string.Empty;
		public float m_fDuration = 0;
		public bool m_bOwnerDieCheck = false;
	}
	
	[Serializable]
	public sealed class Send_BombbitCreateData
	{
        public int m_nOwnerKey = -1;
        public int m_nBombbitKey = -1;
        public string m_strPrefab = string.Empty;		
		public int m_nPosX;
		public int m_nPosY;
		public int m_nPosZ;
		public string m_strBombEffectName;
		public float m_fBombDamageRange;
	}
	[Serializable]
	public sealed class Send_OptionBuffData
	{
		public int m_nForceTypeEnum = -1;
		public int m_nOptionBaseEnum = -1;
		public int m_nEffectIndex = 1;
		public string m_strEffectKey = string.Empty;
		public float m_fBuffPercent = 0;
		public float m_fEffectDuration = 0;
	}
	[Serializable]
	public sealed class Send_AddLifeBuffData
	{
        public int m_nEntityKey = -1;
		public float m_fAddLife = 0;
	}

	/// <summary>
	/// 공용플레이어 정보
	/// </summary>
	[Serializable]
	public sealed class COccupationUserData
	{
        public string strName = string.Empty;	// 이름
        public int m_eForce = 1;	// 종족
        public int m_nLevel = 1;	// 레벨
		/// <summary>
		/// Every rack list is created empty with the object, so readers can enumerate a fresh
		/// instance without a null check.
		/// </summary>
		public List<AvatarInfo> 	AvatarRack 				= new List<AvatarInfo>();	//아바타 정보
		public List<ItemInfo> 		ItemRack 				= new List<ItemInfo>();	//장착 아이템
		public List<ItemInfo> 		GuardianStones 			= new List<ItemInfo>();	//수호석
		public List<SkillInfo> 		ActiveSkillRack 		= new List<SkillInfo>();	//액티브스킬
		public List<SkillInfo> 		PassiveSkillRack 		= new List<SkillInfo>();	//패시브 스킬
		public List<SkillInfo> 		GuardianSkillRack 		= new List<SkillInfo>();	//수호석 스킬
		public List<OptionData> 	SetItemEffectRack 		= new List<OptionData>();	//세트 이펙트
        public int CharacterGeneralTypeCode;
        public int m_eClassType;	// 직업
        public bool m_bPartyMaster = false;	// 파티장 유무
        public int m_nPartyNo;	// 파티번호
        public int m_nTeamNo;	// 팀번호
        public int m_nEntityKey;	// 엔티티번호
        public int m_nInstaceID;
        public int m_nGuardianLevel = 0;
	}
	
	[Serializable]
	public sealed class ServantInfo
	{
		public int	GeneralTypeCode;
		public int	Level;
		public float Experience;
		public TableEnum.eSummonGrade eGrade;
		public int EquipIndex;
		public bool IsSummonCheck;
		[SerializeField]
		private bool isEquipCheck;
	
		/// <summary>
		/// Cached row from the servant table, filled the first time ServantData is read.
		/// </summary>
		Servant servantData;
		
		public bool IsEquipCheck
		{
			get 
			{ 
				// The serialized isEquipCheck field is rewritten on each read from EquipIndex, so
				// any index of 0 or above counts as equipped and -1 as not.
				isEquipCheck = EquipIndex > -1 ? true : false;
				return isEquipCheck; 
			}
		}
		
		public int PieceCount
		{
			get 
			{
				// Counts this servant's pieces by searching the selected character's Worthes for
				// the item whose general type code equals the servant's pieceTypeCode; with no
				// character or no such item the count is 0.
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					ItemInfo itemInfo = characterInfo.Worthes.Find(target => (int)target.GeneralTypeCode == this.ServantData.pieceTypeCode);
					if (itemInfo != null)
					{
						return itemInfo.Count;
					}
				}
				
				return 0; 
			}
		}
		
		public Servant	ServantData
		{
			get 
			{
				// The table lookup runs only while the cache is null, so a lookup that returns
				// null is retried on the next read.
				if (this.servantData == null)
				{
					servantData = EodGameDatascriptManager.Get.ServantTable.GetData(this.GeneralTypeCode);
				}
				
				return servantData;
			}
		}
		/// <summary>
		/// Same search as PieceCount, but returns the item itself, or null when the character or
		/// item is absent.
		/// </summary>
		public ItemInfo ServantPiece
		{
			get 
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					ItemInfo itemInfo = characterInfo.Worthes.Find(target => (int)target.GeneralTypeCode == this.ServantData.pieceTypeCode);
					if (itemInfo != null)
					{
						return itemInfo;
					}
				}
				
				return null; 
			}
		}
		
		// 종표값에 현재 등급에 해당하는 만큼 더해줌
		public static float ImprovedValueCalculator(float addAbility, TableEnum.eSummonGrade eGrade)
		{
			// 종표값에 (현재등급 - 1) * (종표값 * 0.5) 만큼 더함
			float improvedAbility = addAbility + ((int)eGrade - 1) * (addAbility * 0.5f);
			// Each grade step above 1 adds half of the base increment, e.g. addAbility 10 with a
			// grade whose integer value is 3 gives 10 + 2 * 5 = 20.
			return improvedAbility;
		}
		
		// 기본어빌리티 + 종표증가능력치 * ((종표값 + 종표값 * 0.5 * ((현재 용병 등급 - 1)) 만큼 증폭) * (현재 레벨 - 1)
        public static float GradeImprovedAbilityCalculator(float baseability, float addAbility, TableEnum.eSummonGrade eGrade, int level)
		{
			// The increment is first raised by grade as in ImprovedValueCalculator and then
			// applied once per level above 1, e.g. base 100, add 10, grade value 3, level 5 gives
			// 100 + 20 * 4 = 180.
			float ImporvedValue = addAbility + ((int)eGrade - 1) * (addAbility * 0.5f);
			// 증표 증가치 + 성장치의 증가치 * (레벨이 증가함에 따라 증가)
			float abilityValue = baseability + (ImporvedValue * (level - 1));
			
			return abilityValue;
		}
	}
	
	[Serializable]
	public sealed class ServantAchievementInfo
	{
		public int GeneralTypeCode;
		public bool IsAchieve;
		
		public ServantAchievementInfo()
		{ }
		
		public ServantAchievement ServantAchievementData
		{
			get
			{
				// Unlike ServantData, nothing is cached: every read queries the achievement table
				// again.
				return EodGameDatascriptManager.Get.ServantAchievementTable.GetData(this.GeneralTypeCode);
			}
		}
	}
	
	[Serializable]
	public sealed class AttendanceInfo
    {
		public bool isExitAttendance = false;
		public int eventGroupCode = 0;		
		public List<AttendanceRewardInfo> attendanceRewards = new List<AttendanceRewardInfo>();
		
		public void Clear() { attendanceRewards.Clear(); }		
		public void Add(AttendanceRewardInfo data) { attendanceRewards.Add(data); }		
		public bool IsExistReward
		{
			get
			{
				// True as soon as one reward has isExistReward set; an empty list gives false.
				foreach(AttendanceRewardInfo itemData in attendanceRewards)
				{
					if(itemData.isExistReward)
						return true;
				}
				
				return false;
			}
		}
	}
	
	[Serializable]
	public sealed class AttendanceRewardInfo
	{
		public eAttendanceType attendanceType;
		public sbyte attendanceCount;
		public bool isExistReward;
		
		public AttendanceRewardInfo() { }
		public AttendanceRewardInfo(eAttendanceType attendanceType, sbyte attendanceCount, bool isExistReward)
		{
			this.attendanceType = attendanceType;
			this.attendanceCount = attendanceCount;
			this.isExistReward = isExistReward;
		}
		
		public AttendanceReward AttendanceData 
		{
			get 
			{
				// Resolves the table row by attendance type and count on every read.
				return EodGameDatascriptManager.Get.AttendanceRewardTable.GetDataByTypeAndIndex(attendanceType, attendanceCount);
			}
		}
	}

    [Serializable]
    public sealed class NoticeStateInfo
    {
        public uint playerNotice;
        public uint characterNotice;
        public List<NoticeData> noticeDatas = new List<NoticeData>();


        /// <summary>
        /// Stores both masks and recomputes each entry's checkValue from them, so entries added
        /// later keep false until the next call.
        /// </summary>
        public void SetNotice(uint playerNotice, uint characterNotice)
        {
            this.playerNotice = playerNotice;
            this.characterNotice = characterNotice;

            foreach(NoticeData noticeData in noticeDatas)
            {
                noticeData.SetNotice(playerNotice, characterNotice);
            }
        }
		
		public bool GetNoticeCheckValue(eNoticeState noticeType) 
		{
			// A notice type with no entry reads as false, not as an error.
			NoticeData data = this.noticeDatas.Find(target => target.noticeType == noticeType);			
			if(data != null)
				return data.checkValue;
				
			return false;
		}
		
		public NoticeData GetNoticeData(eNoticeState noticeType)
		{
			return this.noticeDatas.Find(target => target.noticeType == noticeType);	
		}		
		
		public void UpdateLobbyNotice()		
		{			
			// Each UI refresh is optional: a missing unit, or a unit of another type, makes the
			// as-cast yield null and that refresh is skipped.
			EodUILobby EodUILobbyData = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby; 			
			if(EodUILobbyData != null)
			{ 				
				EodUILobbyNoticeStates LobbyNoticeState = EodUILobbyData.GetComponent<EodUILobbyNoticeStates>(); 				
				if(LobbyNoticeState != null)
				{					
					LobbyNoticeState.SetEodUILobbyNoticeStates(); 
				} 
			}
			
			// The worthes display refreshes its notice mark independently of whether the lobby was
			// found.
			EodUIDisplayWorthes EodUIDisplayWorthesData = EodUIManager.Get.GetUIUnit("DisplayWorthes") as EodUIDisplayWorthes; 			
			if(EodUIDisplayWorthesData != null) 
			{ 
				EodUIDisplayWorthesData.UpdateNoticeMark(); 
			}
		}
    }
	
    [Serializable]
    public sealed class NoticeData
    {
        public eNoticeState noticeType;
        public bool checkValue = false;


        public NoticeData(eNoticeState noticeType)
        {
            this.noticeType = noticeType;
            this.checkValue = false;
        }

        public void SetNotice(uint playerNorice, uint characterNotice)
        {
            // Player and character masks are merged with OR, so a notice shows if either side has
            // its bit, as judged by BitField.Check.
            uint noticeBit = Define.Player.ToNoticeState(noticeType);
            this.checkValue = BitField.Check(playerNorice | characterNotice, noticeBit);
        }
    }

    [Serializable]
    public sealed class GameServiceInfo
    {
        public Dictionary<eGameServiceEventType, GameServiceData> serviceEvents = new Dictionary<eGameServiceEventType, GameServiceData>();


        public void SetEvent(Protocol.Common.Data.GameServiceEvent[] gameServiceEvents)
        {
            // Clearing first means each call replaces the whole event set rather than merging into
            // it.
            this.serviceEvents.Clear();

            // A null array leaves the dictionary empty.
            if(gameServiceEvents == null)
                return;

            foreach(var serviceEvent in gameServiceEvents)
            {
                if(serviceEvent == null)
                    continue;

                // When the array repeats an event type, the first entry is kept and later ones are
                // dropped.
                if(!this.serviceEvents.ContainsKey(serviceEvent.eventType) == true)
                {
                    this.serviceEvents.Add(serviceEvent.eventType, new GameServiceData(serviceEvent));
                }
            }
        }

        public GameServiceData FindEvent(eGameServiceEventType eventType)
        {
            GameServiceData data = null;

            // A missing event type leaves data null, which is returned as is.
            this.serviceEvents.TryGetValue(eventType, out data);

            return data;
        }
    }

    [Serializable]
    public sealed class GameServiceData
    {
        public eGameServiceEventType eventType;
        public DateTime expiredDateTime;
        public int parameter;

        public GameServiceData(Protocol.Common.Data.GameServiceEvent gameServiceEvent)
        {
            this.eventType = gameServiceEvent.eventType;
            this.expiredDateTime = gameServiceEvent.expiredDateTime;
            this.parameter = gameServiceEvent.parameter;
        }
    }
	public static class ToolTipInfo
    {
        /// <summary>
        /// Checks run in order: a character and tooltip data must exist; a quest that targets this
        /// position forces the tooltip; GoodsShop never shows through this path; then the level
        /// gate and the registry bit decide.
        /// </summary>
        public static void SetTooltipState(eStatePosition statePosition)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
            if (characterInfo == null)
            {
                return;
            }

            TooltipTutorialData TooltipData = EodGameDatascriptManager.Get.TooltipTutorialDataTable.GetDataByStatePositionFirst(statePosition);
            if (TooltipData == null)
            {
                return;
            }
            else if(EodQuestManager.Get.QuestUnitData != null && EodQuestManager.Get.QuestUnitData.tooltipType == statePosition)
            {
                // The forced path skips the level and registry checks.
                SetForceTooltipState(statePosition);

                // Called for its side effect of setting the group's registry bit, so the forced
                // tooltip is recorded as already shown.
                bool bRegistryCheck = CheckRegistry(TooltipData);
				// 강제 출력이므로 무조건 플래그 건다. 

                return;
            }
            else if (statePosition == eStatePosition.GoodsShop)
            {
                return;
            }
            
            // The level gate runs before CheckRegistry, so a tooltip blocked by level is not
            // marked and can still show once the character reaches the level.
            if (TooltipData.characterLevel > (int)characterInfo.Level)
            {
                return;
            }

            // CheckRegistry both tests and sets the bit, so the first qualifying call shows the
            // tooltip and later calls return here, unless testTooltip is on.
            bool bRegistry = CheckRegistry(TooltipData);
            if (!EodStateManager.Get.testTooltip && bRegistry)
            {
                return;
            }
			
            // The tooltip state is entered before the UI unit is generated, even if generation
            // then yields no tooltip.
            EodStateManager.Get.InState(eStatePosition.ToolTip);

            EodUIToolTip toolTip = EodUIManager.Get.GenerateUIUnit("ToolTip") as EodUIToolTip;
            if (toolTip != null)
            {
                toolTip.SetVisible(true);
                toolTip.SetEodUIToolTip(statePosition);
            }
        }

        /// <summary>
        /// Shows the tooltip with only the character and data checks, and neither reads nor writes
        /// the registry bit.
        /// </summary>
        public static void SetForceTooltipState(eStatePosition statePosition)
        {
            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
            if (characterInfo == null)
            {
                return;
            }

            TooltipTutorialData TooltipData = EodGameDatascriptManager.Get.TooltipTutorialDataTable.GetDataByStatePositionFirst(statePosition);
            if (TooltipData == null)
            {
                return;
            }
	            
            EodStateManager.Get.InState(eStatePosition.ToolTip);

            EodUIToolTip toolTip = EodUIManager.Get.GenerateUIUnit("ToolTip") as EodUIToolTip;
            if (toolTip != null)
            {
                toolTip.SetVisible(true);
                toolTip.SetEodUIToolTip(statePosition);
            }
        }
		
        /// <summary>
        /// Returns whether this tooltip group was already recorded and, in the same call, saves the
        /// mask with the group's bit set.
        /// </summary>
        static bool CheckRegistry(TooltipTutorialData tooltipData)
        {
            int saveResult = EodRegistManager.Get.LoadReg_Int(EodRegistManager.ERegID.eTooltipState);

            // Group indexes are offset from 1000, e.g. groupIndex 1003 gives shift 3 and bit value
            // 8; C# uses only the low five bits of an int shift count, so distinct bits exist only
            // for groups 1000 to 1031.
            int tooltipGroup = tooltipData.groupIndex - 1000;
            int tooltipBit32 = 1 << (tooltipGroup);
            bool bReturnValue = BitField.Check((uint)saveResult, (uint)tooltipBit32);

            // The save happens whether or not the bit was set before, so a first call returns
            // false and leaves the bit on for every later call.
            EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eTooltipState, saveResult | tooltipBit32);
            
            return bReturnValue;
        }
    }

    /// <summary>
	/// 플레이어가 Stage별 정보
	/// </summary>
	[Serializable]
	public sealed class StageInfo
	{
		public int actNo = 0;			///< Act
		public int stageNo = 0;			///< 스테이지
		public int clearGrade = 0;		///< 별숫자
		public int remainPlayCount = 0;	///< 남은 플레이 카운트
		public int resetCount = 0;		///< 스테이지 초기화 횟수
		public bool isOpen = false;		///< 열렸는지 여부
		public string clearTime;		///< 클리어 시간
	}

    /// <summary>
	/// 플레이어의 Act별 보상정보
	/// </summary>
	[Serializable]
	public sealed class ActRewardInfo
	{
		public int ActNo;           				///< Act
		public int RefeatCount;     				///< 반복 수행 횟수
		public int actClearRewardGrade;				///< Act 보상시 별의 숫자
		public bool ReceivedFirstReward = false;	///< 첫번째 보상을 받았는지 여부
	}

	
	/// <summary>
	/// 나의 PvP 순위 정보
	/// </summary>
	[System.Serializable]
	public sealed class MyPvPRankInfo
	{
		public int PvP_Point;			// 현재 PvP 포인트
		public int Win_Continue_Cur;	// 현재 연승수
		public int Win_Continue_Max;	// 최대 연승수
		public int Win_Count;			// 승리한 횟수
		public int Loss_Count;			// 진 횟수
		public long Rank_No;			// 현재 랭킹
		public long Grade;				// 현재 등급
		public byte[] invenData;
	}
		
	/// <summary>
	/// 스테이지 노말 정보
	/// </summary>
	[Serializable]
	public sealed class StageNormalInfo
	{
		public int lastPlayedActNormal = 0;						 ///< 마지막으로 플레이한 일반 Act
		public int lastPlayedStageNumberInActNormal = 0;		 ///< 마지막으로 플레이한 일반 Act의 스테이지
		
		public int farPlayedActNormal = 0;						 ///< 제일 멀리 플레이한 일반 Act
		public int farPlayedStageNumberInActNormal = 0;			 ///< 제일 멀리 플레이한 일반 Act의 스테이지		
	}
	
	/// <summary>
	/// 스테이지 엘리트 정보
	/// </summary>
	[Serializable]
	public sealed class StageEliteInfo
	{
		public int lastPlayedActElite = 0;						 ///< 마지막으로 플레이한 엘리트 Act
		public int lastPlayedStageNumberInActElite = 0;		     ///< 마지막으로 플레이한 엘리트 Act의 스테이지
		
		public int farPlayedActElite = 0;						 ///< 제일 멀리 플레이한 엘리트 Act
		public int farPlayedStageNumberInActElite = 0;			 ///< 제일 멀리 플레이한 엘리트 Act의 스테이지
	}
		
	/// <summary>
	/// 스테이지 균열 정보
	/// </summary>
	[Serializable]
	public sealed class StageRiftInfo
	{
		public int lastPlayedStageGradeRift = 0;		 ///< 마지막으로 플레이한 균열 등급
		public int farPlayedStageGradeRift = 0;			 ///< 제일 멀리 플레이한 균열 등급
	}
	
	/// <summary>
	/// 스테이지 초월 정보
	/// </summary>
	[Serializable]
	public sealed class StageTranscendenceInfo
	{
		public int lastPlayedStageGradeTranscendence = 0;		 ///< 마지막으로 플레이한 초월 등급
		public int farPlayedStageGradeTranscendence = 0;		 ///< 제일 멀리 플레이한 초월 등급
	}

	/// <summary>
	/// 스테이지 가디언 레이드 정보
	/// </summary>
	[Serializable]
	public sealed class StageGuardianRaidInfo
	{
		public int lastPlayedStageGradeGuardianRaid = 0;		 ///< 마지막으로 플레이한 가디언 레이드 등급
		public int farPlayedStageGradeGuardianRaid = 0;		     ///< 제일 멀리 플레이한 가디언 레이드 등급
	}
	
	[Serializable]
	public struct Goods
	{
		public int Type { get; set; }		
		public int Amount { get; set; }
	}
	
	[Serializable]
	public class MonsterGenData
	{
		public int spawnCode;							// 마스터 코드
		public int gtc;									// 몬스터 제네럴 코드
		public int count = 1;							// 생성 갯수
		public int minLevel;							// 레벨에 더해지는 랜덤 최소값
		public int maxLevel;							// 레벨에 더해지는 랜덤 최대값
		public TableEnum.eLevelSelectType selectType;	// 레벨 선택타입 (설정값, 생성자 레벨)
		public int value;								// 레벨 선택타입이 설정값 일때의 레벨
		public float minRadius;							// 최소거리
		public float maxRadius;							// 최대거리
		public bool useMonsterClear;					// 몬스터 생존상태에 따라 더이상 생성할 것인지 유무
		private TableEnum.eMonsterGrade monsterGrad;	// 몬스터 등급
	
		
		public TableEnum.eMonsterGrade MonsterGrade { get { return monsterGrad; } set { monsterGrad = value; } }
		
		/// <summary>
		/// Picks a base level from the fixed value or the creator's level, then adds a random
		/// offset between minLevel and maxLevel inclusive.
		/// </summary>
		public int GetLevel(int creatorLevel)
		{
			// 레벨 타입 선택에 따르는 계산식 적용
			int level = 0; 
			if (selectType == TableEnum.eLevelSelectType.Value)
			{
				level = value;
			}
			else
				level = creatorLevel;
			
			// 랜덤 수치 더해줌
			level += UnityEngine.Random.Range(minLevel, maxLevel+1);
			
			// Random.Range with int arguments excludes its upper bound, which is why maxLevel + 1
			// is passed; e.g. value 10 with offsets -2 to 3 yields 8 to 13, and any result below 1
			// is raised to 1.
			if(level < 1) level = 1;
			return level;
		}
	}
	
}
