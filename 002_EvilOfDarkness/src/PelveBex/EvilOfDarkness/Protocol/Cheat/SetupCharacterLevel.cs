/*
 * Carries a game request that sets a character level and an amount of experience to add. The game
 * response returns character and guardian level and experience, plus an admission count and its
 * recharge time.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupCharacterLevel
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupCharacterLevel;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            /// <summary>
            /// Starts at 1, so a request made with the empty constructor asks for level 1 rather
            /// than 0 unless changed.
            /// </summary>
            public int characterLevel = 1;
            public long addCharacterExperience;


            public Request()
            {
            }

            public Request(ulong authenticationNumber, ulong characterId, int characterLevel, long addCharacterExperience) : base(authenticationNumber, characterId)
            {
                this.characterLevel = characterLevel;
                this.addCharacterExperience = addCharacterExperience;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// Unlike the request's field, this characterLevel has no initializer, so an empty
            /// response holds 0.
            /// </summary>
            public int characterLevel;
            public long characterExperience;

            public int guardianLevel;
            public long guardianExperience;

            /// <summary>
            /// The admission count and its recharge time are returned alongside the level values.
            /// The DateTime is stored as given.
            /// </summary>
            public int admission;
            public DateTime admissionRechargeDateTime;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, int characterLevel, long characterExperience, int guardianLevel, long guardianExperience, int admission, DateTime admissionRechargeDateTime) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.characterLevel = characterLevel;
                this.characterExperience = characterExperience;

                this.guardianLevel = guardianLevel;
                this.guardianExperience = guardianExperience;

                this.admission = admission;
                this.admissionRechargeDateTime = admissionRechargeDateTime;
            }
        }
    }
}
