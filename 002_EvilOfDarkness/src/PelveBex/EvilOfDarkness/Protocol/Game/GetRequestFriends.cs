/*
 * Defines the GetRequestFriends messages: the request carries an isFacebook flag at tag 51 beside
 * the authentication number and character id, and the response returns an array of PlayerCache
 * entries.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetRequestFriends
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetRequestFriends;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(51)]
            public bool isFacebook;

            public Request() : base()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId, bool isFacebook)
                : base(authenticationNumber, characterId)
            {
                this.isFacebook = isFacebook;
            }
        }

        /// <summary>
        /// Not derived from ProtocolGameResponse, so it has no header values. Its requestFriends
        /// array at tag 21 may decode as null when an empty array was sent.
        /// </summary>
        [ProtoContract]
        public class Response
        {
            [ProtoMember(21)]
            public PlayerCache[] requestFriends;

            public Response() { }
            public Response(PlayerCache[] requestFriends)
            {
                this.requestFriends = requestFriends;
            }
        }
    }
}
