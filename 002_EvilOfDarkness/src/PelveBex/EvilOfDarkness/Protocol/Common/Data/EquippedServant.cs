using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장착된 하인
	// </summary>
    public class EquippedServant
	{
		// <summary>
		// 슬롯 분배 순서
		// </summary>
		public SByte slotIndex = -1;

		// <summary>
		// 하인 코드 식별자
		// </summary>
		public Int32 servantCode;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquippedServant() { }

        // <summary>
        // 생성자
        // </summary>
        public EquippedServant(
			SByte slotIndex,
			Int32 servantCode
            )
        {
            // slotIndex defaults to -1 only when this constructor is not used.
            this.slotIndex = slotIndex;
            this.servantCode = servantCode;
        }
	}
}
