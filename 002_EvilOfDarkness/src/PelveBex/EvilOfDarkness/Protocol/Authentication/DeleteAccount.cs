/*
 * Pairs a game request with a response that holds one string code. The request carries only the
 * authentication number and character id inherited from ProtocolGameRequest.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class DeleteAccount
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.DeleteAccount;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public Request()
            {
            }

            /// <summary>
            /// Adds no fields of its own. Both ids are stored through ProtocolGameRequest.Set by
            /// the base constructor.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }


        public sealed class Response
        {
            public string deletedAccountCode;


            public Response()
            {
            }

            public Response(string deletedAccountCode)
            {
                this.deletedAccountCode = deletedAccountCode;
            }
        }
    }
}
