/*
 * Holds only the protocol code, a version of 1, and a request and response with no fields. The
 * request's constructor hands both ids to ProtocolGameRequest.Set, and the response's constructor
 * hands the notices and time to ProtocolGameResponse.Set.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class ResetStory
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatResetStory;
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
