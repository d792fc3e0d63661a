/*
 * Defines the BanishGuildMember message pair. The Request names one guild member by a 64-bit id on
 * top of the authentication number and character id. The Response returns only the base notice
 * values and time, with no field of its own.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BanishGuildMember
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BanishGuildMember;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Target of the request, set only by the three-argument constructor; the parameterless
            /// constructor leaves it at 0.
            /// </summary>
            public ulong guildMemberId;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, ulong guildMemberId)
                : base(authenticationNumber, characterId)
            {
                this.guildMemberId = guildMemberId;
            }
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
