using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 임무
	// </summary>
    public sealed class Mission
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
        public Mission() { }

        // <summary>
        // 생성자
        // </summary>
        public Mission(
			Int32 typeCode,
			eMissionState state,
			Int64 record
            )
        {
            // The mission state enum is narrowed to SByte. record is an Int64 so that large
            // progress counts fit.
            this.typeCode = typeCode;
            this.state = (SByte)state;
            this.record = record;
        }
	}
}
