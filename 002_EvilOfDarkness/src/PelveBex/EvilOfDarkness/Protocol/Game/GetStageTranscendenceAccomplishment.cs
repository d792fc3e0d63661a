/*
 * Requests the transcendence stage record for one stage grade and returns it as a single
 * StageTranscendence value. Both message types route their full constructors through Set, so the
 * implicit parameterless base constructor runs and the header then reaches the base class through
 * its Set overload. Set assigns the header before the local field.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 초월 스테이지 레코드 정보를 가져옵니다.
	/// </summary>
	public static class GetStageTranscendenceAccomplishment
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetStageTranscendenceAccomplishment;
		public const short Version = 1;

		/// <summary>
		/// 요청 메세지 정의
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// Grade being queried; stored as given.
			/// </summary>
			public int stageGrade;

			public Request()
			{
			}

			public Request(UInt64 authenticationNumber, UInt64 characterId, int stageGrade)
			{
				// No ids go to a base constructor here; Set passes them to the base overload and
				// then stores stageGrade.
				this.Set(authenticationNumber, characterId, stageGrade);
			}

			public void Set(UInt64 authenticationNumber, UInt64 characterId, int stageGrade)
			{
				// Header first, then the grade.
				this.Set(authenticationNumber, characterId);
				this.stageGrade = stageGrade;
			}
		}

		/// <summary>
		/// 응답 메세지 정의
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Holds the record passed in; it stays at its default until Set runs.
			/// </summary>
			public StageTranscendence accomplishment;

			public Response()
			{
			}
			/// <summary>
			/// Routes construction through Set so a new response and a refilled one are assigned
			/// the same way.
			/// </summary>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageTranscendence accomplishment)
			{
				this.Set(playerNotice, playerCharacterNotice, nowTime, accomplishment);
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="accomplishment"></param>
			public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, StageTranscendence accomplishment)
			{
				// Header through the base overload, then the single record.
				this.Set(playerNotice, playerCharacterNotice, nowTime);
				this.accomplishment = accomplishment;
			}
		}
	}
}
