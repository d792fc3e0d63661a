/*
 * Carries a store purchase of a level-up package. The request adds a market type, an int product
 * code and the store's package, order, token and billing strings, and the response echoes a
 * product code. Both sides build through Set, which runs the base Set before its own fields, so
 * instances can be reused.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyLevelupPackage
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyLevelupPackage;
        public const short Version = 3;
        
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Left as Invalid by the parameterless constructor until Set assigns a market.
            /// </summary>
            public eMarketType marketType = eMarketType.Invalid;
            
            public int productCode;

            public string packageName;

            public string orderNumber;

            public string purchaseToken;
            
            public string billingId;

            public Request()
            {
            }
            
            /// <summary>
            /// Takes productCode as an int, not a store product id string as in BuyGem. The
            /// remaining strings follow in the order packageName, orderNumber, purchaseToken,
            /// billingId.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, eMarketType marketType, int productCode, string packageName, string orderNumber, string purchaseToken, string billingId)
            {
                Set(authenticationNumber, characterId, marketType, productCode, packageName, orderNumber, purchaseToken, billingId);
            }
            
            public void Set(ulong authenticationNumber, ulong characterId, eMarketType marketType, int productCode, string packageName, string orderNumber, string purchaseToken, string billingId)
            {
                Set(authenticationNumber, characterId);
                this.marketType = marketType;
                this.productCode = productCode;
                this.packageName = packageName;
                this.orderNumber = orderNumber;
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
            /// Runs the base Set for notice and time, then assigns productCode. A second call
            /// overwrites both.
            /// </summary>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int productCode)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.productCode = productCode;
            }
        }
    }
}
