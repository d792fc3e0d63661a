/*
 * Defines the ChangeGuildName message pair at version 2. The Request constructor delegates to a
 * public Set, which fills the header through the base type's two-argument Set and then stores the
 * new name and a registerKey string. The Response returns a guild name and a DateTime named
 * enableToChangeDateTime.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeGuildName
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeGuildName;
        public const short Version = 2;

        public sealed class Request : ProtocolGameRequest
        {
            public string changeGuildName;
            /// <summary>
            /// Carried unchanged as a string; CheckGuildName's response has a field with the same
            /// name, registerKey.
            /// </summary>
            public string registerKey;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, string changeGuildName, string registerKey)
            {
                Set(authenticationNumber, characterId, changeGuildName, registerKey);
            }

            public void Set(ulong authenticationNumber, ulong characterId, string changeGuildName, string registerKey)
            {
                Set(authenticationNumber, characterId);
                this.changeGuildName = changeGuildName;
                this.registerKey     = registerKey;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public string guildName;
            public DateTime enableToChangeDateTime;

            public Response() {}
            /// <summary>
            /// Unlike the Request, the Response has no Set, so a filled instance is built through
            /// this constructor or by assigning its fields.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, string guildName, DateTime enableToChangeDateTime) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guildName = guildName;
                this.enableToChangeDateTime = enableToChangeDateTime;
            }
        }
    }
}
