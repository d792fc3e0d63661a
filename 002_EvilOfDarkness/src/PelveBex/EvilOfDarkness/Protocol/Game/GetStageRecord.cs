/*
 * Fetches the caller's stage record. The Request carries only the caller identity, and the
 * Response returns one StageRecord. The Response constructor does not forward its arguments to a
 * base constructor; it calls Set, which fills the shared notice counters and time through the base
 * overload and then assigns the record.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetStageRecord
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetStageRecord;
        /// <summary>
        /// This is one of the two exchanges in this document at version 2 rather than 1.
        /// </summary>
        public const short Version = 2;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Holds a single record object; it is null after the parameterless constructor until
            /// Set runs.
            /// </summary>
            public StageRecord record;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                StageRecord record
                )
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, record);
            }

            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                StageRecord record)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.record = record;
            }
        }
    }
}
