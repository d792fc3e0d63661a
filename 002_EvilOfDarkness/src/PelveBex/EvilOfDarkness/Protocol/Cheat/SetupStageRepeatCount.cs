/*
 * Defines the request and response payloads for a cheat command that sets a stage repeat count.
 * The Request constructor takes typed enums and narrows them to signed bytes. It supplies defaults
 * for the act and the operation, and it passes the authentication number and character id to the
 * base class. The Response returns a single 32-bit repeatCount.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageRepeatCount
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.SetupStageRepeatCount;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// stageType and operationType hold enum values cast to SByte, so readers must cast
			/// them back to TableEnum.eInGameMode and MathUtility.Operation.eType.
			/// </summary>
			public SByte stageType;
			public SByte actNumber;
			public SByte operationType;
			public Int32 value;
			/// <summary>
			/// This flag is stored exactly as the caller passes it.
			/// </summary>
			public Boolean isRewardedFirstRepetition;

			public Request()
			{
			}
			
			/// <summary>
			/// The act and the operation are optional. For example, Request(auth, id, mode, 5,
			/// false) stores actNumber 1, the Equal operation code and value 5.
			/// </summary>
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				TableEnum.eInGameMode stageType,
				Int32 value,
				Boolean isRewardedFirstRepetition,

				SByte actNumber = 1,
				MathUtility.Operation.eType operationType = MathUtility.Operation.eType.Equal
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.stageType = (SByte)stageType;
				this.actNumber = actNumber;
				this.operationType = (SByte)operationType;
				this.value = value;
				this.isRewardedFirstRepetition = isRewardedFirstRepetition;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The Response has a single 32-bit field and no stage or act identifiers.
			/// </summary>
			public Int32 repeatCount;
			
			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				Int32 repeatCount
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.repeatCount = repeatCount;
			}
		}
		#endregion
	}
}
