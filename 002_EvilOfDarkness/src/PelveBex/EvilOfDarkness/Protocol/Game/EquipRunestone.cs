/*
 * Carries a runestone equip request and a response. The request names a target item id, a
 * runestone code and a slot index. The response reports the equipped runestone code and slot
 * index. Neither type has a Set method, so fields are filled only by the constructors, with the
 * base constructors taking the header values.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// 룬스톤을 장착합니다.
    /// </summary>
    public static class EquipRunestone
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EquipRunestone;
        public const short Version = 1;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            public UInt64 targetItemId;
            public int targetRunestoneCode;
            /// <summary>
            /// The field initializer makes -1 the value after the parameterless constructor. The
            /// full constructor always overwrites it with the caller's slotIndex.
            /// </summary>
            public sbyte slotIndex = -1;

            public Request()
            {
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public Request(UInt64 authenticationNumber, UInt64 characterId, UInt64 targetItemId, int targetRunestoneCode, sbyte slotIndex) : base(authenticationNumber, characterId)
            {
                // Field initializers and the base constructor have run by now, so these
                // assignments replace the defaults.
                this.targetItemId = targetItemId;
                this.targetRunestoneCode = targetRunestoneCode;
                this.slotIndex = slotIndex;
            }
        }

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
            public int equippedRunestoneCode;
            /// <summary>
            /// Same -1 default for the response slot; it remains only when the parameterless
            /// constructor is used and nothing assigns it afterwards.
            /// </summary>
            public sbyte equippedSlotIndex = -1;

            public Response()
            {
            }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int equippedRunestoneCode, sbyte equippedSlotIndex) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                // Replaces the 0 and -1 defaults with the reported code and slot.
                this.equippedRunestoneCode = equippedRunestoneCode;
                this.equippedSlotIndex = equippedSlotIndex;
            }
        }

    }
}
