/*
 * Defines the guild membership cancellation message. The request carries only the base identity,
 * and the response returns a guild member state and the time from which guild activity is allowed.
 */
using System;
using LZ4;
using ProtoBuf;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// Declared sealed instead of static, so it has an implicit public constructor, yet it holds
    /// only constants and nested types.
    /// </summary>
    public sealed class CancelGuildMembership
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CancelGuildMembership;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public sbyte guildMemberState;
            
            /// <summary>
            /// Holds the DateTime supplied to the constructor as given, with no conversion or kind
            /// adjustment here.
            /// </summary>
            public DateTime enableToGuildActivityDatetime;

            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime,
                sbyte guildMemberState, DateTime enableToGuildActivityDatetime) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guildMemberState = guildMemberState;
                this.enableToGuildActivityDatetime = enableToGuildActivityDatetime;
            }
        }
    }
}
