/*
 * Defines the CheckGuildName message pair at version 2, where both the Request and the Response
 * are built through a public Set that first fills the header via the base type's shorter Set
 * overload. The Request carries the guild name to check. The Response carries back a registerKey
 * string, a field name that the ChangeGuildName and CreateGuild requests also use.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CheckGuildName
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CheckGuildName;
        public const short Version = 2;

        public sealed class Request : ProtocolGameRequest
        {
            public string guildName;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, string guildName)
            {
                Set(authenticationNumber, characterId, guildName);
            }

            public void Set(ulong authenticationNumber, ulong characterId, string guildName)
            {
                Set(authenticationNumber, characterId);
                this.guildName = guildName;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public string registerKey;

            public Response() {}
            /// <summary>
            /// The parameter names differ from the other responses, but the first three values go
            /// to the same three-argument base Set.
            /// </summary>
            public Response(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime, string registerKey)
            {
                Set(checkedPlayerGuildName, checkedCharacterGuildName, nowTime, registerKey);
            }

            public void Set(uint checkedPlayerGuildName, uint checkedCharacterGuildName, DateTime nowTime, string registerKey)
            {
                Set(checkedPlayerGuildName, checkedCharacterGuildName, nowTime);
                this.registerKey     = registerKey;
            }
        }
    }
}
