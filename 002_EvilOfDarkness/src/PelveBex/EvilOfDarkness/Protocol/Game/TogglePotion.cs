/*
 * Equips or unequips a potion. The Request sends potionGtc with an equip flag, and the Response
 * returns equippedPotionGtc after the base constructor sets the shared fields.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class TogglePotion
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.TogglePotion;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int potionGtc;
            /// <summary>
            /// Equipping and removing both use the same potionGtc field; only this flag tells the
            /// two cases apart.
            /// </summary>
            public bool equip;

            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                int potionGtc,
                bool equip
                ) : base(authenticationNumber, characterId)
            {
                this.potionGtc = potionGtc;
                this.equip = equip;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// This is a single int, so the reply names at most one equipped potion code.
            /// </summary>
            public int equippedPotionGtc;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int equippedPotionGtc
                )
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.equippedPotionGtc = equippedPotionGtc;
            }
        }
    }
}
