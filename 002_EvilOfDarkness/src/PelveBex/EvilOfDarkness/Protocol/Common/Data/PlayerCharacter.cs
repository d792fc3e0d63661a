using System;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 플레이어 캐릭터
	// </summary>
    public class PlayerCharacter
	{
		// <summary>
		// 기본 정보
		// </summary>
		public Basic basicInfo;

		// <summary>
		// 상세 정보
		// </summary>
		public Detail detailInfo;

		// <summary>
		// 재화 중심
		// </summary>
		public WorthCore worthCore;

		// <summary>
		// 스테이지 기록
		// </summary>
		public StageRecord stageRecord;

        // <summary>
        // 기본 생성자
        // </summary>
        public PlayerCharacter() { }

        // <summary>
        // 생성자
        // </summary>
        public PlayerCharacter(
			Basic basicInfo,
			Detail detailInfo,
			WorthCore worthCore,
			StageRecord stageRecord
            )
        {
            // The four sections are stored by reference. Any of them may be null when the caller
            // has not loaded it.
            this.basicInfo = basicInfo;
            this.detailInfo = detailInfo;
            this.worthCore = worthCore;
            this.stageRecord = stageRecord;
        }
        #region ..기본 정보..

		// <summary>
		// 기본 정보
		// </summary>
        [ProtoContract]
        public sealed class Basic
		{
			// <summary>
			// 캐릭터 식별자
			// </summary>
			[ProtoMember(1, IsRequired = true)]
			public UInt64 characterId;
			
			// <summary>
			// 캐릭터 클래스
			// </summary>
			[ProtoMember(2, IsRequired = true)]
			public SByte characterClass = -1;

			// <summary>
			// 칭호
			// </summary>
			[ProtoMember(3, IsRequired = true)]
			public String title;

			// <summary>
			// 칭호 색상 코드
			// </summary>
			[ProtoMember(4, IsRequired = true)]
			public SByte titleColorKey;

			// <summary>
			// 레벨
			// </summary>
			[ProtoMember(5, IsRequired = true)]
			public Int32 level;

			// <summary>
			// 길드
			// </summary>
			[ProtoMember(6, IsRequired = true)]
			public UInt64 guild;
			
			// <summary>
			// 장착된 장비 정보
			// </summary>
			[ProtoMember(7, IsRequired = true)]
			public EquipmentItem[] equippedItems;
			
			// <summary>
			// 장착된 개별 아바타 장비 정보
			// </summary>
			[ProtoMember(8, IsRequired = true)]
			public AvatarItem[] equippedAvatarItems;

			// <summary>
			// 활성 기술 정보
			// </summary>
			[ProtoMember(9, IsRequired = true)]
			public Skill[] activeSkills;

			// <summary>
			// 일반 기술 정보
			// </summary>
			[ProtoMember(10, IsRequired = true)]
			public Skill[] passiveSkills;

			// <summary>
			// 수호자 기술 정보
			// </summary>
			[ProtoMember(11, IsRequired = true)]
			public Skill[] guardianPassiveSkills;

			// <summary>
			// 장착된 수호석 정보
			// </summary>
			[ProtoMember(12, IsRequired = true)]
			public GuardianStone[] equippedGuardianStones;

			// <summary>
			// 장착된 하인들 정보
			// </summary>
			[ProtoMember(13, IsRequired = true)]
			public Servant[] equippedServants;

			// <summary>
			// 장착된 물약
			// </summary>
			[ProtoMember(14, IsRequired = true)]
			public Int32 equippedPotionGtc;

			// <summary>
			// 전투력
			// </summary>
			[ProtoMember(15, IsRequired = true)]
			public Int32 combatPower;

            // <summary>
            // 기본 생성자
            // </summary>
            public Basic() { }

            // <summary>
            // 생성자
            // </summary>
            public Basic(
                UInt64 characterId,
			    eCharacterClass characterClass,
			    String title,
			    eTextColorKey titleColorKey,
			    Int32 level,
			    UInt64 guild,
			    EquipmentItem[] equippedItems,
			    AvatarItem[] equippedAvatarItems,
			    Skill[] activeSkills,
			    Skill[] passiveSkills,
			    Skill[] guardianPassiveSkills,
			    GuardianStone[] equippedGuardianStones,
			    Servant[] equippedServants,
			    Int32 equippedPotionGtc,
			    Int32 combatPower
                )
            {
                // Basic is a protobuf contract with members 1 to 15, all required. Renumbering or
                // reordering the numbers breaks stored or in-flight data.
                this.characterId = characterId;
                // The class and color enums are narrowed to SByte. Values above 127 wrap negative.
                this.characterClass = (SByte)characterClass;
                this.title = title;
                this.titleColorKey = (SByte)titleColorKey;
                this.level = level;
                this.guild = guild;
                // The equipment, skill, stone and servant arrays are shared with the caller, not
                // copied.
                this.equippedItems = equippedItems;
                this.equippedAvatarItems = equippedAvatarItems;
                this.activeSkills = activeSkills;
                this.passiveSkills = passiveSkills;
                this.guardianPassiveSkills = guardianPassiveSkills;
                this.equippedGuardianStones = equippedGuardianStones;
                this.equippedServants = equippedServants;
                this.equippedPotionGtc = equippedPotionGtc;
                this.combatPower = combatPower;
            }
		}

    #endregion
        #region ..상세 정보..

		// <summary>
		// 상세 정보
		// </summary>
        public sealed class Detail
		{
			// <summary>
			// 경험치
			// </summary>
			public Int64 experience;

			// <summary>
			// 아이템 보관함 확장 등급
			// </summary>
			public Int32 itemInventoryExtensionGrade;

			// <summary>
			// 구매로 획득한 스킬 포인트
			// </summary>
			public Int32 skillPointByPurchase;

			// <summary>
			// 스킬 강화 초기화 횟수
			// </summary>
			public Int32 skillEnhancementResetCount;

            // <summary>
            // 기본 생성자
            // </summary>
            public Detail() { }

            // <summary>
            // 생성자
            // </summary>
            public Detail(
                Int64 experience,
                Int32 itemInventorySlotCount,
                Int32 skillPointByPurchase,
                Int32 skillEnhancementResetCount
                )
            {
                this.experience = experience;
                // The itemInventorySlotCount parameter is stored in itemInventoryExtensionGrade.
                this.itemInventoryExtensionGrade = itemInventorySlotCount;
                this.skillPointByPurchase = skillPointByPurchase;
                this.skillEnhancementResetCount = skillEnhancementResetCount;
            }
        }

    #endregion
        #region ..가치 중심..
		
		// <summary>
		// 사용 가능한 가치 중심
		// </summary>
        public sealed class WorthCore
        {
			// <summary>
			// gamePlay
			// </summary>
			public Int32 moneyGamePlay;
			
			// <summary>
			// 입장권
			// </summary>
			public Int32 admission;

			// <summary>
			// 입장권 재충전 일시
			// </summary>
			public DateTime admissionRechargeDateTime;

			// <summary>
			// 균열 열쇠 
			// </summary>
			public Int32 riftKeystone;

			// <summary>
			// 루비
			// </summary>
			public Int32 ruby;

            // <summary>
            // 기본 생성자
            // </summary>
            public WorthCore() { }

            // <summary>
            // 생성자
            // </summary>
            public WorthCore(
			    Int32 moneyGamePlay,
			    Int32 admission,
			    DateTime admissionRechargeDateTime,
			    Int32 riftKeystone,
			    Int32 ruby
                )
            {
                // These currency counts are Int32 values, so each is capped at 2,147,483,647.
                this.moneyGamePlay = moneyGamePlay;
                this.admission = admission;
                // admissionRechargeDateTime is the time the admission count next recharges. It
                // travels alongside the admission value it relates to.
                this.admissionRechargeDateTime = admissionRechargeDateTime;
                this.riftKeystone = riftKeystone;
                this.ruby = ruby;
            }
        }
        #endregion
	}
}
