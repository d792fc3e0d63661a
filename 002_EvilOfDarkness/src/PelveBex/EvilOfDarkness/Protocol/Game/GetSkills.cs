/*
 * Requests a character's skill set with only the header fields and returns it as one Skill array.
 * The response can be built through its constructor or refilled later through Set. Set passes the
 * header to the base Set overload before storing the array.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    /// <summary>
    /// 캐릭터의 스킬 셋을 가져옵니다.
    /// </summary>
    public static class GetSkills
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.GetSkills;
        public const short Version = 1;

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// An empty request body; the header comes from the base class.
            /// </summary>
            public Request() { }

            /// <summary>
            /// 메세지를 조립합니다.
            /// </summary>
            /// <param name="authenticationNumber"></param>
            /// <param name="characterId"></param>
            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId) { }
        }

        /// <summary>
        /// 메세지를 출력하는 클래스입니다.
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// Holds the array reference as passed; it is null until set.
            /// </summary>
            public Skill[] skills;

            public Response() { }
            /// <summary>
            /// Passes the header to the base constructor and then calls Set, which passes it again
            /// through the base Set overload before assigning skills.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Skill[] skills) : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, skills);
            }

            /// <summary>
            /// Lets an existing response be refilled: header first, then the skills array
            /// reference.
            /// </summary>
            public void Set(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, Skill[] skills)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.skills = skills;
            }
        }

    }
}
