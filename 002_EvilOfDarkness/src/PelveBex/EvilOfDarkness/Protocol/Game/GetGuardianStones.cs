/*
 * Requests the guardian stone list with only the header fields and returns it as one GuardianStone
 * array. The protocol code, version and both message types are grouped in one static class. Each
 * type is filled only by its constructors, with the header passed to the base constructor.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class GetGuardianStones
    {
        /// <summary>
        /// Protocol code and version that identify this message pair.
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GetGuardianStones;
        public const short Version = 1;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// An empty request body; after the parameterless constructor the base header is left
            /// as the base class's parameterless constructor sets it.
            /// </summary>
            public Request() { }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId) { }
        }

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Holds the array reference as passed; it is null after the parameterless constructor,
            /// and an empty array is stored unchanged.
            /// </summary>
            public GuardianStone[] guardianStones;

            public Response() { }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="playerNotice"></param>
            /// <param name="playerCharacterNotice"></param>
            /// <param name="nowTime"></param>
            /// <param name="guardianStones"></param>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, GuardianStone[] guardianStones) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                // Only the array is assigned here, since the base constructor has already taken
                // the header.
                this.guardianStones = guardianStones;
            }
        }

    }
}
