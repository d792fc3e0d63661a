/*
 * Equip toggle for avatar items: the Request sends an avatar item code and an equip flag, and the
 * Response echoes the code with the outcome as an equip type instead of the flag.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleAvatarItem
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleAvatarItem;
		public const short         Version		= 1;

		public sealed class Request : ProtocolGameRequest
		{
			public int		avatarItemCode;
			public bool		equip;
			
			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, int avatarItemCode, bool equip)
				:
				base(authenticationNumber, characterId)
			{
				this.avatarItemCode	= avatarItemCode;
				this.equip			= equip;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public int		avatarItemCode;
			public sbyte	equipType;

			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int avatarItemCode, eEquipType equipType)
				:
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.avatarItemCode	= avatarItemCode;
				// Narrowed to sbyte, so a reader casts equipType back to eEquipType before
				// comparing.
				this.equipType		= (sbyte)equipType;
			}
		}
	}
}
