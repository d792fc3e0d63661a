/*
 * Defines the messages that complete an achievement. The request identifies the achievement by
 * code. The response returns an Achievement object together with the ProtocolGameResponse header
 * values passed to its base constructor.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CompleteAchievement
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CompleteAchievement;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Peers match this field by tag 54 on the wire, so keep the number unchanged if the
            /// field is renamed.
            /// </summary>
            [ProtoMember(54)]
            public int achievementCode;

            /// <summary>
            /// Declared without an explicit base call, which in C# still runs the base class's
            /// parameterless constructor first.
            /// </summary>
            public Request() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int achievementCode)
                : base(authenticationNumber, characterId)
            {
                this.achievementCode = achievementCode;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(21)]
            public Achievement achievement;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            Achievement achievement)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.achievement = achievement;
            }
        }
    }
}
