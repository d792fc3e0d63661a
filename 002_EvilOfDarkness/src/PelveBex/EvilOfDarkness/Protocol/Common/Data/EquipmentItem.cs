using System;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장비
	// </summary>
    [ProtoContract]
    public class EquipmentItem
	{
		// <summary>
		// 장비 식별자
		// </summary>
		[ProtoMember(1, IsRequired = true)]
		public UInt64 itemId;

		// <summary>
		// 아이템 식별자
		// </summary>
		[ProtoMember(2, IsRequired = true)]
		public Int32 itemCode;
		
		// <summary>
		// 장비 유형
		// </summary>
		[ProtoMember(3, IsRequired = true)]
		public SByte equipType;

		// <summary>
		// 고정 아이템 옵션 정보
		// </summary>
		[ProtoMember(4, IsRequired = true)]
		public ItemOption[] fixedOptions;
		
		// <summary>
		// 랜덤 아이템 옵션
		// </summary>
		[ProtoMember(5, IsRequired = true)]
		public ItemOption[] randomOptions;
		
		// <summary>
		// 옵션 계수
		// </summary>
		[ProtoMember(6, IsRequired = true)]
		public SByte optionFactor;
		
		// <summary>
		// 강화 레벨
		// </summary>
		[ProtoMember(7, IsRequired = true)]
		public Int32 enhanceLevel;
		
		// <summary>
		// 아이템 수량
		// </summary>
		[ProtoMember(8, IsRequired = true)]
		public Int32 amount;

		// <summary>
		// 룬스톤 소캣 수량
		// </summary>
		[ProtoMember(9, IsRequired = true)]
		public SByte runestoneSocketSize;


		// <summary>
		// 룬스톤 소캣 1 - 적용된 아이템 코드
		// </summary>
		[ProtoMember(10, IsRequired = true)]
		public Int32 runestoneSocket1;

		// <summary>
		// 룬스톤 소캣 2 - 적용된 아이템 코드
		// </summary>
		[ProtoMember(11, IsRequired = true)]
		public Int32 runestoneSocket2;

		// <summary>
		// 룬스톤 아이템 옵션
		// </summary>
		[ProtoMember(12, IsRequired = true)]
		public ItemOption[] runestoneOptions;

		// <summary>
		// 고정 여부
		// </summary>
		[ProtoMember(13, IsRequired = true)]
		public Boolean locked;

		// <summary>
		// 후보 옵션 변경 유형
		// </summary>
		[ProtoMember(14, IsRequired = true)]
		public SByte optionChangeType;

		// <summary>
		// 후보 옵션 대상 수치
		// </summary>
		[ProtoMember(15, IsRequired = true)]
		public Int32 optionChangeTarget;

		// <summary>
		// 후보 아이템 옵션 정보
		// </summary>
		[ProtoMember(16, IsRequired = true)]
		public ItemOption[] optionChangeNominates;
		
		// <summary>
		// 후보 옵션 변경 횟수
		// </summary>
		[ProtoMember(17, IsRequired = true)]
		public Int32 optionChangeCount;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquipmentItem() { }

        // <summary>
        // 생성자
        // </summary>
        public EquipmentItem(
			UInt64 itemId,
			Int32 itemCode,
			SByte equipType,
			ItemOption[] fixedOptions,
			ItemOption[] randomOptions,
			SByte optionFactor,
			Int32 enhanceLevel,
			Int32 amount,
			SByte runestoneSocketSize,
			Int32 runestoneSocket1,
			Int32 runestoneSocket2,
			Boolean locked,
			SByte optionChangeType,
			Int32 optionChangeTarget,
			ItemOption[] optionChangeNominates,
			Int32 optionChangeCount
            )
        {
            // The constructor delegates to Set so that a pooled item can be refilled with the same
            // sixteen values. Member runestoneOptions (12) is not a parameter and keeps its prior
            // value.
            Set(
				itemId,
				itemCode,
				equipType,
				fixedOptions,
				randomOptions,
				optionFactor,
				enhanceLevel,
				amount,
				runestoneSocketSize,
				runestoneSocket1,
				runestoneSocket2,
				locked,
				optionChangeType,
				optionChangeTarget,
				optionChangeNominates,
				optionChangeCount);
        }

        // <summary>
        // 설정
        // </summary>
		public void Set(
			UInt64 itemId,
			Int32 itemCode,
			SByte equipType,
			ItemOption[] fixedOptions,
			ItemOption[] randomOptions,
			SByte optionFactor,
			Int32 enhanceLevel,
			Int32 amount,
			SByte runestoneSocketSize,
			Int32 runestoneSocket1,
			Int32 runestoneSocket2,
			Boolean locked,
			SByte optionChangeType,
			Int32 optionChangeTarget,
			ItemOption[] optionChangeNominates,
			Int32 optionChangeCount
		)
		{
            // Set overwrites every field except runestoneOptions.
            this.itemId = itemId;
            this.itemCode = itemCode;
            this.equipType = equipType;
            // The option arrays are stored by reference, not copied, so the caller and this item
            // share them. A null array stays null.
            this.fixedOptions = fixedOptions;
            this.randomOptions = randomOptions;
            this.optionFactor = optionFactor;
            this.enhanceLevel = enhanceLevel;
            this.amount = amount;
            // runestoneSocketSize records how many sockets exist. runestoneSocket1 and
            // runestoneSocket2 hold the applied item codes.
            this.runestoneSocketSize = runestoneSocketSize;
            this.runestoneSocket1 = runestoneSocket1;
            this.runestoneSocket2 = runestoneSocket2;
            this.locked = locked;
            this.optionChangeType = optionChangeType;
            this.optionChangeTarget = optionChangeTarget;
            // Nominated options are kept apart from randomOptions. optionChangeType and
            // optionChangeTarget describe the pending change.
            this.optionChangeNominates = optionChangeNominates;
            this.optionChangeCount = optionChangeCount;
		}
	}
}
