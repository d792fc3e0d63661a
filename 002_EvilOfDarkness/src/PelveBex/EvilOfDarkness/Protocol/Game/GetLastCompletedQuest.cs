/*
 * Requests the caller's last completed quest with no parameters beyond the identity. The Response
 * returns a single Quest next to the notice counters and server time set by the
 * ProtocolGameResponse constructor.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetLastCompletedQuest
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetLastCompletedQuest;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId
                ) : base(authenticationNumber, characterId)
            {

            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Holds one Quest object, not an array; it is null when the Response comes from the
            /// parameterless constructor and is never assigned.
            /// </summary>
            public Quest quest;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                Quest quest)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.quest = quest;
            }
        }
    }
}
