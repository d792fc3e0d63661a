/*
 * Defines the DeleteCharacterTitle message pair. Neither side declares a field, so the Request
 * holds only the header from ProtocolGameRequest, and the Response holds only the notice values
 * and time from ProtocolGameResponse.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class DeleteCharacterTitle
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.DeleteCharacterTitle;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, string title)
                : base(authenticationNumber, characterId)
            {}
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response() {}
            /// <summary>
            /// Takes its first two values under the names checkedPlayerGuildName and
            /// checkedCharacterGuildName and passes them to the base constructor's first two slots.
            /// </summary>
            public Response(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime) 
                : base(checkedPlayerGuildName, checkedCharacterGuildName, nowTime)
            {
            }

            public void Set(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime, Worth characterTitleTicket) 
            {}
        }
    }
}
