/*
 * Defines the CompleteStory message pair. The Request sends one story number as an int besides the
 * header, and the Response carries only the base notice values and time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CompleteStory
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CompleteStory;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// A single int, whereas CompleteTutorial sends an array of them.
            /// </summary>
            public int completeStory;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, int completeStory)
                : base(authenticationNumber, characterId)
            {            
                this.completeStory = completeStory;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public Response() {}
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {}
        }
    }
}
