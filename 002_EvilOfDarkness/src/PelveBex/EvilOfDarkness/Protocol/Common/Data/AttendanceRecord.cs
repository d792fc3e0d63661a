using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 출석 기록
	// </summary>
    public sealed class AttendanceRecord
	{
		// <summary>
		// 출석 유형
		// </summary>
		public SByte attendanceType = -1;

		// <summary>
		// 보상 잔재량
		// </summary>
		public Boolean isExistReward;

		// <summary>
		// 출석 수
		// </summary>
		public SByte attendanceCount;

        // <summary>
        // 기본 생성자
        // </summary>
        public AttendanceRecord() { }

        // <summary>
        // 생성자
        // </summary>
        public AttendanceRecord(
			eAttendanceType attendanceType,
			Boolean isExistReward,
			SByte attendanceCount
            )
        {
            // The default attendanceType of -1 applies only to the parameterless constructor. Here
            // the enum value is narrowed to SByte.
            this.attendanceType = (SByte)attendanceType;
            this.isExistReward = isExistReward;
            // attendanceCount is an SByte, so it holds at most 127.
            this.attendanceCount = attendanceCount;
        }
	}
}
