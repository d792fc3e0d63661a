/*
 * Defines the ChangeGuildDescription message pair. The Request sends a description string in
 * changeGuildDescription, and the Response returns a description string in guildDescription, each
 * after the base types have set the shared header fields.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeGuildDescription
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeGuildDescription;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public string changeGuildDescription;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, string changeGuildDescription)
                : base(authenticationNumber, characterId)
            {
                this.changeGuildDescription = changeGuildDescription;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// A separate field from the request's text. The response carries whatever string the
            /// responder passes in, and nothing here ties it to what was sent.
            /// </summary>
            public string guildDescription;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, string guildDescription) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guildDescription = guildDescription;
            }
        }
    }
}
