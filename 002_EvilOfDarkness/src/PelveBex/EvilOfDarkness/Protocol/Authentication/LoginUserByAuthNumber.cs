/*
 * Carries a login request built around an authentication number and a matching response. The
 * request adds client version numbers, a platform type and device strings to ProtocolAuthRequest.
 * The response returns a serial code, the number, a nickname, several arrays of server addresses,
 * an index and the server's current time. Each class has an empty constructor plus a constructor
 * that routes through Set, so filling by constructor or by a later Set call leaves the same field
 * values.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class LoginUserByAuthNumber
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.LoginUserByAuthNumber;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolAuthRequest
        {
            public uint applicationVersion;
            public uint gameDataVersion;
            public sbyte platformType;
            public string deviceModel;
            public string deviceOs;


            /// <summary>
            /// Leaves every field at its default so that Set can fill it afterwards.
            /// </summary>
            public Request()
            {
            }
            
            /// <summary>
            /// Passes the number to the base constructor and then again through Set, which calls
            /// the one-argument Set inherited from ProtocolAuthRequest. The base ends up holding
            /// the same value either way.
            /// </summary>
            public Request(ulong authenticationNumber, uint applicationVersion, uint gameDataVersion, sbyte platformType, string deviceModel, string deviceOs) : base(authenticationNumber)
            {
                Set(authenticationNumber, applicationVersion, gameDataVersion, platformType, deviceModel, deviceOs);
            }

            /// <summary>
            /// Resets every request field, starting with the inherited authentication number.
            /// Calling it on a reused instance therefore leaves nothing from the previous fill.
            /// </summary>
            public void Set(ulong authenticationNumber, uint applicationVersion, uint gameDataVersion, sbyte platformType, string deviceModel, string deviceOs)
            {
                Set(authenticationNumber);
                this.applicationVersion = applicationVersion;
                this.gameDataVersion = gameDataVersion;
                this.platformType = platformType;
                this.deviceModel = deviceModel;
                this.deviceOs = deviceOs;
            }
        }


        public sealed class Response
        {
            public string serialCode;
            public ulong authenticationNumber;
            public string nickname;
            /// <summary>
            /// Each address array is held by reference. The shown code ties
            /// recommendGameServerIndex to no bound on gameServers, so an index may exceed the
            /// array unless the sender keeps it in range.
            /// </summary>
            public NetworkAddress[] gameServers;
            public int recommendGameServerIndex;
            public NetworkAddress[] chattingServers;
            public NetworkAddress[] partyServers;
            public NetworkAddress[] occupationServers;
            public NetworkAddress[] rankingServers;
            /// <summary>
            /// Holds whatever DateTime the caller passes; its Kind is not adjusted here.
            /// </summary>
            public DateTime currentServerDatetime;


            /// <summary>
            /// Arrays stay null and currentServerDatetime stays default(DateTime) until Set is
            /// called.
            /// </summary>
            public Response()
            {
            }

            public Response(string serialCode,
                            ulong authenticationNumber,
                            string nickname,
                            NetworkAddress[] gameServers,
                            int recommendGameServerIndex,
                            NetworkAddress[] chattingServers,
                            NetworkAddress[] partyServers,
                            NetworkAddress[] occupationServers,
                            NetworkAddress[] rankingServers,
                            DateTime currentServerDatetime)
            {
                Set(serialCode, authenticationNumber, nickname, gameServers, recommendGameServerIndex, chattingServers, partyServers, occupationServers, rankingServers, currentServerDatetime);
            }

            /// <summary>
            /// Assigns every field in parameter order. The arrays are stored by reference, not
            /// copied.
            /// </summary>
            public void Set(string serialCode,
                            ulong authenticationNumber,
                            string nickname,
                            NetworkAddress[] gameServers,
                            int recommendGameServerIndex,
                            NetworkAddress[] chattingServers,
                            NetworkAddress[] partyServers,
                            NetworkAddress[] occupationServers,
                            NetworkAddress[] rankingServers,
                            DateTime currentServerDatetime)
            {
                this.serialCode = serialCode;
                this.authenticationNumber = authenticationNumber;
                this.nickname = nickname;
                this.gameServers = gameServers;
                this.recommendGameServerIndex = recommendGameServerIndex;
                this.chattingServers = chattingServers;
                this.partyServers = partyServers;
                this.occupationServers = occupationServers;
                this.rankingServers = rankingServers;
                this.currentServerDatetime = currentServerDatetime;
            }
        }
    }
}
