/*
 * Carries the purchase of an avatar item by code. The request sends the code with the
 * authentication number and character id, and the response returns a code together with the
 * ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyAvatarItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyAvatarItem;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(1)]
            public int avatarItemCode;

            public Request() : base() { }

            public Request(ulong authenticationNumber, ulong characterId, int avatarItemCode)
                : base(authenticationNumber, characterId)
            {
                this.avatarItemCode = avatarItemCode;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Uses tag 1 like the request field; the two classes are separate message types, so
            /// the shared number does not collide.
            /// </summary>
            [ProtoMember(1)]
            public int avatarItemCode;

            public Response() : base() { }
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int avatarItemCode)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.avatarItemCode = avatarItemCode;
            }
        }
    }
}
