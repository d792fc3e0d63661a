/*
 * Retrieves servant collection reward information. The Request carries only the caller identity.
 * The Response returns a ServantCollectionRewardInfo array alongside the notice counters and time
 * set by the base constructor.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetServantCollectionRewardInfos
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetServantCollectionRewardInfos;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId)
                : base(authenticationNumber, characterId)
            {
            }
        }

        public class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The array is stored by reference, and its enclosing Response class is not sealed.
            /// Null and an empty array remain separate states that a receiver must handle.
            /// </summary>
            public ServantCollectionRewardInfo[] rewardeds;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                ServantCollectionRewardInfo[] rewardeds)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.rewardeds = rewardeds;
            }
        }
    }
}
