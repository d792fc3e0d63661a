/*
 * Defines the CompleteTutorial message pair. The Request sends an int array of completed
 * tutorials, and the Response adds no field to the base notice values and time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class CompleteTutorial
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.CompleteTutorial;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public int[] completeTutorials;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, int[] completeTutorials)
                : base(authenticationNumber, characterId)
            {            
                // The array is kept by reference, so it can be null or empty, and the caller's
                // later changes show through.
                this.completeTutorials = completeTutorials;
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
