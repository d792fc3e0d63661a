/*
 * Defines the skill enhancement messages. The request names a skill code and how many enhance
 * points to add. The response returns the target skill and its enhance level beside the
 * ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnhanceSkill
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnhanceSkill;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(1)]
            public int skillCode;
            /// <summary>
            /// Defaults to 1. A Request built with the parameterless constructor, or decoded from a
            /// message that omits tag 2, asks for one point.
            /// </summary>
            [ProtoMember(2)]
            public int addEnhancePoint = 1;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int skillCode,
                           int addEnhancePoint)
                : base(authenticationNumber, characterId)
            {
                this.skillCode = skillCode;
                // Replaces the default of 1 with the caller's value, which may be 0 or negative
                // since nothing here checks it.
                this.addEnhancePoint = addEnhancePoint;
            }

        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(1)]
            public int targetSkill;
            [ProtoMember(2)]
            public int enhanceLevel;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int targetSkill,
                            int enhanceLevel)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.targetSkill = targetSkill;
                this.enhanceLevel = enhanceLevel;
            }
        }
    }
}
