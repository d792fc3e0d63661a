/*
 * Declares a request holding a relation type as an sbyte and an account string, and a response
 * holding one serial code string.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class GetAccountRelation
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.GetAccountRelations;
        public const short Version = 1;


        /// <summary>
        /// Declares no constructors, so only the implicit parameterless one exists and its fields
        /// must be assigned directly.
        /// </summary>
        public sealed class Request : Common.ProtocolAuthRequest
        {
            public sbyte relationType;
            public string account;
        }


        public sealed class Response
        {
            public string relatedSerialCode;


            public Response()
            {
            }

            public Response(string relatedSerialCode)
            {
                this.relatedSerialCode = relatedSerialCode;
            }
        }
    }
}
