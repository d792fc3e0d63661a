/*
 * Defines the message pair for an inventory extension: a Request that sends only the caller
 * identity kept by ProtocolGameRequest, and a Response that adds extendGrade to the notice
 * counters and server time kept by ProtocolGameResponse.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class ExtendItemInventory
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ExtendItemInventory;

        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The grade is stored exactly as the constructor receives it; the parameterless
            /// constructor leaves it 0 until it is assigned.
            /// </summary>
            public int extendGrade;

            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                int extendGrade
                ) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.extendGrade = extendGrade;
            }
        }
    }
}
