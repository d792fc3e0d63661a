/*
 * Defines the CheckGuildMembership message pair. The Request carries only the header that
 * ProtocolGameRequest holds, and the Response reports a joined guild's id, name, mark code and
 * membership. The Response constructor forwards every argument to a public Set. That Set first
 * sets the notice values and time through the base type's three-argument Set, then assigns the
 * four guild fields, so one instance can be refilled.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CheckGuildMembership
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CheckGuildMembership;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId)
                : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public ulong joinedGuildId;
            public string joinedGuildName;
            public int joinedGuildMarkCode;
            /// <summary>
            /// Stored as eGuildMembership itself, whereas ChangeGuildMembership narrows the same
            /// enum to an sbyte.
            /// </summary>
            public eGuildMembership membership;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong joinedGuildId, string joinedGuildName, int joinedGuildMarkCode, eGuildMembership membership)
            {
                Set(playerNotice, playerCharacterNotice, nowTime, joinedGuildId, joinedGuildName, joinedGuildMarkCode, membership);
            }

            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong joinedGuildId, string joinedGuildName, int joinedGuildMarkCode, eGuildMembership membership)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.joinedGuildId = joinedGuildId;
                this.joinedGuildName = joinedGuildName;
                this.joinedGuildMarkCode = joinedGuildMarkCode;
                this.membership = membership;
            }
        }
    }
}
