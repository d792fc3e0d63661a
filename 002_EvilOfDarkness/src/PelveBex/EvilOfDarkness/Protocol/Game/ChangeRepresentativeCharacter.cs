/*
 * Defines the ChangeRepresentativeCharacter message pair in a sealed rather than static holder
 * class. The Request sends a character id in changeCharacterId, separate from the characterId
 * given to the base type. The Response returns one id in representativeCharacterId.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public sealed class ChangeRepresentativeCharacter
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeRepresentativeCharacter;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Distinct from the characterId passed to the base constructor; the two values are
            /// stored separately and can differ.
            /// </summary>
            public ulong changeCharacterId;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, ulong changeCharacterId)
                : base(authenticationNumber, characterId)
            {
                this.changeCharacterId = changeCharacterId;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public ulong representativeCharacterId;

            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, ulong representativeCharacterId) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.representativeCharacterId = representativeCharacterId;
            }
        }
    }
}
