/*
 * Has the same shape as the guardian stone generator. A game request carries item codes and one
 * enhance level, and a game response returns Common.Data.EquipmentItem values.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class GenerateRandomItemEquipment
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatGenerateRandomItemEquipment;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public int[] itemCodes;
            public int enhanceLevel;


            public Request()
            {
            }

            /// <summary>
            /// Both ids go to ProtocolGameRequest.Set through the base constructor. The item code
            /// array is kept by reference and may hold repeats, since nothing here filters it.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int[] itemCodes, int enhanceLevel) : base(authenticationNumber, characterId)
            {
                this.itemCodes = itemCodes;
                this.enhanceLevel = enhanceLevel;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public Common.Data.EquipmentItem[] generatedItems;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.EquipmentItem[] generatedItems) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.generatedItems = generatedItems;
            }
        }
    }
}
