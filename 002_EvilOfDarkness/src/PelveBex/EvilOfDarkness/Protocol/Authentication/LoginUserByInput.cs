/*
 * Carries a login request built from an account and its relation type, together with client
 * versions, a platform type and device strings. The response is shaped like the
 * LoginUserByAuthNumber one, with two extra player fields. The request's Set zeroes the inherited
 * number before assigning its own fields, so every route to a filled request sends 0 there. The
 * response's constructor and Set fill ten fields and leave playerState and SanctionEndDatetime for
 * direct assignment.
 */
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Authentication
{
    public static class LoginUserByInput
    {
        public const Common.Define.eProtocolCode ProtocolCode = Common.Define.eProtocolCode.LoginUserByInput;
        public const short Version = 1;


        public sealed class Request : Common.ProtocolAuthRequest
        {
            public sbyte accountRelation;
            /// <summary>
            /// Stored exactly as passed. Nothing here checks it for null or empty.
            /// </summary>
            public string account;
            public uint applicationVersion;
            public uint gameDataVersion;
            public sbyte platformType;
            public string deviceModel;
            public string deviceOs;


            public Request()
            {
            }

            /// <summary>
            /// Passes nothing to a base constructor, unlike LoginUserByAuthNumber; Set supplies the
            /// inherited value instead.
            /// </summary>
            public Request(eAccountRelation accountRelation, string account, uint applicationVersion, uint gameDataVersion, sbyte platformType, string deviceModel, string deviceOs)
            {
                Set(accountRelation, account, applicationVersion, gameDataVersion, platformType, deviceModel, deviceOs);
            }

            public void Set(eAccountRelation accountRelation, string account, uint applicationVersion, uint gameDataVersion, sbyte platformType, string deviceModel, string deviceOs)
            {
                // Calls the inherited Set(ulong) with 0 first, so a reused request never keeps an
                // earlier authentication number.
                Set(0);

                // The enum is narrowed to sbyte, so an underlying value outside -128 to 127 would
                // not survive the cast.
                this.accountRelation = (sbyte)accountRelation;
                this.account = account;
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
            public NetworkAddress[] gameServers;
            public int recommendGameServerIndex;
            public NetworkAddress[] chattingServers;
            public NetworkAddress[] partyServers;
            /// <summary>
            /// Named occupationWarServers here, while LoginUserByAuthNumber uses occupationServers.
            /// Code that reads both responses must use each name.
            /// </summary>
            public NetworkAddress[] occupationWarServers;
            public NetworkAddress[] rankingServers;
            public DateTime currentServerDatetime;

            /// <summary>
            /// Neither the constructor nor Set assigns playerState or SanctionEndDatetime. They
            /// stay 0 and default(DateTime) unless set directly.
            /// </summary>
            public byte playerState;
            public DateTime SanctionEndDatetime;


            /// <summary>
            /// Leaves every field at its default, with all arrays null.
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
                            NetworkAddress[] occupationWarServers,
                            NetworkAddress[] rankingServers,
                            DateTime currentServerDatetime)
            {
                Set(serialCode, authenticationNumber, nickname, gameServers, recommendGameServerIndex, chattingServers, partyServers, occupationWarServers, rankingServers, currentServerDatetime);
            }

            /// <summary>
            /// Overwrites the ten listed fields in parameter order and stores the arrays by
            /// reference. The two player fields keep whatever values they already had.
            /// </summary>
            public void Set(string serialCode,
                            ulong authenticationNumber,
                            string nickname,
                            NetworkAddress[] gameServers,
                            int recommendGameServerIndex,
                            NetworkAddress[] chattingServers,
                            NetworkAddress[] partyServers,
                            NetworkAddress[] occupationWarServers,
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
                this.occupationWarServers = occupationWarServers;
                this.rankingServers = rankingServers;
                this.currentServerDatetime = currentServerDatetime;
            }
        }
    }
}
