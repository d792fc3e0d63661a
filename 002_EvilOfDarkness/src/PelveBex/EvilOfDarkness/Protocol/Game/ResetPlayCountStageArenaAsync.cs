/*
 * Resets the play count of an arena stage. The Request adds stageCode to the caller identity, and
 * both Request and Response can be filled by a constructor or by Set. The Response constructor
 * runs the base constructor and assigns the four counters directly. Its Set reaches the same state
 * through the base three-argument Set overload, so either path gives identical field values.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ResetPlayCountStageArenaAsync
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetPlayCountStageArenaAsync;
        public const short Version = 1;


        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// The stage being reset is sent as given, with no range check.
            /// </summary>
            public Int32 stageCode;

            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                Int32 stageCode
                )
            {
                // This constructor calls Set instead of a base constructor, so both entry points
                // share one assignment path.
                this.Set(authenticationNumber, characterId, stageCode);
            }

            public void Set(
                UInt64 authenticationNumber,
                UInt64 characterId,
                Int32 stageCode
                )
            {
                this.Set(authenticationNumber, characterId);
                this.stageCode = stageCode;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int remainPlayCount;
            public int playCountMax;
            public int resetCount;
            /// <summary>
            /// The next reset time is stored as supplied; nothing here compares it with nowTime.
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
                DateTime resetDateTime
                )
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.remainPlayCount = remainPlayCount;
                this.playCountMax = playCountMax;
                this.resetCount = resetCount;
                this.resetDateTime = resetDateTime;
            }

            /// <summary>
            /// Refills an existing instance. Each call overwrites the shared fields and every field
            /// this class declares.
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
