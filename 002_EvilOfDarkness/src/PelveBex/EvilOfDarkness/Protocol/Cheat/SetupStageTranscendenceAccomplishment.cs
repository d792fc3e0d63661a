/*
 * Defines the request and response payloads for a cheat command that sets transcendence-stage
 * progress. Each direction holds a last-played grade and a farthest grade as Int32. The layout
 * matches the rift variant, and only ProtocolCode tells the two apart. Constructors pass the
 * header values to the base class and then store the grades.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageTranscendenceAccomplishment
	{
		/// <summary>
		/// This code is the only thing that separates this message from the rift one, whose field
		/// layout is identical.
		/// </summary>
		public const eProtocolCode ProtocolCode = eProtocolCode.CheatSetupStageTranscendenceAccomplishment;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The grades are stored unchecked, so any Int32 value is accepted.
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
			/// The Response mirrors the Request grade fields one for one.
			/// </summary>
			public Int32 lastPlayedGrade;
			public Int32 farPlayedGrade;
			
			public Response()
			{
			}
			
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
