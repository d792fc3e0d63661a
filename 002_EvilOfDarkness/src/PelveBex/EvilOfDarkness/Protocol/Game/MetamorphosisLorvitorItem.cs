/*
 * Defines the messages for transforming a Lorvitor item, under the MetamorphosisLorvitorItem code
 * and version 1. The request names the item and an eMetamorphosisLorvitorItemType. The response
 * returns the resulting EquipmentItem. Each full constructor forwards to a public Set, which
 * writes the base header before the payload.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class MetamorphosisLorvitorItem
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode ProtocolCode		= Common.Define.eProtocolCode.MetamorphosisLorvitorItem;
		public const short							Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public ulong							itemId;
			/// <summary>
			/// Stored as the enum type itself, unlike the sbyte-narrowed mode fields in the other
			/// messages here.
			/// </summary>
			public eMetamorphosisLorvitorItemType		denatureType;
			
			
			public							Request()
			{
			}
			
			/// <summary>
			/// Passes no arguments to the base constructor; Set writes the header and then both
			/// payload fields.
			/// </summary>
			public							Request(UInt64 authenticationNumber, UInt64 characterId, UInt64 itemId, eMetamorphosisLorvitorItemType denatureType)
			{
				Set(authenticationNumber, characterId, itemId, denatureType);
			}
			
			
			public void						Set(UInt64 authenticationNumber, UInt64 characterId, UInt64 itemId, eMetamorphosisLorvitorItemType denatureType)
			{
				Set(authenticationNumber, characterId);
				
				this.itemId						= itemId;
				this.denatureType				= denatureType;
			}
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public PelveBex.EvilOfDarkness.Protocol.Common.Data.EquipmentItem			denaturedItem;
			
			
			public									Response()
			{
			}

			public									Response(UInt32 playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.EquipmentItem denaturedItem)
			{
				Set(playerNotice, playerCharacterNotice, nowTime, denaturedItem);
			}
			
			public void								Set(UInt32 playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.EquipmentItem denaturedItem)
			{
				Set(playerNotice, playerCharacterNotice, nowTime);

				// Stores the item reference as given; a null item stays null.
				this.denaturedItem						= denaturedItem;
			}
		}
	}
}
