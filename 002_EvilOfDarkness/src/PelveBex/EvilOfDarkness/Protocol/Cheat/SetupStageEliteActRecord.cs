/*
 * Pairs a game request naming an act number, a clear reward grade and a repeat count with a game
 * response that returns the same three fields.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupStageEliteActRecord
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupStageEliteActRecord;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public sbyte actNumber;
            public int actClearRewardGrade;
            public int repeatCount;


            public Request()
            {
            }

            /// <summary>
            /// actNumber is an sbyte, while the grade and repeat count are ints. All three are
            /// stored unchanged, and nothing here rejects a negative repeat count.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, sbyte actNumber, int actClearRewardGrade, int repeatCount) : base(authenticationNumber, characterId)
            {
                this.actNumber = actNumber;
                this.actClearRewardGrade = actClearRewardGrade;
                this.repeatCount = repeatCount;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            public sbyte actNumber;
            public int actClearRewardGrade;
            public int repeatCount;


            public Response()
            {
            }

            /// <summary>
            /// The response mirrors the request's fields one for one, so code filling it can copy
            /// each value across by name.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, sbyte actNumber, int actClearRewardGrade, int repeatCount) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.actNumber = actNumber;
                this.actClearRewardGrade = actClearRewardGrade;
                this.repeatCount = repeatCount;
            }
        }
    }
}
