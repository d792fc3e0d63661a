/*
 * Defines the BuyServantPiece message pair. The Request carries a product code and a shop slot
 * type besides the authentication number and character id. The Response adds nothing to the base
 * notice values and time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuyServantPiece
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuyServantPiece;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int productCode;
            /// <summary>
            /// Kept as the eShopSlotType enum itself, unlike the messages here that narrow their
            /// enum to sbyte before storing it.
            /// </summary>
            public eShopSlotType slotType;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, int productCode, eShopSlotType slotType)
                : base(authenticationNumber, characterId)
            {
                this.productCode = productCode;
                this.slotType = slotType;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) : base(playerNotice, playerCharacterNotice, nowTime)
            {}
        }
    }
}
