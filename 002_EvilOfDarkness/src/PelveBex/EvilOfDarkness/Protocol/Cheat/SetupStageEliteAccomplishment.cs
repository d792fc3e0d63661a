/*
 * Pairs a game request with a game response. The request gives a far-played act and a stage within
 * that act, both as sbytes. The response returns both the last-played and the far-played act and
 * stage.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Cheat
{
    public static class SetupStageEliteAccomplishment
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.CheatSetupStageEliteAccomplishment;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolGameRequest
        {
            public sbyte farPlayedAct;
            public sbyte farPlayedStageInAct;


            public Request()
            {
            }

            /// <summary>
            /// Both values are already sbytes, so no narrowing happens. They range from -128 to
            /// 127, and nothing here rejects negatives.
            /// </summary>
            public Request(ulong authenticationNumber, ulong characterId, sbyte farPlayedAct, sbyte farPlayedStageInAct) : base(authenticationNumber, characterId)
            {
                this.farPlayedAct = farPlayedAct;
                this.farPlayedStageInAct = farPlayedStageInAct;
            }
        }


        public sealed class Response : Common.ProtocolGameResponse
        {
            /// <summary>
            /// The response reports the last-played and far-played pairs separately, while the
            /// request carries only the far-played pair.
            /// </summary>
            public sbyte lastPlayedAct;
            public sbyte lastPlayedStageInAct;
            public sbyte farPlayedAct;
            public sbyte farPlayedStageInAct;


            public Response()
            {
            }

            /// <summary>
            /// Assigns the four sbytes in parameter order, after the base has stored the notices
            /// and time.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, sbyte lastPlayedAct, sbyte lastPlayedStageInAct, sbyte farPlayedAct, sbyte farPlayedStageInAct) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.lastPlayedAct = lastPlayedAct;
                this.lastPlayedStageInAct = lastPlayedStageInAct;
                this.farPlayedAct = farPlayedAct;
                this.farPlayedStageInAct = farPlayedStageInAct;
            }
        }
    }
}
