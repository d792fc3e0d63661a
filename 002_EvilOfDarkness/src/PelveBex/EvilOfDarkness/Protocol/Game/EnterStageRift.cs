/*
 * Pairs a request and a response message for entering the EnterStageRift stage under one protocol
 * code and version. The request adds a stage code, a party play mode, a stage authentication
 * number and two flags to the authentication number and character id held by ProtocolGameRequest.
 * The response adds admission, play-count and wave data to the playerNotice, playerCharacterNotice
 * and nowTime values that ProtocolGameResponse takes. A message is filled either by its full
 * constructor or, on an existing instance, by Set, which calls the base Set overload before
 * assigning the local fields.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// 실시간 대전의 '전설 스테이지'에 진입합니다.
    /// </summary>
    public static class EnterStageRift
    {
        /// <summary>
        /// Constants are implicitly static, so the code and version can be read without building a
        /// message.
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.EnterStageRift;
        /// <summary>
        /// Layout version of this message pair, kept next to the code so both are compile-time
        /// values.
        /// </summary>
        public const short Version = 2;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Stored as given; this class does no range or existence check on the stage code.
            /// </summary>
            public int stageCode;
            /// <summary>
            /// Kept as sbyte rather than ePartyPlayMode. The constructor and Set both narrow the
            /// enum with an explicit cast, so the enum's numeric values must fit in -128..127 to be
            /// carried intact; for example, a member with value 2 is stored as 2.
            /// </summary>
            public sbyte partyPlayMode;
            /// <summary>
            /// 64-bit value passed through unchanged; this class neither creates nor checks it.
            /// </summary>
            public UInt64 stageAuthNumber;
            /// <summary>
            /// This flag and the next are false after the parameterless constructor until a caller
            /// assigns them.
            /// </summary>
            public bool autoUsingSequalceSkill;
            public bool ignoreInventoryWarning;

            /// <summary>
            /// Leaves every local field at its default (0 or false) so the instance can be filled
            /// later through Set.
            /// </summary>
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
                // The base constructor has already received authenticationNumber and characterId,
                // so only the local fields are assigned here. This repeats Set's assignments
                // instead of calling it, so a new field has to be added in both places.
                this.stageCode = stageCode;
                this.partyPlayMode = (sbyte)partyPlayMode;
                this.stageAuthNumber = stageAuthNumber;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
                this.ignoreInventoryWarning = ignoreInventoryWarning;
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public void Set(UInt64 authenticationNumber, UInt64 characterId, int stageCode, ePartyPlayMode partyPlayMode, UInt64 stageAuthNumber, bool autoUsingSequalceSkill, bool ignoreInventoryWarning)
            {
                // The base overload runs first so the header values are in place before the stage
                // fields are assigned.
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
            public int stageCode;
            /// <summary>
            /// Admission value returned with the entry; stored as given.
            /// </summary>
            public int admission;
            /// <summary>
            /// Passed through as is, so the DateTime keeps whatever Kind the caller used.
            /// </summary>
            public DateTime admissionRechargeDateTime;
            /// <summary>
            /// remainPlayCount and playCountMax are separate ints, and nothing here ties one to the
            /// other; for example, 3 and 5 are stored exactly as 3 and 5.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            /// <summary>
            /// 32-bit unsigned value, narrower than the 64-bit stageAuthNumber sent in the Request.
            /// </summary>
            public UInt32 waveAuthNumber;
            public bool autoUsingSequalceSkill;

            /// <summary>
            /// Leaves the fields at their defaults (0, DateTime.MinValue, false) until Set is
            /// called.
            /// </summary>
            public Response()
            {
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            /// <param name="stageCode"></param>
            /// <param name="admission"></param>
            /// <param name="admissionRechargeDateTime"></param>
            /// <param name="remainPlayCount"></param>
            /// <param name="playCountMax"></param>
            /// <param name="waveAuthNumber"></param>
            /// <param name="autoUsingSequalceSkill"></param>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int stageCode, int admission, DateTime admissionRechargeDateTime, int remainPlayCount, int playCountMax, uint waveAuthNumber, bool autoUsingSequalceSkill)
            {
                // Construction goes through Set, so building a new message and refilling an old
                // one share one assignment path. The header reaches the base class through the
                // base Set overload, not through a base constructor call.
                this.Set(playerNotice, playerCharacterNotice, nowTime,
                    stageCode, admission, admissionRechargeDateTime, remainPlayCount, playCountMax, waveAuthNumber, autoUsingSequalceSkill);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int stageCode, int admission, DateTime admissionRechargeDateTime, int remainPlayCount, int playCountMax, uint waveAuthNumber, bool autoUsingSequalceSkill)
            {
                // Header first through the base overload, then the stage fields in declaration
                // order.
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.stageCode = stageCode;
                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
                this.remainPlayCount = remainPlayCount;
                this.playCountMax = playCountMax;
                this.waveAuthNumber = waveAuthNumber;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
            }
        }

    }
}
