/*
 * Opens the servant piece shop. The Request carries only the caller identity. The Response returns
 * one ShopServantPiece next to the base notice counters and server time.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class OpenShopServantPiece
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.OpenShopServantPiece;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The constructor assigns this once, after the base constructor sets the shared
            /// fields; the parameterless constructor leaves it null so it can be assigned later.
            /// </summary>
            public ShopServantPiece shopServantPiece;

            public Response()
            {
            }

            public Response(UInt32 playerNotice, UInt32 playerCharacterNotice, DateTime nowTime, ShopServantPiece shopServantPiece) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.shopServantPiece = shopServantPiece;
            }
        }
    }
}
