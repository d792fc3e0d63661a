/*
 * Carries a game request that sets a guardian level and an amount of experience to add. The game
 * response returns the guardian level and experience.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupGuardianLevel
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupGuardianLevel;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            /// <summary>
            /// Defaults to 1, so the empty constructor yields a request for level 1.
            /// </summary>
            public int guardianLevel = 1;
            public long addGuardianExperience;


            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId, int guardianLevel, long addGuardianExperience) : base(authenticationNumber, characterId)
            {
                this.guardianLevel = guardianLevel;
                this.addGuardianExperience = addGuardianExperience;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// The response also starts at 1, so an empty response reports level 1 rather than 0
            /// until filled.
            /// </summary>
            public int guardianLevel = 1;
            public long guardianExperience;


            public Response()
            {
            }

            /// <summary>
            /// Both arguments overwrite the initializer, including any level below 1, since nothing
            /// here bounds them.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int guardianLevel, long guardianExperience) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.guardianLevel = guardianLevel;
                this.guardianExperience = guardianExperience;
            }
        }
    }
}
