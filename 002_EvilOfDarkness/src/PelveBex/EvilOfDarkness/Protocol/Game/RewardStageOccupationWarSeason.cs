/*
 * Defines the occupation war season reward claim. The request names the mode as an sbyte, and the
 * response returns win and defeat counts and an array of Worth rewards. It is bound to
 * eProtocolCode.RewardOccupationWarSeason, whose name differs from the class name.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RewardStageOccupationWarSeason
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RewardOccupationWarSeason;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Defaults to -1 when built with the parameterless constructor, and the other
            /// constructor replaces it with the cast mode.
            /// </summary>
            public sbyte stageMode = -1;

            public Request()
            {
            }

#pragma warning disable 618
            /// <summary>
            /// Warning 618 is suppressed only for this signature, and the enum is narrowed to sbyte
            /// in the body.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, eOccupationWarMode mode) : base (authenticationNumber, characterId)
#pragma warning restore 618
            {
                stageMode = (sbyte)mode;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int winCount;
       
            public int defeatCount;
    
            public Worth[] rewards;

            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int winCount, int defeatCount, Worth[] rewards) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.winCount = winCount;
                this.defeatCount = defeatCount;
                this.rewards = rewards;
            }
        }
    }
}
