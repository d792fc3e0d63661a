/*
 * Lock toggle for an item by 64-bit id: the Request sends the id and a lock flag, and the Response
 * returns the id and the resulting lock state.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class ToggleLockItem
	{
		public const eProtocolCode ProtocolCode	= eProtocolCode.ToggleLockItem;
		public const short         Version		= 1;
		
		public sealed class Request : ProtocolGameRequest
		{
			public ulong	itemId;
			public bool 	isLock;

			public Request() { }
			public Request(ulong authenticationNumber, ulong characterId, ulong itemId, bool isLock)
				:
				base(authenticationNumber, characterId)
			{
				this.itemId		= itemId;
				this.isLock		= isLock;
			}
		}

		public sealed class Response : ProtocolGameResponse
		{
			public ulong	itemId;
			/// <summary>
			/// Named locking, not isLock as in the Request, so code matching fields by name treats
			/// them as different fields.
			/// </summary>
			public bool		locking;

			public Response() { }
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong itemId, bool locking)
				:
				base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.itemId		= itemId;
				this.locking	= locking;
			}
		}
	}
}
