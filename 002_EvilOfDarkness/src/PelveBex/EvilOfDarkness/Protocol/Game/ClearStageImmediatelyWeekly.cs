/*
 * Defines the ClearStageImmediatelyWeekly message pair. The Request carries a stage code and a
 * completion count, with no enchanted-effect array. The Response returns experience and an array
 * of Reward entries, without the admission and act fields found in the Normal and Elite pairs.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ClearStageImmediatelyWeekly
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ClearStageImmediatelyWeekly;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int stageCode;
            public int completeCount;

            public Request() {}
            public Request(
                ulong authenticationNumber, ulong characterId, 
                int stageCode, int completeCount)
                : base(authenticationNumber, characterId)
            {            
                this.stageCode = stageCode;
                this.completeCount = completeCount;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// A long, the same width the other clear-stage responses use for experience.
            /// </summary>
            public long experience;
            /// <summary>
            /// Null unless it is set through the constructor or assigned directly.
            /// </summary>
            public Reward[] rewards;

            public Response() {}
            public Response(
                uint playerNotice, uint playerCharacterNotice, DateTime nowTime, 
                long experience, Reward[] rewards) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.experience = experience;
                this.rewards = rewards;
            }
        }
    }
}
