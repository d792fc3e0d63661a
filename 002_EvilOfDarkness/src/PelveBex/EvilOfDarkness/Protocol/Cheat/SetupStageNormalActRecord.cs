/*
 * Defines the request and response payloads for a cheat command that writes one normal-stage act
 * record. The Request names an act and gives a clear-reward grade and a repeat count. The Response
 * carries the same three fields after the base notice counts and server time. The base constructor
 * receives the header fields before this class stores its own.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageNormalActRecord
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.CheatSetupStageNormalActRecord;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The act is a signed byte, so only acts up to 127 fit, while the grade and repeat
			/// count are 32-bit.
			/// </summary>
			public SByte actNumber;
			public Int32 actClearRewardGrade;
			public Int32 repeatCount;

			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				SByte actNumber,
				Int32 actClearRewardGrade,
				Int32 repeatCount
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.actNumber = actNumber;
				this.actClearRewardGrade = actClearRewardGrade;
				this.repeatCount = repeatCount;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The Response has the same three fields as the Request, under the same names and
			/// types.
			/// </summary>
			public SByte actNumber;
			public Int32 actClearRewardGrade;
			public Int32 repeatCount;
			
			public Response()
			{
			}
			
			/// <summary>
			/// The base constructor runs first with the notice counts and time, and then the record
			/// fields are stored.
			/// </summary>
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				SByte actNumber,
				Int32 actClearRewardGrade,
				Int32 repeatCount
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.actNumber = actNumber;
				this.actClearRewardGrade = actClearRewardGrade;
				this.repeatCount = repeatCount;
			}
		}
		#endregion
	}
}
