/*
 * Defines the wire messages for accepting a friend. Request carries the authentication number, the
 * character id and the friend's user id. Response carries only the header values passed to
 * ProtocolGameResponse. Both are protobuf contracts nested in a static class that also holds the
 * protocol code and version constants.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class AcceptFriend
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.AcceptFriend;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(51)]
            public ulong friendUserId;

            public Request() : base()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId, ulong friendUserId)
            {
                // Delegates to the public Set, so the constructor and any later refill of an
                // existing instance assign the fields the same way.
                Set(authenticationNumber, characterId, friendUserId);
            }

            public void Set(ulong authenticationNumber, ulong characterId, ulong friendUserId)
            {
                Set(authenticationNumber, characterId);
                this.friendUserId = friendUserId;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            public Response() : base()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
            }
        }
    }
}
