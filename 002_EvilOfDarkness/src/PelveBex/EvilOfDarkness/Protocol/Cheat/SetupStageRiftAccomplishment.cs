/*
 * Defines the request and response payloads for a cheat command that sets rift-stage progress.
 * Both directions carry the same pair of 32-bit grades, a last-played one and a farthest one. The
 * Request adds the base authentication and character fields, and the Response adds the base notice
 * counts and server time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageRiftAccomplishment
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.CheatSetupStageRiftAccomplishment;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// Both grades are plain Int32 values with no range check, and the constructor stores
			/// them as given.
			/// </summary>
			public Int32 lastPlayedGrade;
			public Int32 farPlayedGrade;

			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				Int32 lastPlayedGrade,
				Int32 farPlayedGrade
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.lastPlayedGrade = lastPlayedGrade;
				this.farPlayedGrade = farPlayedGrade;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The Response repeats the two grade fields of the Request with the same names.
			/// </summary>
			public Int32 lastPlayedGrade;
			public Int32 farPlayedGrade;
			
			public Response()
			{
			}
			
			/// <summary>
			/// The notice counts and time go to the base constructor, and the two grades are stored
			/// afterwards.
			/// </summary>
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				Int32 lastPlayedGrade,
				Int32 farPlayedGrade
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.lastPlayedGrade = lastPlayedGrade;
				this.farPlayedGrade = farPlayedGrade;
			}
		}
		#endregion
	}
}
