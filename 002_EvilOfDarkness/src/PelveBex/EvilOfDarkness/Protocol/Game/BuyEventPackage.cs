/*
 * Carries a store purchase of an event package: the request holds the market type and the store's
 * receipt strings, and the response returns one product code. Both classes fill themselves through
 * Set methods that first call the base Set for the shared identity or notice fields, so one
 * instance can be refilled and reused.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyEventPackage
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyEventPackage;
        public const short Version = 2;
        
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Starts as Invalid, so a request built with the parameterless constructor and never
            /// passed through Set still carries Invalid.
            /// </summary>
            public eMarketType marketType = eMarketType.Invalid;
            
            public string packageName;
            
            public string orderNumber;
            
            public string productId;
            
            public string purchaseToken;
            
            public string billingId;

            public Request()
            {
            }
            
            /// <summary>
            /// This argument order puts billingId before orderNumber, unlike the BuyGem request.
            /// All five values are strings, so a call with swapped arguments still compiles.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, eMarketType marketType, string packageName, string billingId, string orderNumber, string productId, string purchaseToken)
            {
                Set(authenticationNumber, characterId, marketType, packageName, billingId, orderNumber, productId, purchaseToken);
            }
            
            public void Set(ulong authenticationNumber, ulong characterId, eMarketType marketType, string packageName, string billingId, string orderNumber, string productId, string purchaseToken)
            {
                Set(authenticationNumber, characterId);
                this.marketType = marketType;
                this.packageName = packageName;
                this.billingId = billingId;
                this.orderNumber = orderNumber;
                this.productId = productId;
                this.purchaseToken = purchaseToken;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int productCode;

            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int productCode)
            {
                Set(playerNotice, playerCharacterNotice, nowTime, productCode);
            }
            
            /// <summary>
            /// Sets the base notice and time fields first, then productCode. Calling it again
            /// overwrites every field.
            /// </summary>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int productCode)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.productCode = productCode;
            }
        }
    }
}
