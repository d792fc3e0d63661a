/*
 * Revives the character inside a transcendence stage. The Request sends stageCode and
 * reviveInstantlyCount with the caller identity, and the Response returns an updated
 * reviveInstantlyCount.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	using System;
	using PelveBex.EvilOfDarkness.Protocol.Common;
	using PelveBex.EvilOfDarkness.Protocol.Common.Define;

	public static class ReviveInStageTranscendence
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.ReviveInStageTranscendence;
		public const short Version = 1;

		public sealed class Request : ProtocolGameRequest
		{
			public Int32 stageCode;
			public Int32 reviveInstantlyCount;


			public Request()
			{
			}

			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				Int32 stageCode,
				Int32 reviveInstantlyCount)
				: base(authenticationNumber, characterId)
			{
				this.stageCode = stageCode;
				this.reviveInstantlyCount = reviveInstantlyCount;
			}

			/// <summary>
			/// The constructor goes through the base constructor, but Setup assigns the inherited
			/// authenticationNumber and characterId fields directly and then the two stage fields.
			/// This lets an existing Request be refilled.
			/// </summary>
			public void Setup(UInt64 authenticationNumber, UInt64 characterId, Int32 stageCode, Int32 reviveInstantlyCount)
			{
				this.authenticationNumber = authenticationNumber;
				this.characterId = characterId;
				this.stageCode = stageCode;
				this.reviveInstantlyCount = reviveInstantlyCount;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public Int32 reviveInstantlyCount;

			public Response()
			{
			}

			public Response(UInt32 playerNotice, UInt32 playerCharacterNotice, DateTime nowTime, Int32 reviveInstantlyCount)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.reviveInstantlyCount = reviveInstantlyCount;
			}
		}
	}
}
