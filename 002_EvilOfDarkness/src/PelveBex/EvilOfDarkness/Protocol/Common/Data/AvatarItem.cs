using System;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 아바타 장비
	// </summary>
    [ProtoContract]
    public class AvatarItem
	{
		// <summary>
		// 개별 아바타 장비 식별 코드
		// </summary>
		[ProtoMember(1, IsRequired = true)]
		public Int32 avatarItemCode;
		
		// <summary>
		// 장비 유형
		// </summary>
		[ProtoMember(2, IsRequired = true)]
		public SByte equipType;
		
		// <summary>
		// 강화 단계
		// </summary>
		[ProtoMember(3, IsRequired = true)]
		public Int32 enhanceLevel;
		
		// <summary>
		// 옵션 분류 식별 코드
		// </summary>
		[ProtoMember(4, IsRequired = true)]
		public Int32 optionDivision;

		// <summary>
		// 옵션 능력 식별 코드
		// </summary>
		[ProtoMember(5, IsRequired = true)]
		public Int32 optionAbility;

        // <summary>
        // 기본 생성자
        // </summary>
        public AvatarItem() { }

        // <summary>
        // 생성자
        // </summary>
        public AvatarItem(
			Int32 avatarItemCode,
			eEquipType equipType,
			Int32 enhanceLevel,
			Int32 optionDivision,
			Int32 optionAbility
            )
        {
            // Every field is marked IsRequired for protobuf-net, so all five are written even when
            // zero. Changing member numbers 1 to 5 breaks wire compatibility.
            this.avatarItemCode = avatarItemCode;
            // The narrowing to SByte wraps enum values above 127.
            this.equipType = (SByte)equipType;
            this.enhanceLevel = enhanceLevel;
            this.optionDivision = optionDivision;
            this.optionAbility = optionAbility;
        }
	}
}
