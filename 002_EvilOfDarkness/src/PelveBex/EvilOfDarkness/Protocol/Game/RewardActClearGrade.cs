/*
 * Carries the claim for an act clear reward. The request names an act by number and asks for a
 * reward grade, and the response returns a grade. Both classes fill their header through base
 * constructor chaining and then copy their own fields one to one.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 액별 클리어 했을때 보상받기
	/// </summary>
	public static class RewardActClearGrade
	{
		public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.RewardActClearGrade;

		public const short Version = 1;

		public sealed class Request : Common.ProtocolGameRequest
		{
			/// <summary>
			/// An sbyte limits act numbers to -128 through 127, and a cast from a wider value would
			/// wrap.
			/// </summary>
			public sbyte actNumber;
			public int actClearRewardGrade;
			public Request()
			{
			}

			public Request(ulong authenticationNumber,
						   ulong characterId,
						   sbyte actNumber,
						   int actClearRewardGrade)
						   : base(authenticationNumber, characterId)
			{
				this.actNumber = actNumber;
				this.actClearRewardGrade = actClearRewardGrade;
			}
		}

		public sealed class Response : Common.ProtocolGameResponse
		{
			/// <summary>
			/// This grade is set separately from the request's grade, and nothing here requires the
			/// two to match.
			/// </summary>
			public int actClearRewardGrade;
			public Response()
			{
			}

			public Response(uint playerNotice,
							uint playerCharacterNotice,
							DateTime nowTime,
							int actClearRewardGrade)
							: base(playerNotice, playerCharacterNotice, nowTime)
			{
				this.actClearRewardGrade = actClearRewardGrade;
			}
		}
	}
}
