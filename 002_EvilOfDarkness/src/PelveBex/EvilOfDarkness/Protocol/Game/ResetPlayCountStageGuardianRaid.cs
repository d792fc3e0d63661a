/*
 * Resets the guardian raid play count. The Request carries only the caller identity. The Response
 * constructor names no base constructor and calls Set, which fills the shared notice counters and
 * time through the base overload. It then assigns the remaining plays, maximum plays, reset count
 * and next reset time.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ResetPlayCountStageGuardianRaid
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetPlayCountStageGuardianRaid;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// These are the same four counters as in GetStageGuardianRaidAccomplishment.Response,
            /// so the reset reply and the status reply share one counter layout.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            public int resetCount;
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
                DateTime resetDateTime
                )
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, remainPlayCount, playCountMax, resetCount, resetDateTime);
            }

            /// <summary>
            /// All four counters are overwritten on every call; nothing adds up across calls.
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
