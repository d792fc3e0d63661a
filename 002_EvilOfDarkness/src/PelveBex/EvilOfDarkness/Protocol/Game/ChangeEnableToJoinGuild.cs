/*
 * Defines the ChangeEnableToJoinGuild message pair. The Request carries two join flags, and the
 * Response returns the same two flags beside the base notice values and time.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class ChangeEnableToJoinGuild
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.ChangeEnableToJoinGuild;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public bool enableToJoin;
            /// <summary>
            /// Not set by the constructor, so it stays false unless it is assigned on the instance
            /// directly.
            /// </summary>
            public bool needJoinPermission;

            public Request() {}
            public Request(ulong authenticationNumber, ulong characterId, bool enableToJoin)
                : base(authenticationNumber, characterId)
            {
                this.enableToJoin = enableToJoin;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public bool enableToJoin;
            public bool needJoinPermission;

            public Response() {}
            /// <summary>
            /// Both flags are taken as given and written after the base constructor has set the
            /// shared header.
            /// </summary>
            public Response(uint playerNotice, uint playerCharacterNotice, DateTime nowTime, bool enableToJoin, bool needJoinPermission) 
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.enableToJoin = enableToJoin;
                this.needJoinPermission = needJoinPermission;
            }
        }
    }
}
