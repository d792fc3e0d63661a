/*
 * Requests the rift stage record for one stage grade and returns it as a StageRift, together with
 * the remaining and maximum play counts, a reset count and a reset time. The request is filled by
 * its constructor through the base constructor. The response constructor passes the header to the
 * base constructor and then calls Set, which also calls the base Set overload before storing the
 * record and counters.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 균열 스테이지 레코드 정보를 가져옵니다.
	/// </summary>
	public static class GetStageRiftAccomplishment
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetStageRiftAccomplishment;
		public const short Version = 1;

		/// <summary>
		/// 요청 메세지 정의
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// Grade being queried; stored as given with no range check.
			/// </summary>
			public int stageGrade;

			public Request()
			{
			}

			/// <summary>
			/// The base constructor takes the ids; only stageGrade is assigned here.
			/// </summary>
			public Request(UInt64 authenticationNumber, UInt64 characterId, int stageGrade) : base(authenticationNumber, characterId)
			{
				this.stageGrade = stageGrade;
			}

			public void Set()
			{
			}
		}

		/// <summary>
		/// 응답 메세지 정의
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// StageRift record as supplied; it is null after the parameterless constructor if
			/// StageRift is a class.
			/// </summary>
			public StageRift accomplishment;
			/// <summary>
			/// Play counts are plain ints with no check tying remainPlayCount to playCountMax.
			/// </summary>
			public int remainPlayCount;
			public int playCountMax;
			public int resetCount;
			/// <summary>
			/// Reset time kept as given, including its Kind; it is DateTime.MinValue until
			/// assigned.
			/// </summary>
			public DateTime resetDateTime;

			public Response()
			{
			}
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageRift accomplishment, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				// Fills the fields through Set after the base constructor has received the same
				// header values.
				this.Set(playerNotice, playerCharacterNotice, nowTime,
					accomplishment, remainPlayCount, playCountMax, resetCount, resetDateTime);
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="accomplishment"></param>
			public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageRift accomplishment, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime)
			{
				// Header through the base overload before the record and counters.
				this.Set(playerNotice, playerCharacterNotice, nowTime);
				this.accomplishment = accomplishment;
				this.remainPlayCount = remainPlayCount;
				this.playCountMax = playCountMax;
				this.resetCount = resetCount;
				this.resetDateTime = resetDateTime;
			}
		}
	}
}
