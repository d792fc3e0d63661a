/*
 * Defines the friend refusal messages. The request names the friend's user id and an isFacebook
 * flag at tags 51 and 52. The response carries only the ProtocolGameResponse header values passed
 * to its base constructor.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RefuseFriend
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RefuseFriend;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Tag 51 is the same number AcceptFriend.Request uses for its friendUserId.
            /// </summary>
            [ProtoMember(51)]
            public ulong friendUserId;

            /// <summary>
            /// False is the protobuf default, so a receiver cannot tell an unset flag from an
            /// explicit false.
            /// </summary>
            [ProtoMember(52)]
            public bool isFacebook;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong friendUserId,
                           bool isFacebook)
                : base(authenticationNumber, characterId)
            {
                this.friendUserId = friendUserId;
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
