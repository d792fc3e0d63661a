/*
 * Describes the request and response for applying an enchant option to an item. The request names
 * the target item, whether a change is wanted and which random option division it targets. The
 * response returns the item's random options and the option-change fields: type, candidate
 * options, target and count. Both constructors pass the header values to their base classes before
 * setting their own fields, and tags 21 to 25 fix each field's place on the wire.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ApplyEnchantOption
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ApplyEnchantOption;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Tags 21 to 23 identify these fields on the wire; renaming a field is harmless, but
            /// renumbering breaks any peer built against the current numbers.
            /// </summary>
            [ProtoMember(21)]
            public ulong targetItemId;
            [ProtoMember(22)]
            public bool isChange;
            [ProtoMember(23)]
            public int targetRandomOptionDivision;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           ulong targetItemId,
                           bool isChange,
                           int targetRandomOptionDivision)
                : base(authenticationNumber, characterId)
            {
                this.targetItemId = targetItemId;
                this.isChange = isChange;
                this.targetRandomOptionDivision = targetRandomOptionDivision;
            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The response reuses tags 21 to 25 independently of the request, because each message
            /// type has its own tag space.
            /// </summary>
            [ProtoMember(21)]
            public ItemOption[] randomOptions;
            [ProtoMember(22)]
            public sbyte optionChangeType;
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
                            ItemOption[] randomOptions,
                            sbyte optionChangeType,
                            ItemOption[] optionChangeNominates,
                            int optionChangeTarget,
                            int optionChangeCount)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.randomOptions = randomOptions;
                this.optionChangeType = optionChangeType;
                this.optionChangeNominates = optionChangeNominates;
                this.optionChangeTarget = optionChangeTarget;
                this.optionChangeCount = optionChangeCount;
            }
        }
    }
}
