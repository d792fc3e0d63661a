/*
 * Defines the servant enhancement messages. The request names a servant code and the experience
 * item value to use, as a Worth. The response returns the resulting Servant and the consumed
 * experience item value, also a Worth, beside the ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnhanceServant
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnhanceServant;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(1)]
            public int servantCode;
            /// <summary>
            /// A Worth object at tag 2, encoded as a nested message, so Worth must itself be
            /// serializable by protobuf-net.
            /// </summary>
            [ProtoMember(2)]
            public Worth usingExperienceItem;

            public Request() : base() { }

            /// <summary>
            /// The base constructor receives the authentication number and character id before the
            /// servant fields are set.
            /// </summary>
            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int servantCode,
                           Worth usingExperienceItem)
                : base(authenticationNumber, characterId)
            {
                this.characterId = characterId;
                this.servantCode = servantCode;
                this.usingExperienceItem = usingExperienceItem;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(1)]
            public Servant servant;
            [ProtoMember(2)]
            public Worth consumedExperienceItem;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            Servant servant,
                            Worth consumedExperienceItem)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.servant = servant;
                this.consumedExperienceItem = consumedExperienceItem;
            }
        }
    }
}
