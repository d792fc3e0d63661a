/*
 * Looks up a guild by guildId and returns the Guild together with its rank by guild level. Both
 * constructors call a Set method, so an instance can be filled when it is built or refilled later
 * by calling Set again. Each Set first passes the shared fields to the base class's shorter Set
 * overload and then assigns its own fields.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class GetGuild
    {
        /// <summary>
        /// 해당 프로토콜 코드
        /// </summary>
        public const eProtocolCode ProtocolCode = eProtocolCode.GetGuild;

        /// <summary>
        /// This exchange is at version 2, while most exchanges in this document are at 1.
        /// </summary>
        public const short Version = 2;



        /// <summary>
        /// 요청 객체
        /// </summary>
        public sealed class Request : ProtocolGameRequest
        {
            public UInt64 guildId;


            public Request()
            {
            }

            public Request(
                UInt64 authenticationNumber,
                UInt64 characterId,
                UInt64 guildId
                )
            {
                this.Set(authenticationNumber, characterId, guildId);
            }

            /// <summary>
            /// The constructor also calls this method, so building a Request and calling Set on an
            /// existing one leave the same state.
            /// </summary>
            public void Set(
                UInt64 authenticationNumber,
                UInt64 characterId,
                UInt64 guildId)
            {
                this.Set(authenticationNumber, characterId);
                this.guildId = guildId;
            }
        }


        /// <summary>
        /// 응답 객체
        /// </summary>
        public sealed class Response : ProtocolGameResponse
        {
            public Guild guild;
            public int rankByGuildLevel;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                Guild guild,
                int rankByGuildLevel
                )
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime, guild, rankByGuildLevel);
            }

            /// <summary>
            /// The base overload sets the notice counters and time first; guild and
            /// rankByGuildLevel are overwritten on every call.
            /// </summary>
            public void Set(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                Guild guild,
                int rankByGuildLevel)
            {
                this.Set(playerNotice, playerCharacterNotice, nowTime);
                this.guild = guild;
                this.rankByGuildLevel = rankByGuildLevel;
            }
        }
    }
}
