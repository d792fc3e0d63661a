/*
 * Pairs a game request naming a mission code, a target state and a record with a game response
 * returning the resulting Common.Data.Mission.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupMission
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupMission;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public int missionCode;
            public sbyte setupState;
            public long setupRecord;


            public Request()
            {
            }

            /// <summary>
            /// The eMissionState value is narrowed to sbyte for setupState. missionCode and
            /// setupRecord pass through unchanged as int and long.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int missionCode, eMissionState setupState, long setupRecord) : base(authenticationNumber, characterId)
            {
                this.missionCode = missionCode;
                this.setupState = (sbyte)setupState;
                this.setupRecord = setupRecord;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// Holds a single mission object, which the empty constructor leaves null.
            /// </summary>
            public Common.Data.Mission mission;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.Mission mission) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.mission = mission;
            }
        }
    }
}
