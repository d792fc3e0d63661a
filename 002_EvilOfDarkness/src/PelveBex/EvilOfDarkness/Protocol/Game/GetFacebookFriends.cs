/*
 * Sends a list of facebookIds and receives matching PlayerCache entries. The Request builds on
 * ProtocolGameRequest for the caller identity. The Response derives from no base type, so unlike
 * the other responses here it carries no notice counters or server time, only the array.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetFacebookFriends
    {
        /// <summary>
        /// 해당 프로토콜 코드
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GetFacebookFriends;

        public const short Version = 1;



        /// <summary>
        /// 요청 객체
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Stored as the given array reference, so a null or empty array passes through
            /// unchanged.
            /// </summary>
            public string[] facebookIds;


            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId, string[] facebookIds)
                : base(authenticationNumber, characterId)
            {
                this.facebookIds = facebookIds;
            }
        }


        /// <summary>
        /// 응답 객체
        /// </summary>
        public sealed class Response
        {
            /// <summary>
            /// This is the whole payload of the reply; it stays null after the parameterless
            /// constructor until it is assigned.
            /// </summary>
            public PlayerCache[] facebookFriends;


            public Response()
            {
            }

            public Response(PlayerCache[] facebookFriends)
            {
                this.facebookFriends = facebookFriends;
            }
        }
    }
}
