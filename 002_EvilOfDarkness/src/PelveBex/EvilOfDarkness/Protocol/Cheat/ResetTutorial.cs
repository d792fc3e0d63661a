/*
 * Has the same structure as the other reset messages, and neither class declares fields. The empty
 * constructors leave the inherited values at zero and default(DateTime). The filling constructors
 * forward every argument to the base classes.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class ResetTutorial
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatResetTutorial;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId) : base(authenticationNumber, characterId)
            {
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime) : base(playerNotice, playerCharacterNotice, nowTime)
            {
            }
        }
    }
}
