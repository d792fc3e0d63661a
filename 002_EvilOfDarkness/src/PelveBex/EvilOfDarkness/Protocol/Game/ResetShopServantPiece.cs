/*
 * Defines the reset of the shop servant piece. The request carries only the base identity, and the
 * response returns the new ShopServantPiece. Construction goes through Set, so a response instance
 * can be refilled.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ResetShopServantPiece
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ResetShopServantPiece;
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
            public ShopServantPiece shopServantPiece;
            
            public Response()
            {
            }
            
            /// <summary>
            /// Relies on the base parameterless constructor, after which Set fills all fields.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ShopServantPiece shopServantPiece)
            {
                Set(playerNotice, playerCharacterNotice, nowTime, shopServantPiece);
            }
            
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ShopServantPiece shopServantPiece)
            {
                // Calls base.Set explicitly, which has the same effect as the unqualified Set
                // calls in sibling messages, since this class declares only the four-argument
                // overload.
                base.Set(playerNotice, playerCharacterNotice, nowTime);
                this.shopServantPiece = shopServantPiece;
            }
        }
    }
}
