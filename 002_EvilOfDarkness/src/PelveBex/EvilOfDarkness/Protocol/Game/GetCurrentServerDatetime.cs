/*
 * Defines a request for the server's current time, which sends only the base identity, and a bare
 * response holding one DateTime.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetCurrentServerDatetime
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.GetCurrentServerDatetime;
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

        /// <summary>
        /// Does not derive from ProtocolGameResponse, so it carries no player notice values, only
        /// currentServerDatetime.
        /// </summary>
        public sealed class Response
        {
            public DateTime currentServerDatetime;

            public Response()
            {
            }

            public Response(DateTime currentServerDatetime)
            {
                this.currentServerDatetime = currentServerDatetime;
            }
        }
    }
}
