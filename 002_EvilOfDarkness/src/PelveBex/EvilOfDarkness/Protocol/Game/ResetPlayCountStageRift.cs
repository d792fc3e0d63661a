/*
 * Resets the rift stage play count and reports an extra rift stone reward. The Request carries
 * only the caller identity. The Response has the same four counters as the other reset replies
 * plus addRewardRiftStoneCount. Its constructor forwards every argument to Set, which first passes
 * the notice counters and time to the base overload.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ResetPlayCountStageRift
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetPlayCountStageRift;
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
            /// The counters are plain ints with no bounds checks.
            /// </summary>
            public int remainPlayCount;
            public int playCountMax;
            public int resetCount;
            public DateTime resetDateTime;
            /// <summary>
            /// This counts the extra rift stones granted with this reset. It is stored as given, so
            /// a zero or negative value reaches the receiver unchanged.
            /// </summary>
            public int addRewardRiftStoneCount;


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
                DateTime resetDateTime,
                int addRewardRiftStoneCount
                )
            {
                this.Set(
                    playerNotice,
                    playerCharacterNotice,
                    nowTime,
                    remainPlayCount,
                    playCountMax,
                    resetCount,
                    resetDateTime,
                    addRewardRiftStoneCount
                );
            }


            /// <summary>
            /// Set takes eight parameters in the same order as the constructor. Because the
            /// constructor only forwards to Set, adding a field means extending both signatures
            /// together.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int remainPlayCount,
                int playCountMax,
                int resetCount,
                DateTime resetDateTime,
                int addRewardRiftStoneCount
                )
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.remainPlayCount = remainPlayCount;
                this.playCountMax = playCountMax;
                this.resetCount = resetCount;
                this.resetDateTime = resetDateTime;
                this.addRewardRiftStoneCount = addRewardRiftStoneCount;
            }
        }
    }
}
