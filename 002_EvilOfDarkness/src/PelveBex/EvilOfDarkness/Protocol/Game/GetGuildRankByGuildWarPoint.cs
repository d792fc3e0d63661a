/*
 * Defines the request and response payloads for fetching a page of guild rankings by guild war
 * point. The Request carries only a page number. The Response returns an array of GuildRank
 * entries plus the caller's own guild rank. Both constructors route through a public Set method,
 * which applies the inherited header fields before the message's own fields.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class GetGuildRankByGuildWarPoint
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.GetGuildRankByGuildWarPoint;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The page number is sent as given, with no range check here.
			/// </summary>
			public Int32 rankPage;

			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				Int32 rankPage
				)
			{
				Set(
					authenticationNumber,
					characterId,
					rankPage
					);
			}

			/// <summary>
			/// The inner two-argument Set call reaches the inherited base overload, because this
			/// class declares only the three-argument one.
			/// </summary>
			public void Set(
				UInt64 authenticationNumber,
				UInt64 characterId,
				Int32 rankPage
				)
			{
				Set(
					authenticationNumber,
					characterId
					);

				this.rankPage = rankPage;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// The array is stored by reference and may be null.
			/// </summary>
			public GuildRank[] rankDatas;
			/// <summary>
			/// The caller's guild rank is a separate Int32 and is not one of the entries in
			/// rankDatas.
			/// </summary>
			public Int32 myGuildRank;

			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				GuildRank[] rankDatas,
				Int32 myGuildRank
				)
			{
				Set(
					playerNotice,
					playerCharacterNotice,
					nowTime,

					rankDatas,
					myGuildRank
					);
			}

			/// <summary>
			/// The header fields are set first through the inherited overload, and then the rank
			/// array and own rank are stored.
			/// </summary>
			public void Set(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,

				GuildRank[] rankDatas,
				Int32 myGuildRank
				)
			{
				Set(
					playerNotice, 
					playerCharacterNotice, 
					nowTime
					);

				this.rankDatas = rankDatas;
				this.myGuildRank = myGuildRank;
			}
		}
		#endregion
	}
}
