/*
 * Defines the CraftItem message pair. The Request asks for a craft by id and count. The Response
 * reports a success count, the resulting item id and count, and an array of the Material entries
 * consumed. All fields are copied straight from constructor arguments after the base types have
 * taken the header.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CraftItem
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CraftItem;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int craftId;
            public int craftCount;

            public Request() {}
            public Request(
                ulong authenticationNumber, ulong characterId, int craftId, int craftCount)
                : base(authenticationNumber, characterId)
            {
                this.craftId = craftId;
                this.craftCount = craftCount;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Kept apart from the requested craftCount, so a reply can report fewer successes than
            /// were asked for; nothing here ties the two values together.
            /// </summary>
            public int successCount;
            public int resultItemId;
            public int resultItemCount;
            public Material[] consumedMaterials;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int successCount, int resultItemId, int resultItemCount, Material[] consumedMaterials) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.successCount = successCount;
                this.resultItemId = resultItemId;
                this.resultItemCount = resultItemCount;
                this.consumedMaterials = consumedMaterials;
            }
        }
    }
}
