/*
 * Reports the result of an asynchronous arena match. The request carries an arena auth number and
 * the stage result, stored as an sbyte. The response returns the current straight win and straight
 * defeat counts. Both are filled after the header through constructor chaining.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
/// <summary>
/// 아레나 비동기식 결과 처리
/// </summary>
public static class StageResultArenaAsync
{
	public const Common.Define.eProtocolCode	ProtocolCode	= Common.Define.eProtocolCode.StageResultArenaAsync;
	public const short	Version			= 1;

	public sealed class Request : Common.ProtocolGameRequest
	{
		public ulong			arenaAsyncAuthNumber;
		/// <summary>
		/// The field holds the enum as an sbyte, so a parameterless instance reads 0 here, whatever
		/// enum member 0 happens to be.
		/// </summary>
		public sbyte			stageResult;

		public Request()
		{
		}

		public Request(
				ulong authenticationNumber,
				ulong characterId,
				ulong arenaAsyncAuthNumber,
				Define.Stage.eResult stageResult)
		: base(authenticationNumber, characterId)
		{
			this.arenaAsyncAuthNumber = arenaAsyncAuthNumber;
			// The explicit cast narrows the enum, and a member whose value lies outside -128 to
			// 127 would wrap.
			this.stageResult = (sbyte)stageResult;
		}
	}

	public sealed class Response : Common.ProtocolGameResponse
	{
		public int straightWinCount;
		public int straightDefeatCount;

		public Response()
		{
		}

		public Response(
				uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int straightWinCount, int straightDefeatCount)
		: base(playerNotice, playerCharacterNotice, nowTime)
		{
			this.straightWinCount = straightWinCount;
			this.straightDefeatCount = straightDefeatCount;
		}
	}
}
}
