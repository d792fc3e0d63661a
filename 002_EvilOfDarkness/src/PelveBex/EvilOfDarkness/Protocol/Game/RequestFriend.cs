/*
 * Defines the friend request messages. The request names the requested friend's user id and an
 * isFacebook flag at tags 21 and 22. The response carries only the ProtocolGameResponse header
 * values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RequestFriend
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RequestFriend;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// RefuseFriend.Request puts a user id and the same flag at tags 51 and 52 instead.
            /// Decoding one body as the other would skip these fields and leave them at their
            /// defaults.
            /// </summary>
            [ProtoMember(21)]
            public ulong requestFriendUserId;

            [ProtoMember(22)]
            public bool isFacebook;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong requestFriendUserId,
                           bool isFacebook)
                : base(authenticationNumber, characterId)
            {
                this.requestFriendUserId = requestFriendUserId;
                this.isFacebook = isFacebook;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            public Response() : base() { }
            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
            }
        }
    }
}
