/*
 * Defines the DeleteGuild message pair, which has no fields of its own. The Request carries only
 * the authentication number and character id given to ProtocolGameRequest. The Response carries
 * only the two notice values and the time given to ProtocolGameResponse.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class DeleteGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.DeleteGuild;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId)
                : base(authenticationNumber, characterId)
            {}
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {}
        }
    }
}
