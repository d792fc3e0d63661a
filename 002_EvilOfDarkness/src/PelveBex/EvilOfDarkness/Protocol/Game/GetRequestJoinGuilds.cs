/*
 * Lists the guilds tied to the caller's join requests. The Request carries only the caller
 * identity, and the Response returns a Guild array with the base notice counters and time.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetRequestJoinGuilds
    {
        /// <summary>
        /// 해당 프로토콜 코드
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GetRequestJoinGuilds;

        public const short Version = 1;



        /// <summary>
        /// 요청 객체
        /// </summary>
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


        /// <summary>
        /// 응답 객체
        /// </summary>
        public class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The enclosing Response class is not sealed, unlike most Response types in this
            /// document. The array is stored by reference as passed, so null and empty arrays stay
            /// distinct.
            /// </summary>
            public Guild[] requestGuilds;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                Guild[] requestGuilds)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.requestGuilds = requestGuilds;
            }
        }
    }
}
