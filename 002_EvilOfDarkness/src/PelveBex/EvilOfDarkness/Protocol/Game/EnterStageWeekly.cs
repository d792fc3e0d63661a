/*
 * Pairs a request and a response message for entering a weekly stage under one protocol code and
 * version. The request holds a stage code and two flags on top of the authentication number and
 * character id. The response returns the stage code, the remaining and maximum play counts, a
 * reset count and reset time, and a flag. Both full constructors route through Set, and each Set
 * calls the base class's Set overload before assigning the local fields, so one instance can be
 * built once and refilled by later Set calls.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// 주간 스테이지에 진입합니다.
    /// </summary>
    public static class EnterStageWeekly
    {
        /// <summary>
        /// Protocol code for this message pair; as a const it is shared by every instance.
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.EnterStageWeekly;
        /// <summary>
        /// Layout version of the weekly messages.
        /// </summary>
        public const short Version = 2;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Unlike the EnterStageRift request, there is no party play mode or stage
            /// authentication number; only the stage code and two flags are sent.
            /// </summary>
            public int stageCode;
            public bool autoUsingSequalceSkill;
            public bool ignoreInventoryWarning;

            /// <summary>
            /// Leaves stageCode at 0 and both flags at false until Set is called.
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
            /// <param name="autoUsingSequalceSkill"></param>
            public Request(UInt64 authenticationNumber, UInt64 characterId, int stageCode, bool autoUsingSequalceSkill, bool ignoreInventoryWarning)
            {
                // The ids are not passed to a base constructor here. The implicit parameterless
                // base constructor runs first, and the ids reach the base class only through the
                // base Set overload that Set calls.
                this.Set(authenticationNumber, characterId, stageCode, autoUsingSequalceSkill, ignoreInventoryWarning);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public void Set(UInt64 authenticationNumber, UInt64 characterId, int stageCode, bool autoUsingSequalceSkill, bool ignoreInventoryWarning)
            {
                // Base header first, then the local fields in declaration order.
                this.Set(authenticationNumber, characterId);
                this.stageCode = stageCode;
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
            /// Stage code echoed in the response; stored as given.
            /// </summary>
            public int stageCode;
            /// <summary>
            /// Plain ints with no check that the remaining count stays within playCountMax.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            /// <summary>
            /// resetCount and resetDateTime are stored as given, and the DateTime keeps the
            /// caller's Kind.
            /// </summary>
            public int resetCount;
            public DateTime resetDateTime;

            public bool autoUsingSequalceSkill;

            /// <summary>
            /// Leaves counts at 0, resetDateTime at DateTime.MinValue and the flag at false until
            /// Set is called.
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
            /// <param name="remainPlayCount"></param>
            /// <param name="playCountMax"></param>
            /// <param name="resetCount"></param>
            /// <param name="resetDateTime"></param>
            /// <param name="autoUsingSequalceSkill"></param>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int stageCode, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime, bool autoUsingSequalceSkill)
            {
                // Same pattern as the request: the implicit base constructor runs, then Set fills
                // the header and the weekly fields.
                this.Set(playerNotice, playerCharacterNotice, nowTime, stageCode, remainPlayCount, playCountMax, resetCount, resetDateTime, autoUsingSequalceSkill);
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int stageCode, int remainPlayCount, int playCountMax, int resetCount, DateTime resetDateTime, bool autoUsingSequalceSkill)
            {
                // Header through the base overload before the weekly fields, matching the
                // request's Set order.
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.stageCode = stageCode;
                this.remainPlayCount = remainPlayCount;
                this.playCountMax = playCountMax;
                this.resetCount = resetCount;
                this.resetDateTime = resetDateTime;
                this.autoUsingSequalceSkill = autoUsingSequalceSkill;
            }
        }

    }
}
