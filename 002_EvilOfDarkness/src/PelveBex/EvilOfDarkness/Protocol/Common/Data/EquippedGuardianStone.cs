using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장착된 성역 재료
	// </summary>
    public class EquippedGuardianStone
	{
		// <summary>
		// 슬롯 분배 순서
		// </summary>
		public SByte slotIndex = -1;

		// <summary>
		// 성역 재료 코드 식별자
		// </summary>
		public Int32 guardianStoneCode;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquippedGuardianStone() { }

        // <summary>
        // 생성자
        // </summary>
        public EquippedGuardianStone(
			SByte slotIndex,
			Int32 guardianStoneCode
            )
        {
            // The parameterless constructor leaves slotIndex at -1. This one takes the slot as
            // given.
            this.slotIndex = slotIndex;
            this.guardianStoneCode = guardianStoneCode;
        }
	}
}
