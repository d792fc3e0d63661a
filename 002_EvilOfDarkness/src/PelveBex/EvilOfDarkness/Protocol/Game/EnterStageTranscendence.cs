using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
	/// <summary>
	/// 실시간 대전의 '초월 스테이지'에 진입합니다.
	/// </summary>
	public static class EnterStageTranscendence
	{
		/// <summary>
		/// Version 2 must be matched by both sides, as with the other stage-entry messages.
		/// </summary>
		public const eProtocolCode ProtocolCode = eProtocolCode.EnterStageTranscendence;
		public const short Version = 2;

		/// <summary>
		/// 메세지를 출력하는 클래스입니다.
		/// </summary>
		public sealed class Request : ProtocolGameRequest
		{
			public int stageCode;
			/// <summary>
			/// Same sbyte narrowing of ePartyPlayMode as in the rift request; keep the enum within
			/// -128..127.
			/// </summary>
			public sbyte partyPlayMode;
			public UInt64 stageAuthNumber;
			public bool autoUsingSequalceSkill;
			public bool ignoreInventoryWarning;

			public Request()
			{
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="authenticationNumber"></param>
			/// <param name="characterId"></param>
			/// <param name="stageCode"></param>
			/// <param name="partyPlayMode"></param>
			/// <param name="stageAuthNumber"></param>
			/// <param name="autoUsingSequalceSkill"></param>
			public Request(UInt64 authenticationNumber, UInt64 characterId, int stageCode, ePartyPlayMode partyPlayMode, UInt64 stageAuthNumber, bool autoUsingSequalceSkill, bool ignoreInventoryWarning) : base(authenticationNumber, characterId)
			{
				// The base constructor already stores the ids, and Set stores them again; both
				// paths must stay in step.
				this.Set(authenticationNumber, characterId, stageCode, partyPlayMode, stageAuthNumber, autoUsingSequalceSkill, ignoreInventoryWarning);
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="authenticationNumber"></param>
			/// <param name="characterId"></param>
			public void Set(UInt64 authenticationNumber, UInt64 characterId, int stageCode, ePartyPlayMode partyPlayMode, UInt64 stageAuthNumber, bool autoUsingSequalceSkill, bool ignoreInventoryWarning)
			{
				this.Set(authenticationNumber, characterId);
				this.stageCode = stageCode;
				this.partyPlayMode = (sbyte)partyPlayMode;
				this.stageAuthNumber = stageAuthNumber;
				this.autoUsingSequalceSkill = autoUsingSequalceSkill;
				this.ignoreInventoryWarning = ignoreInventoryWarning;
			}
		}

		/// <summary>
		/// 메세지를 출력하는 클래스입니다.
		/// </summary>
		public sealed class Response : ProtocolGameResponse
		{
			/// <summary>
			/// Unlike the rift response, no stageCode or play counts come back, so the client must
			/// keep its own stage code.
			/// </summary>
			public int admission;
			public DateTime admissionRechargeDateTime;
			public bool autoUsingSequalceSkill;

			public Response()
			{
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			/// <param name="admission"></param>
			/// <param name="admissionRechargeDateTime"></param>
			/// <param name="autoUsingSequalceSkill"></param>
			public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int admission, DateTime admissionRechargeDateTime, bool autoUsingSequalceSkill)
			{
				this.Set(playerNotice, playerCharacterNotice, nowTime, admission, admissionRechargeDateTime, autoUsingSequalceSkill);
			}

			/// <summary>
			/// 메세지를 조립합니다.
			/// </summary>
			/// <param name="playerNotice"></param>
			/// <param name="playerCharacterNotice"></param>
			/// <param name="nowTime"></param>
			public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int admission, DateTime admissionRechargeDateTime, bool autoUsingSequalceSkill)
			{
				// Shared notice fields and server time go first, then the transcendence fields.
				this.Set(playerNotice, playerCharacterNotice, nowTime);
				this.admission = admission;
				this.admissionRechargeDateTime = admissionRechargeDateTime;
				this.autoUsingSequalceSkill = autoUsingSequalceSkill;
			}
		}

	}
}
