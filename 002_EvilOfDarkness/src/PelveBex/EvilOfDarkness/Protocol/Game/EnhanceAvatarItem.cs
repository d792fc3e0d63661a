/*
 * Defines the request and response messages for enhancing an avatar item, under the
 * EnhanceAvatarItem protocol code and version 1. The request adds an item code and an enchant type
 * to the base authentication and character header. The response adds the outcome, the resulting
 * level and ability, and the paid scroll figures to the base notice and time header.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	public static class EnhanceAvatarItem
	{
		public const PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode	ProtocolCode		= Common.Define.eProtocolCode.EnhanceAvatarItem;
		public const short						Version				= 1;
		
		
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public int								avatarItemCode;
			public int								avatarEnchantType;

			
			/// <summary>
			/// Leaves both fields at 0 until they are assigned directly.
			/// </summary>
			public							Request()
			{
			}
			
			public							Request(UInt64 authenticationNumber, UInt64 characterId, int avatarItemCode, int avatarEnchantType)
				: base(authenticationNumber, characterId)
			{
				this.avatarItemCode					= avatarItemCode;
				this.avatarEnchantType				= avatarEnchantType;
			}
			
		}

		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			public int								avatarItemCode;					// 성공한 아바타 아이템 정보  
			public bool								isSuccess;						// 강화 성공 여부
			public int								enhanceLevel;					// 강화된 단계 
			public int 								optionAbility;					// 강화된 능력치
			public int 								paidEnchantScrollGtc;			// 잔여 강화 점수 
			public int								paidEnchantScrollCount;
			/// <summary>
			/// Leaves every payload field at its default, 0 or false, until it is assigned.
			/// </summary>
			public							Response()
			{
			}
			
			/// <summary>
			/// Passes the three header values to the base constructor, then copies each payload
			/// argument into the field of the same name in declaration order.
			/// </summary>
			public							Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
														int avatarItemCode, bool isSuccess, int enhanceLevel, int optionAbility, int paidEnchantScrollGtc,
														int paidEnchantScrollCount)
				: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.avatarItemCode						= avatarItemCode;
				this.isSuccess							= isSuccess;
				this.enhanceLevel						= enhanceLevel;
				this.optionAbility						= optionAbility;
				this.paidEnchantScrollGtc				= paidEnchantScrollGtc;
				this.paidEnchantScrollCount				= paidEnchantScrollCount;
			}
		}
	}
}
