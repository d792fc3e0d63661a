/*
 * Defines the item composition messages. The request names two item ids, a compositor and a
 * compositee. The response returns the composed EquipmentItem with the ProtocolGameResponse header
 * values. Constructors forward the header values to the base classes, then set their own fields.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ComposeItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ComposeItem;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Both ids are ulong, at tags 21 and 22. Swapping the constructor arguments swaps the
            /// roles, because nothing here checks their order.
            /// </summary>
            [ProtoMember(21)]
            public ulong compositor;
            [ProtoMember(22)]
            public ulong compositee;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong compositor,
                           ulong compositee)
                : base(authenticationNumber, characterId)
            {
                this.compositor = compositor;
                this.compositee = compositee;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Tag 21 also appears in the request; that is fine because the two classes are
            /// separate message types.
            /// </summary>
            [ProtoMember(21)]
            public EquipmentItem composedItem;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            EquipmentItem composedItem)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.composedItem = composedItem;
            }
        }
    }
}
