using System;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 수호석
	// </summary>
    [ProtoContract]
    public sealed class GuardianStone
	{
		// <summary>
		// 일반 유형 코드
		// </summary>
		[ProtoMember(1, IsRequired = true)]
		public Int32 typeCode;

		// <summary>
		// 장착된 슬롯 인덱스
		// </summary>
		[ProtoMember(2, IsRequired = true)]
		public SByte equipSlotIndex = -1;

		// <summary>
		// 레벨
		// </summary>
		[ProtoMember(3, IsRequired = true)]
		public Int32 level;

        // <summary>
        // 기본 생성자
        // </summary>
        public GuardianStone() { }

        // <summary>
        // 생성자
        // </summary>
        public GuardianStone(
			Int32 typeCode,
			SByte equipSlotIndex,
			Int32 level
            )
        {
            // The parameterless constructor leaves equipSlotIndex at -1. This constructor stores
            // whatever index is passed, unchecked.
            this.typeCode = typeCode;
            this.equipSlotIndex = equipSlotIndex;
            this.level = level;
        }
	}
}
