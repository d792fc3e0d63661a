/*
 * Requests one act's normal stage records by act number and returns the act's normal and elite
 * records, their two clear-grade sums and a StageNormal array. The request routes its constructor
 * through Set. The response passes the header to the base constructor and then to Set as well, and
 * Set calls the base Set overload before assigning the act fields.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 일반 스테이지 정보를 가져옵니다.
	/// </summary>
	public static class GetStageNormalAccomplishmentsInAct
	{
        public const eProtocolCode ProtocolCode = eProtocolCode.GetStageNormalAccomplishmentsInAct;
        public const short Version = 1;

        /// <summary>
        /// 요청 메세지 정의
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
			/// <summary>
			/// sbyte act number, limited to -128..127; it is 0 until assigned.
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
				// The implicit parameterless base constructor runs here, and the ids reach the
				// base class only through Set.
				this.Set(authenticationNumber, characterId, actNumber);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public void Set(UInt64 authenticationNumber, UInt64 characterId, sbyte actNumber)
			{
				// Base header first, then the act number.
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
			/// Both act records and both grade sums are returned, matching the elite response, so a
			/// caller can read either summary from this message.
			/// </summary>
			public StageNormalActRecord actRecordNormal;
			/// <summary>
			/// Grade sum as supplied by the caller; nothing here derives it from accomplishments.
			/// </summary>
			public int sumOfStageNormalClearGrades;

			public StageEliteActRecord actRecordElite;
			public int sumOfStageEliteClearGrades;

			/// <summary>
			/// Holds the StageNormal array reference; it is null after the parameterless
			/// constructor.
			/// </summary>
			public StageNormal[] accomplishments;

			/// <summary>
			/// Leaves all fields at their defaults until Set is called.
			/// </summary>
			public Response()
            {
            }
			/// <summary>
			/// Unlike the elite response, this constructor hands the header to the base
			/// constructor. It also calls Set, which passes the same header through the base Set
			/// overload.
			/// </summary>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageNormalActRecord actRecordNormal, int sumOfStageNormalClearGrades, StageEliteActRecord actRecordElite, int sumOfStageEliteClearGrades, StageNormal[] accomplishments) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.Set(playerNotice, playerCharacterNotice, nowTime, actRecordNormal, sumOfStageNormalClearGrades, actRecordElite, sumOfStageEliteClearGrades, accomplishments);
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="accomplishments"></param>
			public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageNormalActRecord actRecordNormal, int sumOfStageNormalClearGrades, StageEliteActRecord actRecordElite, int sumOfStageEliteClearGrades, StageNormal[] accomplishments)
			{
				// Header first, then the records, sums and array in declaration order.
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
