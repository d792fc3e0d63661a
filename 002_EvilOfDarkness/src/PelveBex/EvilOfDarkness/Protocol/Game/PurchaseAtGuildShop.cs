/*
 * Defines the request and response payloads for buying from the guild shop. The Request carries a
 * single productGTC code on top of the base authentication and character fields. The Response adds
 * no fields, so the base notice counts and server time are all it carries back.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class PurchaseAtGuildShop
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.PurchaseAtGuildShop;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			/// <summary>
			/// The only payload field in the Request.
			/// </summary>
			public Int32 productGTC;

			public Request()
			{
			}
			
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				Int32 productGTC
				)
				: base(
					authenticationNumber,
					characterId
					)
			{
				this.productGTC = productGTC;
			}
		}
		#endregion


		#region Response protocol's format
		/// <summary>
		/// No fields of its own, so any result must be read from the inherited notice counts and
		/// time.
		/// </summary>
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime
				)
				: base(
					playerNotice,
					playerCharacterNotice,
					nowTime
					)
			{
			}
		}
		#endregion
	}
}
