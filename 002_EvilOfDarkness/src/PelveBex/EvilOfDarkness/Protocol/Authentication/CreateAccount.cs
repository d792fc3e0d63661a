/*
 * Defines the message pair for one protocol code: a Request carrying a relation type, an account
 * string and two client version numbers, and a Response carrying a serial code and an
 * authentication number. Both classes only hold fields, with an empty constructor and a
 * constructor that fills them. The request builds on ProtocolAuthRequest.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class CreateAccount
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CreateAccount;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolAuthRequest
        {
            public sbyte relationType;
            public string account;
            public uint applicationVersion;
            public uint gameDataVersion;


            public Request()
            {
            }

            /// <summary>
            /// Passes 0 to the base constructor, where other requests here pass an authentication
            /// number. The enum is narrowed to sbyte for storage.
            /// </summary>
            public Request(eAccountRelation relationType, string account, uint applicationVersion, uint gameDataVersion) : base(0)
            {
                this.relationType = (sbyte)relationType;
                this.account = account;
                this.applicationVersion = applicationVersion;
                this.gameDataVersion = gameDataVersion;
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
