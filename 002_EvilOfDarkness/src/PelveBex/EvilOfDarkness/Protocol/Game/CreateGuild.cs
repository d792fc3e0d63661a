/*
 * Defines the CreateGuild message pair at version 2. The Request constructor forwards all eight
 * arguments to a public Set, which first fills the header through the base type's two-argument
 * Set. It then stores the guild name, registerKey, the three mark codes and a description. The
 * Response works the same way through its own Set, adding one Guild object after the base type's
 * three-argument Set. Routing both constructors through Set keeps construction and the refilling
 * of an existing instance on one code path.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CreateGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CreateGuild;
        public const short Version = 2;

        public sealed class Request : ProtocolGameRequest
        {
            public string guildName;
            /// <summary>
            /// A string with the same name as the field that CheckGuildName's response returns.
            /// </summary>
            public string registerKey;
            public int guildMarkCode;
            public int guildMarkBorderCode;
            public int guildMarkEffectCode;
            public string description;

            public Request() {}
            public Request(
                ulong authenticationNumber, ulong characterId, string guildName, string registerKey, int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode, string description)
            {
                Set(authenticationNumber, characterId, guildName, registerKey, guildMarkCode, guildMarkBorderCode, guildMarkEffectCode, description);
            }

            public void Set(ulong authenticationNumber, ulong characterId, string guildName, string registerKey, int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode, string description)
            {
                Set(authenticationNumber, characterId);
                this.guildName = guildName;
                this.registerKey = registerKey;
                this.guildMarkCode = guildMarkCode;
                this.guildMarkBorderCode = guildMarkBorderCode;
                this.guildMarkEffectCode = guildMarkEffectCode;
                this.description = description;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// A single Guild reference kept as passed; CancelRequestJoinGuild returns an array of
            /// the same type.
            /// </summary>
            public Guild guild;


            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Guild guild) 
            {
                Set(playerNotice, playerCharacterNotice, nowTime, guild);
            }

            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Guild guild) 
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.guild = guild;
            }
        }
    }
}
