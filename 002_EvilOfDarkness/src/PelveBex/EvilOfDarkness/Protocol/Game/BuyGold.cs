/*
 * Defines the gold purchase message. The request carries only a productGTC beside the base
 * identity, and the response adds nothing to the base notice and time fields.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyGold
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.BuyGold;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public int productGTC;

            public Request()
            {
            }

            /// <summary>
            /// The base constructor takes the identity, and productGTC is stored unchecked. The
            /// parameterless constructor leaves it at 0.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int productGTC) : base(authenticationNumber, characterId)
            {
                this.productGTC = productGTC;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) : base(playerNotice, playerCharacterNotice, nowTime)
            {
            }
        }
    }
}
