/*
 * Sends a friend request that names the target by nickname. The Response adds nothing to the base
 * notice counters and server time, so the reply itself is the only result.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class RequestFriendByNickname
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.RequestFriendByNickname;
        public const short Version = 1;



        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// The field starts as string.Empty rather than null, but the three-argument
            /// constructor overwrites it with whatever value is passed, including null.
            /// </summary>
            public string nickname = string.Empty;



            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                string nickname
                ) : base(authenticationNumber, characterId)
            {
                this.nickname = nickname;
            }
        }


        public sealed class Response : ProtocolGameResponse
        {
            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                
            }
        }
    }
}
