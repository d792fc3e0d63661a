/*
 * Defines the request and response payloads for claiming the weekly guild-war async stage reward.
 * The Request carries only the base authentication and character fields. The Response carries last
 * week's rank and contribution points after the base notice counts and server time. Both
 * constructors pass their header values to the base constructor.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class RewardStageGuildWarAsyncWeekly
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.RewardStageGuildWarAsyncWeekly;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The Request has no payload beyond the inherited header, so its constructors only
			/// forward to the base.
			/// </summary>
			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The rank is 64-bit signed, while the contribution points below are 32-bit unsigned.
			/// </summary>
			public Int64 rankLastWeek;
			public UInt32 contribtuionPointLastWeek;

			public Response()
			{
			}
			
			/// <summary>
			/// The notice counts and time go to the base, and then the two weekly values are
			/// stored.
			/// </summary>
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				
				Int64 rankLastWeek,
				UInt32 contribtuionPointLastWeek
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
				this.rankLastWeek = rankLastWeek;
				this.contribtuionPointLastWeek = contribtuionPointLastWeek;
			}
		}
		#endregion
	}
}
