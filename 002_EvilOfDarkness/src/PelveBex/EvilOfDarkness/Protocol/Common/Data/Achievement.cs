using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 업적
	// </summary>
    public sealed class Achievement
	{
		// <summary>
		// 일반 유형 코드
		// </summary>
		public Int32 typeCode;

		// <summary>
		// 상태
		// </summary>
		public SByte state;

		// <summary>
		// 기록
		// </summary>
		public Int64 record;

        // <summary>
        // 기본 생성자
        // </summary>
        public Achievement() { }

        // <summary>
        // 생성자
        // </summary>
        public Achievement(
			Int32 typeCode,
			eAchievementState state,
			Int64 record
            )
        {
            // The state enum is narrowed to SByte. An out-of-range value wraps instead of
            // throwing.
            this.typeCode = typeCode;
            this.state = (SByte)state;
            this.record = record;
        }
	}
}
