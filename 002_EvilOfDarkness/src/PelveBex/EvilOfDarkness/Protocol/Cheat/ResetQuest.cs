/*
 * Declares a game request and a game response that add no fields to ProtocolGameRequest and
 * ProtocolGameResponse. The authentication number and character id go out, and the two notices and
 * nowTime come back, under this protocol code.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class ResetQuest
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatResetQuest;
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
