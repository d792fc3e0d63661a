/*
 * Defines the request and response payloads for a cheat command that sets weekly-stage progress.
 * Next to a last-played grade and a farthest grade, both directions carry a System.DayOfWeek. The
 * Request adds base authentication and character fields, and the Response adds base notice counts
 * and server time. The constructors store every value exactly as passed.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageWeeklyAccomplishment
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.CheatSetupStageWeeklyAccomplishment;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The DayOfWeek enumeration runs from Sunday as 0 to Saturday as 6. An out-of-range
			/// integer cast would still be stored.
			/// </summary>
			public DayOfWeek dayOfWeek;
			public Int32 lastPlayedGrade;
			public Int32 farPlayedGrade;

			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				DayOfWeek dayOfWeek,
				Int32 lastPlayedGrade,
				Int32 farPlayedGrade
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.dayOfWeek = dayOfWeek;
				this.lastPlayedGrade = lastPlayedGrade;
				this.farPlayedGrade = farPlayedGrade;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The Response returns the weekday together with both grades, mirroring the Request.
			/// </summary>
			public DayOfWeek dayOfWeek;
			public Int32 lastPlayedGrade;
			public Int32 farPlayedGrade;
			
			public Response()
			{
			}
			
			/// <summary>
			/// The base part is built first from the notice counts and time, and then the weekday
			/// and grades are stored.
			/// </summary>
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				DayOfWeek dayOfWeek,
				Int32 lastPlayedGrade,
				Int32 farPlayedGrade
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.dayOfWeek = dayOfWeek;
				this.lastPlayedGrade = lastPlayedGrade;
				this.farPlayedGrade = farPlayedGrade;
			}
		}
		#endregion
	}
}
