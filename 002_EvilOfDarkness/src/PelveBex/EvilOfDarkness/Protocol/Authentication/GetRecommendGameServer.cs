/*
 * Declares a request that adds nothing to ProtocolAuthRequest and a response listing game server
 * addresses with an int index. The response is filled through Set, which its constructor also
 * calls, so both routes give the same field values.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class GetRecommendGameServer
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.GetRecommendGameServer;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolAuthRequest
        {
        }


        public sealed class Response
        {
            public NetworkAddress[] gameServers;
            public int recommendGameServerIndex;


            public Response()
            {
            }

            public Response(NetworkAddress[] gameServers, int recommendGameServerIndex)
            {
                Set(gameServers, recommendGameServerIndex);
            }

            /// <summary>
            /// Stores the caller's array reference without copying, so later changes to that array
            /// show in the response. The index is stored as given, with no range check against the
            /// array.
            /// </summary>
            public void Set(NetworkAddress[] gameServers, int recommendGameServerIndex)
            {
                this.gameServers = gameServers;
                this.recommendGameServerIndex = recommendGameServerIndex;
            }
        }
    }
}
