/*
 * Defines the messages that complete a quest. The request identifies the quest by a title general
 * type code, a group id and a general type code, plus a condition count. The response returns the
 * resulting Quest alongside the ProtocolGameResponse header values.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CompleteQuest
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CompleteQuest;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(2)]
            public int titleGeneralTypeCode;
            [ProtoMember(3)]
            public int groupId;
            [ProtoMember(4)]
            public int generalTypeCode;
            /// <summary>
            /// Starts at -1. A Request built with the parameterless constructor keeps -1 rather
            /// than 0, and so does one deserialized without this field, because protobuf-net runs
            /// that constructor by default.
            /// </summary>
            [ProtoMember(5)]
            public int conditionCount = -1;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           int titleGeneralTypeCode,
                           int groupId,
                           int generalTypeCode,
                           int conditionCount)
                : base(authenticationNumber, characterId)
            {
                this.titleGeneralTypeCode = titleGeneralTypeCode;
                this.groupId = groupId;
                this.generalTypeCode = generalTypeCode;
                // Replaces the -1 initializer with the caller's value; the initializer runs before
                // this constructor body.
                this.conditionCount = conditionCount;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(21)]
            public Quest quest;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            Quest quest)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.quest = quest;
            }
        }
    }
}
