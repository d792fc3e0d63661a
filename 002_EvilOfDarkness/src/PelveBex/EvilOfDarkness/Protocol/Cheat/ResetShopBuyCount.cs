/*
 * Defines a request and response pair for the shop buy count reset code, and neither class
 * declares any fields. Each filling constructor only forwards its arguments to the base class,
 * whose Set stores either the two ids or the two notices and the time.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class ResetShopBuyCount
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatResetShopBuyCount;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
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
