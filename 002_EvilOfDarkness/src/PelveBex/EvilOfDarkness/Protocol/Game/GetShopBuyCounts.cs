/*
 * Defines the shop buy count query. The request sends only the base identity, and the response
 * returns an array of ShopBuyCount entries.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetShopBuyCounts
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetShopBuyCounts;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public ShopBuyCount[] shopBuyCounts;

            public Response()
            {
            }

            /// <summary>
            /// Notice and time go to the base constructor. The array is stored by reference, so a
            /// null or empty array passes through unchanged and the caller's later edits to it are
            /// visible.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ShopBuyCount[] shopBuyCounts) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.shopBuyCounts = shopBuyCounts;
            }
        }
    }
}
