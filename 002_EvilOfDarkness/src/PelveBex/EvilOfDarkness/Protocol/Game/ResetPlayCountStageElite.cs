/*
 * Resets the play count of an elite stage chosen by stageCode. Both Request and Response send
 * their constructors through Set, so a reused instance and a new one end in the same state. The
 * Response returns a stageCode with the new reset count and reset time, but carries no remaining
 * or maximum play count.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ResetPlayCountStageElite
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetPlayCountStageElite;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// This has the same int type as Response.stageCode, which returns a stage code in the
            /// reply.
            /// </summary>
            public int stageCode;

            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                int stageCode
                )
            {
                this.Set(authenticationNumber, characterId, stageCode);
            }

            public void Set(
                UInt64 authenticationNumber,
                UInt64 characterId,
                int stageCode
                )
            {
                this.Set(authenticationNumber, characterId);
                this.stageCode = stageCode;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Because the reply returns a stage code, it can be read without the original Request.
            /// </summary>
            public int stageCode;
            public int resetCount;
            public DateTime resetDateTime;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int stageCode,
                int resetCount,
                DateTime resetDateTime
                )
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, stageCode, resetCount, resetDateTime);
            }

            /// <summary>
            /// The base three-argument Set runs first for the shared notice counters and time, then
            /// the three elite fields are assigned.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int stageCode,
                int resetCount,
                DateTime resetDateTime
                )
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.stageCode = stageCode;
                this.resetCount = resetCount;
                this.resetDateTime = resetDateTime;
            }
        }
    }
}
