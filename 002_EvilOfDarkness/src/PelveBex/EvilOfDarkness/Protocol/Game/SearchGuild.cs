/*
 * Defines the guild search by name. The request carries a name string beside the base identity,
 * and the response returns one Guild.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class SearchGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.SearchGuild;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public string name;

            public Request()
            {
            }
            
            /// <summary>
            /// The name is stored as given, with no trimming or length check here.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, string name) : base(authenticationNumber, characterId)
            {
                this.name = name;
            }
        }
        
        public sealed class Response : ProtocolGameResponse
        {
            public Guild findGuild;

            public Response()
            {
            }
            
            /// <summary>
            /// findGuild is stored as passed, so a null guild reaches the receiver unchanged.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Guild findGuild) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.findGuild = findGuild;
            }
        }
    }
}
