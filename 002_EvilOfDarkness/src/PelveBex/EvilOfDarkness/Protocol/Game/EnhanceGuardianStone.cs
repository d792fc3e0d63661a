/*
 * Defines the guardian stone enhancement messages. The request gives a transcendence stage code
 * and a guardian stone code. The response returns the target guardian stone and its enhance level
 * beside the ProtocolGameResponse header values. Constructors hand the header values to the base
 * classes first, then fill their own fields.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnhanceGuardianStone
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnhanceGuardianStone;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Tags 1 and 2 number the request's fields. The response uses the same numbers for
            /// different fields, which works because each class is its own message.
            /// </summary>
            [ProtoMember(1)]
            public int transcendenceStageCode;
            [ProtoMember(2)]
            public int guardianStoneCode;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int transcendenceStageCode,
                           int guardianStoneCode)
                : base(authenticationNumber, characterId)
            {
                this.transcendenceStageCode = transcendenceStageCode;
                this.guardianStoneCode = guardianStoneCode;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// An int, so the response identifies the stone by a code rather than by returning an
            /// object.
            /// </summary>
            [ProtoMember(1)]
            public int targetGuardianStone;
            [ProtoMember(2)]
            public int enhanceLevel;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int targetGuardianStone,
                            int enhanceLevel)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.targetGuardianStone = targetGuardianStone;
                this.enhanceLevel = enhanceLevel;
            }
        }
    }
}
