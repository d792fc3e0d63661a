/*
 * Claims an occupation war season reward. The Request carries a rewardCode in addition to the
 * caller identity. The Response returns an OccupationWarInfo record and the Worth array that was
 * granted.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class RewardOccupationWarSeason
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RewardOccupationWarSeason;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {

            /// <summary>
            /// Neither constructor assigns rewardCode, so it stays 0 unless the caller sets the
            /// public field after construction.
            /// </summary>
            public int rewardCode;

            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public OccupationWarInfo record;
            /// <summary>
            /// The granted rewards are an array stored by reference as passed.
            /// </summary>
            public Worth[] rewardWorthes;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                OccupationWarInfo record,
                Worth[] rewardWorthes
                ) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.record = record;
                this.rewardWorthes = rewardWorthes;
            }
        }
    }
}
