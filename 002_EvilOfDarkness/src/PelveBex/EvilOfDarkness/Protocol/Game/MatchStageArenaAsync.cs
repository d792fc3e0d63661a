/*
 * Asks for an asynchronous arena opponent. The Request carries only the caller identity. The
 * Response returns the matched player's cached profile and basic character data, together with a
 * remaining play count, a reset count and a rank grade, after the base constructor sets the shared
 * fields.
 */
namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    using System;
    using PelveBex.EvilOfDarkness.Protocol.Common;
    using PelveBex.EvilOfDarkness.Protocol.Common.Data;
    using PelveBex.EvilOfDarkness.Protocol.Common.Define;

    public static class MatchStageArenaAsync
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.MatchStageArenaAsync;
        public const short Version = 1;

        public sealed class Request : ProtocolGameRequest
        {
            public Request()
            {
            }

            public Request(UInt64 authenticationNumber, UInt64 characterId) : base(authenticationNumber, characterId)
            {
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            /// <summary>
            /// The opponent is described by two separately assigned objects, PlayerCache and
            /// PlayerCharacter.Basic, and nothing here stops either one from being null.
            /// </summary>
            public PlayerCache matchedPlayer;
            public PlayerCharacter.Basic matchedPlayerCharacter;
            public int remainPlayCount;
            public int resetCount;
            /// <summary>
            /// The rank grade is stored as an sbyte, so it must fit in -128..127; the constructor
            /// already takes it in that narrowed type.
            /// </summary>
            public sbyte rankGrade;


            public Response()
            {
            }

            public Response(
                UInt32 playerNotice,
                UInt32 playerCharacterNotice,
                DateTime nowTime,
                PlayerCache matchedPlayer,
                PlayerCharacter.Basic matchedPlayerCharacter,
                Int32 remainPlayCount,
                Int32 resetCount,
                sbyte rankGrade)
                : base(playerNotice, playerCharacterNotice, nowTime)
            {
                this.matchedPlayer = matchedPlayer;
                this.matchedPlayerCharacter = matchedPlayerCharacter;
                this.remainPlayCount = remainPlayCount;
                this.resetCount = resetCount;
                this.rankGrade = rankGrade;
            }
        }
    }
}
