/*
 * Defines the item enchant messages. The request names the target item, the random option division
 * and whether the advanced variant is used. The response returns option-change data (type,
 * candidate options, target and count) beside the ProtocolGameResponse header values. Its fields
 * reuse tags 22 to 25, matching the same-named fields in ApplyEnchantOption.Response, and nothing
 * uses tag 21.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnchantItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnchantItem;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            [ProtoMember(21)]
            public ulong targetItemId;
            /// <summary>
            /// The order differs from ApplyEnchantOption.Request, where tag 22 is isChange and 23
            /// is the division. Decoding one request body as the other would therefore misread both
            /// fields.
            /// </summary>
            [ProtoMember(22)]
            public int targetRandomOptionDivision;
            [ProtoMember(23)]
            public bool isAdvanced;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong targetItemId,
                           int targetRandomOptionDivision,
                           bool isAdvanced)
                : base(authenticationNumber, characterId)
            {
                this.targetItemId = targetItemId;
                this.targetRandomOptionDivision = targetRandomOptionDivision;
                this.isAdvanced = isAdvanced;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            [ProtoMember(22)]
            public sbyte optionChangeType;
            /// <summary>
            /// An ItemOption array; as a repeated field, null and empty look the same on the wire.
            /// </summary>
            [ProtoMember(23)]
            public ItemOption[] optionChangeNominates;
            [ProtoMember(24)]
            public int optionChangeTarget;
            [ProtoMember(25)]
            public int optionChangeCount;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            sbyte optionChangeType,
                            ItemOption[] optionChangeNominates,
                            int optionChangeTarget,
                            int optionChangeCount)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.optionChangeType = optionChangeType;
                this.optionChangeNominates = optionChangeNominates;
                this.optionChangeTarget = optionChangeTarget;
                this.optionChangeCount = optionChangeCount;
            }
        }
    }
}
