/*
 * Pairs a game request carrying an array of Common.Data.Worth and an operation type with a game
 * response returning a Worth array.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupItemWorth
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupItemWorth;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public Common.Data.Worth[] worthes;
            public sbyte operationType;


            public Request()
            {
            }

            /// <summary>
            /// The MathUtility.Operation.eType value is narrowed to sbyte, so a value outside -128
            /// to 127 would not survive the cast. The worth array is stored by reference.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, Common.Data.Worth[] worthes, MathUtility.Operation.eType operationType) : base(authenticationNumber, characterId)
            {
                this.worthes = worthes;
                this.operationType = (sbyte)operationType;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// This array is separate from the request's, and nothing here links the two.
            /// </summary>
            public Common.Data.Worth[] worthes;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.Worth[] worthes) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.worthes = worthes;
            }
        }
    }
}
