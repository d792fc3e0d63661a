/*
 * Defines the in-stage revive message. The request names a stage code beside the base identity,
 * and the response adds nothing to the base notice and time fields. The request can be refilled
 * through Setup instead of building a new one.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ReviveInStage
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ReviveInStage;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int stageCode;

            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId, int stageCode) : base(
                authenticationNumber, characterId)
            {
                this.stageCode = stageCode;
            }

            /// <summary>
            /// Assigns the inherited authenticationNumber and characterId fields directly instead
            /// of calling the base Set, then assigns the stage code. All three are overwritten on
            /// each call.
            /// </summary>
            public void Setup(ulong authenticationNumber, ulong characterId, int stageCode)
            {
                this.authenticationNumber = authenticationNumber;
                this.characterId = characterId;
                this.stageCode = stageCode;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) : base(playerNotice,
                playerCharacterNotice, nowTime)
            {
            }
        }
    }
}
