/*
 * Groups the request and response types for the account-existence check under one protocol code,
 * at version 1.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class CheckAccountExistance
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CheckAccountExistance;
        public const short Version = 1;

        public sealed class Request : ProtocolAuthRequest
        {
            public sbyte relationType;
            public string account;

            public Request() { }
            public Request(sbyte relationType, string account) { Setup(relationType, account); }
            /// <summary>
            /// Setup can refill an existing Request, and the two-argument constructor forwards to
            /// it. Neither touches the inherited authentication number, which is set through Set.
            /// </summary>
            public void Setup(sbyte relationType, string account)
            {
                this.relationType = relationType;
                this.account = account;
            }
        }

        public sealed class Response
        {
            public bool existance;

            public Response() { }
            public Response(bool existance) { this.existance = existance; }
        }
    }
}
