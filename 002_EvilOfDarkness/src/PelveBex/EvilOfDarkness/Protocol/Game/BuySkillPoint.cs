/*
 * Holds the messages for buying skill points. The request states how many points to buy. The
 * response reports a purchased skill point value and a game cash amount alongside the inherited
 * header. Constructors pass the authentication or notice values to their base classes before
 * setting fields.
 */
using System;
using LZ4;
using ProtoBuf;

using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class BuySkillPoint
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.BuySkillPoint;
        public const short Version = 1;

        [ProtoContract]
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Declared as short, so the requested amount is limited to -32768..32767, while the
            /// response reports its values as int.
            /// </summary>
            [ProtoMember(1)]
            public short skillPoint;

            public Request() : base() { }

            public Request(ulong authenticationNumber,
                           ulong characterId,
                           short skillPoint)
                : base(authenticationNumber, characterId)
            {
                this.skillPoint = skillPoint;
            }

            public void Set()
            {

            }
        }

        [ProtoContract]
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Tags 1 and 2 are the wire identity of these two fields; only the numbers are
            /// encoded, not the field names.
            /// </summary>
            [ProtoMember(1)]
            public int skillPointByPurchased;
            [ProtoMember(2)]
            public int moneyGameCash;

            public Response() : base() { }

            public Response(uint playerNotice,
                            uint playerCharacterNotice,
                            DateTime nowTime,
                            int skillPointByPurchased,
                            int moneyGameCash)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.skillPointByPurchased = skillPointByPurchased;
                this.moneyGameCash = moneyGameCash;
            }

            public void Set()
            {

            }
        }
    }
}
