/*
 * Builds an equipment log record: an item id, its enhance level and byte codes for how the item
 * was gained or spent, filled after the common log header.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Log
{
public static class EquipmentLog
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.EquipmentLog;
	public const short	Version	= 1;

	public sealed class Request : Common.ProtocolLogRequest
	{
		public ulong				itemId;
		public int					enhanceLevel;			// 장비 강화
		public byte					getRoute;
		public byte					consumeRoute;

		public Request()
		{
		}

		/// <summary>
		/// itemId sits between characterLevel and generalTypeCode in the parameter list, but only
		/// the other four header values go to the base.
		/// </summary>
		public Request(
				ulong userId, ulong characterId, int characterLevel, ulong itemId, int generalTypeCode, int enhanceLevel,
				byte getRoute, byte consumeRoute)
		: base(userId, characterId, characterLevel, generalTypeCode)
		{
			this.itemId			= itemId;
			this.enhanceLevel	= enhanceLevel;
			this.getRoute		= getRoute;
			this.consumeRoute	= consumeRoute;
		}
	}
}
}
