/*
 * Pairs a game request listing equipment items as ulong values and one enhance level with a game
 * response returning EquipmentItem values. The using directives let EquipmentItem appear without
 * its Common.Data prefix.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupEnhanceItemEquipment
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupEnhanceItemEquipment;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public ulong[] items;
            public int enhanceLevel;


            public Request()
            {
            }

            /// <summary>
            /// Unlike the generator requests, items holds ulong values rather than int codes. The
            /// array is stored by reference and is not checked for null or repeats.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, ulong[] items, int enhanceLevel) : base(authenticationNumber, characterId)
            {
                this.items = items;
                this.enhanceLevel = enhanceLevel;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public EquipmentItem[] targetItems;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, EquipmentItem[] targetItems)  : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.targetItems = targetItems;
            }
        }
    }
}
