/*
 * Defines the ChangeGuildMark message pair. The Request carries three integer codes for the mark,
 * its border and its effect. The Response returns the same three codes plus a DateTime named
 * enableToChangeDateTime. Both constructors hand the shared header to the base type first and then
 * copy their arguments field by field.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeGuildMark
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeGuildMark;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int guildMarkCode;
            public int guildMarkBorderCode;
            public int guildMarkEffectCode;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode)
                : base(authenticationNumber, characterId)
            {
                // The three codes are independent ints; nothing here checks them against each
                // other or against a range.
                this.guildMarkCode = guildMarkCode;
                this.guildMarkBorderCode = guildMarkBorderCode;
                this.guildMarkEffectCode = guildMarkEffectCode;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public int guildMarkCode;
            public int guildMarkBorderCode;
            public int guildMarkEffectCode;
            /// <summary>
            /// Holds only a value given to the seven-argument constructor; the parameterless
            /// constructor leaves it at default(DateTime), which is DateTime.MinValue.
            /// </summary>
            public DateTime enableToChangeDateTime;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int guildMarkCode, int guildMarkBorderCode, int guildMarkEffectCode, DateTime enableToChangeDateTime) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guildMarkCode = guildMarkCode;
                this.guildMarkBorderCode = guildMarkBorderCode;
                this.guildMarkEffectCode = guildMarkEffectCode;
                this.enableToChangeDateTime = enableToChangeDateTime;
            }
        }
    }
}
