using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Common.Data
{
	// <summary>
	// 퀘스트
	// </summary>
    public sealed class Quest
	{
		// <summary>
		// 그룹 식별부호
		// </summary>
		public Int32 groupId;

		// <summary>
		// 일반 유형 코드
		// </summary>
		public Int32 generalTypeCode;

		// <summary>
		// 카운트
		// </summary>
		public Int32 conditionCount = -1;

		// <summary>
		// 완료 여부
		// </summary>
		public Boolean isCompleted;

        // <summary>
        // 기본 생성자
        // </summary>
        public Quest() { }

        // <summary>
        // 생성자
        // </summary>
        public Quest(
			Int32 groupId,
			Int32 generalTypeCode,
			Int32 conditionCount,
			Boolean isCompleted
            )
        {
            // A parameterless Quest has conditionCount set to -1. This constructor overwrites it
            // with whatever the caller passes, including 0.
            this.groupId = groupId;
            this.generalTypeCode = generalTypeCode;
            this.conditionCount = conditionCount;
            this.isCompleted = isCompleted;
        }
	}
}
