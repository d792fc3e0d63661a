/*
 * Defines the answer to a guild join application. The request names a target character and whether
 * it is approved, and the response returns the target player id and the resulting membership as an
 * sbyte.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ProcessJoinGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ProcessJoinGuild;
        public const short Version = 1;
        
        public sealed class Request : ProtocolGameRequest
        {
            public ulong targetCharacterId;

            public bool approval;

            public Request()
            {
            }
            
            public Request(ulong authenticationNumber, ulong characterId, ulong targetCharacterId, bool approval) : base(authenticationNumber, characterId)
            {
                this.targetCharacterId = targetCharacterId;
                this.approval = approval;
            }
        }
        
        public sealed class Response : ProtocolGameResponse
        {
            public ulong targetPlayerId;

            /// <summary>
            /// Kept as sbyte, and the constructor casts eGuildMembership into it, so readers must
            /// cast it back to compare it with enum values.
            /// </summary>
            public sbyte membership;

            public Response()
            {
            }
            
#pragma warning disable 618
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong targetPlayerId, eGuildMembership membership) : base(playerNotice, playerCharacterNotice, nowTime)
#pragma warning restore 618
            {
                this.targetPlayerId = targetPlayerId;
                this.membership = (sbyte)membership;
            }
        }
    }
}
