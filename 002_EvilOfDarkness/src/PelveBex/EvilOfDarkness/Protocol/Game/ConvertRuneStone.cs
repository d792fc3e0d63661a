/*
 * Carries the rune stone conversion call. The client sends a source rune stone code, a target rune
 * stone code and a count, and the server answers with one Worth value. Each class passes its
 * header values to the inherited Set overload before filling its own fields. The full constructors
 * only call these Set methods, so an existing instance can be refilled by calling Set again.
 */
using System;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 룬 스톤 합성하기
/// </summary>
public static class ConvertRuneStone
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.ConverteRuneStone;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public int				runeStoneCode;
		public int				targetRuneStoneCode;
		public int				count;

		/// <summary>
		/// Leaves all three codes at 0 until Set is called.
		/// </summary>
		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				int runeStoneCode,
				int targetRuneStoneCode,
				int count)
		{
			Set(authenticationNumber, characterId, runeStoneCode, targetRuneStoneCode, count);
		}

		public void Set(
				ulong authenticationNumber,
				ulong characterId,
				int runeStoneCode,
				int targetRuneStoneCode,
				int count)
		{
			Set(authenticationNumber, characterId);
			this.runeStoneCode		= runeStoneCode;
			this.targetRuneStoneCode	= targetRuneStoneCode;
			// All three values are copied unchanged, with no range check, so a count of 0 or a
			// negative count goes out as given.
			this.count				= count;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public Worth			runeStone;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				Worth runeStone)
		{
			Set(playerNotice, playerCharacterNotice, nowTime, runeStone);
		}

		public void Set(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
				Worth runeStone)
		{
			Set(playerNotice, playerCharacterNotice, nowTime);
			// The Worth reference is stored as passed, null included.
			this.runeStone			= runeStone;
		}
	}
}
}
