/*
 * Defines the item decomposition messages. The request sends an array of item ids. The response
 * returns an array of decomposed item ids and an essence amount, on top of the
 * ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class DecomposeItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.DecomposeItem;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// A repeated protobuf field. The wire does not distinguish a null array from an empty
            /// one, so an empty array sent may arrive as null.
            /// </summary>
            [ProtoMember(1)]
            public ulong[] items;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong[] items)
                : base(authenticationNumber, characterId)
            {
                this.items = items;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(1)]
            public ulong[] decomposedItems;
            [ProtoMember(2)]
            public int essenceAmount;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            ulong[] decomposedItems,
                            int essenceAmount)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.decomposedItems = decomposedItems;
                this.essenceAmount = essenceAmount;
            }
        }
    }
}
