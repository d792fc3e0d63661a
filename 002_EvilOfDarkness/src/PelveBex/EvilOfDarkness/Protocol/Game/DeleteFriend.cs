/*
 * Defines the friend deletion messages: the request names the friend's user id, and the response
 * returns a deletable friend count beside the ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class DeleteFriend
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.DeleteFriend;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Tag 21 here, while AcceptFriend.Request puts its friendUserId at 51; each message
            /// type numbers its fields independently.
            /// </summary>
            [ProtoMember(21)]
            public ulong friendUserId;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong friendUserId)
                : base(authenticationNumber, characterId)
            {
                this.friendUserId = friendUserId;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// An sbyte holds only -128..127, so a caller casting a larger int gets a wrapped value
            /// before it is sent. For example, (sbyte)200 in an unchecked context is -56.
            /// </summary>
            [ProtoMember(21)]
            public sbyte deletableFriendCount;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            sbyte deletableFriendCount)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.deletableFriendCount = deletableFriendCount;
            }
        }
    }
}
