/*
 * Defines the friend list messages: the request carries only the authentication number and
 * character id, and the response returns an array of Friend objects.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetFriends
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetFriends;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId)
                : base(authenticationNumber, characterId)
            {
            }
        }

        /// <summary>
        /// Has no base class, so it carries none of the header values that ProtocolGameResponse
        /// takes. An empty friend array may also arrive as null.
        /// </summary>
        [ProtoContract]
        public sealed class Response
        {
            [ProtoMember(1)]
            public Friend[] friends;

            public Response() { }
            public Response(Friend[] friends)
            {
                this.friends = friends;
            }
        }
    }
}
