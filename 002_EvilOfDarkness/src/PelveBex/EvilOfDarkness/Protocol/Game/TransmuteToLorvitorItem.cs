/*
 * Defines the request and response payloads for the Lorvitor transmute command. The Request names
 * the item by a 64-bit id and picks an eTransmuteToLorvitorItemType. The Response returns the
 * resulting EquipmentItem. Both constructors fill the object through a public Set method, which
 * applies the inherited header fields through the base overload before storing the message's own
 * fields.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// Transmutes an owned item into a Lorvitor item.
	/// </summary>
	public static class TransmuteToLorvitorItem
	{
		public const eProtocolCode ProtocolCode = eProtocolCode.TransmuteToLorvitorItem;
		public const Int16 Version = 1;

		#region Request protocol's format
		public sealed class Request : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest
		{
			public UInt64 itemId;
			/// <summary>
			/// Keeps the enum type directly rather than narrowing it to SByte, unlike several other
			/// messages here.
			/// </summary>
			public eTransmuteToLorvitorItemType alchemizeType;

			public Request()
			{
			}
			
			/// <summary>
			/// The parameterless base constructor runs implicitly, and the header is then applied
			/// through Set.
			/// </summary>
			public Request(
				UInt64 authenticationNumber,
				UInt64 characterId,
				UInt64 itemId,
				eTransmuteToLorvitorItemType alchemizeType
				)
			{
				Set(
					authenticationNumber,
					characterId,
					itemId,
					alchemizeType
					);
			}

			/// <summary>
			/// The two-argument call inside resolves to the inherited header Set, because only the
			/// four-argument form is declared in this class.
			/// </summary>
			public void Set(
				UInt64 authenticationNumber,
				UInt64 characterId,
				UInt64 itemId,
				eTransmuteToLorvitorItemType alchemizeType
				)
			{
				Set(
					authenticationNumber,
					characterId
					);

				this.itemId = itemId;
				this.alchemizeType = alchemizeType;
			}
		}
		#endregion


		#region Response protocol's format
		public sealed class Response : PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameResponse
		{
			/// <summary>
			/// Filled from the parameter named alchemyItem in both the constructor and Set.
			/// </summary>
			public EquipmentItem alchemizedItem;

			public Response()
			{
			}
			
			public Response(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				
				EquipmentItem alchemyItem
				)
			{
				Set(
					playerNotice,
					playerCharacterNotice,
					nowTime,
					
					alchemyItem
					);
			}

			/// <summary>
			/// The three-argument call goes to the inherited header overload, and then the item
			/// reference is stored.
			/// </summary>
			public void Set(
				UInt32 playerNotice,
				UInt32 playerCharacterNotice,
				DateTime nowTime,
				
				EquipmentItem alchemyItem
				)
			{
				Set(
					playerNotice, 
					playerCharacterNotice, 
					nowTime
					);

				this.alchemizedItem = alchemyItem;
			}
		}
		#endregion
	}
}
