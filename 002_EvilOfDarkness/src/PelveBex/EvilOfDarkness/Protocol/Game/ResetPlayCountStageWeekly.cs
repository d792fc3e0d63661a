/*
 * Resets the weekly stage play count. The Request holds only the caller identity. The Response
 * carries remaining plays, maximum plays, reset count and the next time a reset is allowed. Its
 * constructor calls Set, which fills the base notice counters and time before those four fields,
 * so constructing and refilling give the same state.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ResetPlayCountStageWeekly
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetPlayCountStageWeekly;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId)
                : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The counters are stored exactly as passed; this class does not derive
            /// remainPlayCount from playCountMax or resetCount.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            public int resetCount;
            public DateTime resetDateTime;//다음 리셋 가능 시간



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
                this.Set(
                    playerNotice,
                    playerCharacterNotice,
                    nowTime,
                    remainPlayCount,
                    playCountMax,
                    resetCount,
                    resetDateTime
                );
            }


            /// <summary>
            /// Every field is overwritten on each call, so a reused instance keeps no values from
            /// an earlier reply.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int remainPlayCount,
                int playCountMax,
                int resetCount,
                DateTime resetDateTime
                )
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
