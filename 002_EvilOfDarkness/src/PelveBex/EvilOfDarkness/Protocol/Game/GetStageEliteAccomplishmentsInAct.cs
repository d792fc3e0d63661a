/*
 * Requests one act's elite stage records by act number and returns the act's normal and elite
 * records, the sum of the normal and of the elite clear grades, and a StageElite array. Both
 * message types route their full constructors through Set. Each Set calls the base Set overload
 * before assigning local fields, so the header is always in place first. The response mirrors the
 * normal-stage response field for field except for the element type of accomplishments.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// 플레이어의 스테이지 최고 레코드 목록을 가져옵니다.
    /// </summary>
    public static class GetStageEliteAccomplishmentsInAct
	{
        public const eProtocolCode ProtocolCode = eProtocolCode.GetStageEliteAccomplishmentsInAct;
        public const short Version = 1;

        /// <summary>
        /// 요청 메세지 정의
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
			/// <summary>
			/// sbyte act number, so only -128..127 can be sent; it is 0 after the parameterless
			/// constructor.
			/// </summary>
			public sbyte actNumber;

            /// <summary>
            /// Leaves actNumber at 0 until Set is called.
            /// </summary>
            public Request()
            {
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public Request(UInt64 authenticationNumber, UInt64 characterId, sbyte actNumber)
            {
				// No base constructor receives the ids here; the implicit parameterless base
				// constructor runs, then Set stores the ids through the base overload and assigns
				// actNumber.
				this.Set(authenticationNumber, characterId, actNumber);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public void Set(UInt64 authenticationNumber, UInt64 characterId, sbyte actNumber)
			{
				// Header before actNumber, following the same order as the other request Set
				// methods.
				this.Set(authenticationNumber, characterId);
                this.actNumber = actNumber;
			}
        }

        /// <summary>
        /// 응답 메세지 정의
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
			/// <summary>
			/// The normal-act record and its grade sum are returned alongside the elite ones, so
			/// one response carries both summaries for the act.
			/// </summary>
			public StageNormalActRecord actRecordNormal;
			/// <summary>
			/// Sum passed in by the caller; this class does not compute it from the records or the
			/// array.
			/// </summary>
			public int sumOfStageNormalClearGrades;

			/// <summary>
			/// Elite-act record and its own grade sum, kept separate from the normal pair.
			/// </summary>
			public StageEliteActRecord actRecordElite;
			public int sumOfStageEliteClearGrades;

			/// <summary>
			/// Holds the StageElite array reference as passed; it is null after the parameterless
			/// constructor.
			/// </summary>
			public StageElite[] accomplishments;

			/// <summary>
			/// Leaves every field at its default until Set is called.
			/// </summary>
			public Response()
            {
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            /// <param name="accomplishments"></param>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageNormalActRecord actRecordNormal, int sumOfStageNormalClearGrades, StageEliteActRecord actRecordElite, int sumOfStageEliteClearGrades, StageElite[] accomplishments)
            {
				// All values flow through Set, and no base constructor is called with the header;
				// the implicit parameterless one runs first.
				this.Set(playerNotice, playerCharacterNotice, nowTime, actRecordNormal, sumOfStageNormalClearGrades, actRecordElite, sumOfStageEliteClearGrades, accomplishments);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            /// <param name="accomplishments"></param>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageNormalActRecord actRecordNormal, int sumOfStageNormalClearGrades, StageEliteActRecord actRecordElite, int sumOfStageEliteClearGrades, StageElite[] accomplishments)
			{
				// Header through the base overload, then the five act fields in declaration order.
				this.Set(playerNotice, playerCharacterNotice, nowTime);
				this.actRecordNormal = actRecordNormal;
				this.sumOfStageNormalClearGrades = sumOfStageNormalClearGrades;
				this.actRecordElite = actRecordElite;
				this.sumOfStageEliteClearGrades = sumOfStageEliteClearGrades;
				this.accomplishments = accomplishments;
			}
		}
	}
}
