/*
 * Defines the item enhancement messages. The request names an item id and an enhance level. The
 * response returns the item id, an enhance level and the amounts paid in game play money and
 * essence, beside the ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnhanceItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnhanceItem;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(1)]
            public ulong itemId;
            /// <summary>
            /// An int level at tag 2. The response also puts its enhanceLevel at tag 2, so the two
            /// line up by number but belong to different messages.
            /// </summary>
            [ProtoMember(2)]
            public int enhanceLevel;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong itemId,
                           int enhanceLevel)
                : base(authenticationNumber, characterId)
            {
                this.itemId = itemId;
                this.enhanceLevel = enhanceLevel;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(1)]
            public ulong itemId;
            [ProtoMember(2)]
            public int enhanceLevel;
            [ProtoMember(3)]
            public int paidMoneyGamePlay;
            /// <summary>
            /// Tag 4 identifies this amount on the wire; only the number is encoded, not the field
            /// name.
            /// </summary>
            [ProtoMember(4)]
            public int paidEssense;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            ulong itemId,
                            int enhanceLevel,
                            int paidMoneyGamePlay,
                            int paidEssense)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.itemId = itemId;
                this.enhanceLevel = enhanceLevel;
                this.paidMoneyGamePlay = paidMoneyGamePlay;
                this.paidEssense = paidEssense;
            }
        }
    }
}
