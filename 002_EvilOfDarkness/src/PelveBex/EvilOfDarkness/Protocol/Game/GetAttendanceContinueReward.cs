/*
 * Defines a request with no body beyond ProtocolGameRequest's header and a response that returns a
 * single sbyte attendanceNum for the continuous attendance reward, each filled only through
 * constructors.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 연속 출석보상을 획득합니다.
	/// </summary>
	public static class GetAttendanceContinueReward
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetAttendanceContinueReward;
		public const short Version = 1;

		/// <summary>
		/// 요청 메세지 정의
		/// </summary>
		public class Request : ProtocolGameRequest
		{
			public Request()
			{
			}

			public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
			{
			}
		}

		/// <summary>
		/// 응답 메세지 정의
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// sbyte, so it holds -128..127; it is 0 after the parameterless constructor.
			/// </summary>
			public sbyte attendanceNum;

			public Response()
			{
			}

			/// <summary>
			/// The header goes to the base constructor and only attendanceNum is set here.
			/// </summary>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, sbyte attendanceNum) : base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.attendanceNum = attendanceNum;
			}
		}

	}
}
