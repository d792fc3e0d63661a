/*
 * Defines the AttendGuild message pair at version 1. The Request carries only the authentication
 * number and character id handed to ProtocolGameRequest. The Response adds the guild's level and
 * experience to the two notice values and the time passed to ProtocolGameResponse.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class AttendGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.AttendGuild;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, ulong guildMemberId)
                : base(authenticationNumber, characterId)
            {}
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int guildLevel;
            /// <summary>
            /// A long, so it can hold values beyond the int range that guildLevel is limited to.
            /// </summary>
            public long guildExperience;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int guildLevel, long guildExperience) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guildLevel = guildLevel;
                this.guildExperience = guildExperience;
            }
        }
    }
}
