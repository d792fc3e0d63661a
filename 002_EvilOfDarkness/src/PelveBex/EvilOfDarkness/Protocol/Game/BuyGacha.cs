/*
 * Describes the gacha purchase exchange. The request names a product code with onceMore and
 * free-request flags, and the response returns the drawn equipment items and worths, a separate
 * bonus set of each, and the updated shop buy count. Fields are filled only through the
 * constructors.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyGacha
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyGacha;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int productCode;

            public bool onceMore;

            public bool isFreeRequest;

            public Request()
            {
            }

            /// <summary>
            /// Identity goes to the base constructor, and the three purchase fields are copied as
            /// given, with no check on the product code.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int productCode, bool onceMore, bool isFreeRequest) : base(authenticationNumber, characterId)
            {
                this.productCode = productCode;
                this.onceMore = onceMore;
                this.isFreeRequest = isFreeRequest;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public EquipmentItem[] equipmentItems;

            public Worth[] worthes;

            public EquipmentItem[] bonusEquipmentItems;

            public Worth[] bonusWorthes;

            public ShopBuyCount shopBuyCount;

            public Response()
            {
            }
            
            /// <summary>
            /// Stores each array reference as passed, so a null array stays null and later changes
            /// to the caller's array appear in the response.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, EquipmentItem[] equipmentItems, Worth[] worthes, EquipmentItem[] bonusEquipmentItems, Worth[] bonusWorthes, ShopBuyCount shopBuyCount) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.equipmentItems = equipmentItems;
                this.worthes = worthes;
                this.bonusEquipmentItems = bonusEquipmentItems;
                this.bonusWorthes = bonusWorthes;
                this.shopBuyCount = shopBuyCount;
            }
        }
    }
}
