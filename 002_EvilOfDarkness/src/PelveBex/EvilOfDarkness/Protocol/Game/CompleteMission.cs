/*
 * Defines the messages that complete a mission: the request carries the mission code, and the
 * response returns a Mission object alongside the ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CompleteMission
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CompleteMission;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Tag 58 fixes this field's wire identity; changing it breaks peers compiled against
            /// the current number.
            /// </summary>
            [ProtoMember(58)]
            public int missionCode;

            /// <summary>
            /// Implicitly calls the base parameterless constructor, the same as an explicit :
            /// base().
            /// </summary>
            public Request() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int missionCode)
                : base(authenticationNumber, characterId)
            {
                this.missionCode = missionCode;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Tag 51 lives in the response's own tag space and is independent of the request's 58.
            /// </summary>
            [ProtoMember(51)]
            public Mission mission;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            Mission mission)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.mission = mission;
            }
        }
    }
}
