using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 장착된 기술
	// </summary>
    public sealed class EquippedSkill
	{
		// <summary>
		// 기술 차선
		// </summary>
		public SByte skillLane;

		// <summary>
		// 슬롯 분배 순서
		// </summary>
		public SByte slotIndex = -1;

		// <summary>
		// 기술 코드 식별자
		// </summary>
		public Int32 skillCode;

        // <summary>
        // 기본 생성자
        // </summary>
        public EquippedSkill() { }

        // <summary>
        // 생성자
        // </summary>
        public EquippedSkill(
			eSkillLane skillLane,
			SByte slotIndex,
			Int32 skillCode
            )
        {
            // skillLane is narrowed from eSkillLane to SByte. Values above 127 would wrap
            // negative.
            this.skillLane = (SByte)skillLane;
            this.slotIndex = slotIndex;
            this.skillCode = skillCode;
        }
	}
}
