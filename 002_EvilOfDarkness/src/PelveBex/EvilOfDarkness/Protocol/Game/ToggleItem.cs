/*
 * Equip toggle for an inventory item addressed by a 64-bit id: the Request carries the id and an
 * equip flag, and the Response echoes the id with an eEquipType narrowed to sbyte.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleItem
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleItem;
		public const short         Version		= 1;
		
		public sealed class Request : ProtocolGameRequest
		{
			/// <summary>
			/// A ulong id, where the avatar, stone and servant messages use int codes.
			/// </summary>
			public ulong	itemId;
			public bool 	equip;

			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, ulong itemId, bool equip)
				:
				base(authenticationNumber, characterId)
			{
				this.itemId		= itemId;
				this.equip		= equip;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public ulong	itemId;
			public sbyte	equipType;

			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong itemId, eEquipType equipType)
				:
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.itemId		= itemId;
				this.equipType	= (sbyte)equipType;
			}
		}
	}
}
