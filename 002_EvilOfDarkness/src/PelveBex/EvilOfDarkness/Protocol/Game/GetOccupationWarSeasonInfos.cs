/*
 * Defines the messages for querying occupation war season dates, under the
 * GetOccupationWarSeasonRewardInfo protocol code and version 1. The request names a season number.
 * The response returns that season's number, start time and end time, plus the same three values
 * for the current season.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetOccupationWarSeasonInfos
	{
		/// <summary>
		/// Uses the GetOccupationWarSeasonRewardInfo member of eProtocolCode rather than one
		/// spelled like this class, so searching for a matching name will not find it.
		/// </summary>
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode				= Common.Define.eProtocolCode.GetOccupationWarSeasonRewardInfo;
		public const short							Version								= 1;
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public Int32								seasonNumber;
			
			public							Request()
			{
			}
			
			/// <summary>
			/// Only the season number is added to the base header. Any int is accepted here,
			/// including 0 or a negative value.
			/// </summary>
			public							Request(UInt64 authenticationNumber, UInt64 characterId, Int32 seasonNumber)
				: base(authenticationNumber, characterId)
			{
				this.seasonNumber = seasonNumber;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public int									requestedSeasonNumber;
			public DateTime								requestedSeasonStartDateTime;
			public DateTime								requestedSeasonEndDateTime;
			
			public int									currentSeasonNumber;
			public DateTime								currentSeasonStartDateTime;
			public DateTime								currentSeasonEndDateTime;
			
			public							Response()
			{
			}
			
			/// <summary>
			/// The header goes only through the base constructor. This response has no Set, so
			/// refilling an instance means assigning its fields directly.
			/// </summary>
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int requestedSeasonNumber, DateTime requestedSeasonStartDateTime, DateTime requestedSeasonEndDateTime, int currentSeasonNumber, DateTime currentSeasonStartDateTime, DateTime currentSeasonEndDateTime)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.requestedSeasonNumber = requestedSeasonNumber;
				this.requestedSeasonStartDateTime = requestedSeasonStartDateTime;
				this.requestedSeasonEndDateTime = requestedSeasonEndDateTime;
				this.currentSeasonNumber = currentSeasonNumber;
				this.currentSeasonStartDateTime = currentSeasonStartDateTime;
				this.currentSeasonEndDateTime = currentSeasonEndDateTime;
			}
		}
	}
}
