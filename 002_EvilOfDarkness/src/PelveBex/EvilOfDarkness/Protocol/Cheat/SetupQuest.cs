/*
 * Pairs a game request holding two ints, questGtc and questGroupId, with a game response returning
 * one Common.Data.Quest in lastCompletedQuest.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupQuest
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupQuest;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public int questGtc;
            public int questGroupId;


            public Request()
            {
            }

            /// <summary>
            /// Both ints are stored as passed, with no enum or range check. This differs from the
            /// sbyte-narrowed fields in the other setup requests.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, int questGtc, int questGroupId) : base(authenticationNumber, characterId)
            {
                this.questGtc = questGtc;
                this.questGroupId = questGroupId;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public Common.Data.Quest lastCompletedQuest;


            public Response()
            {
            }

            /// <summary>
            /// lastCompletedQuest may be any Quest the caller supplies, including null.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Common.Data.Quest lastCompletedQuest) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.lastCompletedQuest = lastCompletedQuest;
            }
        }
    }
}
