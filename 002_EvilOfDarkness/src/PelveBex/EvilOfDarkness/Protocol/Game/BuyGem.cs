/*
 * Carries a store purchase of gems. The request holds the market type, package name and the
 * store's order, product, token and billing strings, and the response returns a product code.
 * Constructors delegate to Set, which fills the base fields first through the base Set overload,
 * so an instance can be refilled.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyGem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyGem;
        public const short Version = 2;
        
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Defaults to Invalid, and only Set replaces it.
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
            /// Unlike BuyEventPackage, this takes billingId last, after purchaseToken, so code
            /// moved between the two must reorder its string arguments.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, eMarketType marketType, string packageName, string orderNumber, string productId, string purchaseToken, string billingId)
            {
                Set(authenticationNumber, characterId, marketType, packageName, orderNumber, productId, purchaseToken,
                    billingId);
            }
            
            /// <summary>
            /// The two identity values are passed first so the base request is filled before the
            /// purchase fields. Every field is overwritten on each call.
            /// </summary>
            public void Set(ulong authenticationNumber, ulong characterId, eMarketType marketType, string packageName, string orderNumber, string productId, string purchaseToken, string billingId)
            {
                Set(authenticationNumber, characterId);
                this.marketType = marketType;
                this.packageName = packageName;
                this.orderNumber = orderNumber;
                this.productId = productId;
                this.purchaseToken = purchaseToken;
                this.billingId = billingId;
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
            /// Fills the base notice and time values before productCode.
            /// </summary>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int productCode)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.productCode = productCode;
            }
        }
    }
}
