/*
 * Pairs a game request with a game response that returns the resulting Common.Data.Achievement.
 * The request addresses one achievement by its type and three group levels, and gives the grade,
 * state and record to set. Its constructor takes enums for the type, two of the group levels and
 * the state, and stores them as numbers.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupAchievement
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupAchievement;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public sbyte achievementType;
            public int groupHigh;
            public int groupMid;
            public int groupLow;
            public int setupGrade;
            public sbyte setupState;
            public long setupRecord;


            public Request()
            {
            }

            /// <summary>
            /// achievementType and setupState are narrowed to sbyte, while groupHigh and groupMid
            /// become ints. groupLow and setupGrade arrive as plain ints with no enum to bound
            /// them, and setupRecord is stored unchanged as a long.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, eAchievementType achievementType, eAchievementGroupHigh groupHigh, eAchievementGroupMid groupMid, int groupLow, int setupGrade, eAchievementState setupState, long setupRecord) : base(authenticationNumber, characterId)
            {
                this.achievementType = (sbyte)achievementType;
                this.groupHigh = (int)groupHigh;
                this.groupMid = (int)groupMid;
                this.groupLow = groupLow;
                this.setupGrade = setupGrade;
                this.setupState = (sbyte)setupState;
                this.setupRecord = setupRecord;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public Common.Data.Achievement achievement;


            public Response()
            {
            }

            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.Achievement achievement)  : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.achievement = achievement;
            }
        }
    }
}
