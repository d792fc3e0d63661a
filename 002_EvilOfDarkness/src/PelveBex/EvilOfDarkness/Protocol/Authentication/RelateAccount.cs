/*
 * Declares a request that adds an account, a relation type and a bool relate flag to
 * ProtocolAuthRequest. The response returns a serial code and an authentication number.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class RelateAccount
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.RelateAccount;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolAuthRequest
        {
            public sbyte relationType;
            public string account;
            public bool relate;


            public Request()
            {
            }

            /// <summary>
            /// The authentication number goes to the base constructor, and the enum is narrowed to
            /// sbyte. The order in which the three fields are assigned has no effect.
            /// </summary>
            public Request(ulong authenticationNumber, eAccountRelation relationType, string account, bool relate) : base(authenticationNumber)
            {
                this.account = account;
                this.relationType = (sbyte)relationType;
                this.relate = relate;
            }
        }


        public sealed class Response
        {
            public string serialCode;
            public ulong authenticationNumber;


            public Response()
            {
            }

            public Response(string serialCode, ulong authenticationNumber)
            {
                this.serialCode = serialCode;
                this.authenticationNumber = authenticationNumber;
            }
        }
    }
}
