/*
 * Defines the ChangeGuildMembership message pair. The Request names a target member and a new
 * eGuildMembership, and the Response reports a member id and a membership. Both sides take the
 * enum in their constructors but store it in an sbyte field.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeGuildMembership
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeGuildMembership;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public ulong targetMemberId;
            public sbyte changeMembership;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, ulong targetMemberId, eGuildMembership changeMembership)
                : base(authenticationNumber, characterId)
            {
                this.targetMemberId = targetMemberId;
                // The cast keeps the enum's numeric value, so 1 stays 1. A reader must cast the
                // sbyte back to eGuildMembership to use it as the enum again.
                this.changeMembership = (sbyte)changeMembership;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public ulong memberId;
            public sbyte membership;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong memberId, eGuildMembership membership) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.memberId = memberId;
                this.membership = (sbyte)membership;
            }
        }
    }
}
