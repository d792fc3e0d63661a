/*
 * Defines the nickname change messages: the request carries the authentication number and the new
 * nickname, and the response returns a nickname.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeNickname
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeNickname;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(1)]
            public string nickname;

            public Request() : base() { }

            /// <summary>
            /// Passes 0 to the base constructor as the character id, since this constructor takes
            /// no character id.
            /// </summary>
            public Request(ulong authenticationNumber,
                           string nickname)
                : base(authenticationNumber, 0)
            {
                this.nickname = nickname;
            }
        }

        /// <summary>
        /// Unlike most responses here, this one has no base class, so it carries none of the header
        /// values that ProtocolGameResponse constructors take.
        /// </summary>
        [ProtoContract]
        public sealed class Response
        {
            [ProtoMember(1)]
            public string nickname;

            public Response() { }

            public Response(string nickname)
            {
                this.nickname = nickname;
            }
        }
    }
}
