/*
 * Reports guardian raid play counters: remaining plays, maximum plays, reset count and reset time.
 * The Request carries only the caller identity, which it fills through the base two-argument Set.
 * The Response constructor runs the base constructor and then Set, which goes through the base
 * three-argument overload before it assigns the counters, so constructing and refilling end in the
 * same field values.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetStageGuardianRaidAccomplishment
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetStageGuardianRaidAccomplishment;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId)
            {
                Set(authenticationNumber, characterId);
            }

            public void Set(
                UInt64 authenticationNumber,
                UInt64 characterId,
                Int32 stageGrade)
            {
                Set(authenticationNumber, characterId);
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The counters are stored as given. Nothing here checks that remainPlayCount stays
            /// between 0 and playCountMax.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            public int resetCount;
            /// <summary>
            /// The DateTime is copied as passed; no time-zone conversion or comparison with nowTime
            /// happens in this class.
            /// </summary>
            public DateTime resetDateTime;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int remainPlayCount,
                int playCountMax,
                int resetCount,
                DateTime resetDateTime)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, remainPlayCount, playCountMax, resetCount, resetDateTime);
            }

            /// <summary>
            /// The base overload runs first and the four raid counters follow; each call overwrites
            /// them, so an existing Response can be refilled.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int remainPlayCount,
                int playCountMax,
                int resetCount,
                DateTime resetDateTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.remainPlayCount = remainPlayCount;
                this.playCountMax = playCountMax;
                this.resetCount = resetCount;
                this.resetDateTime = resetDateTime;
            }
        }
    }
}
