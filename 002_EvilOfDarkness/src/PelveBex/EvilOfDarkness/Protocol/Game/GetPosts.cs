/*
 * Requests the post list with only the header fields and returns it as one Post array in a
 * response built on ProtocolGameResponse, filled only through constructors.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game 
{ 
    public static class GetPosts
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetPosts;
        public const short Version = 1;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            public Request() { }
            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId) { }
        }

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Holds the array reference given to the constructor; it is null after the
            /// parameterless constructor.
            /// </summary>
            public Post[] posts;

            public Response() { }
            /// <summary>
            /// The header goes to the base constructor, and only the posts reference is assigned
            /// here.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Post[] posts) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.posts = posts;
            }
        }
    }
}
