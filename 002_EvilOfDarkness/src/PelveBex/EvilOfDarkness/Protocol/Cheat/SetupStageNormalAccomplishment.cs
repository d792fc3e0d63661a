/*
 * Defines the request and response payloads for a cheat command about normal-stage progress. The
 * Request carries only the farthest act and stage pair on top of the base authentication and
 * character fields. The Response carries that farthest pair plus a last-played pair, after the
 * base notice counts and server time. Each value is a signed byte.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
	public static class SetupStageNormalAccomplishment
	{
		/// <summary>
		/// ProtocolCode and Version are shared by the nested Request and Response and tag them as
		/// one message type.
		/// </summary>
		public const eProtocolCode ProtocolCode = eProtocolCode.CheatSetupStageNormalAccomplishment;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// SByte limits both the act and the stage-in-act number to the range -128..127.
			/// </summary>
			public SByte farPlayedAct;
			public SByte farPlayedStageInAct;

			/// <summary>
			/// Leaves both stage fields at 0 so the caller can fill them field by field.
			/// </summary>
			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				SByte farPlayedAct,
				SByte farPlayedStageInAct
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.farPlayedAct = farPlayedAct;
				this.farPlayedStageInAct = farPlayedStageInAct;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The last-played pair has no matching field in the Request.
			/// </summary>
			public SByte lastPlayedAct;
			public SByte lastPlayedStageInAct;
			public SByte farPlayedAct;
			public SByte farPlayedStageInAct;
			
			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				SByte lastPlayedAct,
				SByte lastPlayedStageInAct,
				SByte farPlayedAct,
				SByte farPlayedStageInAct
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.lastPlayedAct = lastPlayedAct;
				this.lastPlayedStageInAct = lastPlayedStageInAct;
				this.farPlayedAct = farPlayedAct;
				this.farPlayedStageInAct = farPlayedStageInAct;
			}
		}
		#endregion
	}
}
