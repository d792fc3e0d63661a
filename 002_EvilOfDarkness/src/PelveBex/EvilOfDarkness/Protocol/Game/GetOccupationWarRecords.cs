/*
 * Fetches occupation war records for one season. The Request adds seasonNumber to the caller
 * identity. The Response returns an OccupationWarInfo array next to the base notice counters and
 * time.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetOccupationWarRecords
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetOccupationWarRecords;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// The season number is a signed 32-bit value sent as given; nothing here checks its
            /// range, so zero or negative values reach the receiver unchanged.
            /// </summary>
            public Int32 seasonNumber;

            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId, Int32 seasonNumber) : base(authenticationNumber, characterId)
            {
                this.seasonNumber = seasonNumber;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public OccupationWarInfo[] records;


            public Response()
            {
            }

            public Response(UInt32 playerNotice, UInt32 playerCharacterNotice, DateTime nowTime, OccupationWarInfo[] records)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.records = records;
            }
        }
    }
}
