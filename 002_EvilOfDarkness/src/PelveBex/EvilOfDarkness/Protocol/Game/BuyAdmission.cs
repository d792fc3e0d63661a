/*
 * Defines the request and response pair for the BuyAdmission protocol code. The request names a
 * product by productGTC and carries a free-request flag, and the response returns the updated
 * ShopBuyCount.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyAdmission
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyAdmission;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public int productGTC;

            public bool isFreeRequest;

            public Request()
            {
            }

            /// <summary>
            /// Passes the authentication number and character id to the base request constructor,
            /// then stores the product and the free flag. The parameterless constructor instead
            /// leaves productGTC at 0 and isFreeRequest false.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int productGTC, bool isFreeRequest) : base(authenticationNumber, characterId)
            {
                this.productGTC = productGTC;
                this.isFreeRequest = isFreeRequest;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public ShopBuyCount shopBuyCount;

            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ShopBuyCount shopBuyCount) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.shopBuyCount = shopBuyCount;
            }
        }
    }
}
