/*
 * Defines the CancelRequestJoinGuild message pair, grouped in a sealed rather than static class,
 * so the holder can be instantiated even though it has only constants and nested types. The
 * Request names one guild by id, and the Response returns an array of Guild entries.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public sealed class CancelRequestJoinGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CancelRequestJoinGuild;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public ulong guildId;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, ulong guildId)
                : base(authenticationNumber, characterId)
            {
                this.guildId = guildId;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The array reference is stored as passed, so it is null or empty whenever the caller
            /// supplies that.
            /// </summary>
            public Guild[] requestGuilds;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Guild[] requestGuilds) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.requestGuilds = requestGuilds;
            }
        }
    }
}
