/*
 * Defines a guild join application. The request names a guild by id, and the response returns the
 * join state as an sbyte along with the joined guild.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class RequestJoinGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RequestJoinGuild;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public ulong guildId;

            public Request()
            {
            }
            
            /// <summary>
            /// This constructor does not take guildId, so guildId stays 0 unless it is assigned on
            /// the instance before sending.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }
        
        public sealed class Response : ProtocolGameResponse
        {
            public sbyte joinState;

            public Guild joinedGuild;

            public Response()
            {
            }
            
#pragma warning disable 618
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, eGuildJoinState joinState, Guild joinedGuild) : base(playerNotice, playerCharacterNotice, nowTime)
#pragma warning restore 618
            {
                // Narrows eGuildJoinState to sbyte for the field. The joined guild reference is
                // stored as given and may be null.
                this.joinState = (sbyte)joinState;
                this.joinedGuild = joinedGuild;
            }
        }
    }
}
